/*
 * Selects one of two function kinds for an extended column; Summe is the zero value.
 */
namespace KostenberechnungWPF
{
    public enum ExtendedColumnFuntionTyp
    {
        Summe,
        Anzahl
    }
}
