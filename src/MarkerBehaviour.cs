/*
 * Empty concrete subclass exposing Vuforia's abstract marker behaviour as a component.
 */
using Vuforia;

public class MarkerBehaviour : MarkerAbstractBehaviour
{
}
