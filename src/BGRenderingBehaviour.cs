/*
 * Empty concrete subclass exposing Vuforia's abstract background-rendering behaviour as a
 * component.
 */
using Vuforia;

public class BGRenderingBehaviour : BGRenderingAbstractBehaviour
{
}
