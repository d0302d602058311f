/*
 * Wraps one SqlConnection to a SQL Server database and offers table, scalar, stored-procedure and
 * write helpers around it, with a retry when a call is aborted by a deadlock. The connection is
 * built either from a raw connection string or from an encrypted connection file, whose XML rows
 * are mapped onto MsSqlCon objects and matched by name. Stored-procedure helpers first read the
 * procedure's parameter names from INFORMATION_SCHEMA and bind the caller's values to them by
 * position. Read helpers and write helpers each keep a deadlock counter on the instance, retry a
 * deadlocked call after a one-second pause and give up with one shared timeout exception once the
 * counter reaches three. Scalar, return-code and committing write helpers close the connection
 * when they finish, while the table readers do not close it themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Security.AccessControl;
using zClassDbConnect;

namespace zClassMsSqlHdl 
{
    /// <summary>
    /// Holds one connection per instance, and every helper works on the field con, so a null con
    /// makes the helpers fail. Disposing the instance releases that connection.
    /// </summary>
    public class MsSqlHdl : IDisposable
    {
        /// <summary>
        /// One exception object shared by all helpers. It is thrown when a deadlock retry chain
        /// reaches its limit, or when a different error follows earlier deadlock retries in the
        /// same chain.
        /// </summary>
        Exception exDeadlockTimeout = new Exception("Timeout des SQL-Commandos nach Deadlock aufgetreten.");
        /// <summary>
        /// Init values from the first constructor, which also supply the key and init vector used
        /// to decrypt the connection file. This stays null when the connection-string constructor
        /// is used.
        /// </summary>
        private MsSqlValues iV;
        /// <summary>
        /// The single connection every helper uses. It is null until a constructor creates it, and
        /// a failed Open leaves an unopened instance here.
        /// </summary>
        private SqlConnection con;
        /// <summary>
        /// Deadlock retries of the read helpers, which cover table, scalar and return-code queries.
        /// It is reset to 0 on success and whenever a SqlException is passed on, so it only counts
        /// within one retry chain.
        /// </summary>
        private int iDeadlockCounterGet = 0;
        /// <summary>
        /// Separate from the read counter, so write retries and read retries are counted
        /// independently of each other.
        /// </summary>
        private int iDeadlockCounterSet = 0;
        /// <summary>
        /// Set only by the two fktOpenCon methods: false before each attempt and true once Open
        /// succeeds. Later opens and closes done by the helpers do not update it.
        /// </summary>
        public bool connectionIsOpen = false;
        private bool disposedValue;
        /// <summary>
        /// True once the resolved or fallback connection file exists. False means the init-values
        /// constructor created no connection.
        /// </summary>
        public bool foundConFile = false;
        /// <summary>
        /// Fixed fallback value. It is replaced from the matching file entry's lastDbCheck column
        /// when that entry has a value that parses as a date.
        /// </summary>
        public DateTime lastDbCheck = DateTime.Parse("01.01.2000");

        #region Initial

        /// <summary>
        /// Resolves the connection file, falls back to the default file next to the application,
        /// reads the entries and opens the one named by ConnectionName. When initValues is null or
        /// neither file exists, nothing opens and con stays null.
        /// </summary>
        public MsSqlHdl(MsSqlValues initValues)
        {
            //Variablen initialisieren
            iV = initValues;
            if (iV != null)
            {
                string conFile = iV.ConnectFile;
                conFile = fktGetConFile(conFile);
                // If the resolved path still does not exist, the default file in the application
                // base directory is tried next.
                if (!File.Exists(conFile))
                {
                    // BaseDirectory normally ends with a separator, so GetDirectoryName returns
                    // that directory itself without the trailing separator.
                    conFile = Path.Combine(Path.GetDirectoryName(System.AppDomain.CurrentDomain.BaseDirectory), "connect.nsb");
                }
                if (File.Exists(conFile))
                {
                    foundConFile = true;
                    // A file that cannot be decrypted or parsed yields an empty list. In that case
                    // fktOpenCon finds no match and con stays null.
                    List<MsSqlCon> msSqlCon = fktReadConnectionFile(conFile);
                    // The MultipleActiveResultSets value from initValues overrides the per-entry
                    // value whenever it is not null.
                    fktOpenCon(initValues.ConnectionName, msSqlCon, initValues.MultipleActiveResultSets);
                }
            }
        }

        public MsSqlHdl(String connectionString)
        {
            fktOpenCon(connectionString);
        }

        /// <summary>
        /// Eine Verbindung zu im der ConnecFile benannten Datenbank öffnen.
        /// </summary>
        /// <param name="ConName">Name der Datenbank. Wird mittels Key und InitVector entschlüsselt vom ConnectFile eingelesen</param>
        /// <param name="listMsSqlCon">Aufruf aus der Instanzierung. Prüft, ob der angegebene ConName in der Liste des ConnectFiles enthalten ist.</param>
        /// <param name="MultipleActiveResultSets">Option: Oft weniger performant, aber ggf. notwendig zur Parallelverarbeitung</param>
        private void fktOpenCon(string ConName, List<MsSqlCon> listMsSqlCon, bool? MultipleActiveResultSets)
        {
            // Linear search using ordinal, case-sensitive string equality. Only the first entry
            // whose Name equals ConName is used, because the loop breaks after it. When no entry
            // matches, con and connectionIsOpen are left untouched.
            for (int i = 0; i < listMsSqlCon.Count; i++)
            {

                if (listMsSqlCon[i].Name == ConName)
                {
                    // An existing connection is closed before the field is replaced by the new
                    // one.
                    if (con != null)
                    {
                        con.Close();
                    }

                    connectionIsOpen = false;

                    try
                    {
                        // When the entry's lastDbCheck is null, the field keeps whatever value it
                        // had. Otherwise the value is turned into a string and parsed with the
                        // current culture, falling back to the fixed default when parsing fails.
                        if (listMsSqlCon[i].lastDbCheck != null)
                        {
                            if (DateTime.TryParse(listMsSqlCon[i].lastDbCheck.ToString(), out lastDbCheck))
                            {
                            }
                            else
                            {
                                lastDbCheck = DateTime.Parse("01.01.2000");
                            }
                        }
                    }
                    catch
                    {

                    }
                    
                    //Connection String erstellen
                    SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
                    connBuilder.DataSource = listMsSqlCon[i].Server;
                    // The port is appended after a comma, the SqlClient form for an explicit TCP
                    // port: server db01 with port 1433 gives the data source db01,1433. A null or
                    // empty port leaves the server name alone.
                    if (listMsSqlCon[i].Port != null && listMsSqlCon[i].Port != "") 
                    { 
                        connBuilder.DataSource = connBuilder.DataSource + "," + listMsSqlCon[i].Port;
                    }
                    connBuilder.InitialCatalog = listMsSqlCon[i].DataBase;
                    connBuilder.UserID = listMsSqlCon[i].User;
                    connBuilder.Password = listMsSqlCon[i].Passwort;
                    connBuilder.Encrypt = listMsSqlCon[i].Encrypt;
                    connBuilder.PersistSecurityInfo = listMsSqlCon[i].PersistSecurityInfo;
                    connBuilder.TrustServerCertificate = listMsSqlCon[i].TrustServerCertificate;
                    connBuilder.ConnectTimeout = listMsSqlCon[i].ConnectTimeout;
                    // A non-null argument wins. A null argument falls back to the file entry,
                    // whose column defaults to true when the row leaves it out.
                    connBuilder.MultipleActiveResultSets = MultipleActiveResultSets != null ? (bool)MultipleActiveResultSets : listMsSqlCon[i].MultipleActiveResultSets;

                    //Connection öffnen
                    try
                    {
                        // Open failures are swallowed. con then holds an unopened connection and
                        // connectionIsOpen stays false, so callers have to check that flag.
                        con = new SqlConnection(connBuilder.ToString());
                        con.Open();
                        connectionIsOpen = true;
                    }
                    catch (Exception ex)
                    {
                        string info = ex.Message;
                    }
                    break;
                }

            }
        }

        /// <summary>
        /// Eine Verbindung mittels Verbindungsstring öffnen
        /// </summary>
        /// <param name="connectionString"></param>
        private void fktOpenCon(string connectionString)
        {
            // Same replace-and-open sequence as the named variant, without the file lookup. A
            // malformed connection string or an unreachable server only leaves connectionIsOpen
            // false.
            if (con != null)
            {
                con.Close();
            }

            connectionIsOpen = false;

            //Connection öffnen
            try
            {
                con = new SqlConnection(connectionString);
                con.Open();
                connectionIsOpen = true;
            }
            catch (Exception ex)
            {
                string info = ex.Message;
            }

        }

        /// <summary>
        /// Ermittelt den Pfad der ConnectFile:
        /// Ohne Angabe wird der Standardname im aktuellen Verzeichnis verwendet,
        /// bei einem nicht gefundenen Pfad werden fehlendes Verzeichnis bzw. fehlender Dateiname ergänzt.
        /// </summary>
        /// <param name="conFile"></param>
        /// <returns></returns>
        private String fktGetConFile(String conFile)
        {
            // Returns an existing path unchanged and only repairs paths that are empty or not
            // found on disk.
            String getFile = conFile;

            // A null or empty path gives the default file name in the current working directory,
            // not in the application directory.
            if (getFile == null || getFile == "")
            {
                getFile = Path.Combine(Directory.GetCurrentDirectory(), "connect.nsb");
            }
            else if (!File.Exists(getFile))
            {
                //wenn in connFile ein Pfad gegeben ist, aber die Datei unter der Adresse nicht gefunden wird
                string dir = Path.GetDirectoryName(getFile);
                string file = Path.GetFileName(getFile);
                // A missing path with no extension and no trailing backslash is treated as a
                // directory. For example, C:\cfg becomes C:\cfg\, whose directory part is C:\cfg
                // and whose file part is empty.
                if (Path.GetExtension(file) == "" && getFile.EndsWith("\\") == false)
                    //dann sollte eine File fehlen
                { getFile = getFile + @"\"; dir = Path.GetDirectoryName(getFile); file = Path.GetFileName(getFile); }
                // A bare file name such as other.nsb has an empty directory part, so it is placed
                // in the current working directory.
                if (dir == "")
                    dir = Directory.GetCurrentDirectory();
                // An empty file part gets the default name, so C:\cfg ends up as
                // C:\cfg\connect.nsb. A missing path that has both parts, such as C:\cfg\x.nsb,
                // comes back unchanged, and the constructor then tries its own fallback.
                if (file == "")
                {
                    file = "connect.nsb";
                }
                getFile = Path.Combine(dir, file);
            }

            return getFile;
        }

        private List<MsSqlCon> fktReadConnectionFile(string connectFile)
        {
            // Any failure in decryption or XML parsing is swallowed, and the empty list is
            // returned.
            List<MsSqlCon> msSqlCons = new List<MsSqlCon>();

            try
            {
                //connect.nsb Datei zum DataTable
                string content = cryptFile.DecryptTextFromFile(connectFile, iV.Key, iV.InitVector);
                // The typed table is added to the DataSet before ReadXml, so rows in the table's
                // element name SqlConnections load into its typed columns and pick up their
                // default values.
                DataTable connectDataTable = hFktGetNewConnectDataTable();
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(connectDataTable);
                dataSet.ReadXml(new StringReader(content));
                if (dataSet.Tables.Count > 0)
                    msSqlCons = fktGetListMsSqConnectionFromDataTable(dataSet.Tables[0]);
            }
            catch
            {

            }

            return msSqlCons;


        }

        private List<MsSqlCon> fktGetListMsSqConnectionFromDataTable(DataTable dataTable)
        {
            List<MsSqlCon> msSqlCons = new List<MsSqlCon>();
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Only rows whose ServerTyp is exactly MSSql become MsSqlCon objects. Entries of
                // other server types in the same file are skipped.
                if (dataTable.Rows[i]["ServerTyp"].ToString() == "MSSql")
                {
                    MsSqlCon rc = new MsSqlCon();
                    // Each column is copied by reflection to the property of the same name. The
                    // column names in hFktGetNewConnectDataTable therefore have to match the
                    // MsSqlCon property names.
                    for (int col = 0; col < dataTable.Columns.Count; col++)
                    {
                        string propertyName = dataTable.Columns[col].ColumnName;
                        try
                        {
                            // DBNull is turned into null before it is assigned.
                            object value = dataTable.Rows[i][col] != DBNull.Value ? dataTable.Rows[i][col] : null;
                            // For a column with no matching property, GetProperty returns null and
                            // SetValue throws. That case and any type mismatch are caught per
                            // column, so the remaining columns are still copied.
                            rc.GetType().GetProperty(propertyName).SetValue(rc, value);
                        }
                        catch (Exception ex)
                        {
                            string info = ex.Message;
                        }
                    }
                    msSqlCons.Add(rc);
                }
            }
            return msSqlCons;
        }

        /// <summary>
        /// Builds the empty, typed schema of the connection file. It has string columns for name,
        /// credentials, server, database, type, lastDbCheck and port, plus typed option columns
        /// with defaults. It is public, so code outside this class can build the same schema.
        /// </summary>
        public DataTable hFktGetNewConnectDataTable()
        {
            DataTable dt = new DataTable("SqlConnections")
            { Columns = { "Name", "User", "Passwort", "Server", "DataBase", "ServerTyp", "lastDbCheck", "Port",
              { "Encrypt", typeof( bool)} } };

            // The defaults fill in options a row leaves out: encryption, persisted security info
            // and certificate trust off, a 10-second connect timeout, and multiple active result
            // sets on.
            dt.Columns["Encrypt"].DefaultValue = false;
            dt.Columns.Add("PersistSecurityInfo", typeof(bool));
            dt.Columns["PersistSecurityInfo"].DefaultValue = false;
            dt.Columns.Add("TrustServerCertificate", typeof(bool));
            dt.Columns["TrustServerCertificate"].DefaultValue = false;
            dt.Columns.Add("ConnectTimeout", typeof(int));
            dt.Columns["ConnectTimeout"].DefaultValue = 10;
            dt.Columns.Add("MultipleActiveResultSets", typeof(bool));
            dt.Columns["MultipleActiveResultSets"].DefaultValue = true;

            return dt;
        }

        /// <summary>
        /// Passes content, target file, key and init vector to cryptFile.EncryptTextToFile. Any
        /// exception reaches the caller unchanged.
        /// </summary>
        public void hFktSaveCryptedFile(String file, String content, byte[] key, byte[] initVector)
        {
            try
            {
                cryptFile.EncryptTextToFile(content, file, key, initVector);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the text decrypted by the same cryptFile call the constructor uses, but with the
        /// caller's key and init vector. Errors are not caught here.
        /// </summary>
        public String hFktOpenCryptedFile(String file, byte[] key, byte[] initVector)
        {
            return cryptFile.DecryptTextFromFile(file, key, initVector);
        }

        #endregion Initial

        #region Database-Access
        public DateTime zFktGetSQLDateTime()
        {
            // Reads the server clock with select getdate(). The value is turned into a string and
            // parsed back with the current culture, and the scalar helper closes the connection
            // afterwards.
            return DateTime.Parse(zFktGetSkalarFromSQL("select getdate()").ToString());
        }

        /// <summary>
        /// Exposes the shared connection, for example to begin a transaction that is then passed to
        /// the transaction-aware helpers.
        /// </summary>
        public SqlConnection Connection
        {
            get { return con; }
        }

        public bool zFktVerbindungTesten()
        {
            // Opens the connection if needed, notes its state and closes it again, so the
            // connection is closed afterwards even if it was open before the test. With a null
            // con, reading State throws and the catch returns false.
            try
            {
                zFktVerbindungOeffnen();
                ConnectionState state = con.State;
                zFktVerbindungSchliessen();
                if (state == ConnectionState.Open)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Close is attempted once more. Errors from that attempt are ignored, so the
                // method still returns false.
                try
                {
                    zFktVerbindungSchliessen();
                }
                catch
                {

                }
                return false;
            }
        }

        #region Verbindung zur DB öffnen

        void zFktVerbindungOeffnen()
        {

            try
            {
                // Opens only when con exists and is not already open. A null con is skipped
                // silently, so the failure shows up at the command that runs next.
                if (con != null && con.State != ConnectionState.Open)
                {
                    con.Open();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        void zFktVerbindungSchliessen()
        {

            try
            {
                // Closes whenever the state is anything other than Closed.
                if (con != null && con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Abfragen

        #region Prozedur

        public DataTable zFktGetDataFromProc(String paProzedur, String paSQLParam)
        {
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter("execute " + paProzedur + " " + paSQLParam, con);

                da.Fill(dt);

                // Success ends a retry chain, so the next deadlock starts counting from zero
                // again.
                iDeadlockCounterGet = 0;
                return dt;
            }
            catch (SqlException exSQL)
            {
                // A deadlock is recognised only when both the fixed error code and the word
                // Deadlock in the message match.
                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    // Trace: the first deadlock sets the counter to 1 and retries, and the second
                    // sets it to 2 and retries. The third sets it to 3 and lands in the else
                    // branch, so there are at most three attempts with two one-second pauses.
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        // The pause blocks the calling thread. The retry is a recursive call with
                        // the same arguments and shares this instance's counter.
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetDataFromProc(paProzedur, paSQLParam);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        // At this point the counter is at least 3, so this branch resets it and
                        // throws the shared timeout exception.
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Exception durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    // A non-deadlock error after one or two deadlock retries is reported as the
                    // timeout exception. Without earlier retries, the SqlException itself is
                    // rethrown.
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Exception durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the SqlException handler do not reach this clause. It
                // only handles other exception types.
                throw ex;

            }

        }

        public DataTable zFktGetDataFromProc(String paProzedur)
        {
            // With no parameter text, the command is execute, then the name and a trailing space.
            return zFktGetDataFromProc(paProzedur, "");
        }

        public DataTable zFktGetDataFromProc(String paProzedur, string[] paSQLParam)
        {
            try
            {
                // A string[] converts to object[] by array covariance. This overload uses a
                // 30-second command timeout.
                object[] param = paSQLParam;
                return zFktGetDataFromProc(paProzedur, param, 30);
            }
            catch (Exception exceptFktP)
            {
                throw exceptFktP;
            }
        }

        public DataTable zFktGetDataFromProc(String paProzedur, string[] paSQLParam, int paTimeout)
        {
            try
            {
                object[] param = paSQLParam;
                // Same conversion, but with the caller's timeout.
                return zFktGetDataFromProc(paProzedur, param, paTimeout);
            }
            catch (Exception exceptFktPTm)
            {
                throw exceptFktPTm;
            }
        }

        public DataTable zFktGetDataFromProc(String paProzedur, object[] paSQLParam)
        {
            try
            {
                // Without a timeout, the object[] overload allows 360 seconds, while the string[]
                // overload uses 30 seconds.
                return zFktGetDataFromProc(paProzedur, paSQLParam, 360);
            }
            catch (Exception exceptFktP)
            {
                throw exceptFktP;
            }
        }

        /// <summary>
        /// Binds values to procedure parameters by position. The names come from INFORMATION_SCHEMA
        /// in ordinal order, and the i-th value goes to the i-th name.
        /// </summary>
        public DataTable zFktGetDataFromProc(String paProzedur, object[] paSQLParam, int paTimeout)
        {
            try
            {
                DataTable dt = new DataTable();

                SqlDataAdapter daParam = new SqlDataAdapter("SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION", con);
                // Schema and brackets are stripped for the lookup: dbo.[GetOrders] gives
                // [GetOrders] after the last dot, then GetOrders. A name without a dot keeps its
                // full text, because LastIndexOf returns -1 and Substring then starts at 0.
                daParam.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart('[').TrimEnd(']'));
                daParam.Fill(dt);

                DataTable dtReturn = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(paProzedur, con);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;

                int i = 0;
                // More values than declared parameters makes dt.Rows[i] throw an exception that is
                // not a SqlException. Fewer values leave the remaining parameters unsent, so the
                // procedure's own defaults apply, or SQL Server reports the missing parameter.
                foreach (object p in paSQLParam)
                {
                    // PARAMETER_NAME already includes the leading @, so it serves directly as the
                    // SqlParameter name. AddWithValue infers the SQL type from the .NET value.
                    da.SelectCommand.Parameters.AddWithValue(dt.Rows[i][0].ToString(), p);
                    i++;
                }
                // Only the procedure call gets paTimeout. The parameter lookup runs with the
                // command's default timeout.
                da.SelectCommand.CommandTimeout = paTimeout;
                da.Fill(dtReturn);

                iDeadlockCounterGet = 0;
                return dtReturn;

            }
            catch (SqlException exSQL)
            {
                // Same deadlock handling as the text overload. A retry repeats the parameter
                // lookup as well.
                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetDataFromProc(paProzedur, paSQLParam, paTimeout);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Exception durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Exception durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }

        }
        #endregion

        #region SQL

        //Daten aus DB abfragen
        public DataTable zFktGetDataFromSQL(string paSql)
        {
            try
            {
                // Defaults are a 30-second timeout, no transaction and FillSchema on.
                return zFktGetDataFromSQL(paSql, 30);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Daten aus DB abfragen
        public DataTable zFktGetDataFromSQL(string paSql, int paTimeout)
        {
            try
            {
                return zFktGetDataFromSQL(paSql, paTimeout, null, true);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public DataTable zFktGetDataFromSQL(string paSql, int paTimeout, SqlTransaction paTrans, bool paUseFillSchema)
        {
            // Creates a throwaway adapter for paSql and disposes it after the fill returns.
            SqlDataAdapter da = new SqlDataAdapter(paSql, con);
            // errorCount starts at 0, which gives the full budget of generic retries.
            DataTable dt = zFktGetDataFromSQL(ref da, paTimeout, paTrans, paUseFillSchema, 0);
            da.Dispose();
            return dt;
        }

        //Daten aus DB abfragen
        public DataTable zFktGetDataFromSQL(ref SqlDataAdapter paSqlDataAdapter, int paTimeout, SqlTransaction paTrans, bool paUseFillSchema, int errorCount = 0)
        {

            // Works on a caller-supplied adapter, so the same adapter, with its select command,
            // can later be passed to zFktSetData with a DataTable for updates.
            try
            {
                // The table is named Table1 whatever the query is.
                DataTable dt = new DataTable("Table1");

                // The select command is always rebound to this instance's connection, whatever
                // connection it had before.
                paSqlDataAdapter.SelectCommand.Connection = con;
                paSqlDataAdapter.SelectCommand.CommandTimeout = paTimeout;

                // The connection is opened explicitly and is not closed at the end, so it stays
                // open after the read.
                zFktVerbindungOeffnen();

                // The transaction has to be set whenever one is pending on the connection, because
                // SqlClient rejects commands on such a connection that do not carry it.
                if (paTrans != null)
                {
                    paSqlDataAdapter.SelectCommand.Transaction = paTrans;
                }

                if (paUseFillSchema)
                {
                    // FillSchema with SchemaType.Mapped copies column types, lengths and primary
                    // keys into dt before the data arrives, so rows can later be found by key.
                    paSqlDataAdapter.FillSchema(dt, SchemaType.Mapped);
                }
                // A second check before Fill reopens the connection if it is closed at this point.
                if (con.State == ConnectionState.Closed)
                {
                    con.Open();
                }
                paSqlDataAdapter.Fill(dt);

                iDeadlockCounterGet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return dt;
            }
            catch (SqlException exSQL)
            {
                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetDataFromSQL(ref paSqlDataAdapter, paTimeout, paTrans, paUseFillSchema, 0);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Exception durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Exception durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions that are not SQL errors get their own retries. errorCount values 0 to
                // 3 retry after one second, and the fifth failure is rethrown, so there are up to
                // five attempts. A deadlock retry above passes 0 and so restarts this count.
                if (errorCount < 4)
                {
                    errorCount++;
                    System.Threading.Thread.Sleep(1000);
                    return zFktGetDataFromSQL(ref paSqlDataAdapter, paTimeout, paTrans, paUseFillSchema, errorCount);
                }
                else
                {
                    throw ex;
                }
            }

        }

        #endregion

        #region Skalar gilt für SQL-Scalar und Prozedur-Scalar im Rückgabewert

        #region Prozedur

        //SkalarWert (also einzelner Wert) aus DB abfragen
        public object zFktGetSkalarFromProc(String paProzedur)
        {
            // With empty parameter text, the command is exec, then the name and a space.
            return zFktGetSkalarFromProc(paProzedur, "");
        }

        public object zFktGetSkalarFromProc(String paProzedur, String paSQLParam)
        {
            try
            {
                // Text command with raw parameter text, as in the table variant. ExecuteScalar
                // returns the first column of the first row, or null when there is no row.
                SqlCommand sqlComm = new SqlCommand("exec " + paProzedur + " " + paSQLParam, con);
                sqlComm.CommandType = CommandType.Text;

                zFktVerbindungOeffnen();

                Object skalarRueck = sqlComm.ExecuteScalar();

                iDeadlockCounterGet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return skalarRueck;
            }
            catch (SqlException exSQL)
            {

                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetSkalarFromProc(paProzedur, paSQLParam);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                // The finally closes the connection after every outcome, including success, even
                // if it was open before the call. In a deadlock retry, the inner call has already
                // closed it, so this close finds it closed.
                try
                {
                    zFktVerbindungSchliessen();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Positional binding as in zFktGetDataFromProc. The lookup's Fill manages the connection
        /// itself, and the explicit open only comes before ExecuteScalar.
        /// </summary>
        public object zFktGetSkalarFromProc(String paProzedur, object[] paSQLParam)
        {
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter daParam = new SqlDataAdapter("SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION", con);
                daParam.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart('[').TrimEnd(']'));
                daParam.Fill(dt);

                SqlCommand sqlComm = new SqlCommand(paProzedur, con);
                sqlComm.CommandType = CommandType.StoredProcedure;

                int i = 0;
                foreach (object p in paSQLParam)
                {
                    sqlComm.Parameters.AddWithValue(dt.Rows[i][0].ToString(), p);
                    i++;
                }

                zFktVerbindungOeffnen();

                Object skalarRueck = sqlComm.ExecuteScalar();

                iDeadlockCounterGet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return skalarRueck;
            }
            catch (SqlException exSQL)
            {
                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetSkalarFromProc(paProzedur, paSQLParam);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }

            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                // Same unconditional close as in the text variant.
                try
                {
                    zFktVerbindungSchliessen();
                }
                catch
                {

                }
            }

        }

        public object zFktGetSkalarFromProc(String paProzedur, string[] paSQLParam)
        {
            object[] param = paSQLParam;
            // The string[] is forwarded as object[], so this overload shares the lookup and the
            // retry logic.
            return zFktGetSkalarFromProc(paProzedur, param);
        }

        /// <summary>
        /// Returns the procedure's RETURN value rather than a result set or a row count, and closes
        /// the connection afterwards.
        /// </summary>
        public int zFktGetReturnFromProc(String paProzedur, object[] paSQLParam)
        {
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter daParam = new SqlDataAdapter("SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION", con);
                daParam.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart('[').TrimEnd(']'));
                daParam.Fill(dt);

                SqlCommand sqlComm = new SqlCommand(paProzedur, con);
                sqlComm.CommandType = CommandType.StoredProcedure;

                zFktVerbindungOeffnen();

                int i = 0;
                foreach (object p in paSQLParam)
                {
                    sqlComm.Parameters.AddWithValue(dt.Rows[i][0].ToString(), p);
                    i++;
                }

                // A ReturnValue parameter named @RETVAL receives the integer from the procedure's
                // RETURN statement. A procedure that ends without RETURN yields 0.
                sqlComm.Parameters.Add("@RETVAL", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                sqlComm.ExecuteNonQuery();
                // The value is available once ExecuteNonQuery has completed, and the cast expects
                // an int.
                int intReturn = (int)sqlComm.Parameters["@RETVAL"].Value;

                iDeadlockCounterGet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return intReturn;
            }
            catch (SqlException exSQL)
            {
                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetReturnFromProc(paProzedur, paSQLParam);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                try
                {
                    zFktVerbindungSchliessen();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Transaction-aware variant. With paUseCommit true it owns the transaction: it commits on
        /// success, rolls back on errors that are not SqlExceptions, retries deadlocks in a new
        /// transaction and closes the connection. With false, the caller owns paTrans and the
        /// connection stays open for further commands.
        /// </summary>
        public int zFktGetReturnFromProc(String paProzedur, object[] paSQLParam, SqlTransaction paTrans, bool paUseCommit)
        {
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter daParam = new SqlDataAdapter("SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION", con);
                daParam.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart('[').TrimEnd(']'));
                // The lookup has to carry the transaction too, because commands on a connection
                // with a pending local transaction are rejected without it.
                daParam.SelectCommand.Transaction = paTrans;
                daParam.Fill(dt);

                SqlCommand sqlComm = new SqlCommand(paProzedur, con);
                sqlComm.CommandType = CommandType.StoredProcedure;

                // This open matters when there is no transaction. With paTrans the connection is
                // already open, since BeginTransaction needs an open connection.
                zFktVerbindungOeffnen();

                if (paTrans != null)
                {
                    sqlComm.Transaction = paTrans;
                }

                int i = 0;
                foreach (object p in paSQLParam)
                {
                    sqlComm.Parameters.AddWithValue(dt.Rows[i][0].ToString(), p);
                    i++;
                }

                sqlComm.Parameters.Add("@RETVAL", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                sqlComm.ExecuteNonQuery();
                int intReturn = (int)sqlComm.Parameters["@RETVAL"].Value;

                // Commits only in owning mode. A null paTrans means the procedure ran in
                // autocommit.
                if (paUseCommit && paTrans != null)
                {
                    paTrans.Commit();
                }

                iDeadlockCounterGet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return intReturn;
            }
            catch (SqlException exSQL)
            {
                // Deadlock retries happen only in owning mode. A caller-owned transaction gets the
                // exception back at once.
                if (paUseCommit)
                {
                    if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                    {
                        iDeadlockCounterGet++;
                        if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                        {
                            System.Threading.Thread.Sleep(1000);
                            //Funktion erneut aufrufen
                            SqlTransaction trans = con.BeginTransaction();
                            // The retry runs in a fresh unnamed transaction on the same
                            // connection. The recursive call commits that transaction and closes
                            // the connection.
                            return zFktGetReturnFromProc(paProzedur, paSQLParam, trans, paUseCommit);
                        }
                        else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                        {
                            if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                            {
                                iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                                throw exDeadlockTimeout;
                            }
                            else
                            {
                                iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                                throw exSQL;
                            }
                        }
                    }
                    else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }

                }
                else
                {
                    // In caller-owned mode there is no retry, only the same choice between the
                    // timeout exception and the original one.
                    if (iDeadlockCounterGet > 0)
                    {
                        iDeadlockCounterGet = 0;
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0;
                        throw exSQL;
                    }
                }

            }
            catch (Exception ex)
            {

                // Only exceptions that are not SqlExceptions reach this rollback. SqlExceptions
                // leave through the handler above.
                if (paUseCommit && paTrans != null) { paTrans.Rollback(); } throw ex;
            }
            finally
            {
                try
                {
                    // In caller-owned mode the connection is left open for the caller's
                    // transaction.
                    if (paUseCommit)
                    {
                        zFktVerbindungSchliessen();
                    }
                }
                catch
                {

                }
            }
        }


        public int zFktGetReturnFromProc(String paProzedur, string paSQLParam)
        {
            // Always throws. A single parameter string is not accepted for return codes, and the
            // message reports a wrong parameter type.
            throw new Exception("zFktGetReturnFromProc - wird mit dem falschen Parameter-Datentyp aufgerufen");
        }

        #endregion

        #region SQL

        //SkalarWert (also einzelner Wert) aus DB abfragen
        public object zFktGetSkalarFromSQL(String SQLCommand)
        {
            try
            {

                // Runs any SQL text and returns its scalar, with the same deadlock handling and a
                // close in finally. No timeout is set, so the SqlCommand default of 30 seconds
                // applies.
                SqlCommand sqlComm = new SqlCommand(SQLCommand, con);

                zFktVerbindungOeffnen();

                Object skalarRueck = sqlComm.ExecuteScalar();

                iDeadlockCounterGet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return skalarRueck;
            }
            catch (SqlException exSQL)
            {
                if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                {
                    iDeadlockCounterGet++;
                    if (iDeadlockCounterGet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                    {
                        System.Threading.Thread.Sleep(1000);
                        //Funktion erneut aufrufen
                        return zFktGetSkalarFromSQL(SQLCommand);
                    }
                    else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                    {
                        if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }

                }
                else //Exception ist nicht von Deadlock erstellt und wird nun durchgelassen
                {
                    if (iDeadlockCounterGet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterGet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;

            }
            finally
            {
                try
                {
                    zFktVerbindungSchliessen();
                }
                catch
                {

                }
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #region Updates
        /// <summary>
        /// Pushes DataTable changes through an adapter. Inserted, modified and deleted rows go
        /// through its insert, update and delete commands, and the number of rows affected is
        /// returned.
        /// </summary>
        public int zFktSetData(ref DataTable dt, ref SqlDataAdapter sqlData)
        {
            try
            {
                // Commands without a connection are bound to this instance's connection. Commands
                // that already have one keep it.
                if (sqlData.InsertCommand != null && sqlData.InsertCommand.Connection == null)
                {
                    sqlData.InsertCommand.Connection = con;
                }

                if (sqlData.UpdateCommand != null && sqlData.UpdateCommand.Connection == null)
                {
                    sqlData.UpdateCommand.Connection = con;
                }

                if (sqlData.SelectCommand != null && sqlData.SelectCommand.Connection == null)
                {
                    sqlData.SelectCommand.Connection = con;
                }

                if (sqlData.DeleteCommand != null && sqlData.DeleteCommand.Connection == null)
                {
                    sqlData.DeleteCommand.Connection = con;
                }

                int rc = 0;

                // A null table returns 0 without touching the database. Update opens a closed
                // connection itself and closes it again.
                if (dt != null)
                {
                    rc = sqlData.Update(dt);
                }
                return rc;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public int zFktSetData(string paSqlString, int timeout = 30)
        {
            try
            {
                int insertedID = 0;
                // Plain statement with no transaction and the commit flag set. The inserted
                // identity is discarded.
                return zFktSetData(paSqlString, null, ref insertedID, timeout, true);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        public int zFktSetData(string paSqlString, string transaction)
        {
            try
            {
                int insertedID = 0;
                // Named transaction with a 120-second timeout.
                return zFktSetData(paSqlString, transaction, ref insertedID, 120);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        public int zFktSetData(string paSqlString, string paTransaction, ref int paInsertedID, int paTimeout)
        {
            SqlTransaction trans = null;
            // A non-empty name starts a named transaction. A null or empty name runs without one.
            if (paTransaction != null && paTransaction.Length > 0)
            {
                // BeginTransaction needs an open connection, so the connection is opened first.
                zFktVerbindungOeffnen();
                trans = con.BeginTransaction(paTransaction); //Provider.SQL

            }

            // Always passes paUseCommit true, so the core method commits the transaction and
            // closes the connection.
            return zFktSetData(paSqlString, trans, ref paInsertedID, paTimeout, true);
        }

        /// <summary>
        /// Runs paSqlString as one batch followed by SELECT SCOPE_IDENTITY(). It returns the rows
        /// affected and writes the new identity into paInsertedID when there is one.
        /// </summary>
        public int zFktSetData(string paSqlString, SqlTransaction paTrans, ref int paInsertedID, int paTimeout, bool paUseCommit)
        {
            int intReturn = 0;

            try
            {
                SqlCommand sqlComm = new SqlCommand(paSqlString, con);
                sqlComm.CommandTimeout = paTimeout;

                zFktVerbindungOeffnen();

                if (paTrans != null)
                {
                    sqlComm.Transaction = paTrans;
                }

                // SCOPE_IDENTITY() in the same batch: in a batch of its own it is always NULL.
                sqlComm.CommandText = paSqlString + ";SELECT SCOPE_IDENTITY()";
                // For an INSERT, the first result set is the one-row SCOPE_IDENTITY() select. A
                // statement that returns rows itself would put its own result first, and reader[0]
                // would read that instead.
                SqlDataReader reader = sqlComm.ExecuteReader();
                reader.Read();
                object insertedID = reader[0];
                reader.Close();
                // RecordsAffected is read after Close, when it holds the total of all INSERT,
                // UPDATE and DELETE statements in the batch; SELECT statements do not count. For
                // example, an UPDATE touching three rows returns 3.
                intReturn = reader.RecordsAffected;

                // SCOPE_IDENTITY() is NULL when the batch inserted no identity value, and
                // paInsertedID is then left unchanged. Otherwise the numeric value is converted,
                // and a value outside the Int32 range makes Convert.ToInt32 throw.
                if (insertedID != DBNull.Value)
                    paInsertedID = Convert.ToInt32(insertedID);

                if (paUseCommit && paTrans != null)
                {
                    paTrans.Commit();
                }

                // A successful write resets only the write counter.
                iDeadlockCounterSet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return intReturn;
            }
            catch (SqlException exSQL)
            {
                if (paUseCommit)
                {
                    if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                    {
                        iDeadlockCounterSet++;
                        if (iDeadlockCounterSet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                        {
                            System.Threading.Thread.Sleep(1000);
                            //Funktion erneut aufrufen
                            SqlTransaction trans = con.BeginTransaction();
                            // The deadlock retry runs in a new unnamed transaction, even when the
                            // first attempt ran without one.
                            return zFktSetData(paSqlString, trans, ref paInsertedID, paTimeout, paUseCommit);
                        }
                        else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                        {
                            if (iDeadlockCounterSet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                            {
                                iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                                throw exDeadlockTimeout;
                            }
                            else
                            {
                                iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                                throw exSQL;
                            }
                        }
                    }
                    else
                    {
                        if (iDeadlockCounterSet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else
                {
                    // Without paUseCommit, the SqlException is rethrown with no retry, or the
                    // timeout exception is thrown if earlier retries happened.
                    if (iDeadlockCounterSet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                    {
                        iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rollback happens only in owning mode and only for exceptions that are not
                // SqlExceptions.
                if (paUseCommit && paTrans != null) { paTrans.Rollback(); } throw ex;

            }
            finally
            {
                try
                {
                    // The connection stays open when the caller owns the transaction.
                    if (paUseCommit)
                    {
                        zFktVerbindungSchliessen();
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Variant that returns the identity as an object. It always wraps the batch in its own
        /// transaction, named when paTransaction is non-empty, and it has no deadlock retry.
        /// </summary>
        public int zFktSetData(string paSqlString, string paTransaction, ref object paInsertedID, int paTimeout)
        {
            int intReturnValue = 0;
            SqlTransaction trans = null;

            try
            {

                SqlCommand sqlComm = new SqlCommand(paSqlString, con);
                sqlComm.CommandTimeout = paTimeout;

                // The connection is opened first, since BeginTransaction requires an open
                // connection.
                zFktVerbindungOeffnen();
                if (paTransaction != null && paTransaction.Length > 0)
                {
                    trans = con.BeginTransaction(paTransaction);
                }
                else
                {
                    trans = con.BeginTransaction();
                }
                sqlComm.Transaction = trans;



                sqlComm.CommandText = paSqlString + ";SELECT SCOPE_IDENTITY()";
                SqlDataReader reader = sqlComm.ExecuteReader();
                reader.Read();
                object insertedID = reader[0];
                reader.Close();
                intReturnValue = reader.RecordsAffected;

                // When an identity was produced, the return value is forced to 1 whatever
                // RecordsAffected said; without one it stays the affected-row count. paInsertedID
                // receives the raw value, which SqlClient delivers as a decimal for
                // SCOPE_IDENTITY().
                if (insertedID != DBNull.Value)
                {
                    paInsertedID = insertedID;
                    intReturnValue = 1;
                }

                trans.Commit();
                return intReturnValue;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    // A named transaction is rolled back by the same name, which Rollback(string)
                    // accepts as a transaction or savepoint name.
                    if (paTransaction != null && paTransaction.Length > 0)
                    {
                        trans.Rollback(paTransaction);
                    }
                    else
                    {
                        trans.Rollback();
                    }
                }
                throw ex;
            }
            finally
            {
                try
                {
                    // Always closes, since the transaction is created and finished inside this
                    // method.
                    zFktVerbindungSchliessen();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Prozedur ausführen. Rückgabe ist das Ergebnis von ExecuteNonQuery (Anzahl betroffener Zeilen).
        /// </summary>
        /// <param name="paProzedur"></param>
        /// <param name="paSQLParam"></param>
        /// <param name="paTrans"></param>
        /// <param name="paUseCommit"></param>
        /// <returns></returns>
        public int zFktSetData(String paProzedur, object[] paSQLParam, SqlTransaction paTrans, bool paUseCommit)
        {
            // Procedure form of the write path, with positional parameter binding and the same
            // owning and caller-owned modes as zFktGetReturnFromProc with a transaction.
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter daParam = new SqlDataAdapter("SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION", con);
                daParam.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart('[').TrimEnd(']'));
                // The lookup joins paTrans so it can run on a connection that has a pending
                // transaction.
                daParam.SelectCommand.Transaction = paTrans;
                daParam.Fill(dt);

                SqlCommand sqlComm = new SqlCommand(paProzedur, con);
                sqlComm.CommandType = CommandType.StoredProcedure;

                zFktVerbindungOeffnen();

                if (paTrans != null)
                {
                    sqlComm.Transaction = paTrans;
                }

                int i = 0;
                foreach (object p in paSQLParam)
                {
                    sqlComm.Parameters.AddWithValue(dt.Rows[i][0].ToString(), p);
                    i++;
                }

                // Returns ExecuteNonQuery's row count, which is -1 when the procedure sets NOCOUNT
                // ON.
                int intReturn = sqlComm.ExecuteNonQuery();

                if (paUseCommit && paTrans != null)
                {
                    paTrans.Commit();
                }

                iDeadlockCounterSet = 0; //erfolgreich durchgelaufen, Deadlock-Counter resetten
                return intReturn;
            }
            catch (SqlException exSQL)
            {
                if (paUseCommit)
                {
                    if (exSQL.ErrorCode == -2146232060 && exSQL.Message.Contains("Deadlock")) //Wurde die SQL-Abfrage wegen Deadlock abgebrochen muss erneut aufgerufen werden
                    {
                        iDeadlockCounterSet++;
                        if (iDeadlockCounterSet < 3) //die SQL-Abfrage hatte Deadlock, hier zur erneuten Abfrage verzweigen
                        {
                            System.Threading.Thread.Sleep(1000);
                            //Funktion erneut aufrufen
                            SqlTransaction trans = con.BeginTransaction();
                            // The retry starts a fresh transaction and repeats the parameter
                            // lookup.
                            return zFktSetData(paProzedur, paSQLParam, trans, paUseCommit);
                        }
                        else //das ist der 2. Durchlauf bzw. die SQL-Abfrage hatte wieder Deadlock
                        {
                            if (iDeadlockCounterSet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                            {
                                iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                                throw exDeadlockTimeout;
                            }
                            else
                            {
                                iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                                throw exSQL;
                            }
                        }
                    }
                    else
                    {
                        if (iDeadlockCounterSet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                        {
                            iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exDeadlockTimeout;
                        }
                        else
                        {
                            iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                            throw exSQL;
                        }
                    }
                }
                else
                {
                    if (iDeadlockCounterSet > 0) //Deadlock wird hier bei 2. Durchlauf beendet und Vorherige Ursache durchgelassen
                    {
                        iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exDeadlockTimeout;
                    }
                    else
                    {
                        iDeadlockCounterSet = 0; //Testcounter für Deadlock zurücksetzen
                        throw exSQL;
                    }
                }
            }
            catch (Exception ex)
            {
                if (paUseCommit && paTrans != null)
                {
                    paTrans.Rollback();
                }
                throw ex;
            }

            finally
            {
                try
                {
                    if (paUseCommit)
                    {
                        zFktVerbindungSchliessen();
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Named-transaction wrapper: it opens the connection, begins a transaction with that name
        /// and lets the core method commit, roll back and close.
        /// </summary>
        public int zFktSetData(String paProzedur, object[] paSQLParam, String paTransaction)
        {
            SqlTransaction trans = null;
            if (paTransaction != null && paTransaction.Length > 0)
            {
                zFktVerbindungOeffnen();
                trans = con.BeginTransaction(paTransaction);
            }

            return zFktSetData(paProzedur, paSQLParam, trans, true);
        }

        public int zFktSetData(String paProzedur, object[] paSQLParam)
        {
            try
            {
                // No transaction, but commit mode still closes the connection afterwards.
                return zFktSetData(paProzedur, paSQLParam, null, true);
            }
            catch (Exception exceptFktP)
            {
                throw exceptFktP;
            }
        }

        public int zFktSetData(String paProzedur, string[] paSQLParam)
        {
            // The string[] is passed as object[] and resolves to the four-argument procedure
            // overload, with no transaction.
            return zFktSetData(paProzedur, paSQLParam, null, true);
        }

        #endregion



        /// <summary>
        /// Disposes the connection once, and disposedValue makes later calls do nothing. With
        /// disposing false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    con?.Dispose();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // After disposing, a blocking collection of the generation that holds this object is
            // requested. The optimized mode lets the runtime skip the collection when it judges it
            // unproductive.
            GC.Collect(GC.GetGeneration(this), GCCollectionMode.Optimized, true);
        }
    }
}
