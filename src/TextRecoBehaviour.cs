/*
 * Empty concrete subclass exposing Vuforia's abstract text-recognition behaviour as a component.
 */
using Vuforia;

public class TextRecoBehaviour : TextRecoAbstractBehaviour
{
}
