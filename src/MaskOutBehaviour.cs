/*
 * When Vuforia is enabled at startup, replaces every material slot on the renderer with the mask
 * material.
 */
using UnityEngine;
using Vuforia;

public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
	void Start()
	{
		if (QCARRuntimeUtilities.IsQCAREnabled())
		{
			int count = renderer.materials.Length;

			if (count == 1)
			{
				renderer.sharedMaterial = maskMaterial;
			}
			else
			{
				// With several slots, an array holding the mask material once per slot is assigned
				// in one step.
				Material[] materials = new Material[count];

				for (int i = 0; i < count; ++i)
				{
					materials[i] = maskMaterial;
				}
				renderer.sharedMaterials = materials;
			}
		}
	}
}
