/*
 * Carries optional inputs for a query: a name, four IDs typed as object, an ID type string, an
 * optional time range and a switch string, all set and read with no checks.
 */
using System;

namespace renviNo
{
    public class sqlQueryParameter
    {


        public string queryName
        {
            get { return qNm; }
            set { qNm = value; }
        }

        /// <summary>
        /// The ID fields are typed as object and start as null, so any value type can be stored.
        /// </summary>
        private object per = null;

        public object Perso_ID
        {
            get { return per; }
            set { per = value; }
        }

        private object fir = null;

        public object Firma_ID
        {
            get { return fir; }
            set { fir = value; }
        }

        private object tab = null;

        public object Table_ID
        {
            get { return tab; }
            set { tab = value; }
        }

        private object dat = null;

        public object Data_ID
        {
            get { return dat; }
            set { dat = value; }
        }
        public string DataIdTyp { get; set; }


        /// <summary>
        /// Backing field for queryName, declared after the other fields; it also starts as null.
        /// </summary>
        private string qNm = null;

        /// <summary>
        /// Nullable, so an unset start or end time stays null rather than taking a default date.
        /// </summary>
        public DateTime? startDateTime { get; set; }
        public DateTime? endDateTime { get; set; }
        public string dataSwitch { get; set; }

    }
}
