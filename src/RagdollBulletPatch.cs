using UnityEngine;

/// <summary>
/// Sets trigered the first time anything enters its trigger; nothing here clears it again.
/// </summary>
public class RagdollBulletPatch : MonoBehaviour {

    public bool Patch=false;
    public bool trigered = false;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
       
        trigered = true;
        
        print("Trigger enter " + transform.name);
    }
}
