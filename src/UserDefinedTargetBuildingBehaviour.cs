/*
 * Empty concrete subclass exposing Vuforia's abstract user-defined target builder as a component.
 */
using Vuforia;

public class UserDefinedTargetBuildingBehaviour : UserDefinedTargetBuildingAbstractBehaviour
{
}
