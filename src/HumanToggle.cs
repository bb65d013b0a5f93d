using UnityEngine;

/// <summary>
/// Parent of a pedestrian: swaps the walking human for its ragdoll once, where the human stood.
/// </summary>
public class HumanToggle : MonoBehaviour
{
	public GameObject human;
	public GameObject ragdoll;

	private bool toggled;

	public void Toggle ()
	{
		if (toggled)
			return;
		toggled = true;
		human.SetActive (false);
		ragdoll.transform.position = human.transform.position;
		ragdoll.transform.rotation = human.transform.rotation;
		// HumanRagdoll.Start pushes the ragdoll away from the goat.
		ragdoll.SetActive (true);
		PlayerController.CountHit (Constants.Rewards.human, "Pedestrian down!");
	}
}
