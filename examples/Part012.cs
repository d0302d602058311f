using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Examples
{
    /// <summary>
    /// 012_zClassPDFExport: the jobs that run without WPF, through the iText 7 stand-in.
    ///   bemassung &lt;plan.pdf&gt; &lt;ziel.pdf&gt; &lt;overlays&gt;: draws the marks (zGetPdfBemassung); overlays is a
    ///     JSON array or a file holding one, items {Typ: RECT|CIRC|TEXT, Farbe, PosX1, PosY1, PosX2, PosY2,
    ///     FontSize, Text}, positions in points from the top left.
    ///   formular &lt;vorlage.pdf&gt; &lt;ziel.pdf&gt; Feld=Wert ...: fills the form (zGetPDFStreamDynFo) on a copy
    ///     of the template (the method deletes the file it fills).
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
            Console.Error.WriteLine("usage: 012 bemassung <plan.pdf> <ziel.pdf> <overlays JSON or file>");
            Console.Error.WriteLine("       012 formular <vorlage.pdf> <ziel.pdf> Feld=Wert ...");
            return 2;
        }
    }
}
