/*
 * Static per-table settings for tblEloUpMaske, stored next to its table definition and query
 * builders.
 */
using System.Collections.Generic;


namespace renviNo {
    public static partial class chk_tblEloUpMaske {
        public static List<string> eeListReferenceTables = new List<string> { "" };
        /// <summary>
        /// All four fields are public and writable, so a change made at run time is shared by every
        /// caller.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";                       // placeholder to replace with current AufGw_ID
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
