using UnityEngine;

public class test5 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a prefab named top8 inside a Resources folder.
		GameObject g = (GameObject)Instantiate(Resources.Load("top8"),new Vector3(0,0,0),Quaternion.identity);
		g.transform.position= new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
