/*
 * Holds the settings for one SQL Server connection: login, server, database, port and connection
 * options. The constructor sets the option flags and the timeout, while every string property
 * stays null until assigned.
 */
namespace zClassMsSqlHdl
{
    public class MsSqlCon
    {
        public MsSqlCon()
        {
            // Default Werte bei Class - Erstellung
            Encrypt = false;
            PersistSecurityInfo = false;
            TrustServerCertificate = false;
            ConnectTimeout = 10;
            // Only this flag starts true; the other three flags start false.
            MultipleActiveResultSets = true; // default!
        }

        public string Name { get; set; }
        public string User { get; set; }
        public string Passwort { get; set; }
        public string Server { get; set; }
        public string ServerTyp { get; set; }
        public string DataBase { get; set; }
        public string lastDbCheck { get; set; }
        public string Port { get; set; }
        public bool Encrypt { get; set; }
        public bool PersistSecurityInfo { get; set; }
        public bool TrustServerCertificate { get; set; }
        public int ConnectTimeout { get; set; }
        public bool MultipleActiveResultSets { get; set; }
    }
}
