namespace KostenberechnungWPF
{
    /// <summary>
    /// Ticket types (ID_MglTy in tblMngelTypen). Notiz is 12, as the note tickets are written with
    /// MglTy_ID 12 and the NotizData number query.
    /// </summary>
    public enum TicketTypeEnum
    {
        Mangel = 1,
        BSK,
        Hinweis,
        Abnahmen,
        Bautenstand,
        Bedenken,
        Anordnungen,
        Änderungen,
        Equipment,
        Dokumentation,
        Wetter,
        Notiz,
        Restarbeit,
        Auflage,
        Unfall,
        Schaden
    }
}
