using UnityEngine;

/// <summary>
/// Installs the Vuforia component factory in Awake, which runs before any Start.
/// </summary>
public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
	private void Awake()
	{
		BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
	}
}
