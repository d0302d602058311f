/*
 * Builds one SQL Server connection from an encrypted settings file and runs queries and writes
 * over it. The nested reader decrypts seven Base64 lines, and fktKonstruktor turns them into a
 * connection string without opening the connection. The public methods run ad-hoc text, stored
 * procedures with positional arguments, scalar and return-value calls, and inserts that report
 * SCOPE_IDENTITY(), mostly on that one shared connection, which they open when needed. Procedure
 * overloads look up parameter names in INFORMATION_SCHEMA.PARAMETERS and bind the supplied values
 * in declaration order. Most methods retry a deadlock up to two more times after one-second
 * pauses, counted in two per-instance fields, one for reads and one for writes.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;

namespace RenbeZa.norviRia
{
    /// <summary>
    /// Every query method works on the single connection in con, and the deadlock counters are
    /// instance fields, so all calls on one instance share both.
    /// </summary>
    public class zClassDbsSQL
    {

        /// <summary>
        /// Created once in fktKonstruktor and never replaced; methods open it through
        /// zFktVerbindungOeffnen or let SqlDataAdapter.Fill open and close it.
        /// </summary>
        private SqlConnection con;
        private SqlConnectionStringBuilder conString;
        /// <summary>
        /// Decrypted settings, indexed in file order as fktKonstruktor reads them; the array is
        /// kept after the connection string is built.
        /// </summary>
        private string[] connect;
        /// <summary>
        /// Created with the instance so that fktKonstruktor can read the settings file before
        /// anything else runs.
        /// </summary>
        private zClassDbsCon zInsConnectSQL = new zClassDbsCon();
        /// <summary>
        /// A single exception object, thrown in place of the SQL error when the retry budget runs
        /// out or when a retry fails for another reason, so callers then see this message instead
        /// of the server's.
        /// </summary>
        private Exception exDeadlockTimeout = new Exception("Timeout des SQL-Commandos nach Deadlock aufgetreten.");

        /// <summary>
        /// Counts consecutive deadlocks in the read methods; it is reset to 0 on every success and
        /// on every rethrow, so it only grows across the recursive retries of one call.
        /// </summary>
        private int iDeadlockCounterGet = 0;
        /// <summary>
        /// A separate counter for the write methods, so read and write deadlocks are counted
        /// independently.
        /// </summary>
        private int iDeadlockCounterSet = 0;

        /// <summary>
        /// Reads and decrypts the given settings file and builds the connection without opening it;
        /// any file, Base64, crypto or format error propagates to the caller.
        /// </summary>
        public zClassDbsSQL(string paPfadConnectFile)
        {
            try
            {
                this.fktKonstruktor(paPfadConnectFile);
            }
            catch (SqlException e) { throw e; }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// Same as the path constructor with an empty path, which makes the reader fall back to
        /// zClassDbsSecValues.FileName.
        /// </summary>
        public zClassDbsSQL()
        {
            try
            {
                this.fktKonstruktor("");
            }
            catch (SqlException e) { throw e; }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Order matters: connect must be filled before the builder reads its seven slots.
        /// ConnectTimeout 10 limits each Open attempt to ten seconds, independent of the 30 or 120
        /// second command timeouts used by the query methods.
        /// </summary>
        private void fktKonstruktor(string paPfadConnectFile)
        {
            try
            {
                connect = zInsConnectSQL.Connect(paPfadConnectFile);

                conString = new SqlConnectionStringBuilder();
                conString.DataSource = connect[0];
                conString.InitialCatalog = connect[1];
                conString.UserID = connect[2];
                conString.Password = connect[3];
                // Convert.ToBoolean accepts only "True" or "False" (case-insensitive) and throws
                // FormatException for other text; a null slot gives false.
                conString.Encrypt = Convert.ToBoolean(connect[4]);
                conString.PersistSecurityInfo = Convert.ToBoolean(connect[5]);
                conString.TrustServerCertificate = Convert.ToBoolean(connect[6]);

                conString.ConnectTimeout = 10;

                // The connection object exists from here on but stays closed until a query method
                // opens it.
                con = new SqlConnection(conString.ToString());

            }
            catch (SqlException e) { throw e; }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Asks the server, not the local machine, for its clock through zFktGetSkalarFromSQL,
        /// which closes the connection afterwards. The value goes to text and is parsed back in the
        /// current culture, and the default text form has no fractions of a second, so 10:15:30.723
        /// on the server comes back as 10:15:30.
        /// </summary>
        public DateTime zFktGetSQLDateTime()
        {
            return DateTime.Parse(this.zFktGetSkalarFromSQL("select getdate()").ToString());
        }

        /// <summary>
        /// Exposes the shared connection, for example so a caller can BeginTransaction on it and
        /// pass that transaction to the overloads that take a SqlTransaction.
        /// </summary>
        public SqlConnection Connection
        {
            get { return this.con; }
        }

        /// <summary>
        /// Turns the settings file into plain text: zFktSqlStringAuslesen reads up to seven lines
        /// and Decrypt decodes each one independently with the same derived key and IV.
        /// </summary>
        private class zClassDbsCon
        {
            /// <summary>
            /// All key material is read from zClassDbsSecValues when this object is created;
            /// Decrypt receives it as arguments rather than reading these fields itself.
            /// </summary>
            private string passPhrase = zClassDbsSecValues.passPhrase;        // can be any string
            private string saltValue = zClassDbsSecValues.saltValue;       // can be any string
            private string hashAlgorithm = zClassDbsSecValues.hashAlgorithm;
            private int passwordIterations = zClassDbsSecValues.passwordIterations;          // can be any number
            private string initVector = zClassDbsSecValues.initVector; // must be 16 bytes
            private int keySize = zClassDbsSecValues.keySize;

            /// <summary>
            /// Path-based entry used by the outer constructor; an empty or null path selects the
            /// default file name.
            /// </summary>
            public string[] Connect(string paPfadConnectnsd)
            {
                return this.Decrypt(this.zFktSqlStringAuslesen(paPfadConnectnsd), passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            }

            /// <summary>
            /// Identical to Connect("").
            /// </summary>
            public string[] Connect()
            {
                return this.Decrypt(this.zFktSqlStringAuslesen(""), passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            }

            /// <summary>
            /// Returns a seven-slot array with one raw line per slot. A missing file raises
            /// FileNotFoundException, a file with more than seven lines overruns the array and
            /// throws IndexOutOfRangeException, and a shorter file leaves trailing slots null,
            /// which Decrypt then cannot convert.
            /// </summary>
            private string[] zFktSqlStringAuslesen(string paPfadConnectnsd)
            {
                try
                {
                    string szFile = string.IsNullOrEmpty(paPfadConnectnsd) ? zClassDbsSecValues.FileName : paPfadConnectnsd;
                    string[] szRead = new string[7];
                    //0: Data Source
                    //1: Initial Catalog
                    //2: User ID
                    //3: Password
                    //4: Encrypt
                    //5: PersistSecurityInfo
                    //6: TrustServerCertificate

                    System.IO.FileInfo t = new System.IO.FileInfo(szFile);
                    // Existence is checked before opening so the error message can name the
                    // directory that was searched.
                    if (t.Exists)
                    {
                        System.IO.FileStream fs = new System.IO.FileStream(szFile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        System.IO.StreamReader r = new System.IO.StreamReader(fs);

                        // Read File
                        r.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                        // i is both the slot index and the count of lines read so far.
                        int i = 0;
                        while (!r.EndOfStream)
                        {
                            szRead[i] = r.ReadLine();                     // read line
                            i++;
                        }
                        r.Close();
                        fs.Close();
                    }
                    else
                    {
                        throw new System.IO.FileNotFoundException(zClassDbsSecValues.FileName + " not found in path: " + t.DirectoryName.ToString());
                    }
                    return szRead;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            /// <summary>
            /// Decrypts each Base64 entry with Rijndael in CBC mode, using a key derived from the
            /// pass phrase, salt, hash name and iteration count. The result has the same length as
            /// the input, and slot i of the result comes from slot i of the input.
            /// </summary>
            private string[] Decrypt(string[] szDecrypText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
            {
                // Our decryption string
                string[] szDecryptedText = new string[szDecrypText.Length];

                // The key is derived anew for each entry, but from the same inputs, so every entry
                // is decrypted with the same key. keySize is in bits, so keySize / 8 bytes are
                // taken; for example 256 gives a 32-byte key.
                for (int i = 0; i < szDecryptedText.Length; i++)
                {
                    // convert the init Vector into a byte array
                    byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);

                    // convert our salt value into a byte array
                    byte[] saltValueBytes = System.Text.Encoding.ASCII.GetBytes(saltValue);

                    // convert our cipher text into a byte array
                    byte[] cipherTextBytes = Convert.FromBase64String(szDecrypText[i].ToString());

                    // create our key from the password 
                    System.Security.Cryptography.PasswordDeriveBytes password = new System.Security.Cryptography.PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

                    // create our secret key
                    byte[] keyBytes = password.GetBytes(keySize / 8);

                    // Create a Rijndael object
                    // we will use Rijndael to decrypt our data from the cipher text to plain text
                    System.Security.Cryptography.RijndaelManaged symmetricKey = new System.Security.Cryptography.RijndaelManaged();

                    // Only the mode is set; block size and padding keep RijndaelManaged's defaults
                    // of 128 bits and PKCS7, so the IV must be 16 bytes and each ciphertext a
                    // multiple of 16 bytes.
                    symmetricKey.Mode = System.Security.Cryptography.CipherMode.CBC;

                    // create our actual decryptor
                    System.Security.Cryptography.ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

                    // create the different streams
                    //create the memory stream passing in the cipher text
                    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(cipherTextBytes);

                    // Read mode: plaintext is pulled through the decryptor out of the ciphertext
                    // held in memoryStream.
                    System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read);

                    // store the cipher text
                    byte[] plainTextBytes = new byte[cipherTextBytes.Length];

                    // retrieve the decrypted value as a byte count
                    int decryptedByteCount = 0, iRead;
                    // Reads until the stream reports 0 bytes. A buffer as long as the ciphertext
                    // is enough because PKCS7 padding only shrinks the output: a 32-byte
                    // ciphertext yields at most 31 plaintext bytes. A wrong key or IV usually
                    // surfaces here as a CryptographicException from the padding check.
                    while ((iRead = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
                        decryptedByteCount += iRead;

                    // Only the first decryptedByteCount bytes are decoded as UTF-8 below, so the
                    // zero-filled tail of the buffer never reaches the result.
                    memoryStream.Close();
                    cryptoStream.Close();

                    // place the decrypted value within our return string
                    szDecryptedText[i] = System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                }

                // Returned in file order, so callers index it exactly like the raw lines.
                return szDecryptedText;
            }
        }

        /// <summary>
        /// Opens the connection, samples its state and closes it again, returning true only if the
        /// state was Open. Every exception, including a failed login or an unreachable server after
        /// the ten-second connect timeout, is swallowed and reported as false after a best-effort
        /// close.
        /// </summary>
        public bool zFktVerbindungTesten()
        {
            try
            {
                this.zFktVerbindungOeffnen();

                System.Data.ConnectionState szStatus = con.State;

                this.zFktVerbindungSchliessen();

                return (szStatus == ConnectionState.Open ? true : false);
            }
            catch (Exception) 
            {
                // Datenbankverbindung sicherheitshalber schließen
                try
                {
                    this.zFktVerbindungSchliessen();
                }
                catch
                {
                }

                return false;
            }
        }

        /// <summary>
        /// Opens only when the connection is not already Open, so repeated or nested calls do not
        /// hit the InvalidOperationException that a second Open raises.
        /// </summary>
        private void zFktVerbindungOeffnen()
        {
            try
            {
                if (con.State != ConnectionState.Open && con != null)
                {
                    con.Open();
                }
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Closes only when not already Closed. Closing also rolls back any pending local
        /// transaction on the connection, which is why the methods that run inside a caller's
        /// transaction skip this call when paUseCommit is false.
        /// </summary>
        private void zFktVerbindungSchliessen()
        {
            try
            {
                if (con.State != ConnectionState.Closed)
                {
                    con.Close();
                }
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Runs "execute &lt;procedure&gt; &lt;arguments&gt;" as plain text with paSQLParam
        /// inserted verbatim, so it must already be valid T-SQL argument syntax: "dbo.pList" and
        /// "5, 'abc'" give "execute dbo.pList 5, 'abc'". Fill opens and closes the connection
        /// itself if it was closed.
        /// </summary>
        public DataTable zFktGetDataFromProc(string paProzedur, string paSQLParam)
        {
            try
            {
                DataTable dta = new DataTable();

                string cmd = "execute ";
                cmd += paProzedur + " " + paSQLParam;

                SqlDataAdapter data = new SqlDataAdapter(cmd, con);
                data.Fill(dta);

                // A successful call clears the deadlock count, including a success that follows
                // retries.
                iDeadlockCounterGet = 0;
                return dta;
            }
            catch (SqlException e) 
            { 
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    // Reached only when both the error code and the word "Deadlock" in the message
                    // match; every other SQL error takes the branch further down.
                    this.iDeadlockCounterGet++;
                    // Trace: the first deadlock sets the count to 1 and retries, the second sets 2
                    // and retries, the third sets 3 and throws exDeadlockTimeout, so one call
                    // makes at most three attempts and sleeps two seconds in total.
                    if(this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        // The retry is a recursive call with the same arguments; it resets the
                        // counter itself on success or rethrow, and its result or exception is
                        // passed straight up.
                        return zFktGetDataFromProc(paProzedur, paSQLParam);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    // A non-deadlock SQL error: if it arrives during a retry (counter above 0) the
                    // caller still gets exDeadlockTimeout; on a first attempt the original
                    // exception is rethrown.
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Shortcut with no arguments; the command text ends in a trailing space, which the server
        /// ignores.
        /// </summary>
        public DataTable zFktGetDataFromProc(string paProzedur)
        {
            return this.zFktGetDataFromProc(paProzedur, "");
        }

        /// <summary>
        /// The cast reuses the same array through array covariance, so AddWithValue binds the
        /// strings as nvarchar values; the timeout defaults to 30 seconds.
        /// </summary>
        public DataTable zFktGetDataFromProc(string paProzedur, string[] paSQLParam)
        {
            try
            {
                return this.zFktGetDataFromProc(paProzedur, (object[])paSQLParam, 30);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Same as above with an explicit command timeout in seconds.
        /// </summary>
        public DataTable zFktGetDataFromProc(string paProzedur, string[] paSQLParam, int paTimeout)
        {
            try
            {
                return this.zFktGetDataFromProc(paProzedur, (object[])paSQLParam, paTimeout);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Object overload with the 30-second default timeout.
        /// </summary>
        public DataTable zFktGetDataFromProc(string paProzedur, Object[] paSQLParam)
        {
            try
            {
                return this.zFktGetDataFromProc(paProzedur, paSQLParam, 30);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Runs a stored procedure with positional arguments: it first reads the procedure's
        /// parameter names in declaration order, then binds paSQLParam[0] to the first name, [1] to
        /// the second, and so on. More values than parameters makes dta.Rows[i] throw; fewer leaves
        /// the trailing parameters unset, which only works where the procedure declares defaults.
        /// </summary>
        public DataTable zFktGetDataFromProc(string paProzedur, Object[] paSQLParam, int paTimeout)
        {
            try
            {
                DataTable dta = new DataTable();
                SqlDataAdapter paramdata;

                string getparams = "SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION";
                paramdata = new SqlDataAdapter(getparams, con);
                // Only the bare procedure name is matched: for "[dbo].[pGet]" LastIndexOf('.')
                // cuts off "[dbo].", and the trims drop the brackets, leaving "pGet". The schema
                // is not part of the filter.
                paramdata.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' }));
                // This metadata query runs before any explicit open; Fill opens and closes the
                // connection for it if needed.
                paramdata.Fill(dta);

                DataTable res = new DataTable();

                SqlDataAdapter data = new SqlDataAdapter(paProzedur, con);
                // As StoredProcedure, paProzedur is sent as the procedure name itself and the
                // values travel as parameters, not as text.
                data.SelectCommand.CommandType = CommandType.StoredProcedure;
                int i = 0;
                foreach (object s in paSQLParam)
                {
                    data.SelectCommand.Parameters.AddWithValue(dta.Rows[i][0].ToString(), s);
                    i++;
                }

                // Applies only to the procedure call; the metadata query above keeps the adapter's
                // default timeout.
                data.SelectCommand.CommandTimeout = paTimeout;

                data.Fill(res);

                iDeadlockCounterGet = 0;
                return res;
            }
            catch (SqlException e)
            {
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    this.iDeadlockCounterGet++;
                    if (this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        // A retry reruns the metadata lookup as well as the procedure.
                        return zFktGetDataFromProc(paProzedur, paSQLParam, paTimeout);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Loads an ad-hoc SELECT with a 30-second timeout, no transaction and schema filling.
        /// </summary>
        public DataTable zFktGetDataFromSQL(string paSql)
        {
            DataTable datatable;
            SqlDataAdapter da = new SqlDataAdapter(paSql, con);

            datatable = this.zFktGetDataFromSQL(ref da, 30, null, true);
            da = null;

            return datatable;
        }

        /// <summary>
        /// Same with an explicit timeout in seconds.
        /// </summary>
        public DataTable zFktGetDataFromSQL(string paSql, int paTimeout)
        {
            SqlDataAdapter da = new SqlDataAdapter(paSql, con);
            return this.zFktGetDataFromSQL(ref da, paTimeout, null, true);
        }

        /// <summary>
        /// Builds an adapter for the text and hands every option through to the core loader.
        /// </summary>
        public DataTable zFktGetDataFromSQL(string paSql, int paTimeout, SqlTransaction paTrans, bool paUseFillSchema)
        {
            SqlDataAdapter da = new SqlDataAdapter(paSql, con);
            return this.zFktGetDataFromSQL(ref da, paTimeout, paTrans, paUseFillSchema);
        }

        /// <summary>
        /// Core loader: points the adapter's SelectCommand at the shared connection, opens it and
        /// fills a table named "Table1". Because Fill leaves an already open connection open, this
        /// method returns with con still open and never closes it itself.
        /// </summary>
        public DataTable zFktGetDataFromSQL(ref SqlDataAdapter paSqlDataAdapter, int paTimeout, SqlTransaction paTrans, bool paUseFillSchema)
        {
            try
            {
                DataTable dtbl = new DataTable("Table1");
                // Overrides whatever connection the caller's adapter had, so every adapter passed
                // in runs against con.
                paSqlDataAdapter.SelectCommand.Connection = con;
                paSqlDataAdapter.SelectCommand.CommandTimeout = paTimeout;
                this.zFktVerbindungOeffnen();
                // Needed while con has a pending local transaction: SqlClient rejects a command on
                // such a connection unless the command names that transaction.
                if (paTrans != null)
                {
                    paSqlDataAdapter.SelectCommand.Transaction = paTrans;
                }
                if (paUseFillSchema)
                {
                    // FillSchema with Mapped copies column types, lengths, nullability and the
                    // primary key into dtbl before the rows arrive; with a key present, Fill
                    // merges rows that share a key instead of adding duplicates.
                    paSqlDataAdapter.FillSchema(dtbl, SchemaType.Mapped);
                }
                paSqlDataAdapter.Fill(dtbl);

                this.iDeadlockCounterGet = 0;
                return dtbl;
            }
            catch (SqlException e)
            {
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    this.iDeadlockCounterGet++;
                    if (this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        // The same ref adapter is reused for the retry, so it keeps the connection
                        // and timeout applied above.
                        return zFktGetDataFromSQL(ref paSqlDataAdapter, paTimeout, paTrans, paUseFillSchema);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Caller-built adapter with the 30-second default, no transaction and schema filling.
        /// </summary>
        public DataTable zFktGetDataFromSQL(ref SqlDataAdapter paSqlDataAdapter)
        {
            try
            {
                return this.zFktGetDataFromSQL(ref paSqlDataAdapter, 30, null, true);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Caller-built adapter with an explicit timeout and no transaction.
        /// </summary>
        public DataTable zFktGetDataFromSQL(ref SqlDataAdapter paSqlDataAdapter, int paTimeout)
        {
            try
            {
                return this.zFktGetDataFromSQL(ref paSqlDataAdapter, paTimeout, null, true);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Caller-built adapter inside the caller's transaction, with schema filling.
        /// </summary>
        public DataTable zFktGetDataFromSQL(ref SqlDataAdapter paSqlDataAdapter, int paTimeout, SqlTransaction paTrans)
        {
            try
            {
                return this.zFktGetDataFromSQL(ref paSqlDataAdapter, paTimeout, paTrans, true);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Scalar call with no arguments.
        /// </summary>
        public object zFktGetSkalarFromProc(string paProzedur)
        {
            return this.zFktGetSkalarFromProc(paProzedur, "");
        }

        /// <summary>
        /// Executes "exec &lt;procedure&gt; &lt;arguments&gt;" as text and returns the first column
        /// of the first row, or null when no row comes back. The finally block closes the
        /// connection after every attempt, successful or not.
        /// </summary>
        public object zFktGetSkalarFromProc(string paProzedur, string paSQLParam)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("exec " + paProzedur + " " + paSQLParam, con);
                cmd.CommandType = CommandType.Text;

                this.zFktVerbindungOeffnen();

                object szreturn = cmd.ExecuteScalar();

                this.iDeadlockCounterGet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    this.iDeadlockCounterGet++;
                    if (this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        return zFktGetSkalarFromProc(paProzedur, paSQLParam);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
            finally
            {
                // Close failures are ignored so they cannot replace the result or the original
                // exception.
                try { this.zFktVerbindungSchliessen(); }
                catch { }
            }

        }

        /// <summary>
        /// Positional-parameter variant of the scalar call, using the same INFORMATION_SCHEMA
        /// lookup and in-order binding as zFktGetDataFromProc.
        /// </summary>
        public object zFktGetSkalarFromProc(string paProzedur, Object[] paSQLParam)
        {
            try
            {
                DataTable dta = new DataTable();
                SqlDataAdapter paramdata;

                string getparams = "SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION";
                paramdata = new SqlDataAdapter(getparams, con);
                paramdata.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' }));
                paramdata.Fill(dta);

                SqlCommand cmd = new SqlCommand(paProzedur, con);
                cmd.CommandType = CommandType.StoredProcedure;
                
                int i = 0;
                foreach (object s in paSQLParam)
                {
                    cmd.Parameters.AddWithValue(dta.Rows[i][0].ToString(), s);
                    i++;
                }

                // Opened only after binding; the metadata query above needed no explicit open
                // because Fill handles that itself.
                this.zFktVerbindungOeffnen();
                
                object szreturn = cmd.ExecuteScalar();

                this.iDeadlockCounterGet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    this.iDeadlockCounterGet++;
                    if (this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        // The retry re-enters this method, whose own finally closes the
                        // connection; the outer finally then finds it closed and does nothing.
                        return zFktGetSkalarFromProc(paProzedur, paSQLParam);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
            finally
            {
                try { this.zFktVerbindungSchliessen(); }
                catch { }
            }
        }

        /// <summary>
        /// string[] arguments are passed as the same array viewed as object[].
        /// </summary>
        public object zFktGetSkalarFromProc(string paProzedur, string[] paSQLParam)
        {
            return this.zFktGetSkalarFromProc(paProzedur, (object[])paSQLParam);
        }

        public int zFktGetReturnFromProc(string paProzedur, Object[] paSQLParam)
        {
            try
            {
                DataTable dta = new DataTable();
                SqlDataAdapter paramdata;

                string getparams = "SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION";
                paramdata = new SqlDataAdapter(getparams, con);
                paramdata.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' }));
                paramdata.Fill(dta);

                SqlCommand cmd = new SqlCommand(paProzedur, con);
                cmd.CommandType = CommandType.StoredProcedure;

                this.zFktVerbindungOeffnen();

                int i = 0;
                foreach (object s in paSQLParam)
                {
                    cmd.Parameters.AddWithValue(dta.Rows[i][0].ToString(), s);
                    i++;
                }

                // Added after the positional arguments so it does not shift the index-to-name
                // mapping; as a ReturnValue parameter its name need not exist in the procedure.
                cmd.Parameters.Add("@RETVAL", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();                
                // The unboxing cast needs an int, which a procedure's return value always is; it
                // is 0 when the procedure has no explicit RETURN.
                int szreturn = (int)cmd.Parameters["@RETVAL"].Value;

                this.iDeadlockCounterGet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    this.iDeadlockCounterGet++;
                    if (this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        return zFktGetReturnFromProc(paProzedur, paSQLParam);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
            finally
            {
                // The connection is closed after every attempt, including the recursive retries.
                try { this.zFktVerbindungSchliessen(); }
                catch { }
            }
        }

        /// <summary>
        /// Transaction-aware return-value call. With paUseCommit true this call owns paTrans: it
        /// commits on success, rolls back on non-SQL errors, retries deadlocks in a fresh
        /// transaction and closes the connection. With false the caller owns transaction and
        /// connection, nothing is committed or closed here, and SQL errors are not retried.
        /// </summary>
        public int zFktGetReturnFromProc(string paProzedur, Object[] paSQLParam, SqlTransaction paTrans, bool paUseCommit)
        {
            try
            {
                DataTable dta = new DataTable();
                SqlDataAdapter paramdata;

                string getparams = "SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION";
                paramdata = new SqlDataAdapter(getparams, con);
                paramdata.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' }));
                // Set before Fill because the metadata query runs on con, which may already carry
                // the caller's transaction.
                paramdata.SelectCommand.Transaction = paTrans;
                paramdata.Fill(dta);

                SqlCommand cmd = new SqlCommand(paProzedur, con);
                cmd.CommandType = CommandType.StoredProcedure;

                this.zFktVerbindungOeffnen();
                // Assigned only when given; with paTrans null the command runs in autocommit mode.
                if (paTrans != null)
                {
                    cmd.Transaction = paTrans;
                }

                int i = 0;
                foreach (object s in paSQLParam)
                {
                    cmd.Parameters.AddWithValue(dta.Rows[i][0].ToString(), s);
                    i++;
                }

                cmd.Parameters.Add("@RETVAL", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.ExecuteNonQuery();
                int szreturn = (int)cmd.Parameters["@RETVAL"].Value;

                // A null paTrans with paUseCommit true skips the commit, since the work was
                // already autocommitted.
                if (paUseCommit)
                {
                    if (paTrans != null)
                    {
                        paTrans.Commit();
                    }
                }

                this.iDeadlockCounterGet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                if (paUseCommit)
                {
                    // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                    if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                    {
                        this.iDeadlockCounterGet++;
                        if (this.iDeadlockCounterGet < 3)
                        {
                            System.Threading.Thread.Sleep(1000);
                            // The server has already rolled back the deadlock victim's
                            // transaction, so the retry begins a new unnamed transaction on con
                            // and passes it down with paUseCommit still true, which makes the
                            // nested call commit it.
                            SqlTransaction InsTrans = con.BeginTransaction();
                            return zFktGetReturnFromProc(paProzedur, paSQLParam, InsTrans, paUseCommit);
                        }
                        else
                        {
                            if (this.iDeadlockCounterGet > 0)
                            {
                                this.iDeadlockCounterGet = 0;
                                throw this.exDeadlockTimeout;
                            }
                            else
                            {
                                this.iDeadlockCounterGet = 0;
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                // Only non-SQL failures roll back here, and only when this call owns the
                // transaction.
                if (paUseCommit)
                {
                    if (paTrans != null)
                    {
                        paTrans.Rollback();
                    }
                }
                throw e;
            }
            finally
            {
                try
                {
                    // Leaves the connection open when the caller owns the transaction, because
                    // closing it would roll that transaction back.
                    if (paUseCommit)
                    {
                        this.zFktVerbindungSchliessen();
                    }
                }
                catch { }
            }
        }

        public int zFktGetReturnFromProc(string paProzedur, string paSQLParam)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("exec @RETVAL = " + paProzedur + " " + paSQLParam, con);
                cmd.Parameters.Add("@RETVAL", SqlDbType.Int).Direction = ParameterDirection.Output;

                this.zFktVerbindungOeffnen();
                cmd.ExecuteNonQuery();
                return (int)cmd.Parameters["@RETVAL"].Value;
            }
            finally
            {
                try { this.zFktVerbindungSchliessen(); }
                catch { }
            }
        }

        /// <summary>
        /// Runs any text command and returns the first column of the first row, or null if there is
        /// none; zFktGetSQLDateTime relies on it. Uses the read counter and closes the connection
        /// after every attempt.
        /// </summary>
        public object zFktGetSkalarFromSQL(string SQLCommand)
        {

            try
            {
                SqlCommand cmd = new SqlCommand(SQLCommand, con);

                this.zFktVerbindungOeffnen();
                object szreturn = cmd.ExecuteScalar();

                this.iDeadlockCounterGet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                {
                    this.iDeadlockCounterGet++;
                    if (this.iDeadlockCounterGet < 3)
                    {
                        System.Threading.Thread.Sleep(1000);
                        return zFktGetSkalarFromSQL(SQLCommand);
                    }
                    else
                    {
                        if (this.iDeadlockCounterGet > 0)
                        {
                            this.iDeadlockCounterGet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterGet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterGet > 0)
                    {
                        this.iDeadlockCounterGet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterGet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) { throw e; }
            finally
            {
                try { this.zFktVerbindungSchliessen(); }
                catch { }
            }

        }

        /// <summary>
        /// Writes a DataTable's pending changes back through the caller's adapter. Only commands
        /// without a connection are pointed at con; commands already bound elsewhere keep theirs.
        /// Update opens and closes a closed connection itself and returns the number of rows
        /// changed; a null table returns 0 without contacting the server. There is no deadlock
        /// retry.
        /// </summary>
        public int zFktSetData(ref DataTable dt, ref SqlDataAdapter sqlData)
        {
            try
            {
                // check if Connections have now been set
                if (sqlData.InsertCommand != null && sqlData.InsertCommand.Connection == null) sqlData.InsertCommand.Connection = this.con;
                if (sqlData.UpdateCommand != null && sqlData.UpdateCommand.Connection == null) sqlData.UpdateCommand.Connection = this.con;
                if (sqlData.SelectCommand != null && sqlData.SelectCommand.Connection == null) sqlData.SelectCommand.Connection = this.con;
                if (sqlData.DeleteCommand != null && sqlData.DeleteCommand.Connection == null) sqlData.DeleteCommand.Connection = this.con;

                int szReturn = 0;
                if (dt != null) szReturn = sqlData.Update(dt);

                return szReturn;
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Runs a write statement without a transaction and with a 30-second timeout; the identity
        /// value is discarded and the connection is closed afterwards.
        /// </summary>
        public int zFktSetData(string paSqlString)
        {
            try
            {
                int paInsertedID = 0;
                return zFktSetData(paSqlString, null, ref paInsertedID, 30, true);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Starts a transaction named by the second argument when it is non-empty, with a
        /// 120-second timeout; the identity value is discarded.
        /// </summary>
        public int zFktSetData(string paSqlString, string transaction)
        {
            try
            {
                int paInsertedID = 0;
                return zFktSetData(paSqlString, transaction, ref paInsertedID, 120);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// A named transaction is begun on the opened connection and passed down with paUseCommit
        /// true, so the called overload commits or rolls it back and closes the connection. With a
        /// null or empty name the statement runs without a transaction.
        /// </summary>
        public int zFktSetData(string paSqlString, string paTransaction, ref int paInsertedID, int paTimeout)
        {
            SqlTransaction InsTrans = null;

            if (paTransaction != null && paTransaction.Length > 0)
            {
                //Start local transaction 
                this.zFktVerbindungOeffnen();
                InsTrans = con.BeginTransaction(paTransaction);
            }
            
            return zFktSetData(paSqlString, InsTrans, ref paInsertedID, paTimeout, true);
        }

        /// <summary>
        /// Core write: runs the statement and SELECT SCOPE_IDENTITY() as one batch, returns the
        /// rows changed and stores a new identity in paInsertedID. paUseCommit decides ownership as
        /// in zFktGetReturnFromProc: true commits, rolls back non-SQL errors, retries deadlocks and
        /// closes the connection; false leaves all of that to the caller.
        /// </summary>
        public int zFktSetData(string paSqlString, SqlTransaction paTrans, ref int paInsertedID, int paTimeout, bool paUseCommit)
        {
            int szreturn = 0;
            try
            {
                // CommandText is replaced below; the text given here only fixes the connection.
                SqlCommand cmd = new SqlCommand(paSqlString, con);
                cmd.CommandTimeout = paTimeout;

                this.zFktVerbindungOeffnen();
                if (paTrans != null)
                {
                    cmd.Transaction = paTrans;
                }

                // SCOPE_IDENTITY() in the same batch: in a batch of its own it is always NULL.
                cmd.CommandText = paSqlString + ";SELECT SCOPE_IDENTITY()";
                // For a statement that returns no rows of its own, such as INSERT, UPDATE or
                // DELETE, the first result set read is the appended SELECT.
                SqlDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                Object scopeID = rdr[0];
                rdr.Close();
                // RecordsAffected is read after Close, when it covers the whole batch; the
                // trailing SELECT adds nothing, so an UPDATE of 3 rows returns 3.
                szreturn = rdr.RecordsAffected;
                // SCOPE_IDENTITY() is NULL when the batch inserted no identity row, and
                // paInsertedID then keeps the caller's value. The value arrives as a decimal;
                // Convert.ToInt32 throws OverflowException for identities above int.MaxValue.
                if (scopeID != DBNull.Value)
                {
                    paInsertedID = Convert.ToInt32(scopeID);
                }

                if (paUseCommit)
                {
                    if (paTrans != null)
                    {
                        paTrans.Commit();
                    }
                }
                this.iDeadlockCounterSet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                if (paUseCommit)
                {
                    // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                    if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                    {
                        this.iDeadlockCounterSet++;
                        if (this.iDeadlockCounterSet < 3)
                        {
                            System.Threading.Thread.Sleep(1000);
                            // Even when the first attempt ran without a transaction, the retry
                            // runs inside this new unnamed one, which the nested call commits.
                            SqlTransaction InsTrans = con.BeginTransaction();
                            return zFktSetData(paSqlString, InsTrans, ref paInsertedID, paTimeout, paUseCommit);
                        }
                        else
                        {
                            if (this.iDeadlockCounterSet > 0)
                            {
                                this.iDeadlockCounterSet = 0;
                                throw this.exDeadlockTimeout;
                            }
                            else
                            {
                                this.iDeadlockCounterSet = 0;
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        if (this.iDeadlockCounterSet > 0)
                        {
                            this.iDeadlockCounterSet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterSet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    // With paUseCommit false there is no retry and no rollback here; the caller
                    // gets the SQL error and decides what to do with its transaction.
                    if (this.iDeadlockCounterSet > 0)
                    {
                        this.iDeadlockCounterSet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterSet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) 
            {
                if (paUseCommit)
                {
                    if (paTrans != null)
                    {
                        paTrans.Rollback();
                    }
                }
                throw e; 
            }
            finally
            {
                // Same ownership rule as in zFktGetReturnFromProc: the connection is closed only
                // when this call owned the transaction.
                try
                {
                    if (paUseCommit)
                    {
                        this.zFktVerbindungSchliessen();
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Runs the text inside a transaction it always opens, named when paTransaction is
        /// non-empty, and hands the first column of the first row back unchanged in paInsertedID.
        /// Nothing is appended, so the statement must select the value itself, e.g. ending in
        /// SELECT SCOPE_IDENTITY(). Returns 1 when the value is not DBNull, otherwise 0; there is
        /// no deadlock retry.
        /// </summary>
        public int zFktSetData(string paSqlString, string paTransaction, ref object paInsertedID, int paTimeout)
        {
            int szreturn = 0;
            SqlTransaction InsTrans = null;
            try
            {
                SqlCommand cmd = new SqlCommand(paSqlString, con);
                cmd.CommandTimeout = paTimeout;
                
                // Opened before BeginTransaction, which needs an open connection.
                this.zFktVerbindungOeffnen();
                if (paTransaction != null && paTransaction.Length > 0)
                {
                    //Start local transaction 
                    InsTrans = con.BeginTransaction(paTransaction);
                }
                else
                {
                    InsTrans = con.BeginTransaction();
                }
                
                cmd.Transaction = InsTrans;

                Object scopeID = cmd.ExecuteScalar();
                if (scopeID != DBNull.Value)
                {
                    paInsertedID = scopeID;
                    szreturn = 1;
                }
                // Committed even when the value was DBNull; the return value only reports whether
                // a value came back.
                InsTrans.Commit();
                
                return szreturn;
            }
            catch (Exception e) 
            {
                // With a name, the rollback targets that named transaction; without one the whole
                // transaction is rolled back. A failure before BeginTransaction leaves InsTrans
                // null and skips this.
                if (InsTrans != null)
                {
                    if (paTransaction != null && paTransaction.Length > 0)
                    {
                        InsTrans.Rollback(paTransaction);
                    }
                    else 
                    { 
                        InsTrans.Rollback(); 
                    }
                }
                throw e; 
            }
            finally
            {
                try { this.zFktVerbindungSchliessen(); }
                catch { }
            }
        }

        /// <summary>
        /// Procedure write with positional arguments bound as in zFktGetDataFromProc; returns
        /// ExecuteNonQuery's row count, which is -1 when the procedure sets NOCOUNT ON. Commit,
        /// rollback, retry and close follow paUseCommit as in the core text write.
        /// </summary>
        public int zFktSetData(string paProzedur, Object[] paSQLParam, SqlTransaction paTrans, bool paUseCommit)
        {
            try
            {
                DataTable dt = new DataTable();
                SqlDataAdapter paramdata;
                int szreturn = 0;
                string getparams = "SELECT PARAMETER_NAME FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @SpecificName ORDER BY ORDINAL_POSITION";
                paramdata = new SqlDataAdapter(getparams, con);
                paramdata.SelectCommand.Parameters.AddWithValue("@SpecificName", paProzedur.Substring(paProzedur.LastIndexOf('.') + 1).TrimStart(new char[] { '[' }).TrimEnd(new char[] { ']' }));
                // The metadata query must enlist in the caller's transaction because it runs on
                // the same connection.
                paramdata.SelectCommand.Transaction = paTrans;
                paramdata.Fill(dt);

                SqlCommand cmd = new SqlCommand(paProzedur, con);
                cmd.CommandType = CommandType.StoredProcedure;

                this.zFktVerbindungOeffnen();
                if (paTrans != null)
                {
                    cmd.Transaction = paTrans;
                }

                int i = 0;
                foreach (object s in paSQLParam)
                {
                    cmd.Parameters.AddWithValue(dt.Rows[i][0].ToString(), s);
                    i++;
                }

                szreturn = cmd.ExecuteNonQuery();

                if (paUseCommit)
                {
                    if (paTrans != null)
                    {
                        paTrans.Commit();
                    }
                }
                this.iDeadlockCounterSet = 0;
                return szreturn;
            }
            catch (SqlException e)
            {
                if (paUseCommit)
                {
                    // im Falle eines Deadlocks werden die Daten ein zweites Mal geladen
                    if (e.ErrorCode == -2146232060 && e.Message.Contains("Deadlock"))
                    {
                        this.iDeadlockCounterSet++;
                        if(this.iDeadlockCounterSet < 3)
                        {
                            System.Threading.Thread.Sleep(1000);
                            // The retry runs the metadata lookup again, this time inside the new
                            // transaction.
                            SqlTransaction InsTrans = con.BeginTransaction();
                            return zFktSetData(paProzedur, paSQLParam, InsTrans, paUseCommit);
                        }
                        else
                        {
                            if (this.iDeadlockCounterSet > 0)
                            {
                                this.iDeadlockCounterSet = 0;
                                throw this.exDeadlockTimeout;
                            }
                            else
                            {
                                this.iDeadlockCounterSet = 0;
                                throw e;
                            }
                        }
                    }
                    else
                    {
                        if (this.iDeadlockCounterSet > 0)
                        {
                            this.iDeadlockCounterSet = 0;
                            throw this.exDeadlockTimeout;
                        }
                        else
                        {
                            this.iDeadlockCounterSet = 0;
                            throw e;
                        }
                    }
                }
                else
                {
                    if (this.iDeadlockCounterSet > 0)
                    {
                        this.iDeadlockCounterSet = 0;
                        throw this.exDeadlockTimeout;
                    }
                    else
                    {
                        this.iDeadlockCounterSet = 0;
                        throw e;
                    }
                }
            }
            catch (Exception e) 
            {
                if (paUseCommit)
                {
                    if (paTrans != null)
                    {
                        paTrans.Rollback();
                    }
                }
                throw e; 
            }
            finally
            {
                try
                {
                    if (paUseCommit)
                    {
                        this.zFktVerbindungSchliessen();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Begins a named transaction when a name is given and delegates with paUseCommit true;
        /// without a name the procedure runs in autocommit mode.
        /// </summary>
        public int zFktSetData(string paProzedur, Object[] paSQLParam, string paTransaction)
        {
            SqlTransaction InsTrans = null;

            if (paTransaction != null && paTransaction.Length > 0)
            {
                //Start local transaction 
                this.zFktVerbindungOeffnen();
                InsTrans = con.BeginTransaction(paTransaction);
            }

            return zFktSetData(paProzedur, paSQLParam, InsTrans, true);
        }

        /// <summary>
        /// No transaction; the connection is closed after the call.
        /// </summary>
        public int zFktSetData(string paProzedur, Object[] paSQLParam)
        {
            try
            {
                return this.zFktSetData(paProzedur, paSQLParam, null, true);
            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// string[] arguments are viewed as object[] and bound as nvarchar values.
        /// </summary>
        public int zFktSetData(string paProzedur, string[] paSQLParam)
        {
            return this.zFktSetData(paProzedur, (object[])paSQLParam);
        }

    }
}
