using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using RenbeZa.norviRia;
using Xunit;
using S = iTextSharp.text;
using SP = iTextSharp.text.pdf;

namespace Tests
{
    /// <summary>zClassPDFExport: marks drawn onto a plan and a form filled, read back from the PDF; the form
    /// values read from the SQL Server stand-in.</summary>
    public class Part012Tests
    {
        readonly string ordner = Directory.CreateTempSubdirectory("part012-").FullName;

        /// <summary>An A4 PDF of the given pages; with a form it has text field Firma and check boxes Regen and Frost.</summary>
        string Pdf(string name, int seiten, bool formular)
        {
            string pfad = Path.Combine(ordner, name);
            using (FileStream fs = new FileStream(pfad, FileMode.Create))
            {
                S.Document doc = new S.Document(S.PageSize.A4);
                SP.PdfWriter w = SP.PdfWriter.GetInstance(doc, fs);
                doc.Open();
                for (int i = 1; i <= seiten; i++)
                {
                    if (i > 1) doc.NewPage();
                    doc.Add(new S.Paragraph("Plan Seite " + i));
                }
                if (formular)
                {
                    w.AddAnnotation(new SP.TextField(w, new S.Rectangle(150, 700, 450, 720), "Firma").GetTextField());
                    w.AddAnnotation(new SP.RadioCheckField(w, new S.Rectangle(150, 660, 165, 675), "Regen", "Yes").CheckField);
                    w.AddAnnotation(new SP.RadioCheckField(w, new S.Rectangle(150, 620, 165, 635), "Frost", "Yes").CheckField);
                }
                doc.Close();
            }
            return pfad;
        }

        static string Inhalt(SP.PdfReader reader, int seite)
        {
            return Encoding.Latin1.GetString(reader.GetPageContent(seite));
        }

        [Fact]
        public void Bemassung_ZeichnetRechteckKreisUndTextAufJedeSeite()
        {
            string plan = Pdf("plan.pdf", 2, false), ziel = Path.Combine(ordner, "bemasst.pdf");
            List<JObject> overlays = new List<JObject>
            {
                JObject.Parse("{Typ:'RECT', Farbe:'#FF0000', PosX1:'100', PosY1:'150', PosX2:'300', PosY2:'250', FontSize:'3', Text:''}"),
                JObject.Parse("{Typ:'CIRC', Farbe:'0000FF', PosX1:'350', PosY1:'300', PosX2:'450', PosY2:'400', FontSize:'', Text:''}"),
                JObject.Parse("{Typ:'TEXT', Farbe:'#008000', PosX1:'100', PosY1:'500', PosX2:'0', PosY2:'0', FontSize:'', Text:'Maß 4,25 m'}")
            };

            Assert.True(new zClassPDFExport.zClassPDFExport().zGetPdfBemassung(plan, ziel, overlays));

            SP.PdfReader reader = new SP.PdfReader(ziel);
            Assert.Equal(2, reader.NumberOfPages);
            for (int seite = 1; seite <= 2; seite++)
            {
                string inhalt = Inhalt(reader, seite);
                Assert.Contains("Plan Seite " + seite, inhalt);
                // Y counts from the top of the page (842 points high): the rectangle spans 692 down to 592.
                Assert.Contains("1 0 0 RG", inhalt);
                Assert.Contains("3 w", inhalt);
                Assert.Contains("100 692 200 -100 re", inhalt);
                // Circle around (400, 492) with radius 50, starting at its right edge.
                Assert.Contains("0 0 1 RG", inhalt);
                Assert.Contains("450 492 m", inhalt);
                Assert.Contains("(Ma\u00df 4,25 m)Tj", inhalt);
            }
        }

