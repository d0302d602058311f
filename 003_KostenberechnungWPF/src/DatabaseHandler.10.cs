using RenbeZa.norviRia;
using KostenberechnungWPF.PDF.PDFCreatorSite;
using Newtonsoft.Json.Linq;
using System.Media;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        public static zClassDbsSQL sqlClass;
        public static User ActualUser;
        private static string mangelNrSql = "";
    }
}
