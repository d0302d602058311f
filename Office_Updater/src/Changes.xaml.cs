/*
 * Lets the user add a changelog entry to changes.xml beside the executable. The constructor makes
 * sure the file exists, then ReadXML loads the stored Update elements into ListUpdates and fills
 * the version boxes from the first one. The save button builds an Update from the form, puts it
 * first, and WriteXML rewrites the whole file and sets Okay.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace Office_Updater
{
    /// <summary>
    /// Interaktionslogik für Changes.xaml
    /// </summary>
    public partial class Changes : Window
    {
        /// <summary>
        /// Holds the parsed entries in file order plus one empty trailing Update left by ReadXML;
        /// WriteXML skips that one because its main is empty.
        /// </summary>
        List<Update> ListUpdates;
        private string changesXML = AppDomain.CurrentDomain.BaseDirectory + "changes.xml";
        /// <summary>
        /// Becomes true only after WriteXML has rewritten the file, so it stays false when the
        /// window is closed through Button_Click_1 or the input checks.
        /// </summary>
        public bool Okay = false;

        public Changes()
        {
            InitializeComponent();
            // Creates the changelog next to the executable when it is missing or empty (003's download of none).
            if (!File.Exists(changesXML) || new FileInfo(changesXML).Length == 0) File.WriteAllText(changesXML, "<CYRIBEXOffice />");
            ReadXML();
        }

        private void ReadXML()
        {
            ListUpdates = new List<Update>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            using (StreamReader sr = File.OpenText(changesXML))
            using (XmlReader reader = XmlReader.Create(sr, settings))
            {
                // Parsing fills one current Update: attributes come from the Update and Changed
                // elements, and every text node becomes an entry. Each closing Update starts a
                // fresh item, so a file with two entries yields three items.
                Update U = new Update();
                ListUpdates.Add(U);
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            if (reader.Name == "Update")
                            {
                                U.main = reader.GetAttribute("main");
                                U.sec = reader.GetAttribute("sec");
                                U.fix = reader.GetAttribute("fix");
                            }
                            if (reader.Name == "Changed")
                            {
                                U.changedThings.Head = reader.GetAttribute("Title");
                            }
                            break;

                        case XmlNodeType.Text:
                            U.changedThings.entry.Add(reader.Value);
                            break;

                        case XmlNodeType.EndElement:
                            if (reader.Name == "Update")
                            {
                                U = new Update();
                                ListUpdates.Add(U);
                            }
                            break;
                    }

                }
            }
            // Index 0 is a read entry only when there is more than the placeholder; on a new file
            // the version boxes keep their defaults.
            if (ListUpdates.Count > 1)
            {
                vmain.Text = ListUpdates[0].main;
                vsec.Text = ListUpdates[0].sec;
                // The suggested fix number is one higher than the first entry's, so fix "4" gives
                // "5"; int.Parse throws if fix is not an integer.
                vfix.Text = ((int.Parse(ListUpdates[0].fix) + 1)).ToString();
            }
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved while the headline or changes box still holds the text Textbox or
            // TextBlock.
            if (headline.Text == "Textbox") return;
            if (changes.Text == "TextBlock") return;
            // Lines are split on CRLF and blank lines are dropped; each kept line gets a leading
            // dash, so "a\r\n\r\nb" becomes "-a" and "-b".
            List<string> entrys = changes.Text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Update U = new Update();
            U.main = vmain.Text;
            U.sec = vsec.Text;
            U.fix = vfix.Text;
            U.changedThings.Head = headline.Text;
            foreach (string entry in entrys) U.changedThings.entry.Add("-" + entry);
            // Inserting at index 0 keeps the newest entry first, which ReadXML uses to pre-fill
            // the next version.
            ListUpdates.Insert(0, U);
            WriteXML();
            Close();
        }

        private void WriteXML()
        {
            // The file is rewritten from scratch with the full list, so every entry that should
            // stay must still be in ListUpdates.
            using (XmlWriter writer = XmlWriter.Create(changesXML))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("CYRIBEXOffice");
                foreach (Update U in ListUpdates)
                {
                    if (U.main.Length == 0) continue;
                    writer.WriteStartElement("Update");
                    writer.WriteAttributeString("main", U.main);
                    writer.WriteAttributeString("sec", U.sec);
                    writer.WriteAttributeString("fix", U.fix);
                    writer.WriteStartElement("Changed");
                    writer.WriteAttributeString("Title", U.changedThings.Head);
                    foreach (var entry in U.changedThings.entry)
                    {
                        writer.WriteStartElement("Text");
                        // Line breaks are removed so each entry is read back as a single text
                        // node.
                        writer.WriteValue(entry.Replace("\n", "").Replace("\r", ""));
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            Okay = true;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private class Update
        {
            public string main = "";
            public string sec = "";
            public string fix = "";
            public Changed changedThings = new Changed();
            public class Changed
            {
                public string Head = "";
                public List<string> entry = new List<string>();
            }
        }

    }
}
