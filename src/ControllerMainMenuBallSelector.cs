/*
 * Handles ball choice in the main menu: Start restores the saved ball's animation and approval
 * icon, and Update raycasts each click from the UI camera to find a ball, resets icons and
 * animations, and passes the ball's parent to ControllerMainMenu.setBall.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControllerMainMenuBallSelector : MonoBehaviour
{
	public ControllerMainMenu mainController;

	public List<GameObject> butonlar = new List<GameObject>();

	public Camera UIcam;

	private Ray ray;

	private RaycastHit hit;

	public List<GameObject> aprovedikonlari = new List<GameObject>();

	private void Start()
	{
		for (int i = 0; i < aprovedikonlari.Count; i++)
		{
			aprovedikonlari[i].transform.gameObject.active = false;
		}
		if (!PlayerPrefs.HasKey("ball"))
		{
			PlayerPrefs.SetString("ball", "top1");
		}
		if (PlayerPrefs.HasKey("ball"))
		{
			GameObject savedBall = GameObject.Find(PlayerPrefs.GetString("ball"));
			savedBall.transform.animation.Play("anamenutopanim");
			// A saved value such as "top3" maps to approval icon index 2; the value must be "top"
			// followed by a number.
			aprovedikonlari[int.Parse(PlayerPrefs.GetString("ball").Replace("top", string.Empty)) - 1].transform.gameObject.active = true;
		}
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			ray = UIcam.ScreenPointToRay(Input.mousePosition);
			// Clicks that hit nothing within 300 units, or hit an object whose name does not start
			// with "top", are ignored.
			if (!Physics.Raycast(ray, out hit, 300f) || !hit.transform.name.StartsWith("top"))
			{
				return;
			}
			mainController.ballselectedsound();
			for (int i = 0; i < aprovedikonlari.Count; i++)
			{
				aprovedikonlari[i].transform.gameObject.active = false;
			}
			for (int j = 0; j < butonlar.Count; j++)
			{
				butonlar[j].transform.GetChild(0).animation.Stop();
			}
			// For ball n, the child "<n>_secildi" of this object is shown.
			transform.Find(hit.transform.name.Replace("top", string.Empty) + "_secildi").transform.gameObject.active = true;
			hit.transform.animation.Play("anamenutopanim");
			mainController.setBall(hit.transform.parent.transform.gameObject);
		}
	}
}
