/*
 * Keeps a three-page ball selection menu that slides sideways, and remembers the chosen ball in
 * PlayerPrefs. Start places the page container on the page of the saved ball and marks that ball.
 * The arrow buttons tween the container one page at a time, and Selected stores a new choice. The
 * active flag is cleared when a slide starts and set again by activeSet when the tween ends, so
 * clicks cannot stack slides.
 */
using UnityEngine;
using Holoville.HOTween;

public class NewBallSelectController : MonoBehaviour
{


    public GameObject pageContainer;
    /// <summary>
    /// Page index 0, -1 or -2; multiplied by 250 it gives the container's local x, so page -1 sits
    /// at x = -250.
    /// </summary>
    int pageNum;
    /// <summary>
    /// False while a slide tween runs; ButtonClick ignores every click until activeSet restores it.
    /// </summary>
    bool active = true;

    public System.Collections.Generic.List<GameObject> gList  = new System.Collections.Generic.List<GameObject>();
    public System.Collections.Generic.List<Animation>  aList  = new System.Collections.Generic.List<Animation>();






    void Awake()
    {
        // On first launch both keys are seeded, so Start always finds a saved page and a saved
        // ball name.
        if (!PlayerPrefs.HasKey("menuPageNum"))
        {
            PlayerPrefs.SetInt("menuPageNum", 0);
            PlayerPrefs.SetString("ball", "top6");
        }
    }
    // Use this for initialization
    void Start()
    {
        HOTween.Init(true,true,true);
        pageNum = PlayerPrefs.GetInt("menuPageNum");



        // The saved ball name wins over the saved page: each listed ball maps to the page it is
        // shown on, and any other name leaves the stored menuPageNum in place.
        if (PlayerPrefs.GetString("ball") == "top10" ||
            PlayerPrefs.GetString("ball") == "top7" ||
            PlayerPrefs.GetString("ball") == "top6")
        {
            pageNum = 0;
        }
        if (PlayerPrefs.GetString("ball") == "top1" ||
            PlayerPrefs.GetString("ball") == "top2" ||
            PlayerPrefs.GetString("ball") == "top3")
        {
            pageNum = -1;
        }
        if (PlayerPrefs.GetString("ball") == "top4" ||
            PlayerPrefs.GetString("ball") == "top5")
        {
            pageNum = -2;
        }




        // Snaps straight to the computed page with no tween.
        pageContainer.transform.localPosition = new Vector3(pageNum * 250, pageContainer.transform.localPosition.y, pageContainer.transform.localPosition.z);
        foreach (var item in gList)
        {
            // Every marker in gList is hidden first, so only the saved ball's secildi child ends
            // up visible.
            item.transform.gameObject.SetActiveRecursively(false);
        }

        GameObject.Find(PlayerPrefs.GetString("ball")).transform.Find("secildi").transform.gameObject.SetActiveRecursively(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ButtonClick(GameObject ga)
    {
        if (active)
        {
            if (ga.transform.name == "ButtonLeft")
            {
                // Left raises pageNum toward 0; on page 0 nothing moves and active stays true.
                if (pageNum + 1 > 0)
                {
                    pageNum = 0;
                }
                else { 
                    active = false;
                    pageNum++;
                    // OnComplete(activeSet) re-enables clicks once the one-second slide finishes.
                    HOTween.To(pageContainer.transform, 1, new TweenParms().Prop("localPosition", new Vector3(pageNum * 250, pageContainer.transform.localPosition.y, pageContainer.transform.localPosition.z)).OnComplete(activeSet));
                    PlayerPrefs.SetInt("menuPageNum", pageNum);
                }
            }




            if (ga.transform.name == "ButtonRight")
            {
                // Right lowers pageNum toward -2, the last page; from -1 it slides to -2, which is
                // x = -500.
                if (pageNum - 1 < -2)
                {
                    pageNum = -2;
                }
                else
                {
                    active = false;
                    pageNum--;
                    HOTween.To(pageContainer.transform, 1, new TweenParms().Prop("localPosition", new Vector3(pageNum * 250, pageContainer.transform.localPosition.y, pageContainer.transform.localPosition.z)).OnComplete(activeSet));
                    PlayerPrefs.SetInt("menuPageNum", pageNum);
                }
            }
        }
    }



    public void activeSet()
    {
        active = true;
    }


    public void Selected(GameObject g){
        foreach (var item in gList)
        {
            item.transform.gameObject.SetActiveRecursively(false);
        }

        // The tapped object must have a secildi child and a child named sub_ plus its own name,
        // which plays anamenutopanim.
        g.transform.Find("secildi").transform.gameObject.SetActiveRecursively(true);
        g.transform.Find("sub_" + g.transform.name).animation.Play("anamenutopanim");
        // The object name saved here is what Start later reads to pick the page.
        PlayerPrefs.SetString("ball", g.transform.name);
        print(g.transform.name);
    }
}
