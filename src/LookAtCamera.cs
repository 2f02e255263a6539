using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	public GameObject lookAtCamera = null;
	public bool looking = false;

	private Animator animCtrl = null;

	void Start ()
	{
		animCtrl = GetComponent<Animator>();
	}

	/// <summary>
	/// The look-at position is set in every IK pass, but weight 1 only while looking is true.
	/// </summary>
	void OnAnimatorIK (int layerIndex)
	{
		animCtrl.SetLookAtPosition (lookAtCamera.transform.position);

		if (looking)
			animCtrl.SetLookAtWeight (1f);
	}
}
