/*
 * Plain data carriers with no logic of their own: query inputs, one database connection record
 * with slots for an MsSqlHdl and a MySqlHdl, a query-and-adapter bundle, and a pair of document
 * values. Callers fill and read the properties; nothing here opens connections or runs queries.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;

using MySql.Data.MySqlClient;

using zClassMsSqlHdl;
using zClassMySqlHdl;

namespace zClassDbConnect
{
    /// <summary>
    /// The ID properties are typed object, so any key type fits.
    /// </summary>
    public class sqlQueryParameter
    {
        public string queryName 
        {
            get { return qNm; }
            set { qNm = value; }
        }

        public object Perso_ID
        {
            get { return per; }
            set { per = value; }
        }

        public object Firma_ID
        {
            get { return fir; }
            set { fir = value; }
        }

        public object Table_ID
        {
            get { return tab; }
            set { tab = value; }
        }

        public object Data_ID
        {
            get { return dat; }
            set { dat = value; }
        }

        public string DataIdTyp { get; set; }

        /// <summary>
        /// Nullable, so an unset date stays null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? startDateTime { get; set; }

        public DateTime? endDateTime { get; set; }

        public string dataSwitch { get; set; }

        /// <summary>
        /// Backing fields start null, so a new instance reports no IDs or query name until set.
        /// </summary>
        private object per = null;
        private object fir = null;
        private object tab = null;
        private object dat = null;

        private string qNm = null;

        public sqlQueryParameter()
        { }
    }

    public class dbConnection
    {
        public ClassDbConnect.ConnectType connectionTyp { get; set; }

        public MsSqlHdl insMsSql { get; set; }

        public MySqlHdl insMySql { get; set; }

        /// <summary>
        /// Defaults to false, and both handler properties default to null until assigned.
        /// </summary>
        public bool connectionOk { get; set; }

        public string DataBase { get; set; }

        public string Server { get; set; }

        public dbConnection()
        { }
    }

    public class tableAdapter
    {
        public string sqlQuery { get; set; }

        public string sqlQueryDifferentMySql { get; set; }

        public string sqlParameterPlaceHolder { get; set; }

        /// <summary>
        /// Typed object, so readers must cast back to whatever adapter type was stored.
        /// </summary>
        public object dataSetAdapter { get; set; }

        public object typicDataAdapter { get; set; }

        public tableAdapter()
        { }
    }

    public class LvDocumentValues
    {
        public string KenZi_ID { get; set; }

        public object AufGw_ID { get; set; }

        public LvDocumentValues()
        { }
    }
}
