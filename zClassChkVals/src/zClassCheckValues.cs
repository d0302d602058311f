using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace zClassChkVals
{
    /// <summary>
    /// Value checks for the plan-number parts (013): texts with a default and ID lists for an
    /// SQL "in (...)".
    /// </summary>
    public class zClassCheckValues
    {
        /// <summary>
        /// Joins the column's values of the rows with commas, e.g. "3,7,12"; DBNull values are
        /// left out. No rows give "", or "null" with nullIfEmpty, so that "in (null)" stays valid
        /// SQL and selects nothing.
        /// </summary>
        public static string fktGetInIDsFromRows(DataRow[] rows, string column, bool nullIfEmpty)
        {
            List<string> ids = new List<string>();
            foreach (DataRow row in rows)
            {
                if (row[column] != DBNull.Value) ids.Add(Convert.ToString(row[column], CultureInfo.InvariantCulture));
            }
            if (ids.Count == 0 && nullIfEmpty) return "null";
            return string.Join(",", ids);
        }

        /// <summary>
        /// The value as text; null, DBNull or an empty text give defaultValue.
        /// </summary>
        public static string fktGetText(object value, string defaultValue)
        {
            string ret = defaultValue;
            if (value != null && value.ToString() != "") ret = value.ToString();
            return ret;
        }
    }
}
