/*
 * Main Vuforia camera component; its constructor fills the base class's Android player field.
 */
using UnityEngine;
using Vuforia;

[RequireComponent(typeof (Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{
	QCARBehaviour()
	{
		mAndroidUnityPlayer = new AndroidUnityPlayer();
	}
}
