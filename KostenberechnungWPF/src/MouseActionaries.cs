/*
 * Lists mouse action states; None is the zero value, so it is the default.
 */
namespace KostenberechnungWPF
{
    public enum MouseActionaries
    {
        None,
        SizeHW,
        SizeWE,
        Move,
        Multimove
    }
}
