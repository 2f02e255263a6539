/*
 * Empty concrete subclass exposing Vuforia's abstract smart-terrain behaviour as a component.
 */
using Vuforia;

public class SmartTerrainBehaviour : SmartTerrainAbstractBehaviour
{
}
