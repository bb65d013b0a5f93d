/*
 * On spawn, frees the ragdoll's root body, pushes it with an impulse of 15 along the Player's
 * forward direction, and unparents it.
 */
using UnityEngine;

public class HumanRagdoll : MonoBehaviour {

    public Rigidbody root;
    Transform player;
    int randomNumber;
	void Start ()
    {
        randomNumber=    Random.Range(10, 20);
        player = GameObject.FindWithTag("Player").transform;
        root.isKinematic= false;
        root.AddForce(player.forward*15, ForceMode.Impulse);
        transform.parent = null;
    }
	
	void Update ()
    {
	    
	}
}
