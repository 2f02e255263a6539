/*
 * When Vuforia is running, removes this object's MeshRenderer and MeshFilter on Awake, so its mesh
 * is not drawn.
 */
using UnityEngine;
using Vuforia;

public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
	void Awake()
	{
		if (QCARRuntimeUtilities.IsQCAREnabled())
		{
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			Destroy(meshRenderer);
			MeshFilter meshFilter = GetComponent<MeshFilter>();
			Destroy(meshFilter);
		}
	}
}
