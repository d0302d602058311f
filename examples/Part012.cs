using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenbeZa.norviRia;
using zClassPDFExport;

namespace Examples
{
    /// <summary>
    /// zClassPDFExport: the jobs that run without WPF, through the iText 7 stand-in.
    ///   bemassung &lt;plan.pdf&gt; &lt;ziel.pdf&gt; &lt;overlays&gt;: draws the marks (zGetPdfBemassung); overlays is a
    ///     JSON array or a file holding one, items {Typ: RECT|CIRC|TEXT, Farbe, PosX1, PosY1, PosX2, PosY2,
    ///     FontSize, Text}, positions in points from the top left.
    ///   formular &lt;vorlage.pdf&gt; &lt;ziel.pdf&gt; Feld=Wert ...: fills the form (zGetPDFStreamDynFo) on a copy
    ///     of the template (the method deletes the file it fills).
    ///   variablen &lt;MariaDB port&gt; setup | variablen &lt;MariaDB port&gt; &lt;AufGw_ID&gt; &lt;Firma_ID&gt; [Begehung=&lt;ID_Beghg&gt;] Variable ...:
    ///     the form values (zClassPDFVariablen.zFillVariables) from the SQL Server stand-in, itself on a MariaDB
    ///     server on 127.0.0.1:&lt;port&gt;, database beispiel012; setup makes the tables they read from
    ///     011's definitions with the data of Setup.
    /// </summary>
    public static class Part012
    {
        public static int Run(string[] args)
        {
            if (args.Length >= 4 && args[0] == "bemassung")
            {
                string json = File.Exists(args[3]) ? File.ReadAllText(args[3]) : args[3];
                List<JObject> overlays = JArray.Parse(json).Cast<JObject>().ToList();
                bool ok = new zClassPDFExport.zClassPDFExport().zGetPdfBemassung(args[1], args[2], overlays);
                Console.WriteLine(ok ? overlays.Count + " Markierungen nach " + args[2] : "Fehler, nichts geschrieben");
                return ok ? 0 : 1;
            }
            if (args.Length >= 3 && args[0] == "formular")
            {
                string kopie = Path.Combine(Path.GetTempPath(), "formular-" + Guid.NewGuid().ToString("N") + ".pdf");
                File.Copy(args[1], kopie);
                List<JObject> felder = args.Skip(3).Select(a => new JObject { ["Field"] = a.Split('=')[0], ["Value"] = a.Substring(a.IndexOf('=') + 1) }).ToList();
                byte[] pdf = new zClassPDFExport.zClassPDFExport().zGetPDFStreamDynFo(felder, kopie);
                if (pdf == null)
                {
                    File.Delete(kopie);
                    Console.WriteLine("Die Vorlage hat kein Formular");
                    return 1;
                }
                File.WriteAllBytes(args[2], pdf);
                Console.WriteLine(felder.Count + " Felder gefüllt, " + pdf.Length + " Bytes nach " + args[2]);
                return 0;
            }
            if (args.Length >= 3 && args[0] == "variablen")
            {
                zClassDbsSQL db = new zClassDbsSQL(StandIn.ConnectionFile(int.Parse(args[1]), "beispiel012"));
                if (args[2] == "setup")
                {
                    Setup(db);
                    Console.WriteLine("Firma 1, AufGw_ID 7, Begehung " + Begehung + " angelegt");
                    return 0;
                }
                List<JObject> variablen = args.Skip(4).Select(v => new JObject { ["Variable"] = v }).ToList();
                string begehung = args.Where(a => a.StartsWith("Begehung=")).Select(a => a.Substring(9)).FirstOrDefault() ?? "";
                Console.WriteLine(zClassPDFVariablen.zFillVariables(variablen, "Variable", db, int.Parse(args[2]), int.Parse(args[3]), begehung));
                return 0;
            }
            Console.Error.WriteLine("usage: 012 bemassung <plan.pdf> <ziel.pdf> <overlays JSON or file>");
            Console.Error.WriteLine("       012 formular <vorlage.pdf> <ziel.pdf> Feld=Wert ...");
            Console.Error.WriteLine("       012 variablen <MariaDB port> setup | 012 variablen <MariaDB port> <AufGw_ID> <Firma_ID> [Begehung=<ID_Beghg>] Variable ...");
            return 2;
        }

        public const string Begehung = "b0000000-0000-0000-0000-000000000001";

