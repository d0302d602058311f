/*
 * Opens one MySQL connection described by an encrypted connection file, and offers helpers over it
 * that list databases and tables, run queries and commands, and call stored functions. The
 * constructor resolves the file path, decrypts and parses the file into MySqlCon entries through a
 * fixed DataTable schema, keeps only MySql-type entries, then opens the entry whose Name matches
 * MySqlValues.ConnectionName. Every query method shares the public conn field and does nothing
 * when it is null; most of them reopen it when it is closed. Query failures are caught and
 * reported through lastMessage instead of thrown, so callers check that string after each call.
 * Queries written in SQL Server style are rewritten to MySQL syntax before they run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
using System.Reflection;
using zClassDbConnect;

namespace zClassMySqlHdl
{
    public class MySqlHdl : IDisposable
    {
       /// <summary>
       /// Settings passed to the constructor; fktReadConnectionFile reads its Key and InitVector,
       /// so it must be set before that call.
       /// </summary>
       private MySqlValues iV;
       /// <summary>
       /// Stays at its initial value unless the chosen entry's lastDbCheck string parses with
       /// DateTime.Parse under the current culture.
       /// </summary>
       public DateTime lastDbCheck = DateTime.Parse("01.01.2000");
       public string lastMessage = "";  //letzte Nachricht, (wenn is nichts da ist, scheint alles zu laufen)   
       public MySqlConnection conn;   // MySql Connection-Obj
       /// <summary>
       /// Set to true once a connection file exists, even if decrypting, parsing or opening it
       /// fails afterwards.
       /// </summary>
       public bool foundConFile;
       /// <summary>
       /// Set to true only after conn.Open succeeds in fktOpenCon; no method here changes it later,
       /// so it does not follow later closes.
       /// </summary>
       public bool connectionIsOpen = false;

        public MySqlHdl(MySqlValues initValues)
        {
            iV = initValues;
            if (iV != null)
            {
                string conFile = iV.ConnectFile;
                // fktGetConFile turns a null, empty or folder-like value into a full path ending
                // in connect.nsb.
                conFile = fktGetConFile(conFile);
                if(!File.Exists(conFile))
                {
                    // This fallback is derived from the application base directory, which may
                    // differ from the working directory that fktGetConFile uses.
                    conFile = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), "connect.nsb");
                }
                // If neither file exists, conn stays null and foundConFile stays false;
                // the methods then skip the server call.
                if (File.Exists(conFile))
                {
                    foundConFile = true;
                    List<MySqlCon> listMySqlCon = fktReadConnectionFile(conFile);
                    // Only one entry is opened; when no Name matches, conn stays null.
                    fktOpenCon(initValues.ConnectionName,listMySqlCon);
                }

            }
        }

        /// <summary>
        /// Runs SHOW DATABASES and returns one name per row; on a MySqlException the list holds the
        /// names read so far, and lastMessage gives the reason.
        /// </summary>
        public List<string> fktGetDatabases()
        {
            MySqlDataReader dataReader = null;
            List<string> dbNames = new List<string>();
            lastMessage = "";
            if (conn != null)
            {
                MySqlCommand dbCmd = new MySqlCommand("SHOW DATABASES", conn);
                try
                {
                    if (conn.State == ConnectionState.Closed) { conn.Open(); }
                    dataReader = dbCmd.ExecuteReader();
                    while (dataReader.Read())
                    {
                        dbNames.Add(dataReader.GetString(0));
                    }
                }
                catch (MySqlException ex)
                {
                    lastMessage = "Failed to populate database list: " + ex.Message; 
                }
                finally
                {
                    // The reader must be closed before the connection can run another command; the
                    // connection itself stays open.
                    if (dataReader != null) { dataReader.Close(); }
                }
            }

            return dbNames;
        }

         /// <summary>
         /// Switches the default database of the open connection; it also returns true when conn is
         /// null, so false only means the server rejected the change.
         /// </summary>
         public bool fktChangeDataBase(string dataBase)
        {
            bool ret = true;
            if (conn != null)
            {
                try
                {
                    conn.ChangeDatabase(dataBase);
                }
                catch(MySqlException ex)
                {
                    lastMessage = "Failed to populate table list: " + ex.Message;
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Same steps as fktGetDatabases, but lists the tables of the current database.
        /// </summary>
        public List<string> fktGetTables()
        {
            MySqlDataReader dataReader = null;
            List<string> dbNames = new List<string>();
            if (conn != null)
            {
                MySqlCommand dbCmd = new MySqlCommand("SHOW TABLES", conn);
                try
                {
                    if (conn.State == ConnectionState.Closed) { conn.Open(); }
                    dataReader = dbCmd.ExecuteReader();
                    while (dataReader.Read())
                    {
                        dbNames.Add(dataReader.GetString(0));
                    }
                }
                catch (MySqlException ex)
                {
                    lastMessage = "Failed to populate table list: " + ex.Message;
                }
                finally
                {
                    if (dataReader != null) { dataReader.Close(); }
                }
            }

            return dbNames;

        }

        /// <summary>
        /// Fills a DataTable from a SELECT after the MySQL rewrite; returns an empty table when
        /// conn is null or the query fails, with the reason in lastMessage.
        /// </summary>
        public DataTable fktGetDataFromSQL(string sqlQuery)
        {
            DataTable ret = new DataTable();
            if (conn != null)
            {
                // The connection is opened outside the try block, so a failure to open reaches the
                // caller as an exception rather than in lastMessage.
                if(conn.State == ConnectionState.Closed) { conn.Open(); }
                try
                {
                   sqlQuery = fktFormatMSSqlToMySQLQuery(sqlQuery);
                    MySqlDataAdapter adapter = new MySqlDataAdapter(sqlQuery, conn);
                    MySqlCommandBuilder builder = new MySqlCommandBuilder(adapter);
                    adapter.Fill(ret);
                }
                catch(MySqlException e)
                {
                    lastMessage = "Failed to read Data: " + e.Message;
                }
            }
            return ret;
        }



        /// <summary>
        /// Removes dbo schema prefixes, turns brackets next to word characters into backticks and
        /// maps SCOPE_IDENTITY to LAST_INSERT_ID; for example "SELECT * FROM [dbo].[Order Items]
        /// WHERE Id = SCOPE_IDENTITY()" becomes "SELECT * FROM `Order Items` WHERE Id =
        /// LAST_INSERT_ID()". Only the listed spellings are matched, so a prefix such as "Dbo."
        /// stays.
        /// </summary>
        public string fktFormatMSSqlToMySQLQuery(string sqlQuery)
        {
            return (Regex.Replace( sqlQuery.Replace("[dbo].", "").Replace("dbo.", "").Replace("[DBO].", "").Replace("DBO.", ""), "\\[(?=\\w)|(?<=\\w)\\]", "`")).Replace("SCOPE_IDENTITY()", "LAST_INSERT_ID()").Replace("scope_identity()", "LAST_INSERT_ID()");

        }

        /// <summary>
        /// Runs a non-query after the rewrite and returns the affected row count; timeout is in
        /// seconds. A result of 0 can mean no rows, a null conn or a MySqlException, and only
        /// lastMessage tells these apart.
        /// </summary>
        public int fktSetSqlData(string sqlQuery, int timeout = 30)
        {
            int ret = 0;
            if (conn != null)
            {
                try
                {
                    sqlQuery = fktFormatMSSqlToMySQLQuery(sqlQuery);
                    var oTrans = conn.CreateCommand();
                    oTrans.CommandText = sqlQuery;
                    oTrans.CommandTimeout = timeout;
                    ret = oTrans.ExecuteNonQuery();
                }
                catch(MySqlException e)
                {
                    lastMessage = "Failed to writ Data: " + e.Message;
                }
            }
            return ret;
        }



        /// <remarks> obsolete Methode zwecks Kompatibilität.-> Bitte durch "SELECT PROCEDURENAME" ersetzen </remarks>
        public object zFktGetSkalarFromProc(string procName,object[] parameter)
        {
            object retObj = null;
            if (conn != null)
            {
                try
                {
                    // Each argument is bound as its ToString() text under the names @p0, @p1 and
                    // so on; with procName "fnTotal" and two arguments the command reads "select
                    // fnTotal(@p0,@p1)".
                    List<string> charArray = new List<string>();
                    MySqlCommand procCmd = new MySqlCommand();
                    for (int i= 0;i < parameter.Length;i++)
                    {
                        string paramName = "@p" + i;
                        charArray.Add(paramName);
                        procCmd.Parameters.AddWithValue(paramName, parameter[i].ToString());
                    }
                    string sChar = "";
                    if(charArray.Count > 0) { sChar = string.Join(",", charArray); }
                    if (conn.State == ConnectionState.Closed) { conn.Open(); }
                    procCmd.Connection = conn;
                    // The name is concatenated into the SQL text; only the arguments are passed as
                    // parameters.
                    procCmd.CommandText = fktFormatMSSqlToMySQLQuery("select " + procName + "(" + sChar + ")");
                    DataTable ret = new DataTable();
                    MySqlDataAdapter adapter = new MySqlDataAdapter(procCmd);
                    adapter.Fill(ret);
                    // Returns the first column of the first row, or null when no row comes back or
                    // the call fails.
                    if(ret.Rows.Count > 0)
                    {
                        retObj = ret.Rows[0][0];
                    }
                }
                catch(MySqlException e)
                {
                    lastMessage = "Failed to read Data: " + e.Message;
                }
            }
            return retObj;
        }

       /// <summary>
       /// verschlüsselt ein Text im Datensystem
       /// </summary>
       public void hFktSaveCryptedFile(string file, string content, byte[] key,byte[] initVector)
        {
            // Rethrows unchanged, so encryption errors reach the caller.
            try
            {
                cryptFile.EncryptTextToFile(content,file,key,initVector);

            }
            catch { throw; }
        }
        /// <summary>
        /// entschlüsselt eine Datei im Datensystem
        /// </summary>
        public string hFktOpenCryptedFile(string file,byte[] key, byte[] initVector)
        {
            // Returns whatever cryptFile.DecryptTextFromFile produces and lets its exceptions
            // through.
            string ret = cryptFile.DecryptTextFromFile(file, key, initVector);
            return ret;
        }
        public byte[] hFktGetKeyBytes(string text)
        {
            return cryptFile.GetBytes(text); ;
        }
        /// <summary>
        /// Unlike hFktGetKeyBytes, the text first goes through cryptFile.HexToChar before it is
        /// turned into bytes.
        /// </summary>
        public byte[] hFktGetInitVectorBytes(string text)
        {
            return cryptFile.GetBytes(cryptFile.HexToChar(text));
        }

        /// <summary>
        /// Builds the empty schema that the connection file is read into and that
        /// fktGetDataTableFromListMySqlCollection fills. Columns without a given type are strings,
        /// and Encrypt and the option columns added below carry the same defaults as the MySqlCon
        /// constructor.
        /// </summary>
        public DataTable hFktGetNewConnectDataTable()
        {
            DataTable ret = new DataTable("SqlConnections")
            {
                Columns = {
                    "Name",
                    "User",
                    "Passwort",
                    "Server",
                    "DataBase",
                    "ServerTyp",
                    "lastDbCheck",
                    "Port"
                    , { "Encrypt",typeof(Boolean )}
                }

            };

            ret.Columns["Encrypt"].DefaultValue = false;
            ret.Columns.Add("PersistSecurityInfo", typeof(Boolean));
            ret.Columns["PersistSecurityInfo"].DefaultValue = false;
            ret.Columns.Add("TrustServerCertificate", typeof(Boolean));
            ret.Columns["TrustServerCertificate"].DefaultValue = false;
            ret.Columns.Add("ConnectTimeout", typeof(Int32));
            ret.Columns["ConnectTimeout"].DefaultValue = 10;
            ret.Columns.Add("MultipleActiveResultSets", typeof(Boolean));
            ret.Columns["MultipleActiveResultSets"].DefaultValue = true;

            return ret;
        }



        /// <summary>
        /// Returns an existing path unchanged; fills in the directory and the file name connect.nsb
        /// where they are missing.
        /// </summary>
        private string fktGetConFile(string conFile)
        {
            string ret = conFile;
            if (ret == null || ret == "")
            {
                ret = Path.Combine(Directory.GetCurrentDirectory(), "connect.nsb");
            }
            else if (!File.Exists(ret))
            {
                string sDirName = Path.GetDirectoryName(ret);
                string sFileName = Path.GetFileName(ret);
                // A path with no extension and no trailing backslash is treated as a folder:
                // "C:\cfg" becomes "C:\cfg\", GetFileName then returns an empty string, and the
                // result is C:\cfg\connect.nsb.
                if (Path.GetExtension(sFileName) == "" && !ret.EndsWith("\\"))
                {
                    ret += "\\";
                    sDirName = Path.GetDirectoryName(ret);
                    sFileName = Path.GetFileName(ret);
                }
                // A bare file name such as settings.nsb has no directory part, so it is placed in
                // the current working directory.
                if (sDirName == "") { sDirName = Directory.GetCurrentDirectory(); }
                if (sFileName == "") { sFileName = "connect.nsb"; }
                ret = Path.Combine(sDirName, sFileName);

            }
            return ret;
        }

        /// <summary>
        /// Decrypts the file with iV.Key and iV.InitVector, loads the XML into the schema and
        /// converts the rows; any exception, such as a wrong key or malformed XML, yields an empty
        /// list.
        /// </summary>
        private List<MySqlCon> fktReadConnectionFile(string connectFile)
        {
            List<MySqlCon> ret = new List<MySqlCon>();

            try
            {
                string cnnStringXML = cryptFile.DecryptTextFromFile(connectFile, iV.Key, iV.InitVector);
                DataTable tblNew = hFktGetNewConnectDataTable();
                DataSet ds = new DataSet();
                // The typed table is added first so that ReadXml fills it with its column types
                // instead of inferring a new schema.
                ds.Tables.Add(tblNew);
                ds.ReadXml(new StringReader(cnnStringXML));

                if (ds.Tables.Count > 0)
                {
                    ret = fktGetListMySqConnectionFromDataTable(ds.Tables[0]);
                }
            }
            catch
            {

            }
            return ret;
        }


        /// <summary>
        /// Takes the first entry whose Name equals ConName exactly, case-sensitively, and stops
        /// there; later duplicates are ignored.
        /// </summary>
        private void fktOpenCon(string ConName, List<MySqlCon> listMySqlCon)
        {
            for (int i = 0; i < listMySqlCon.Count; i++)
            {
                if (listMySqlCon[i].Name == ConName)
                {
                    // The earlier connection is closed, not disposed, before the field is
                    // replaced.
                    if (conn != null)
                    {
                        conn.Close();
                    }

                    try
                    {
                        // An unparsable or missing value leaves lastDbCheck as it was.
                        lastDbCheck = DateTime.Parse(listMySqlCon[i].lastDbCheck);
                    }
                    catch
                    {

                    }

                    // Reset before the attempt, so a failed open leaves it false.
                    connectionIsOpen = false;
                    // Port goes after the server when it is set; Encrypt, ConnectTimeout and the
                    // other option fields are read from the file but not put into this string.
                    string conString = string.Format(
                        "server={0};user id={1}; password={2}; database={3}; pooling=false; convert zero datetime=True"
                        , listMySqlCon[i].Server + (string.IsNullOrEmpty(listMySqlCon[i].Port) ? "" : ";port=" + listMySqlCon[i].Port)
                        , listMySqlCon[i].User
                        , listMySqlCon[i].Passwort
                        , listMySqlCon[i].DataBase);
                    // If the constructor rejects the string, conn keeps the closed earlier object;
                    // if Open fails, conn holds the new unopened connection, which the reading
                    // methods try to open again later.
                    try
                    {
                        conn = new MySqlConnection(conString);
                        conn.Open();
                        connectionIsOpen = true;
                    }
                    catch
                    {

                    }
                    break;
                }
            }

        }

        /// <summary>
        /// Copies each MySqlCon property whose name matches a column into a new row as text. A
        /// column with no matching property, such as ServerTyp, gives a null PropertyInfo; the
        /// exception is swallowed and the cell keeps its default or DBNull.
        /// </summary>
        private DataTable fktGetDataTableFromListMySqlCollection(List<MySqlCon> listMySqlConnection)
        {
            DataTable ret = hFktGetNewConnectDataTable();
            for (int i = 0; i < listMySqlConnection.Count; i++)
            {
                MySqlCon Conn = listMySqlConnection[i];
                DataRow row = ret.NewRow();
                for (int k = 0; k < ret.Columns.Count; k++)
                {
                    string ColumnName = ret.Columns[k].ColumnName;
                    try
                    {
                        PropertyInfo p = Conn.GetType().GetProperty(ColumnName);
                        row[ColumnName] = p.GetValue(Conn, null).ToString();
                    }
                    catch
                    {

                    }
                }
                ret.Rows.Add(row);
            }
            return ret;
        }
        /// <summary>
        /// Keeps only rows whose ServerTyp is exactly "MySql" and copies every column into the
        /// property of the same name as text.
        /// </summary>
        private List<MySqlCon> fktGetListMySqConnectionFromDataTable(DataTable dataTable)
        {
            List<MySqlCon> ret = new List<MySqlCon>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                if (dataTable.Rows[i]["ServerTyp"].ToString() == "MySql")
                {
                    MySqlCon conn = new MySqlCon();
                    for (int k = 0; k < dataTable.Columns.Count; k++)
                    {
                        string ColumnName = dataTable.Columns[k].ColumnName;
                        try
                        {
                            // String properties take the value. Encrypt, ConnectTimeout and the
                            // other non-string properties reject a string, so SetValue throws and
                            // they keep their constructor defaults. ServerTyp has no property and
                            // is skipped the same way.
                            conn.GetType().GetProperty(ColumnName).SetValue(conn, dataTable.Rows[i][k].ToString());
                        }
                        catch
                        {
                        }
                    }
                    ret.Add(conn);
                }
            }
            return ret;
        }



        #region IDisposable 

        private bool disposedValue;

        /// <summary>
        /// disposedValue makes repeated calls harmless; disposing is false only when called from a
        /// finalizer path, where conn is not touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // conn is the only resource held here; disposing it also closes the
                    // connection.
                    if (conn != null) { conn.Dispose(); }
                }

                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(disposing: true);
            // Asks for a blocking collection of this object's generation; in Optimized mode the
            // runtime may decide not to collect.
            GC.Collect(GC.GetGeneration(this), GCCollectionMode.Optimized, true);
        }
        #endregion

    }
    /// <summary>
    /// Input for MySqlHdl: where the connection file is, the key and initialization vector that
    /// decrypt it, and which named entry to open.
    /// </summary>
    public class MySqlValues
    {
        public MySqlValues()
        {

        }
        public String ConnectFile { get; set; }
        public Byte[] Key { get; set; }
        public Byte[] InitVector { get; set; }
        /// <summary>
        /// Compared case-sensitively with MySqlCon.Name in fktOpenCon.
        /// </summary>
        public String ConnectionName { get; set; }
    }

    /// <summary>
    /// One connection entry as read from the file; property names must match the column names of
    /// hFktGetNewConnectDataTable for the reflection copies to work.
    /// </summary>
    public class MySqlCon
    {
        public MySqlCon()
        {
            // initiale werte aus der DataTable;
            Encrypt = false;
            PersistSecurityInfo = false;
            TrustServerCertificate = false;
            ConnectTimeout = 10;
            MultipleActiveResultSets = true;
        }

        public String Name { get; set; }
        public String User { get; set; }
        public String Passwort { get; set; }
        public String Server { get; set; }
        public String DataBase { get; set; }
        /// <summary>
        /// Kept as text; fktOpenCon parses it into MySqlHdl.lastDbCheck.
        /// </summary>
        public String lastDbCheck { get; set; }
        /// <summary>
        /// When null or empty, fktOpenCon leaves the port out of the connection string.
        /// </summary>
        public String Port { get; set; }
        public Boolean Encrypt { get; set; }
        public Boolean PersistSecurityInfo { get; set; }
        public Boolean TrustServerCertificate { get; set; }
        public int ConnectTimeout { get; set; }
        public Boolean MultipleActiveResultSets { get; set; }

    }
}
