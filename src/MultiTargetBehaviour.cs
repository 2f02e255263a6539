/*
 * Empty concrete subclass exposing Vuforia's abstract multi-target behaviour as a component.
 */
using Vuforia;

public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
{
}
