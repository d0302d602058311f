/*
 * Holds the settings and results of one value check against a table. These are the table, column
 * and ID column names, up to two values to check, a required match percentage, flags for like
 * signs and case, and a map of result IDs. It has no logic, so other code fills it in and reads it
 * back.
 */
using System.Collections.Generic;

namespace zClassChkVals
{
    public class npaTableCheckValus
    {
        private int ep = 100;
        private Dictionary<string, int> ri = new Dictionary<string, int>();
        private bool rls = false;
        private bool ic = false;

        public string tableName { get; set; }

        public string columnName { get; set; }

        public string columnName2 { get; set; }

        public string idColumnName { get; set; }

        public string checkValue { get; set; }

        public string checkValue2 { get; set; }

            public int equalPercent
        {
            get { return ep; }
            set { ep = value; }
        }

        public bool replaceLikeSigns
        {
            get { return rls; }
            set { rls = value; }
        }
        public bool ignoreCase
        {
            get { return ic; }
            set { ic = value; }
        }
        /// <summary>
        /// The getter hands out the live dictionary, so a caller that adds entries changes this
        /// object's results.
        /// </summary>
        public Dictionary<string, int> resultIDs
        {
            get
            {
                return ri;
            }
            set
            {
                ri = value;
            }
        }

        public npaTableCheckValus()
        { }
    }
}
