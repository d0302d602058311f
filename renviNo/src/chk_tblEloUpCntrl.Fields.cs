/*
 * Static per-table settings for tblEloUpCntrl, kept beside the table definition and the query
 * builders.
 */
using System.Collections.Generic;


namespace renviNo {
    public static partial class chk_tblEloUpCntrl {
        /// <summary>
        /// These fields are public, static and writable, so a change by any caller is seen by every
        /// later user of this class.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {""};
        public static string eeAufGwPlaceholder = "@AufGwID";                       // placeholder to replace with current AufGw_ID
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
