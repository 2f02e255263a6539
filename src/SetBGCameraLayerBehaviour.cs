/*
 * Empty Vuforia background-camera-layer subclass; Unity requires a Camera on its object.
 */
using UnityEngine;
using Vuforia;

[RequireComponent(typeof (Camera))]
public class SetBGCameraLayerBehaviour : SetBGCameraLayerAbstractBehaviour
{
}
