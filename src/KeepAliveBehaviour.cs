/*
 * Empty Vuforia keep-alive subclass; Unity requires a QCARBehaviour alongside it.
 */
using UnityEngine;
using Vuforia;

[RequireComponent(typeof (QCARBehaviour))]
public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
{
}
