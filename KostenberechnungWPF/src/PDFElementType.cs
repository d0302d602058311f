/*
 * Lists the PDF element kinds; Variable is the zero value, so an unset field reads as Variable.
 */
namespace KostenberechnungWPF
{
    public enum PDFElementType
    {
        Variable,
        Textfield,
        Datum,
        Trennlinie,
        Rahmen,
        Tabelle,
        TabelleV2,
        Image,
        Checkbox,
        Liste,
        DateTimeText,
        ObjektListe,
        DragDrop
    }
}
