/*
 * Static settings for tblEloUpDefin; its reference list names the same table that the foreign-key
 * row in its table definition points to.
 */
using System.Collections.Generic;


namespace renviNo {
    public static partial class chk_tblEloUpDefin {
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
        /// <summary>
        /// Public and writable, so any change made at run time affects every caller.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";                       // placeholder to replace with current AufGw_ID
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
