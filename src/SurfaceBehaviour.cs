/*
 * Empty concrete subclass exposing Vuforia's abstract surface behaviour as a component.
 */
using Vuforia;

public class SurfaceBehaviour : SurfaceAbstractBehaviour
{
}
