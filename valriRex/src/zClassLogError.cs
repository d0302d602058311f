/*
 * Records errors as rows in tblLogError through a database helper, and falls back to the Windows
 * Application event log when the insert fails. Every public overload fills in defaults (severity
 * 3, null person, scanner and extra text) and forwards to the five-argument string overload, which
 * builds and runs an INSERT statement. Whichever overload is entered first captures the calling
 * method's name into the shared field zSzFkt. That field is cleared again in the write step, so
 * each row names the outside caller rather than an overload.
 */
using System;
using System.Text;
using System.Diagnostics;
using RenbeZa.norviRia;


namespace valriRex
{
    public class zClassLogError
    {
        #region " Class-Variablen "

        /// <summary>
        /// Receives the INSERT text. It stays null with the parameterless constructor, in which
        /// case every log call ends in the event log.
        /// </summary>
        zClassDbsSQL zInsDb = null;
        int zErrorKatID = 0;
        /// <summary>
        /// Name of the method that called into the logger; empty means it has not yet been captured
        /// for the current call.
        /// </summary>
        string zSzFkt = "";
        /// <summary>
        /// Severity written to the row; starts at 3, the same default the short overloads pass.
        /// </summary>
        int zSchwereGrad = 3;


        #endregion

        #region " Class-Methoden "

        public zClassLogError()
        {

        }

        /// <summary>
        /// Stores the error category id written into every row and the helper that performs the
        /// insert.
        /// </summary>
        public zClassLogError(zClassDbsSQL paInsDB, int paErrorKategID)
        {
            try
            {
                zErrorKatID = paErrorKategID;
                zInsDb = paInsDB;
            }
            catch (Exception)
            {
            }


        }


        /// <summary>
        /// Clamps severity to the range 0 through 4: setting 7 or -1 stores 3, while 2 is stored
        /// unchanged.
        /// </summary>
        private int eeSchwereGrad        
        {
            get
            {
                return zSchwereGrad;
            }
            set
            {
                if (value < 0 || value > 4)
                {
                    zSchwereGrad = 3;
                }
                else
                {
                    zSchwereGrad = value;
                }
            }
        }



        public void zFktLogError(Exception paEx, int paSchwereGrad, int? paPersoID, int? paScanrID, string paZusatz)
        {
            // Frame 1 of a stack trace taken here is the method that called this overload. Filling
            // zSzFkt first keeps the forwarded call from recording this overload's own name.
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paEx.ToString(), paSchwereGrad, paPersoID, paScanrID, paZusatz);
        }

        public void zFktLogError(string paMeldung, int paSchwereGrad, int? paPersoID, int? paScanrID, string paZusatz)
        {
            try
            {
                if (zSzFkt.Length == 0)
                {
                    StackTrace st = new StackTrace(true);
                    zSzFkt = st.GetFrame(1).GetMethod().Name;
                }


                // Goes through the clamping property, so out-of-range input is logged as 3.
                eeSchwereGrad = paSchwereGrad;


                // Quoting the text and doubling its single quotes here lets the statement below
                // insert either this quoted literal or the bare keyword NULL; for example O'Neil
                // becomes 'O''Neil'.
                if (paZusatz != null)
                {
                    paZusatz = "'" + paZusatz.Replace("'", "''") + "'";
                }


                string szSql;
                // Each nullable id becomes its number or NULL, while the message gets its single
                // quotes doubled and is wrapped in quotes inline.
                szSql = "INSERT INTO tblLogError (ErKat_ID, Funktion, Schweregrad, Msg, Perso_ID, Scanr_ID, Zusatz) VALUES (  " + zErrorKatID.ToString() +
                            ", '" + zSzFkt + "',  " + eeSchwereGrad.ToString() +
                            ", '" + paMeldung.Replace("'", "''") + "',  " + (paPersoID == null ? "NULL" : paPersoID.ToString()) +
                            ",  " + (paScanrID == null ? "NULL" : paScanrID.ToString()) +
                            ",  " + (paZusatz == null ? "NULL" : paZusatz) + " )";


                // Clearing zSzFkt after the write lets the next log call capture its own caller.
                if (zInsDb != null)
                {
                    zInsDb.zFktSetData(szSql);
                    zSzFkt = "";
                }
                else
                {
                    zSzFkt = "";
                    // The catch below turns this into an event log entry, so a missing helper
                    // never reaches the caller as an exception.
                    throw new Exception("DB-Klasse wurde nicht Instanziiert.");
                }
            }
            catch (Exception ex)
            {
                // Passes the original message and extra text on, so the event log entry still
                // carries what was meant to be stored.
                if (paZusatz == null)
                {
                    paZusatz = "";
                }

                zFktSetEventLogMessage(ex.ToString(), paMeldung + Environment.NewLine + "Zusatz:" + Environment.NewLine + paZusatz);
            }


        }



        public void zFktLogError(Exception paEx, int paSchwereGrad, string paZusatz)
        {
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paEx.ToString(), paSchwereGrad, null, null, paZusatz);
        }

        public void zFktLogError(string paMeldung, int paSchwereGrad, string paZusatz)
        {
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paMeldung, paSchwereGrad, null, null, paZusatz);
        }



        public void zFktLogError(Exception paEx, int paSchwereGrad)
        {
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paEx.ToString(), paSchwereGrad, null, null, null);
        }

        public void zFktLogError(string paMeldung, int paSchwereGrad)
        {
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paMeldung, paSchwereGrad, null, null, null);
        }


        public void zFktLogError (Exception paEx)
        {
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paEx.ToString(), 3, null, null, null);
        }

        public void zFktLogError(string paMeldung)
        {
            if (zSzFkt.Length == 0)
            {
                StackTrace st = new StackTrace(true);
                zSzFkt = st.GetFrame(1).GetMethod().Name;
            }
            zFktLogError(paMeldung, 3, null, null, null);
        }




        private void zFktSetEventLogMessage(string paLogErrorMsg, string paOrigMsg)
        {
            // Writes one Error entry holding both the exception raised while logging and the
            // message that was being logged.
            EventLog elLog = new EventLog();
            string szSource = "valriRex";


            try
            {
                // Checking or registering the source can throw; the catch then falls back to
                // writing under the source name Application.
                if (!EventLog.SourceExists(szSource))
                    EventLog.CreateEventSource(szSource, "Application");

                elLog.Source = szSource;
            }
            catch
            {
                elLog.Source = "Application";
            }


            StringBuilder sbMessage = new StringBuilder();

            sbMessage.AppendLine( "Fehler im Fehler-Log-System: " + Environment.NewLine + Environment.NewLine + paLogErrorMsg + Environment.NewLine);
            sbMessage.AppendLine("CYRIBEX-Prog-Fehler-Message: " + Environment.NewLine + Environment.NewLine + paOrigMsg);



            elLog.WriteEntry(sbMessage.ToString(), EventLogEntryType.Error);
        }


        #endregion




    }
}
