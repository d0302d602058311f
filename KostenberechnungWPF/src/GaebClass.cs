/*
 * Detects the format of an exchange file and, for the XML variants, loads its header data.
 * ImportGaeb reads the file as lines and calls GetVersion, which chooses between the XML versions
 * and the two text formats. Only XML input goes on to ReadXML. ReadXML fills a fresh GaebStruct
 * from the GAEBInfo and PrjInfo elements through GetGaebInfo and GetGaebProject, writes the
 * children of those elements and of an optional OWN element to xmlNodes.txt as lines shaped like
 * C# field declarations, and prints each Item's RNoPart attribute to the console.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;
using static KostenberechnungWPF.GaebClass;

namespace KostenberechnungWPF
{
    public static class GaebClass
    {
        #region enums
        /// <summary>
        /// Document types, each with a German display label in a Description attribute; X31 here is
        /// a separate value from GaebVersion.X31 despite the shared name.
        /// </summary>
        public enum GaebTyp
        {
            [Description("Universelle LV-Daten")]
            X80,
            [Description("Leistungsbeschreibung")]
            X81,
            [Description("Kostenanschlag")]
            X82,
            [Description("Angebotsaufforderung")]
            X83,
            [Description("Angebotsabgabe")]
            X84,
            [Description("Nebenangebot")]
            X85,
            [Description("Auftragserteilung")]
            X86,
            [Description("Auftragsbestätigung")]
            X87,
            [Description("Rechnung")]
            X89,
            [Description("Mengenermittlung")]
            X31,
        }
        /// <summary>
        /// Formats returned by GetVersion: X30, X31 and X32 are the XML variants, while G90 and
        /// G2000 are the text formats that ImportGaeb detects but does not read further.
        /// </summary>
        public enum GaebVersion
        {
            [Description("XML-Version 3.0 (nur lesen)")]
            X30,
            [Description("XML-Version 3.1")]
            X31,
            [Description("XML-Version 3.2")]
            X32,
            [Description("Text-Version GAEB 90")]
            G90,
            [Description("Tag-Version GAEB 2000")]
            G2000,
        }

        #endregion

        #region struct/lists

        /// <summary>
        /// In-memory holder for one imported file; every string field starts as "", so an element
        /// missing from the file leaves an empty string rather than null.
        /// </summary>
        public class GaebStruct
        {
            public string GaebType{ get; set; }
            public class ProjectInfo
            {
                public string NamePrj = "";
                public string LblPrj = "";
                public string Cur = "";
                public string CurLbl = "";
                public string UPFracDig = "";
            }
            public ProjectInfo projectInfo = new ProjectInfo();
            public class GaebInfo
            {
                public string Version = "";
                public string VersDate = "";
                public string Date = "";
                public string Time = "";
                public string ProgSystem = "";
                public string ProgName = "";
                public string Certific = "";
                
            }
            public GaebInfo gaebInfo = new GaebInfo();
            /// <summary>
            /// The is* flags mark which kind of entry an instance is, so entries of every kind
            /// share the single list listeItems.
            /// </summary>
            public class GaebItem
            {
                public bool isLV { get; set; }
                public bool isInfo { get; set; }
                public bool isRegion { get; set; }
                public bool isPosition { get; set; }
                public bool isLevel { get; set; }
   
                public string id { get; set; }
                public string number { get; set; }
                public string oz { get; set; }
                public string designation { get; set; }
                public string description { get; set; }
            }
            public List<GaebItem> listeItems = new List<GaebItem>();
        }

        #endregion

        #region Types Dicts
        /// <summary>
        /// Maps procedure code values to German labels, with "-" for an undefined value; lookups
        /// use the default case-sensitive string comparer.
        /// </summary>
        public static Dictionary<string,string> GaebCat = new Dictionary<string, string>() { { "-","undefiniert"}, { "OpenProc","Offenes Verfahren"}
            ,{ "ClosedProc","Nichtoffenes Verfahren"},{ "NegProc","Verhandlungsverfahren"},{ "OpenCall","Oeffentliche Ausschreibung" },{ "SelectCall","Beschraenkte Ausschreibung" }
        ,{ "NegCont","Freihaendige Vergabe" },{ "IntNATO" ,"Internationale NATO-Ausschreibung"},{ "SelectCallPostOpen","Beschränkte Ausschreibung nach öffentlichen Teilnahmewettbewerb"}
        ,{ "NegProcOpen", "Verhandlungsverfahren mit Vergabebekanntmachung"},{ "CompetDialog", "Wettbewerblicher Dialog" }};
        public static Dictionary<string, string> GaebSpecialType = new Dictionary<string, string>() {{ "-","undefiniert"},{ "Maint","Instandhaltung" },{ "MastAgree" ,"Rahmenvertrag"}
            ,{ "MastMaintAgree","Rahmenvertrag fuer Instandhaltung" }};
        /// <summary>
        /// Maps the two unit codes Years and Months to German labels.
        /// </summary>
        public static Dictionary<string, string> GaebWarrUnit = new Dictionary<string, string>() { { "Years","Jahr(e)"},{ "Months","Monat(e)"} };
        #endregion

        #region General

        /// <summary>
        /// For XML input the file is read twice: once as text lines for format detection and again
        /// by XmlDocument.Load inside ReadXML.
        /// </summary>
        public static void ImportGaeb(string file)
        {
            var lines = File.ReadAllLines(file);
            // GetVersion receives the first line separately because it looks there for an XML
            // declaration before scanning the rest; an empty file has no lines[0] and throws
            // IndexOutOfRangeException.
            GaebVersion version = GetVersion(lines[0], lines);
            if (version != GaebVersion.G90 && version != GaebVersion.G2000)
            {
                ReadXML(file);
            }
        }

        static void ReadXML(string file)
        {
            GaebStruct ListGaeb = new GaebStruct();
            
            string str = "   ";
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, XmlDocument does not fetch external DTDs or entities that the file
            // refers to while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(file);
            var itemNodes = xmlDocument.GetElementsByTagName("Item");
            // Indexing an empty XmlNodeList returns null, so a file without a GAEBInfo or PrjInfo
            // element makes GetGaebInfo or GetGaebProject throw a NullReferenceException on
            // ChildNodes.
            XmlNode infoNode = xmlDocument.GetElementsByTagName("GAEBInfo")[0];
            XmlNode projectNode = xmlDocument.GetElementsByTagName("PrjInfo")[0];
            GetGaebInfo(ListGaeb, infoNode);
            GetGaebProject(ListGaeb, projectNode);

            // Creates or truncates xmlNodes.txt in the current working directory, so each import
            // replaces the previous output; all later writes append to it.
            File.WriteAllText("xmlNodes.txt","");

            foreach(XmlNode node in infoNode.ChildNodes) {
                // Each child becomes a line such as public string Date= "..."; built from the
                // element name and its full InnerText.
                File.AppendAllText("xmlNodes.txt","public string " + node.Name + "= \"" +  node.InnerText + "\";" + Environment.NewLine);
            }
            // Project children are wrapped in a ProjectInfo class block and indented by str, which
            // is three spaces.
            File.AppendAllText("xmlNodes.txt", "public class ProjectInfo { " + Environment.NewLine);
            foreach (XmlNode node in projectNode.ChildNodes)
            {
                File.AppendAllText("xmlNodes.txt", str + "public string " + node.Name + "= \"" + node.InnerText + "\";" + Environment.NewLine);
            }
            File.AppendAllText("xmlNodes.txt", "}" + Environment.NewLine + Environment.NewLine);

            XmlNode titleNode = xmlDocument.GetElementsByTagName("Award")[0];

            XmlNode internalNode = xmlDocument.GetElementsByTagName("OWN")[0];

            // OWN is optional; when present, its children are written inside a BeiterInfo block.
            if (internalNode != null)
            {
                File.AppendAllText("xmlNodes.txt", "public class BeiterInfo { " + Environment.NewLine);
                foreach (XmlNode node in internalNode.ChildNodes)
                {
                    string allText = "";
                    // A text-only element has a text node as its child, so it also takes this
                    // branch and yields its text plus a newline; only empty elements reach the
                    // else branch. For children <A>x</A><B>y</B>, allText becomes "x", newline,
                    // "y", newline.
                    if (node.HasChildNodes)
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            allText += childNode.InnerText + Environment.NewLine;
                        }
                        File.AppendAllText("xmlNodes.txt", str + "public string " + node.Name + "= \"" + allText + "\";" + Environment.NewLine);
                    }
                    else
                    {
                        File.AppendAllText("xmlNodes.txt", str + "public string " + node.Name + "= \"" + node.InnerText + "\";" + Environment.NewLine);
                    }
                }
                File.AppendAllText("xmlNodes.txt", "}" + Environment.NewLine + Environment.NewLine);
            }

            if (itemNodes.Count > 0)
            {
                foreach (XmlNode node in itemNodes)
                {
                    // Attributes["RNoPart"] is null when an Item lacks that attribute, and reading
                    // Value then throws.
                    Console.WriteLine(node.Attributes["RNoPart"].Value);
                }
            }
        }

        /// <summary>
        /// Copies the five known PrjInfo children into projectInfo by element name; other elements
        /// are ignored, and if a name repeats, the last occurrence wins.
        /// </summary>
        static void GetGaebProject(GaebStruct str,XmlNode projectNode)
        {
            for (int i = 0; i <= projectNode.ChildNodes.Count - 1; i += 1)
            {
                XmlNode node = projectNode.ChildNodes[i];
                switch (node.Name)
                {
                    case "CurLbl":str.projectInfo.CurLbl=node.InnerText; break;
                    case "Cur": str.projectInfo.Cur = node.InnerText; break;
                    case "LblPrj": str.projectInfo.LblPrj = node.InnerText; break;
                    case "NamePrj":str.projectInfo.NamePrj = node.InnerText; break;
                    case "UPFracDig":str.projectInfo.UPFracDig = node.InnerText; break;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as GetGaebProject for the seven GAEBInfo fields; a field whose
        /// element is missing keeps its initial "".
        /// </summary>
        static void GetGaebInfo(GaebStruct str, XmlNode infoNode)
        {
            for (int i = 0; i <= infoNode.ChildNodes.Count - 1; i += 1)
            {
                XmlNode node = infoNode.ChildNodes[i];
                switch (node.Name)
                {
                    case "Version":
                        str.gaebInfo.Version = node.InnerText;
                        break;
                    case "VersDate":
                        str.gaebInfo.VersDate = node.InnerText;
                        break;
                    case "Date":
                        str.gaebInfo.Date = node.InnerText;
                        break;
                    case "Time":
                        str.gaebInfo.Time = node.InnerText;
                        break;
                    case "ProgName":
                        str.gaebInfo.ProgName = node.InnerText;
                        break;
                    case "ProgSystem":
                        str.gaebInfo.ProgSystem = node.InnerText;
                        break;
                    case "Certific":
                        str.gaebInfo.Certific = node.InnerText;
                        break;
                }
            }
        }

        /// <summary>
        /// Detection has two stages: an XML declaration on the first line selects the XML path, and
        /// otherwise the lines are scanned for the two text-format markers; whenever neither stage
        /// decides, the result is X30.
        /// </summary>
        static GaebVersion GetVersion(string firstline,string[] allines)
        {
            // The two wildcard characters let both "<?xml version" and "<?xml Version" match, and
            // the match may start anywhere in the line.
            if (System.Text.RegularExpressions.Regex.IsMatch(firstline, @"<\?xml..ersion"))
            {
                // Only the first 20 lines, or fewer in a short file, are searched, and the first
                // line containing "<Version>" ends the search whether or not its value is
                // recognised.
                for (int i = 0; i < 20; i += 1)
                {
                    if (allines.Length <= i)
                    {
                        break;
                    }
                    if (allines[i].Contains("<Version>"))
                    {
                        // Only the tags are removed, so the rest of the line must equal a case
                        // exactly: "<Version>3.1</Version>" gives "3.1" and X31, while the same
                        // tag indented by two spaces gives "  3.1", matches no case and ends as
                        // X30.
                        switch (allines[i].Replace("<Version>", "").Replace("</Version>", ""))
                        {
                            case "3":
                                return GaebVersion.X30;
                            case "3.0":
                                return GaebVersion.X30;
                            case "3.1":
                                return GaebVersion.X31;
                            case "3.2":
                                return GaebVersion.X32;
                        }
                        break;
                    }
                }
                return GaebVersion.X30;
            }
            // Non-XML input is scanned line by line; the first line that matches either pattern
            // decides, and on any single line the G90 test runs first.
            for (int j = 0; j < allines.Length; j += 1)
            {
                string text = allines[j];
                // Matches "00", then exactly eight spaces, then two digits, and later a "1"
                // anywhere on the line.
                if (System.Text.RegularExpressions.Regex.IsMatch(text, @"00 {8}\d{2}.*1"))
                {
                    return GaebVersion.G90;
                }
                if (System.Text.RegularExpressions.Regex.IsMatch(text, @"#begin\[GAEB\]"))
                {
                    return GaebVersion.G2000;
                }
            }
            // A file with neither an XML declaration nor a text-format marker is also reported as
            // X30, so ImportGaeb passes it to ReadXML.
            return GaebVersion.X30;
        }
        #endregion
    }
}
