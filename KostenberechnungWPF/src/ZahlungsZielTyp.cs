/*
 * Has two members; ArbeitsTage is the zero value and so the default.
 */
namespace KostenberechnungWPF
{
    public enum ZahlungsZielTyp
    {
        ArbeitsTage,
        KalenderTage
    }
}