        /// <summary>
        /// The tables zFillVariables reads, with 011's columns (all nullable, no foreign keys): firm 1 Muster Bau GmbH
        /// with its subcontractor 2 Elektro Kaya KG on AufGw_ID 7 (project 2026-014 Neubau Halle 4, site manager
        /// Muster, Anna; logo document d0000000-…-000000000002); yesterday Maier and Huber of firm 1 and Kaya of
        /// firm 2 scanned in, the inspection Rohbauabnahme from 13:00, and three weather readings: 6:00 -2.5 °C
        /// wind 5, 14:00 8.4 °C 1.2 mm rain wind 15, 15:00 6 °C wind 8.
        /// </summary>
        public static void Setup(zClassDbsSQL db)
        {
            foreach (string table in new[] { "tblFirma", "tblFirmaFirma", "tblPerso", "tblProje", "tblAuftr", "tblAuftrGwerk", "tblVerEi", "tblVerEiPerso",
                "tblDynFo", "tblDynFoTempl", "tblCnfigVario", "tblDvDok", "tblScanrAuftr", "tblStatu", "tblStatuKateg", "tblStatuPlanDetail", "tblStatuVrlau", "tblBeghg", "tblWettr" })
            {
                db.zFktSetData("DROP TABLE IF EXISTS [" + table + "]");
                StandIn.CreateTables(db, foreignKeys: false, allNullable: true, renviNo.renviNo.fktGetCheckDataSet(table));
            }
            SqlConnection con = db.Connection;
            con.Open();
            DateTime gestern = DateTime.Today.AddDays(-1);
            SqlCommand daten = new SqlCommand(@"INSERT INTO tblFirma (ID_Firma, Name) VALUES (1, 'Muster Bau GmbH'), (2, 'Elektro Kaya KG');
                INSERT INTO tblFirmaFirma (ID_FirFi, AufGw_ID, Firma_ID, Firma_ID_sub) VALUES (1, 7, 1, 2);
                INSERT INTO tblPerso (ID_Perso, Firma_ID, Name, Vorname) VALUES (11, 1, 'Muster', 'Anna'), (12, 1, 'Maier', 'Paul'), (13, 1, 'Huber', 'Eva'), (21, 2, 'Kaya', 'Deniz');
                INSERT INTO tblProje (ID_Proje, ProjektNr, Bezeichnung) VALUES (3, '2026-014', 'Neubau Halle 4');
                INSERT INTO tblAuftr (ID_Auftr, Proje_ID) VALUES (5, 3);
                INSERT INTO tblAuftrGwerk (ID_AufGw, Auftr_ID) VALUES (7, 5);
                INSERT INTO tblVerEi (ID_VerEi, AufGw_ID, info) VALUES (4, 7, 0);
                INSERT INTO tblVerEiPerso (ID_VEPer, VerEi_ID, Perso_ID, Email, BaultrAN) VALUES (1, 4, 11, 'a.muster@example.org', 1);
                INSERT INTO tblCnfigVario (ID_CfgVa, Firma_ID, TableName, Kennung, DvCon_ID) VALUES (1, 1, 'tblFirmaDvCon', 'FirmaDokFirmaLogo', 'c0000000-0000-0000-0000-000000000001');
                INSERT INTO tblDvDok (ID_DvDok, DvCon_ID) VALUES ('d0000000-0000-0000-0000-000000000002', 'c0000000-0000-0000-0000-000000000001');
                INSERT INTO tblScanrAuftr (Scanr_ID, AufGw_ID) VALUES (9, 7);
                INSERT INTO tblStatu (ID_Statu, StaKa_ID, StaFo_ID) VALUES (8, 1, 250000012);
                INSERT INTO tblStatuKateg (ID_StaKa) VALUES (1);
                INSERT INTO tblStatuPlanDetail (ID_StaDe, Statu_ID) VALUES (6, 8);
                INSERT INTO tblStatuVrlau (ID_StaVr, Scanr_ID, StaDe_ID, Perso_ID, Zeitwert) VALUES (1, 9, 6, 12, @h7), (2, 9, 6, 13, @h7), (3, 9, 6, 21, @h7), (4, 9, 6, 12, @h13);
                INSERT INTO tblBeghg (ID_Beghg, Titel, ZeitwertStart, AufGw_ID, Perso_ID) VALUES (@begehung, 'Rohbauabnahme', @h13, 7, 11)", con);
            daten.Parameters.AddWithValue("@h7", gestern.AddHours(7));
            daten.Parameters.AddWithValue("@h13", gestern.AddHours(13));
            daten.Parameters.AddWithValue("@begehung", Begehung);
            daten.ExecuteNonQuery();
            foreach (object[] w in new[] { new object[] { 6, -2.5, 0.0, 5.0, "klar" }, new object[] { 14, 8.4, 1.2, 15.0, "Regen" }, new object[] { 15, 6.0, 0.0, 8.0, "bewölkt" } })
            {
                SqlCommand cmd = new SqlCommand("INSERT INTO tblWettr (ID_Wettr, AufGw_ID, Zeitwert, Temperatur, Regenmenge, Schneemenge, WindGeschw, Beschreibung) VALUES (NEWID(), 7, @z, @t, @r, 0, @w, @b)", con);
                cmd.Parameters.AddWithValue("@z", gestern.AddHours((int)w[0]));
                cmd.Parameters.AddWithValue("@t", w[1]);
                cmd.Parameters.AddWithValue("@r", w[2]);
                cmd.Parameters.AddWithValue("@w", w[3]);
                cmd.Parameters.AddWithValue("@b", w[4]);
                cmd.ExecuteNonQuery();
            }
            con.Close();
        }
    }
}
