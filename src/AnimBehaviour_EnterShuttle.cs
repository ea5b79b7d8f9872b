/*
 * Animator state behaviour that puts the parent CharacterController on the NoCollisions layer,
 * slides it toward negative X while shrinking it, and deactivates it when the state completes.
 */
using UnityEngine;

public class AnimBehaviour_EnterShuttle : StateMachineBehaviour
{
	public float moveSpeed;
	private CharacterController m_Controller;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_Controller = animator.GetComponentInParent<CharacterController>();
		m_Controller.gameObject.layer = LayerMask.NameToLayer("NoCollisions");
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		m_Controller.Move(new Vector3(-1, 0, 0) * moveSpeed * Time.deltaTime);
		// At normalizedTime 0.5 the scale is 0.75; past 1 Lerp clamps, so the scale stays at 0.5.
		m_Controller.transform.localScale = Vector3.Lerp (Vector3.one, new Vector3 (0.5f, 0.5f, 0.5f), stateInfo.normalizedTime);

		if (stateInfo.normalizedTime >= 1f) {
			m_Controller.gameObject.SetActive (false);
		}
	}
}
