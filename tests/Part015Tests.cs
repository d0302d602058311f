using System;
using Examples;
using RenbeZa.norviRia;
using Xunit;
using zClassUNCConnect;

namespace Tests
{
    /// <summary>
    /// 015 UNCConnect on the SQL Server stand-in (examples/Part015.cs): share connections counted in
    /// tblCnfigCnect, made through netapi32 (stubs/netapi32 here).
    /// </summary>
    public class Part015Tests
    {
        private static readonly zClassDbsSQL db = Part015.Database(PrivateSqlServer.WriteConnectionFile("part015"));

        private static int Zeilen(string table, string where) =>
            (int)db.zFktGetDataFromSQL("SELECT COUNT(*) AS n FROM " + table + " WHERE " + where).Rows[0][0];

        [Fact]
        public void ShareIsOpenedCountedAndClosedByItsConnID()
        {
            UNCConnect unc = new UNCConnect(db);
            string connid = unc.zFktCreateConnID(@"\\nas01\plaene", "bauleiter", "FIRMA", "geh'eim");
            Assert.True(unc.zFktOpenConn(connid));
            Assert.True(unc.zFktOpenConn(connid));
            Assert.Equal(2, unc.zFktGetUsage(connid));
            Assert.Equal(0, Zeilen("tblCnfigCnect", "ConnID LIKE '%geh''eim%'"));   // the password is not stored
            Assert.True(unc.zFktCloseConn(connid));
            Assert.True(unc.zFktConnIsOpen(connid));
            Assert.Equal(1, unc.zFktGetUsage(connid));
            Assert.True(unc.zFktCloseConn(connid));
            Assert.False(unc.zFktConnIsOpen(connid));
            Assert.Equal(-99, unc.zFktGetUsage(connid));
            UNCAccess access = new UNCAccess();
            Assert.False(access.NetUseDelete(@"\\nas01\plaene"));   // the last close disconnected the share
            Assert.Equal(2250, access.iLastError);
        }

        /// <summary>A share the network refuses is logged into tblLogError (category 601) and not counted.</summary>
        [Fact]
        public void RefusedShareIsLoggedAndNotCounted()
        {
            UNCConnect unc = new UNCConnect(db);
            Assert.False(unc.zFktOpenConn("nas02", "bauleiter", "", "x"));
            Assert.Equal(-99, unc.zFktGetUsage(unc.zFktCreateConnID("nas02", "bauleiter", "", "x")));
            Assert.Equal(1, Zeilen("tblLogError", "ErKat_ID = 601 AND Msg = 'UNC-Login endete unerwartet mit dem Returncode: 67'"));
        }

        /// <summary>A share already gone from the network (NetUseDel 2250) still has its count removed.</summary>
        [Fact]
        public void ShareAlreadyDisconnectedIsClosed()
        {
            UNCConnect unc = new UNCConnect(db);
            string connid = unc.zFktCreateConnID(@"\\nas03\archiv", "bauleiter", "", "x");
            Assert.True(unc.zFktOpenConn(connid));
            Assert.True(new UNCAccess().NetUseDelete(@"\\nas03\archiv"));
            Assert.True(unc.zFktCloseConn(connid));
            Assert.Equal(0, Zeilen("tblCnfigCnect", "ConnID LIKE '%nas03%'"));
        }
    }
}
