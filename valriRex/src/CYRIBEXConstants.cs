namespace valriRex
{
    /// <summary>
    /// Error categories (tblLogKateg.ID_ErKat) under which a program writes into tblLogError; passed
    /// as the second argument of zClassLogError's constructor. 015's UNCConnect logs as 601.
    /// </summary>
    public static class CYRIBEXProg
    {
        public const int Doxis4 = 602;
    }

    /// <summary>
    /// Severities for zClassLogError.zFktLogError (0..4; 3, an error, is the default).
    /// </summary>
    public static class CYRIBEXErrorLevel
    {
        public const int Warning = 2;
    }
}
