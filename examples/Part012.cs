using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RenbeZa.norviRia;
using zClassPDFExport;

namespace Examples
{
    /// <summary>
    /// 012_zClassPDFExport: the jobs that run without WPF, through the iText 7 stand-in.
    ///   bemassung &lt;plan.pdf&gt; &lt;ziel.pdf&gt; &lt;overlays&gt;: draws the marks (zGetPdfBemassung); overlays is a
    ///     JSON array or a file holding one, items {Typ: RECT|CIRC|TEXT, Farbe, PosX1, PosY1, PosX2, PosY2,
    ///     FontSize, Text}, positions in points from the top left.
    ///   formular &lt;vorlage.pdf&gt; &lt;ziel.pdf&gt; Feld=Wert ...: fills the form (zGetPDFStreamDynFo) on a copy
    ///     of the template (the method deletes the file it fills).
    ///   variablen &lt;port&gt; setup | variablen &lt;port&gt; &lt;AufGw_ID&gt; &lt;Firma_ID&gt; Variable ...: the form values
    ///     (zClassPDFVariablen.zFillVariables) from a SQL Server (here the stand-in of stubs/SqlServer) on
    ///     127.0.0.1:&lt;port&gt;, database beispiel012; setup makes tblFirma and tblWettr from 011's definitions
    ///     with firm 1 and yesterday's weather of AufGw_ID 7.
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
                string file = Path.Combine(Path.GetTempPath(), "beispiel012.sec");
                Tests.ConnectionFile.Write(file, "127.0.0.1," + args[1], "beispiel012", "sa", "stand-in", "False", "False", "True");
                if (args[2] == "setup")
                {
                    Setup("Data Source=127.0.0.1," + args[1] + ";Initial Catalog=beispiel012;User ID=sa;Password=stand-in;Encrypt=False");
                    Console.WriteLine("tblFirma (1: Muster Bau GmbH) und tblWettr (AufGw_ID 7, gestern) angelegt");
                    return 0;
                }
                List<JObject> variablen = args.Skip(4).Select(v => new JObject { ["Variable"] = v }).ToList();
                Console.WriteLine(zClassPDFVariablen.zFillVariables(variablen, "Variable", new zClassDbsSQL(file), int.Parse(args[2]), int.Parse(args[3])));
                return 0;
            }
            Console.Error.WriteLine("usage: 012 bemassung <plan.pdf> <ziel.pdf> <overlays JSON or file>");
            Console.Error.WriteLine("       012 formular <vorlage.pdf> <ziel.pdf> Feld=Wert ...");
            Console.Error.WriteLine("       012 variablen <port> setup | 012 variablen <port> <AufGw_ID> <Firma_ID> Variable ...");
            return 2;
        }

        /// <summary>tblFirma and tblWettr with 011's columns (all but the key nullable), one firm and two
        /// readings of yesterday: -2.5 °C with wind 5, 8.4 °C with 1.2 mm rain and wind 15.</summary>
        public static void Setup(string connectionString)
        {
            using SqlConnection con = new SqlConnection(connectionString);
            con.Open();
            foreach (string table in new[] { "tblFirma", "tblWettr" })
            {
                IEnumerable<string> spalten = renviNo.renviNo.fktGetCheckDataSet(table).Tables["Col"].Rows.Cast<DataRow>().Select(c => "[" + c["ColumnName"] + "] "
                    + c["ColumnType"] + (c["ColumnType"].ToString() == "VARCHAR" ? "(" + ((int)c["ColumnLength"] < 0 ? "max" : c["ColumnLength"]) + ")" : "")
                    + (true.Equals(c["isPK"]) ? " PRIMARY KEY" : " NULL"));
                new SqlCommand("DROP TABLE IF EXISTS [" + table + "]; CREATE TABLE [" + table + "] (" + string.Join(", ", spalten) + ")", con).ExecuteNonQuery();
            }
            new SqlCommand("INSERT INTO tblFirma (ID_Firma, Name) VALUES (1, 'Muster Bau GmbH')", con).ExecuteNonQuery();
            DateTime gestern = DateTime.Today.AddDays(-1);
            foreach (object[] w in new[] { new object[] { 6, -2.5, 0.0, 5.0 }, new object[] { 14, 8.4, 1.2, 15.0 } })
            {
                SqlCommand cmd = new SqlCommand("INSERT INTO tblWettr (ID_Wettr, AufGw_ID, Zeitwert, Temperatur, Regenmenge, Schneemenge, WindGeschw) VALUES (NEWID(), 7, @z, @t, @r, 0, @w)", con);
                cmd.Parameters.AddWithValue("@z", gestern.AddHours((int)w[0]));
                cmd.Parameters.AddWithValue("@t", w[1]);
                cmd.Parameters.AddWithValue("@r", w[2]);
                cmd.Parameters.AddWithValue("@w", w[3]);
                cmd.ExecuteNonQuery();
            }
        }
    }
}
