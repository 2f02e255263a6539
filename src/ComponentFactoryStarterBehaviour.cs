/*
 * On Awake, installs a Vuforia component factory as the shared BehaviourComponentFactory instance.
 */
using UnityEngine;
using Vuforia;

public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
	private void Awake()
	{
		BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
	}
}
