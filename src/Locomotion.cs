/*
 * On entering this animator state, clears every pending hit and trampoline trigger and the
 * trampoline flag, so none of them fires later.
 */
using UnityEngine;

public class Locomotion : StateMachineBehaviour {

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

		//Reset All Triggers

		animator.ResetTrigger("SimpleHit");
		animator.ResetTrigger("StraightHit");
		animator.ResetTrigger("RollUpHit");
		animator.ResetTrigger("VehicleHit");

		animator.SetBool("Trampoline_Up",false);
		animator.ResetTrigger("Trampoline_Down");
	}
	
}
