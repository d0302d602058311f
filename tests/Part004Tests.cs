using System;
using System.Data;
using System.IO;
using System.Linq;
using Examples;
using jalveLor;
using RenbeZa.norviRia;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 004 zClassJALVELOR on the archive stand-in (stubs/Archive: procedures and web service), set up as
    /// examples/Part004.cs does it, with the archive in a temporary folder.
    /// </summary>
    public class Part004Tests
    {
        /// <summary>
        /// Static initializers run in textual order: file, database, archive setup, service, then
        /// login, and each one uses the ones above it.
        /// </summary>
        private static readonly string connectionFile = PrivateSqlServer.WriteConnectionFile("part004");
        private static readonly zClassDbsSQL db = Part004.Database(connectionFile);
        /// <summary>
        /// The process ID in the folder name keeps concurrent test runs apart.
        /// </summary>
        private static readonly string url = Part004.Einrichten(db, Path.Combine(Path.GetTempPath(), "archiv004-" + Environment.ProcessId));
        private static readonly IDisposable dienst = Part004.Dienst(db, connectionFile);
        private static readonly zClassJALVELOR archiv = new zClassJALVELOR(db, Part004.Login, Part004.Kennwort);

        /// <summary>A container with one document of the given content, made remotely (UploadData) or on the share.</summary>
        private static zClassJALVELOR.zStructNDvObj Neu(string inhalt, bool remote, params string[] felder)
        {
            string datei = Path.Combine(Path.GetTempPath(), "plan-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(datei, inhalt);
            // "Gebaeude=Halle" always comes first, before the caller's fields.
            DataTable werte = Part004.Felder(felder.Prepend("Gebaeude=Halle").ToArray(), 0);
            return remote ? archiv.zFktSetDocumentCreateRemote(datei, Part004.Maske, Part004.KenZi, werte, Part004.Auftrag, Part004.Gewerk, 0)
                : archiv.zFktSetDocumentCreate(datei, Part004.Maske, Part004.KenZi, werte, Part004.Auftrag, Part004.Gewerk, 0);
        }

        [Fact]
        public void LoginWithWrongPasswordIsRefused()
        {
            // A wrong password comes back as a plain Exception carrying this message.
            Assert.Equal("Login fehlgeschlagen", Assert.Throws<Exception>(() => new zClassJALVELOR(db, Part004.Login, "Plan!2025")).Message);
        }

        /// <summary>Uploaded through the web service (srvbaseurl), found by its MD5, downloaded byte for byte.</summary>
        [Fact]
        public void RemoteCreatedDocumentExistsAndChecksOutIdentical()
        {
            var neu = Neu("Grundriss EG, Stand " + Guid.NewGuid(), true);
            string abgelegt = Part004.Datei(db, neu.DokID.ToString());
            Assert.Equal(new[] { neu.DokID }, archiv.zFktGetDocumentExists(abgelegt));
            // The downloaded file is compared with the stored file, not with the local source.
            string geladen = archiv.zFktGetDocumentCheckout(neu.DokID.ToString(), Path.GetTempPath(), true);
            Assert.Equal(File.ReadAllBytes(abgelegt), File.ReadAllBytes(geladen));
        }

        [Fact]
        public void DocumentLinesSetAreFoundBySearch()
        {
            var neu = Neu("Schnitt A-A", false, "DCC=FA010");
            Assert.True(archiv.zFktSetKwFormDocumentLines(neu.DokID.ToString(), Part004.Felder(new[] { "DCC=FA777", "KKS=10XYZ" }, 0)));
            DataTable treffer = archiv.zFktGetSearchDocumentMask(Part004.Maske, Part004.Felder(new[] { "DCC=FA777" }, 0), false, true);
            Assert.Equal(neu.DokID, (Guid)Assert.Single(treffer.Rows.Cast<DataRow>())["DokID"]);
            Assert.Equal("10XYZ", treffer.Rows[0]["KKS"]);
            // The new lines replace FA010, so searching for the old value finds nothing.
            Assert.Empty(archiv.zFktGetSearchDocumentMask(Part004.Maske, Part004.Felder(new[] { "DCC=FA010" }, 0), false, true).Rows);
        }

        /// <summary>The search finds the newest version only; its history holds the first one's too.</summary>
        [Fact]
        public void NewVersionHistoryShowsBoth()
        {
            var neu = Neu("Ansicht Nord", false, "DCC=FA020");
            string datei = Path.Combine(Path.GetTempPath(), "ansicht-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(datei, "Ansicht Nord, Index B");
            Guid version = archiv.zFktSetDocumentNewVersion(neu.DokID.ToString(), datei, 0);
            DataSet verlauf = archiv.zFktGetDocumentHistory(Part004.Maske, Part004.Felder(new[] { "DCC=FA020" }, 0), false, true);
            DataTable tabelle = Assert.Single(verlauf.Tables.Cast<DataTable>());
            // The single history table is named after the newest version's DokID.
            Assert.Equal(version.ToString(), tabelle.TableName);
            // Distinct is needed because the history can list a DokID in more than one row.
            Assert.Equal(new[] { neu.DokID, version }, tabelle.Rows.Cast<DataRow>().Select(r => Guid.Parse(r["DokID"].ToString())).Distinct());
        }

        /// <summary>Deleted through the web service (DeleteFile): no document row and no file remain.</summary>
        [Fact]
        public void DeleteContainerRemovesRowsAndFiles()
        {
            var neu = Neu("Detail 1", true);
            string datei = Part004.Datei(db, neu.DokID.ToString());
            Assert.True(archiv.zFktDeleteDocumentContainerRemote(neu.ConID.ToString()));
            // The rows are looked up by container ID, since the document ID alone is not enough
            // after the delete.
            Assert.Empty(Part004.Ausführen(db, "SELECT ID_DvDok FROM tblDvDok WHERE DvCon_ID = @p0", neu.ConID).Rows);
            Assert.False(File.Exists(datei));
        }
    }
}
