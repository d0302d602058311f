using System;
using System.Data;
using RenbeZa.norviRia;
using zClassUNCConnect;

namespace Examples
{
    /// <summary>
    /// zClassUNCConnect (UNCConnect) on the SQL Server stand-in, itself on a MariaDB server on
    /// 127.0.0.1:&lt;port&gt;: opens the share twice and closes it twice by its ConnID, with the count in
    /// tblCnfigCnect; UNCAccess calls netapi32 NetUseAdd/NetUseDel (here the stand-in stubs/netapi32).
    /// Usage: 015 &lt;MariaDB port&gt; &lt;\\server\share&gt; &lt;user&gt; &lt;domain&gt; &lt;password&gt;
    /// </summary>
    public static class Part015
    {
        public static int Run(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine(@"usage: 015 <MariaDB port> <\\server\share> <user> <domain> <password>");
                return 2;
            }
            zClassDbsSQL db = Database(StandIn.ConnectionFile(int.Parse(args[0]), "beispiel015"));
            UNCConnect unc = new UNCConnect(db);
            string connid = unc.zFktCreateConnID(args[1], args[2], args[3], args[4]);
            bool ok = true;
            foreach (string step in new[] { "zFktOpenConn", "zFktOpenConn", "zFktCloseConn", "zFktCloseConn" })
            {
                bool done = step == "zFktOpenConn" ? unc.zFktOpenConn(connid) : unc.zFktCloseConn(connid);
                ok &= done;
                Console.WriteLine(step + ": " + done + ", zFktGetUsage: " + unc.zFktGetUsage(connid) + ", zFktConnIsOpen: " + unc.zFktConnIsOpen(connid));
            }
            foreach (DataRow row in db.zFktGetDataFromSQL("SELECT ID_ErrLo, Funktion, Msg FROM tblLogError WHERE ErKat_ID = 601 ORDER BY ID_ErrLo").Rows)
                Console.WriteLine("tblLogError " + row["ID_ErrLo"] + " " + row["Funktion"] + ": " + row["Msg"]);
            return ok ? 0 : 1;
        }

        /// <summary>002's database object for the connection file, with 005's tables and tblCnfigCnect (011's definition).</summary>
        public static zClassDbsSQL Database(string connectionFile)
        {
            zClassDbsSQL db = Part005.Database(connectionFile);
            StandIn.CreateTables(db, renviNo.chk_tblCnfigCnect.fktGetTableDef());
            return db;
        }
    }
}
