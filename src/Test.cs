using UnityEngine;

/// <summary>
/// Only holds three inspector references; Start and Update do nothing.
/// </summary>
public class Test : MonoBehaviour {

	public GameObject other;
	public GameObject hedef;
	public GameObject eleman;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	

	}
}
