/*
 * Empty concrete subclass exposing Vuforia's abstract prop behaviour as a component.
 */
using Vuforia;

public class PropBehaviour : PropAbstractBehaviour
{
}
