using System.Data.SqlClient;
using System.IO;
using RenbeZa.norviRia;
using Xunit;

namespace Tests
{
    public class Part002Tests
    {
        [Fact]
        public void ConnectionFileIsReadWholeFromTheGivenPath()
        {
            string path = Path.Combine(Path.GetTempPath(), "connect-" + Path.GetRandomFileName() + ".cyribex");
            ConnectionFile.Write(path, "sqlserver-host.example.local,14330", "Kostenberechnung_Datenbank",
                "a_user_name_longer_than_16", "a password that is longer than sixteen bytes", "False", "True", "True");
            try
            {
                var builder = new SqlConnectionStringBuilder(new zClassDbsSQL(path).Connection.ConnectionString);
                Assert.Equal("sqlserver-host.example.local,14330", builder.DataSource);
                Assert.Equal("Kostenberechnung_Datenbank", builder.InitialCatalog);
                Assert.Equal("a_user_name_longer_than_16", builder.UserID);
                Assert.Equal("a password that is longer than sixteen bytes", builder.Password);
                Assert.False(builder.Encrypt);
                Assert.True(builder.TrustServerCertificate);
            }
            finally { File.Delete(path); }
        }
    }
}
