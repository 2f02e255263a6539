/*
 * Empty concrete subclass exposing Vuforia's abstract word behaviour as a component.
 */
using Vuforia;

public class WordBehaviour : WordAbstractBehaviour
{
}
