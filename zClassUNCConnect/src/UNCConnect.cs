/*
 * Reference-counts UNC share logins in the table tblCnfigCnect, one row per connection ID, machine
 * and user. A connection ID joins four fields with "##": share path, user, domain and password.
 * Opening logs in through UNCAccess only when no positive count is stored, and otherwise just
 * increments the count. Closing decrements the count, and at a count of 1 it disconnects the share
 * and deletes the row. Every query also filters on the machine and user names captured by the
 * constructor.
 */
using System;
using valriRex;
using RenbeZa.norviRia;

namespace zClassUNCConnect
{
    public class UNCConnect { 
        
        /// <summary>
        /// Separator between the four ConnID fields. A field containing "##" splits into more than
        /// four parts, and zFktGetConnIDParts then rejects the ID.
        /// </summary>
        private const string TZ = "##";
        /// <summary>
        /// Captured once at construction. Every query filters on it and clientuser, so counts are
        /// kept per machine and per user.
        /// </summary>
        private readonly string clientpc;
        private readonly string clientuser;
        private readonly zClassLogError zInsLog;
        private readonly zClassDbsSQL zInsDB;


        public UNCConnect(zClassDbsSQL zInsSQL)
        {
            clientpc = Environment.MachineName;
            clientuser = Environment.UserName;
            zInsLog = new zClassLogError(zInsSQL, 601);
            zInsDB = zInsSQL;
        }

