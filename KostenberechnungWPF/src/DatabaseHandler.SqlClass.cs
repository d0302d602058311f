/*
 * Shares the database access object and the lazily cached ticket-number query used by
 * DatabaseHandler's methods.
 */
using RenbeZa.norviRia;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using Newtonsoft.Json.Linq;
using System.Media;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        public static zClassDbsSQL sqlClass;
        private static string mangelNrSql = "";
    }
}
