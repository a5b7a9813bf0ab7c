using UnityEngine;
using System.Collections.Generic;

public class RagdollCollisionPatch : MonoBehaviour {

    public BallController ballcontroller;
    bool gerisayim=false;
    float timeoutzaman=0;

    /// <summary>
    /// Ragdoll bone names; contacts with these are the ragdoll touching itself and must not start
    /// the timeout or decide the level.
    /// </summary>
    List<string> onemsemesin = new List<string>(){"Root","Left_Hip","Left_Knee","Middle_Spine","Head","Left_Arm","Left_Elbow","Right_Arm","Right_Elbow","Right_Hip","Right_Knee"};
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void reCreate()
    {
        print("invoking recreate");
        
        // The ragdoll is destroyed before a new one is made, so anything holding the old ball
        // reference is left with a destroyed object.
        Destroy(ballcontroller.gameController.ball);
        ballcontroller.gameController.createRagdoll();
        
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!onemsemesin.Contains(collision.contacts[0].otherCollider.transform.name))
        {
            // Set on the first non-bone hit; these two fields are never read in this class.
            gerisayim = true;

            timeoutzaman = Time.time + 5;
            // The first hit that decides the throw sets ragdollSoundPlayedPatch; later hits of the
            // same toy decide nothing.
            if (collision.contacts[0].otherCollider.transform.name == "Base" && !ballcontroller.ragdollSoundPlayedPatch)
            {
                ballcontroller.ragdollSoundPlayedPatch = true;
                ballcontroller.gameController.LevelSuccess();
                Invoke("reCreate", 2.5f);
            }



            if (collision.contacts[0].otherCollider.transform.name == "wall" || collision.contacts[0].otherCollider.transform.name == "wall_left" || collision.contacts[0].otherCollider.transform.name ==	"ground_base")
            {

                // The flag keeps the fail sound, LevelFail and the recreate to one run a toy.
                if (!ballcontroller.ragdollSoundPlayedPatch)
                {
                    ballcontroller.ragdollSoundPlayedPatch = true;
                    ballcontroller.gameController.sescal("fail");
                    ballcontroller.gameController.LevelFail(false);
                    Invoke("reCreate", 2.5f);
                }

            }

        }

    }
}