        private static string zFktSqlText(string value)
        {
            // Doubles single quotes so the value fits inside a quoted SQL literal, e.g. O'Neil
            // becomes O''Neil. A null stays null, which concatenates as an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        private static string zFktConnIDForLog(string connid)
        {
            if (connid == null) return null;
            // Example: "\\srv\sh##u##d##pw" becomes "\\srv\sh##u##d##***". Any other part count
            // returns the input unchanged.
            string[] aParts = connid.Split(new string[] {TZ}, StringSplitOptions.None);
            if (aParts.Length == 4)
            {
                aParts[3] = "***";
                return string.Join(TZ, aParts);
            }
            return connid;
        }

        // tblCnfigCnect keeps the ConnID without its password.
        private static string zFktSqlConnID(string connid)
        {
            return zFktSqlText(zFktConnIDForLog(connid));
        }

        private string[] zFktGetConnIDParts(string connid)
        {
            try
            {
                // A null connid throws here; the catch logs it and returns null, the same result
                // as a wrong part count.
                string[] aRet = connid.Split(new string[] {TZ}, StringSplitOptions.None);
                if (aRet.Length == 4)
                {
                    return aRet;
                }
                else
                {
                    zInsLog.zFktLogError("Die ConnectionID konnte nicht aufgelöst werden, die Länge ist nicht 4 sondern " + aRet.Length);
                    return null;
                }
            }
            catch (Exception ex)
            {
                zInsLog.zFktLogError(ex);
                return null;
            }
        }

        public string zFktGetTZ()
        {
            return TZ;
        }

        public string zFktCreateConnID(String Archiv, String User, String Domain, String Pwd)
        {
            // Fields are joined as given. None of them is checked for the separator.
            return Archiv + TZ + User + TZ + Domain + TZ + Pwd;
        }

        public bool zFktConnIsOpen(string connid)
        {
            var zInsDataTable = zInsDB.zFktGetDataFromSQL(
                "select Zähler from tblCnfigCnect where ConnID = '" + zFktSqlConnID(connid) + 
                "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
            if (zInsDataTable.Rows.Count > 0)
            {
                // Reads only the first matching row. The cast requires the column to come back as
                // an int.
                return (int) zInsDataTable.Rows[0]["Zähler"] > 0;
            }
            else return false;
        }

        /// <summary>
        /// Returns the sentinel -99 when no row exists, which callers tell apart from a stored zero
        /// or negative count.
        /// </summary>
        public int zFktGetUsage(string connid)
        {
            var zInsDataTable = zInsDB.zFktGetDataFromSQL(
                "select Zähler from tblCnfigCnect where ConnID = '" + zFktSqlConnID(connid) +
                "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
            if (zInsDataTable.Rows.Count > 0)
            {
                return (int)zInsDataTable.Rows[0]["Zähler"];
            }
            else return -99;
        }

        public bool zFktOpenConn(string connid)
        {
            string[] aParts = zFktGetConnIDParts(connid);
            if (aParts != null) {
                // Same four parts, which the overload joins back into the identical ID.
                return zFktOpenConn(aParts[0], aParts[1], aParts[2], aParts[3]);
            } 
            else return false; 
        }

        public bool zFktOpenConn(String Archiv, String User, String Domain, String Pwd)
        {
            string connid = zFktCreateConnID(Archiv, User, Domain, Pwd);
            try
            {
                int iCount = zFktGetUsage(connid);
                // Logs in when there is no row or the stored count is zero or below.
                if (iCount < 1 || iCount == -99)
                {
                    UNCAccess oAccess = new UNCAccess();
                    // An empty domain is passed as null. A last error of 1219 is accepted like a
                    // successful login.
                    if (oAccess.login(Archiv, User, Domain == "" ? null : Domain, Pwd) || oAccess.iLastError == 1219)
                    {
                        // An existing row with a count below 1 is logged as unexpected and
                        // incremented, e.g. 0 becomes 1. With no row, a new row starts at 1.
                        if (iCount != -99)
                        {
                            zInsLog.zFktLogError("Unerwarteter Zähler-Wert einer Verbindung (connect)", 3, zFktConnIDForLog(connid) + ":"+ iCount);
                            zInsDB.zFktSetData("update tblCnfigCnect set Zähler = Zähler + 1 where ConnID = '" + zFktSqlConnID(connid) + 
                                "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
                        }
                        else
                        {
                            zInsDB.zFktSetData("insert into tblCnfigCnect(ConnID, Zähler, ClientPC, ClientUser) values ('" +
                                zFktSqlConnID(connid) + "',1,'" + zFktSqlText(clientpc) + "','" + zFktSqlText(clientuser) + "')");
                        }
                        return true;
                    }
                    else
                    {
                        zInsLog.zFktLogError("UNC-Login endete unerwartet mit dem Returncode: " + oAccess.iLastError);
                        return false;
                    }
                }
                else
                {
                    // The share is already in use here, so only the counter rises, e.g. 2 becomes
                    // 3.
                    zInsDB.zFktSetData("update tblCnfigCnect set Zähler = Zähler + 1 where ConnID = '" + zFktSqlConnID(connid) +
                               "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Logs the ID with its password masked.
                zInsLog.zFktLogError(ex, 3, zFktConnIDForLog(connid));
                return false;
            }
        }

        public bool zFktCloseConn(String Archiv, String User, String Domain, String Pwd)
        {
            return zFktCloseConn(zFktCreateConnID(Archiv, User, Domain, Pwd));
        }

        public bool zFktCloseConn(string connid)
        {
            // This lookup runs outside the try, so its exceptions reach the caller.
            int iCount = zFktGetUsage(connid);
            // A count of 1 means this is the last user, so the share from part 0 is disconnected.
            if (iCount == 1)
            {
                try
                {
                    var aParts = zFktGetConnIDParts(connid);
                    if (aParts != null)
                    {
                        var oAccess = new UNCAccess();
                        // A last error of 2250 is accepted like a successful disconnect, and the
                        // row is deleted.
                        if (oAccess.NetUseDelete(aParts[0]) || oAccess.iLastError == 2250)
                        {
                            zInsDB.zFktSetData(
                                "delete from tblCnfigCnect where ConnID = '" + zFktSqlConnID(connid) + 
                                "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
                        }
                        else
                        {
                            zInsLog.zFktLogError("UNC-Logout endete unerwartet mit dem Returncode: " + oAccess.iLastError);
                            // If the disconnect fails, the count falls to 0 and the row stays. A
                            // later open then logs it as unexpected and logs in again.
                            zInsDB.zFktSetData("update tblCnfigCnect set Zähler = Zähler - 1 where ConnID = '" + zFktSqlConnID(connid) + 
                                "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
                        }
                    }
                    // Also returns true when the ID could not be split and nothing was done.
                    return true;
                }
                catch (Exception ex)
                {
                    zInsLog.zFktLogError(ex, 3, zFktConnIDForLog(connid));
                    return false;
                }
            }
            else if (iCount > 1)
            {
                // Other users remain, so only the count falls, e.g. 3 becomes 2.
                zInsDB.zFktSetData("update tblCnfigCnect set Zähler = Zähler - 1 where ConnID = '" + zFktSqlConnID(connid) +
                                "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
            }
            else
            {
                zInsLog.zFktLogError("Unerwarteter Zähler-Wert einer Verbindung (disconnect)", 3, zFktConnIDForLog(connid) + ":" + iCount);
                // A missing row (-99) has nothing to delete. A zero or negative count is removed.
                if (iCount != -99)
                {
                    zInsDB.zFktSetData("delete from tblCnfigCnect where ConnID = '" + zFktSqlConnID(connid) +
                        "' and ClientPC = '" + zFktSqlText(clientpc) + "' and ClientUser = '" + zFktSqlText(clientuser) + "'");
                }
            }
            // Every path outside the catch reports success.
            return true;
        }
    }
}
