/*
 * A trigger sensor on a child of a HumanAI. When a Player or BehaveAsPlayer collider enters, it
 * switches the NPC to Run. On exit it reverts to the animation recorded at Start and reapplies the
 * speed and Animator state.
 */
using UnityEngine;

public class HumanEye : MonoBehaviour {

    HumanAI humanAI;
    HumanAI.HumanAIAnimationType previousAnimation;
    void Start ()
    {
        humanAI = GetComponentInParent<HumanAI>();
        // This is captured once, so exit restores the starting mode rather than whatever was
        // active when the collider entered.
        previousAnimation = humanAI.currentAnimation;
    }

    void OnTriggerEnter(Collider collide)
    {
        if(collide.gameObject.CompareTag("Player")|| collide.gameObject.CompareTag("BehaveAsPlayer"))
        {
            if(humanAI.enabled)
            {
                humanAI.currentAnimation = HumanAI.HumanAIAnimationType.Run;
            }
            humanAI.NPCSpeedAndAnimation();
        }
    }
    void OnTriggerExit(Collider collide)
    {
        if (collide.gameObject.CompareTag("Player") || collide.gameObject.CompareTag("BehaveAsPlayer"))
        {
            humanAI.currentAnimation = previousAnimation;
            humanAI.NPCSpeedAndAnimation();
        }
    }
}