        [Fact]
        public void Formular_FuelltTextUndHaekchenUndLoeschtDieVorlage()
        {
            string vorlage = Pdf("formular.pdf", 1, true);
            List<JObject> felder = new List<JObject>
            {
                new JObject { ["Field"] = "Firma", ["Value"] = "Müller Bau GmbH" },
                new JObject { ["Field"] = "Regen", ["Value"] = "True" },
                new JObject { ["Field"] = "Frost", ["Value"] = "False" },
                new JObject { ["Field"] = "Unbekannt", ["Value"] = "x" }
            };

            byte[] pdf = new zClassPDFExport.zClassPDFExport().zGetPDFStreamDynFo(felder, vorlage);

            SP.AcroFields form = new SP.PdfReader(pdf).AcroFields;
            Assert.Equal("Müller Bau GmbH", form.GetField("Firma"));
            Assert.Equal("Yes", form.GetField("Regen"));
            Assert.Equal("Off", form.GetField("Frost"));
            Assert.False(File.Exists(vorlage));
            Assert.False(File.Exists(vorlage.Replace(".pdf", "-new.pdf")));
        }

        [Fact]
        public void Formular_VorlageMitEndungInGrossbuchstaben()
        {
            string vorlage = Pdf("FORMULAR.PDF", 1, true);
            List<JObject> felder = new List<JObject> { new JObject { ["Field"] = "Firma", ["Value"] = "Müller Bau GmbH" } };

            byte[] pdf = new zClassPDFExport.zClassPDFExport().zGetPDFStreamDynFo(felder, vorlage);

            Assert.Equal("Müller Bau GmbH", new SP.PdfReader(pdf).AcroFields.GetField("Firma"));
            Assert.False(File.Exists(Path.Combine(ordner, "FORMULAR-new.pdf")));
        }

        [Fact]
        public void Formular_OhneFormularGibtNull()
        {
            string plan = Pdf("ohne.pdf", 1, false);

            Assert.Null(new zClassPDFExport.zClassPDFExport().zGetPDFStreamDynFo(new List<JObject>(), plan));
        }

        [Fact]
        public void Variablen_KommenAusDerDatenbankUndAlsKonstanten()
        {
            zClassDbsSQL db = new zClassDbsSQL(PrivateSqlServer.WriteConnectionFile("part012"));
            Examples.Part012.Setup(db);
            List<JObject> variablen = new List<JObject>();
            foreach (string v in new[] { "TemperaturMin", "Firma", "Temperatur", "Baustelle", "Bauleiter", "ArAnzahl1", "BegehungErsteller", "DatumErstell", "Polier", "Unbekannt", "Polier", "Firma" })
                variablen.Add(new JObject { ["Variable"] = v });

            JObject werte = zClassPDFExport.zClassPDFVariablen.zFillVariables(variablen, "Variable", db, 7, 1, Examples.Part012.Begehung);

            Assert.Equal("Muster Bau GmbH", werte["Firma"].ToString());
            // yesterday's readings, and the last one of the inspection from 13:00 to 16:00
            Assert.Equal("-2 bis 8", werte["Temperatur"].ToString());
            Assert.Equal("-2", werte["TemperaturMin"].ToString());
            Assert.Equal("True", werte["Regen"].ToString());
            Assert.Equal("bewölkt", werte["BegehungWetter2"].ToString());
            Assert.Equal("2026-014 - Neubau Halle 4", werte["Baustelle"].ToString());
            Assert.Equal("Muster, Anna", werte["Bauleiter"].ToString());
            Assert.Equal("Muster, Anna", werte["BegehungErsteller"].ToString());
            // own staff counted per firm (Maier twice, Huber), the subcontractor by name
            Assert.Equal("2", werte["ArAnzahl1"].ToString());
            Assert.Equal("Elektro Kaya KG", werte["SubFirma1"].ToString());
            Assert.StartsWith(DateTime.Now.ToString("dd.MM.yyyy"), werte["DatumErstell"].ToString());
            Assert.Equal("", werte["Polier"].ToString());
            // Polier and Firma listed twice are written once
            Assert.Equal(23, werte.Count);
        }
    }
}
