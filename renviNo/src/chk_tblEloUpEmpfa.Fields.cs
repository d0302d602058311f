/*
 * Static settings for tblEloUpEmpfa; the reference list holds five tables, one for each distinct
 * RefTableName among the Ref rows of its table definition.
 */
using System.Collections.Generic;


namespace renviNo {
    public static partial class chk_tblEloUpEmpfa {
        public static List<string> eeListReferenceTables = new List<string> { "tblEloUp", "tblPerso", "tblFirma", "tblGroup", "tblMailMsges" };
        /// <summary>
        /// Public and writable, so one caller's change is seen by all later readers.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";                       // placeholder to replace with current AufGw_ID
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
