/*
 * Eases blend shape 0 of the third skinned mesh renderer among its children toward 100 when smiley
 * is set, and toward 0 otherwise.
 */
using UnityEngine;

/**
 * Blends the smile shape of the player model.
 */
public class SmileBlend : MonoBehaviour {

	public bool smiley;
	private SkinnedMeshRenderer playerBlend;
	private float targetWeight;

	void Start() {
		smiley = true;	
		playerBlend = GetComponentsInChildren<SkinnedMeshRenderer>()[2];
	}
		
	void Update() {
		if (smiley) {
			targetWeight = 100.0f;
		}
		else {
			targetWeight = 0.0f;
		}
		
		playerBlend.SetBlendShapeWeight(0, Mathf.Lerp(playerBlend.GetBlendShapeWeight(0), targetWeight, 2.0f * Time.deltaTime));
	}
}
