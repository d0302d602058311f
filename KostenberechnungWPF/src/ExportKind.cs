/*
 * Distinguishes the two export document kinds, Rechnung and Angebot.
 */
namespace KostenberechnungWPF
{
    public enum ExportKind
    {
        Rechnung, //Standard
        Angebot
    }
}
