/*
 * Empty concrete subclass exposing Vuforia's abstract virtual button behaviour as a component.
 */
using Vuforia;

public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
{
}
