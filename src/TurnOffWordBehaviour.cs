/*
 * When Vuforia is running, removes this object's MeshRenderer on Awake and destroys its child
 * named "Text" if it has one.
 */
using UnityEngine;
using Vuforia;

public class TurnOffWordBehaviour : MonoBehaviour
{
	void Awake()
	{
		if (QCARRuntimeUtilities.IsQCAREnabled())
		{
			MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
			Destroy(meshRenderer);

			Transform textMesh = transform.FindChild("Text");

			if (textMesh != null)
			{
				Destroy(textMesh.gameObject);
			}
		}
	}
}
