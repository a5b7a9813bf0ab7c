/*
 * Shows a cross-promotion banner with a label and caches it in static Setting fields so a later
 * instance can redraw it. activeAd stores and shows a new ad, and refresh redraws the cached one.
 * buttonClicked opens the ad link and then posts a click report, while refreshAd loads a banner
 * image through the WaitIcon coroutine.
 */
using UnityEngine;
using System.Collections;

public class OtherGamesAdController : MonoBehaviour
{

    public GameObject bgObj;
    public TextMesh Text;
    public GameObject Banner;
    public GameObject adButton;

    Vector2 mousePos;
    RaycastHit hit;
    string adURL = string.Empty;
    private string adId;

    WWW www;

    public UILabel label;


    /// <summary>
    /// The link opens before the report is built; the request is stored in www, but nothing here
    /// reads its result.
    /// </summary>
    void buttonClicked(){
        Application.OpenURL(Setting.iconAdvertiseClickUrl);

        WWWForm form = new WWWForm();
        form.AddField("game_code", "real_toss"); 
        form.AddField("version", 1); 
        form.AddField("platform", Application.platform.ToString());
        form.AddField("lang", PlayerPrefs.GetString("Language"));
        form.AddField("device_id", Setting.deviceId);
        form.AddField("ad_id", Setting.adId.ToString());

        form.AddField("from", "adButton");
        www = new WWW("http://gamecenter.solnozo.net/advertise/advertise.php", form); 
        print("other add req");
    }

    void refreshAd(){
        www = new WWW(Setting.iconAdvertiseIMG);
        StartCoroutine(WaitIcon(www, Banner));
    }

    public void refresh()
    {
        // Acts only when iconAdshowed is set, which activeAd does, so the cached texture and label
        // are already filled.
        if (Setting.iconAdshowed)
        {
            Banner.transform.gameObject.renderer.material.mainTexture = Setting.iconAdTexture;
            label.text = Setting.iconAdvertiseLabel.Replace('\n', ' ');
            adButton.transform.gameObject.SetActiveRecursively(true);
        }
    }

    public void activeAd(Texture te,string text,string uri){
print("uri:"+uri);
        // Newlines become spaces so the label stays on one line, and that flattened text is what
        // gets cached.
        label.text = text.Replace('\n', ' ');
        Setting.iconAdvertiseLabel = label.text;
        Setting.iconAdshowed = true;
        Setting.iconAdvertiseClickUrl = uri;
        Setting.iconAdTexture = te;
        Banner.transform.gameObject.renderer.material.mainTexture = te;
        adButton.transform.gameObject.SetActiveRecursively(true);
    }

    IEnumerator WaitIcon(WWW wwwIcon, GameObject obj)
    {
        yield return wwwIcon;

        // On a download error or a missing target the banner is left unchanged.
        if (wwwIcon.error == null && obj != null)
        {
            obj.renderer.material.mainTexture = wwwIcon.texture;
            obj.GetComponent<MeshRenderer>().enabled = true;
        }
    }


}
