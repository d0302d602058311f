/*
 * Saves and loads an order's settings (AuftragSettings) and their child lists in SQL tables, plus
 * group templates in a config table, by building SQL text by hand and sending it through sqlClass.
 * Most writers serialize the object with Json.NET and walk its properties, so every property name
 * that is not an array must match a column name: arrays are skipped, key columns are left out, and
 * each value is quoted after EscapeSqlLiteral. GetAuftragSettings is the central entry point: it
 * reads the order row, then creates or loads phase splits, payments, billing entries and special
 * services in turn. Errors are mostly shown in a MessageBox and swallowed, so callers see default
 * values or false rather than an exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using RenbeZa.norviRia;
using GenCode128;
using ExtensionMethods;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Doubles every single quote so the text can sit between quotes in a SQL literal: "O'Neil"
        /// becomes "O''Neil". Null gives null, which string concatenation turns into an empty
        /// literal ''.
        /// </summary>
        private static string EscapeSqlLiteral(string text)
        {
            return text?.Replace("'", "''");
        }

        /// <summary>
        /// Inserts new billing entries at once through CreateAbrechnungsObjekt and gathers UPDATEs
        /// for existing ones into one newline-separated batch that is sent at the end. A positive
        /// aftrg replaces auftr.ID_CAftr as the order id for inserted rows; the existence check
        /// always uses auftr.ID_CAftr.
        /// </summary>
        public static void UpdateAbrechnungsObjekt(Globals.AuftragSettings auftr, int aftrg = 0)
        {
            
            string sqlStatement = "";
            foreach (var item in auftr.abrechnungsliste)
            {
                
                // A row counts as existing when one with the same order id and the same AR text is
                // present, so AR acts as the key within an order.
                if (!ExistsAbrechnungsObjekt(auftr.ID_CAftr, item.AR))
                {
                    if (aftrg <= 0)
                    {
                        CreateAbrechnungsObjekt(item, auftr.ID_CAftr);

                    }
                    else
                    {
                        CreateAbrechnungsObjekt(item, aftrg);
                    }
                }
                else
                {
                    // The JSON round trip gives name/value pairs for every public property; each
                    // name is written as a column of tblCalRechg.
                    JObject jObjLeistung = JObject.Parse(JsonConvert.SerializeObject(item));
                    IEnumerator<KeyValuePair<string, JToken>> enumerator = jObjLeistung.GetEnumerator();
                    string command = "UPDATE tblCalRechg SET ";
                    // The enumerator is advanced by hand, once per iteration, so each pass reads
                    // exactly one property in serialization order.
                    for (int i = 0; i < jObjLeistung.Count; i++)
                    {
                        enumerator.MoveNext();
                        string key = enumerator.Current.Key;

                        // Array properties hold nested lists, which have no column here.
                        if (jObjLeistung[key].GetType().Name != "JArray")
                        {
                            // The id columns are never changed; ID_CRech picks the row in the
                            // WHERE clause below.
                            if (key != "ID_CRech" && key != "CAftr_ID")
                            {
                                // AR and Datum go in as text; every other column is an amount,
                                // which only has its euro sign removed and is not trimmed here,
                                // unlike the insert path.
                                if (key == "AR" || key == "Datum")
                                {
                                    command += " " + key + "='" + EscapeSqlLiteral(jObjLeistung[key]?.ToString()) + "',";
                                }
                                else
                                {
                                    command += " " + key + "='" + EscapeSqlLiteral(jObjLeistung[key].ToString().Replace("€", "")) + "',";
                                }
                            }
                        }
                    }
                    // Every assignment ends in a comma, so the last one is cut before the WHERE
                    // clause is added.
                    if (command.EndsWith(","))
                    {
                        command = command.Remove(command.Length - 1, 1);
                    }
                    // ID_CRech must already hold the database id, set by CreateAbrechnungsObjekt
                    // or GetAbrechnungObjekt.
                    command += " WHERE ID_CRech = '" + item.ID_CRech.ToString() + "';";
                    sqlStatement += "\n" + command;
                }
            }
            try
            {
                // An empty batch means every item was inserted or the list was empty, so no call
                // is made.
                if (sqlStatement.Length==0) return;
                sqlClass.zFktSetData(sqlStatement);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds the column list and the value list side by side from the serialized entry, runs
        /// the INSERT, then reads the new row back by AR and order id to store ID_CRech and
        /// CAftr_ID on abs. Later updates on this object depend on that write-back.
        /// </summary>
        public static void CreateAbrechnungsObjekt(Globals.AuftragSettings.AbrechnungsObjekt abs, int ID_CAuftr)
        {
            JObject jObjLeistung = JObject.Parse(JsonConvert.SerializeObject(abs));
            IEnumerator<KeyValuePair<string, JToken>> enumerator = jObjLeistung.GetEnumerator();
            string command = "INSERT INTO tblCalRechg (";
            string value = "";
            for (int i = 0; i < jObjLeistung.Count; i++)
            {
                enumerator.MoveNext();
                string key = enumerator.Current.Key;

                if (jObjLeistung[key].GetType().Name != "JArray")
                {
                    // ID_CRech is left for the database to assign and is read back after the
                    // insert.
                    if (key != "ID_CRech")
                    {
                        command += key + ",";
                        if (key == "AR" || key == "Datum")
                        {
                            value += "'" + EscapeSqlLiteral(jObjLeistung[key].ToString()) + "',";
                        }
                        else if (key == "CAftr_ID")
                        {
                            // The order id comes from the parameter, not from the object, so an
                            // entry can be saved under a different order.
                            value += "'" + ID_CAuftr.ToString() + "',";
                        }
                        else
                        {
                            // Amounts lose the euro sign and surrounding spaces: "250,00 €"
                            // becomes "250,00".
                            value += "'" + EscapeSqlLiteral(jObjLeistung[key].ToString().Replace("€", "").Trim()) + "',";
                        }
                    }
                }
            }
            // The column list is closed only when at least one column was added. With columns AR
            // and CAftr_ID the result reads INSERT INTO tblCalRechg (AR,CAftr_ID) VALUES
            // ('R1','7').
            if (command.EndsWith(","))
            {
                command = command.Remove(command.Length - 1, 1);
                command += ") VALUES (";
            }
            if (value.EndsWith(","))
            {
                value = value.Remove(value.Length - 1, 1);
                value += ")";
            }
            command += value;
            try
            {
                sqlClass.zFktSetData(command);

                // If several rows share the same AR and order id, the first row returned supplies
                // the id.
                string getID = "SELECT ID_CRech from tblCalRechg WHERE AR = '" + EscapeSqlLiteral(abs.AR) + "' AND CAftr_ID = '" + ID_CAuftr.ToString() + "'";
                DataTable dtbl = sqlClass.zFktGetDataFromSQL(getID);
                if (dtbl.Rows.Count > 0)
                {
                    abs.ID_CRech = Globals.DBToInt(dtbl.Rows[0]["ID_CRech"]);
                    abs.CAftr_ID = ID_CAuftr;
                }
                else
                {
                    // The query text becomes the exception message, so the MessageBox shows which
                    // lookup found nothing.
                    throw new Exception(getID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Appends one billing entry per stored row to auftr.abrechnungsliste without clearing it
        /// first, so calling it twice duplicates the entries.
        /// </summary>
        public static void GetAbrechnungObjekt(int ID_CAuftr, Globals.AuftragSettings auftr)
        {
            // The WHERE clause on ID_CAftr limits the left join to rows of this one order.
            string getCommand = "Select tblCalRechg.* from tblCalRechg left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = " + ID_CAuftr.ToString();
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                foreach (DataRow row in dtb.Rows)
                {
                    Globals.AuftragSettings.AbrechnungsObjekt abs = new Globals.AuftragSettings.AbrechnungsObjekt();
                    abs.ID_CRech = Globals.DBToInt(row["ID_CRech"]);
                    abs.CAftr_ID = Globals.DBToInt(row["CAftr_ID"]);
                    abs.AR = row["AR"].ToString();
                    // DateTime.Parse uses the current culture; a value it cannot read throws, and
                    // the catch then stops the loop with the rows read so far already added.
                    abs.Datum = DateTime.Parse(row["Datum"].ToString()).ToString("dd.MM.yyyy");
                    // Each phase amount goes through DBToDecimal and then DecimalToMask with false
                    // before it is stored as display text.
                    abs.LPH1 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH1"].ToString()), false);
                    abs.LPH2 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH2"].ToString()), false);
                    abs.LPH3 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH3"].ToString()), false);
                    abs.LPH4 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH4"].ToString()), false);
                    abs.LPH5 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH5"].ToString()), false);
                    abs.LPH6 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH6"].ToString()), false);
                    abs.LPH7 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH7"].ToString()), false);
                    abs.LPH8 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH8"].ToString()), false);
                    abs.LPH9 = Globals.DecimalToMask(Globals.DBToDecimal(row["LPH9"].ToString()), false);
                    abs.BesondereLeistungen = Globals.DecimalToMask(Globals.DBToDecimal(row["BesondereLeistungen"].ToString()), false);
                    auftr.abrechnungsliste.Add(abs);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// True when the order already has a billing row with this AR text. Returns false both when
        /// none is found and after a query error.
        /// </summary>
        public static bool ExistsAbrechnungsObjekt(int ID_CAftr, string AR)
        {
            bool exists = false;
            string getCommand = "Select top 1 tblCalRechg.* from tblCalRechg left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = " + ID_CAftr.ToString()+" AND AR = '"+EscapeSqlLiteral(AR)+"'";
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                return dtb.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return exists;
        }

        /// <summary>
        /// True when the order has any billing row. GetAuftragSettings uses it to choose between
        /// loading rows and writing the global list.
        /// </summary>
        public static bool ExistsAbrechnungObjekt(int ID_Aftr)
        {
            bool exists = false;
            string getCommand = "Select top 1 tblCalRechg.* from tblCalRechg left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = " + ID_Aftr.ToString();
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                return dtb.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return exists;
        }

        /// <summary>
        /// True when the order has any payment row in tblCalZahlg; false on error.
        /// </summary>
        public static bool ExistsAbschlag(int ID_CAuftr)
        {
            bool exists = false;
            string getCommand = "Select top 1 tblCalZahlg.* from tblCalZahlg left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = " + ID_CAuftr.ToString();
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                return dtb.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return exists;
        }

        /// <summary>
        /// Matches on both the payment id and the order id, so a payment whose ID_CZahl is not in
        /// the table counts as new.
        /// </summary>
        public static bool ExistsAbschlag(int ID_CAuftr, Globals.AuftragSettings.Abschlagszahlungen zahl)
        {
            bool exists = false;
            string getCommand = "Select * from tblCalZahlg WHERE ID_CZahl = " + zahl.ID_CZahl.ToString()+ " AND CAftr_ID = "+ID_CAuftr.ToString();
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                return dtb.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return exists;
        }

        /// <summary>
        /// Appends the order's payments to auftr.abschlagszahlungen without clearing it first.
        /// CreateAbschlag(AuftragSettings) clears the list before calling this.
        /// </summary>
        public static void GetAbschlag(int ID_CAuftr, Globals.AuftragSettings auftr)
        {
            string getCommand = "Select tblCalZahlg.* from tblCalZahlg left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE CAftr_ID = '" + ID_CAuftr.ToString() + "'";
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                foreach (DataRow row in dtb.Rows)
                {
                    Globals.AuftragSettings.Abschlagszahlungen abs = new Globals.AuftragSettings.Abschlagszahlungen();
                    abs.ID_CZahl = Globals.DBToInt(row["ID_CZahl"]);
                    abs.CAftr_ID = Globals.DBToInt(row["CAftr_ID"]);
                    abs.AZ = row["AZ"].ToString();
                    abs.RechnungNr = row["RechnungNr"].ToString();
                    abs.Datum = DateTime.Parse(row["Datum"].ToString()).ToString("dd.MM.yyyy");
                    // Netto, Mehrwertsteuer, Brutto, SkontoBrutto and ZahlSkonto are masked with
                    // true; Skonto is the only amount masked with false.
                    abs.Netto = Globals.DecimalToMask(row["Netto"].ToString(),true);
                    abs.Mehrwertsteuer = Globals.DecimalToMask(row["Mehrwertsteuer"].ToString() , true);
                    abs.Brutto = Globals.DecimalToMask(row["Brutto"].ToString(), true);
                    abs.Skonto = Globals.DecimalToMask(row["Skonto"].ToString(), false);
                    abs.SkontoBrutto = Globals.DecimalToMask(row["SkontoBrutto"].ToString(), true);
                    abs.ZahlSkonto = Globals.DecimalToMask(row["ZahlSkonto"].ToString(), true);
                    abs.SkontoBool = Globals.DBToBool(row["SkontoBool"]);
                    auftr.abschlagszahlungen.Add(abs);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Same scheme as UpdateAbrechnungsObjekt, for payments: new items are inserted one by one
        /// and existing ones are updated in a single batch. A positive aftrg overrides the order id
        /// for inserts.
        /// </summary>
        public static void UpdateAbschlag(Globals.AuftragSettings auftr, int aftrg = 0)
        {
            string sqlStatement = "";

            foreach (var item in auftr.abschlagszahlungen)
            {
                if (!ExistsAbschlag(auftr.ID_CAftr, item))
                {
                    if (aftrg <= 0)
                    {
                        CreateAbschlag(item, auftr.ID_CAftr);

                    }
                    else
                    {
                        CreateAbschlag(item, aftrg);
                    }
                }
                else
                {
                    JObject jObjLeistung = JObject.Parse(JsonConvert.SerializeObject(item));
                    IEnumerator<KeyValuePair<string, JToken>> enumerator = jObjLeistung.GetEnumerator();
                    string command = "UPDATE tblCalZahlg SET ";
                    for (int i = 0; i < jObjLeistung.Count; i++)
                    {
                        enumerator.MoveNext();
                        string key = enumerator.Current.Key;

                        if (jObjLeistung[key].GetType().Name != "JArray")
                        {
                            if (key != "ID_CZahl" && key != "CAftr_ID")
                            {
                                // These four columns are written as they are; every other column
                                // is converted with DecimaltoDB first.
                                if(key == "AZ"|| key == "RechnungNr" || key == "SkontoBool" || key == "Datum")
                                {
                                    command += " " + key + "='" + EscapeSqlLiteral(jObjLeistung[key]?.ToString()) + "',";

                                }
                                else
                                {
                                    command += " " + key + "='" + EscapeSqlLiteral(Globals.DecimaltoDB(jObjLeistung[key].ToString())) + "',";
                                }
                            }
                            
                        }
                    }
                    if (command.EndsWith(","))
                    {
                        command = command.Remove(command.Length - 1, 1);
                    }
                    // ID_CZahl must already hold the database id for the UPDATE to reach a row.
                    command += " WHERE ID_CZahl = '" + item.ID_CZahl.ToString() + "';";
                    sqlStatement += "\n" + command;
                }
            }
            try
            {
                if (sqlStatement.Length == 0) return;
                sqlClass.zFktSetData(sqlStatement);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Inserts one payment, then looks up its new ID_CZahl by AZ and order id and writes it and
        /// CAftr_ID back onto abs.
        /// </summary>
        public static void CreateAbschlag(Globals.AuftragSettings.Abschlagszahlungen abs, int ID_CAuftr)
        {
            JObject jObjLeistung = JObject.Parse(JsonConvert.SerializeObject(abs));
            IEnumerator<KeyValuePair<string, JToken>> enumerator = jObjLeistung.GetEnumerator();
            string command = "INSERT INTO tblCalZahlg (";
            string value = "";
            for (int i = 0; i < jObjLeistung.Count; i++)
            {
                enumerator.MoveNext();
                string key = enumerator.Current.Key;

                if (jObjLeistung[key].GetType().Name != "JArray")
                {
                    if (key != "ID_CZahl")
                    {
                        command += key + ",";
                        if(key == "AZ"|| key == "RechnungNr" || key == "SkontoBool" || key == "Datum")
                        {
                            value += "'" + EscapeSqlLiteral(jObjLeistung[key].ToString()) + "',";
                        }
                        else if (key == "CAftr_ID")
                        {
                            // The order id comes from the parameter, not from abs.CAftr_ID.
                            value += "'"+ID_CAuftr.ToString()+"',";
                        }
                        else
                        {
                            value += "'" + EscapeSqlLiteral(Globals.DecimaltoDB(jObjLeistung[key].ToString()))+"',";
                        }
                    }
                }
            }
            if (command.EndsWith(","))
            {
                command = command.Remove(command.Length - 1, 1);
                command += ") VALUES (";
            }
            if (value.EndsWith(","))
            {
                value = value.Remove(value.Length - 1, 1);
                value += ")";
            }
            command += value;
            try
            {
                sqlClass.zFktSetData(command);

                // Payments that share an AZ within an order cannot be told apart here; the first
                // row returned wins.
                string getID = "SELECT ID_CZahl from tblCalZahlg WHERE AZ = '" + EscapeSqlLiteral(abs.AZ)+ "' AND CAftr_ID = '"+ ID_CAuftr.ToString()+"'";
                DataTable dtbl = sqlClass.zFktGetDataFromSQL(getID);
                if (dtbl.Rows.Count > 0)
                {
                    abs.ID_CZahl = Globals.DBToInt(dtbl.Rows[0]["ID_CZahl"]);
                    abs.CAftr_ID = ID_CAuftr;
                }
                else
                {
                    throw new Exception(getID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Inserts only the last entry of abs.abschlagszahlungen, then reloads the whole list from
        /// the table so every entry carries its database id. The list must not be empty: index -1
        /// throws before any try block.
        /// </summary>
        public static void CreateAbschlag(Globals.AuftragSettings abs, int ID_CAuftr)
        {
            JObject jObjLeistung = JObject.Parse(JsonConvert.SerializeObject(abs.abschlagszahlungen[abs.abschlagszahlungen.Count - 1]));
            IEnumerator<KeyValuePair<string, JToken>> enumerator = jObjLeistung.GetEnumerator();
            string command = "INSERT INTO tblCalZahlg (";
            string value = "";
            for (int i = 0; i < jObjLeistung.Count; i++)
            {
                enumerator.MoveNext();
                string key = enumerator.Current.Key;

                // Id and array properties are skipped in one combined test; the other checks match
                // the single-item overload.
                if (jObjLeistung[key].GetType().Name != "JArray" && key != "ID_CZahl")
                {
                    command += key + ",";
                    if (key == "AZ" || key == "RechnungNr" || key == "SkontoBool" || key == "Datum")
                    {
                        value += "'" + EscapeSqlLiteral(jObjLeistung[key].ToString()) + "',";
                    }
                    else if (key == "CAftr_ID")
                    {
                        value += "'" + ID_CAuftr.ToString() + "',";
                    }
                    else
                    {
                        value += "'" + EscapeSqlLiteral(Globals.DecimaltoDB(jObjLeistung[key].ToString())) + "',";
                    }
                }
            }
            if (command.EndsWith(","))
            {
                command = command.Remove(command.Length - 1, 1);
                command += ") VALUES (";
            }
            if (value.EndsWith(","))
            {
                value = value.Remove(value.Length - 1, 1);
                value += ")";
            }
            command += value;
            try
            {
                sqlClass.zFktSetData(command);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The list is cleared and reloaded even when the insert failed, so it then shows only
            // what is stored.
            abs.abschlagszahlungen.Clear();
            GetAbschlag(ID_CAuftr, abs);
        }

        /// <summary>
        /// Deletes by ID_CZahl alone, so abs must carry the id assigned by the database.
        /// </summary>
        public static void DeleteAbschlag(Globals.AuftragSettings.Abschlagszahlungen abs)
        {
            string command = "DELETE from tblCalZahlg WHERE ID_CZahl = '"+abs.ID_CZahl.ToString()+"'";
            try
            {
                sqlClass.zFktSetData(command);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Looks for phase split rows by project id through the join to tblCalAuftr; true when at
        /// least one exists.
        /// </summary>
        public  static bool ExistsAuftragLph(int ID_CProj)
        {
            bool exists = false;
            string getCommand = @"SELECT *
                  FROM [tblCalLePhT]
                  Left join tblCalAuftr on ID_CAftr = CAftr_ID 
                WHERE [CProj_ID] = '" + ID_CProj.ToString() + "' ";
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(getCommand);
                return dtb.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return exists;
        }

        /// <summary>
        /// For each phase index from 1 to 9, reads that phase's split rows and replaces the
        /// matching zLPHnAuf list on auftr. There is no try block, so query errors reach the
        /// caller.
        /// </summary>
        public static  void GetAuftragLPH(int ID_CAuftr, Globals.AuftragSettings auftr)
        {
            for (int i = 1; i < 10; i++)
            {
                List<Globals.AuftragSettings.LeistungsphasenAufteilung> lpTemp = new List<Globals.AuftragSettings.LeistungsphasenAufteilung>();
                string getCommand = "SELECT * from [tblCalLePhT] WHERE CAftr_ID = '" + ID_CAuftr.ToString() + "' AND LPhIndex = '" + i.ToString() + "'";
                DataTable dtbl = sqlClass.zFktGetDataFromSQL(getCommand);
                foreach (DataRow row in dtbl.Rows)
                {
                    Globals.AuftragSettings.LeistungsphasenAufteilung lp = new Globals.AuftragSettings.LeistungsphasenAufteilung();
                    // LPhIndex and CAftr_ID are set from the loop and the parameter, not read from
                    // the row.
                    lp.LPhIndex = i;
                    lp.CAftr_ID = ID_CAuftr;
                    lp.ID_CLPhT = Globals.DBToInt(row["ID_CLPhT"]);
                    lp.IsChecked = Globals.DBToBool(row["Checked"]);
                    lp.Percent = Globals.DBToDecimal(row["Percentage"]);
                    lpTemp.Add(lp);
                }
                switch (i)
                {
                    case 1:
                        auftr.zLPH1Auf = lpTemp;
                        break;
                    case 2:
                        auftr.zLPH2Auf = lpTemp;
                        break;
                    case 3:
                        auftr.zLPH3Auf = lpTemp;
                        break;
                    case 4:
                        auftr.zLPH4Auf = lpTemp;
                        break;
                    case 5:
                        auftr.zLPH5Auf = lpTemp;
                        break;
                    case 6:
                        auftr.zLPH6Auf = lpTemp;
                        break;
                    case 7:
                        auftr.zLPH7Auf = lpTemp;
                        break;
                    case 8:
                        auftr.zLPH8Auf = lpTemp;
                        break;
                    case 9:
                        auftr.zLPH9Auf = lpTemp;
                        break;
                }
            }

        }

        /// <summary>
        /// Writes the default split rows for phases 1 to 9. For each phase it opens a
        /// LeistungsphasenProzente window on the UI thread, lets SetupLPH fill lphAuft, turns each
        /// entry into an INSERT and sends that phase's statements as one batch. Returns an empty
        /// list on success and null when an exception reaches the outer catch.
        /// </summary>
        public static List<Globals.AuftragSettings.LeistungsphasenAufteilung> CreateAuftragLPH(int ID_CAuftr)
        {
            List<Globals.AuftragSettings.LeistungsphasenAufteilung> listPhasen = new List<Globals.AuftragSettings.LeistungsphasenAufteilung>();
            try
            {   
                for (int i = 1; i < 10; i++)
                {
                    // The delegate clears holdup as its last step; the polling loop below waits
                    // for that before moving to the next phase.
                    bool holdup = true;
                    // Dispatcher.Invoke runs the delegate synchronously, so the captured i still
                    // holds the current phase index while the delegate runs.
                    MainWindow.MainView.Dispatcher.Invoke((Action)(() =>
                    {
                        KostenberechnungWPF.Windows.LeistungsphasenProzente lpw = new KostenberechnungWPF.Windows.LeistungsphasenProzente();
                        lpw.SetupLPH(i, false);
                        string command = "";
                        foreach (var lph in lpw.lphAuft)
                        {
                            string sqlCommand = "INSERT INTO [tblCalLePhT] (";
                            string value = "";

                            JObject jObjLeistung = JObject.Parse(JsonConvert.SerializeObject(lph));
                            IEnumerator<KeyValuePair<string, JToken>> enumerator = jObjLeistung.GetEnumerator();
                            for (int j = 0; j < jObjLeistung.Count; j++)
                            {
                                enumerator.MoveNext();
                                string key = enumerator.Current.Key;

                                if (jObjLeistung[key].GetType().Name != "JArray")
                                {
                                    // The row id and AufGw_ID are not inserted.
                                    if (key != "ID_CLPhT" && key != "AufGw_ID")
                                    {
                                        // Property names that differ from column names are mapped
                                        // here: Percent goes to Percentage and IsChecked goes to
                                        // Checked.
                                        if (key == "Percent")
                                        {
                                            sqlCommand += "Percentage, ";
                                        }
                                        else if (key == "IsChecked")
                                        {
                                            sqlCommand += "Checked,";
                                        }
                                        else
                                        {
                                            sqlCommand += key + ",";
                                        }

                                        // The phase index and order id are taken from the loop and
                                        // the parameter, whatever the window put into the entry.
                                        if (key == "LPhIndex")
                                        {
                                            value += "'" + i.ToString() + "',";
                                        }
                                        else if (key == "CAftr_ID")
                                        {
                                            value += "'" + ID_CAuftr.ToString() + "',";
                                        }
                                        else
                                        {
                                            value += "'" + EscapeSqlLiteral(Globals.DecimaltoDB(jObjLeistung[key].ToString())) +"',";
                                        }

                                    }
                                }
                            }
                            if (sqlCommand.EndsWith(","))
                            {
                                sqlCommand = sqlCommand.Remove(sqlCommand.Length - 1, 1);
                                sqlCommand += ") VALUES (";
                            }
                            if (value.EndsWith(","))
                            {
                                value = value.Remove(value.Length - 1, 1);
                                value += ")";
                            }
                            sqlCommand += value;
                            // Each INSERT ends with ';' and starts on a new line, so one
                            // zFktSetData call runs all rows of a phase.
                            command += "\n" + sqlCommand + ";";
                        }
                        // The window only supplies the default rows; it is closed before the SQL
                        // is sent.
                        lpw.Close();
                        try
                        {
                            sqlClass.zFktSetData(command);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        holdup = false;
                    }));

                    // Polls every 5 ms until the UI-thread work for this phase has finished.
                    while (holdup)
                    {
                        System.Threading.Thread.Sleep(5);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here go to the console only, not to a MessageBox.
                Console.WriteLine(ex.Message);
                return null;
            }
            return listPhasen;
        }

        /// <summary>
        /// For phases 1 to 9, reads the zLPHnAuf array out of the serialized order, turns it back
        /// into typed entries and sends one batch that updates only the Checked column of each row.
        /// Percent is not written here.
        /// </summary>
        public static void UpdateAuftragLPH(Globals.AuftragSettings auftrag)
        {
            JObject jobj = JObject.Parse(JsonConvert.SerializeObject(auftrag));
            IEnumerator<KeyValuePair<string, JToken>> enumerator = jobj.GetEnumerator();
            
            for (int i = 1; i < 10; i++)
            {
                // The property name is built from the index: i = 3 gives "zLPH3Auf".
                string zLPHx = "zLPH" + i.ToString() + "Auf";

                List<Globals.AuftragSettings.LeistungsphasenAufteilung> lph = JsonConvert.DeserializeObject<List<Globals.AuftragSettings.LeistungsphasenAufteilung>>(((JArray)jobj[zLPHx]).ToString());

                string command = "";
                foreach (var item in lph)
                {
                    // Returns from the whole method as soon as an entry has no row id or order id,
                    // so later phases are not sent.
                    if (item.ID_CLPhT <= 0 || item.CAftr_ID <= 0) return;

                    
                        // bool.ToString gives "True" or "False", which is stored as text.
                        string cd = "UPDATE tblCalLePhT SET Checked = '" + item.IsChecked.ToString() + "' WHERE ID_CLPhT = '" + item.ID_CLPhT.ToString() + "'";
                        command += "\n" + cd;
                    

                    
                }
                try
                {
                    sqlClass.zFktSetData(command);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // After the first failed batch, the remaining phases are skipped.
                    break;
                }
            }

        }

        /// <summary>
        /// True when any tblCalAuftr row belongs to the project; false when none exists or the
        /// query fails.
        /// </summary>
        public  static bool ExistsAuftragsetting(Globals.ProjektSettings proje)
        {
            string commandString = @"Select * from [tblCalAuftr] 
                WHERE [CProj_ID] = '" + proje.ID_CProj.ToString() + "' ";
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(commandString);
                if (dtb.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Writes every non-array property except ID_CAftr back to the order row, converting each
        /// value with DecimaltoDB. Returns false without touching the table when ID_CAftr is not
        /// positive. True means only that the statement ran without an exception, not that a row
        /// matched.
        /// </summary>
        public static bool UpdateAuftragsettings(Globals.AuftragSettings referenz)
        {
            if (referenz.ID_CAftr <= 0) return false;
            string command = "UPDATE tblCalAuftr SET ";
            JObject baseAddress = JObject.Parse(JsonConvert.SerializeObject(referenz));
            IEnumerator<KeyValuePair<string, JToken>> enumerator2 = baseAddress.GetEnumerator();
            for (int i = 0; i < baseAddress.Count; i++)
            {
                enumerator2.MoveNext();
                string key = enumerator2.Current.Key;
                if (baseAddress[key].GetType().Name != "JArray")
                {
                    if (key != "ID_CAftr")
                    {
                        command += key + " = '" + EscapeSqlLiteral(Globals.DecimaltoDB(baseAddress[key].ToString())) + "',";
                    }
                }
            }
            if (command.EndsWith(","))
            {
                command = command.Remove(command.Length - 1, 1);
            }
            // The row must match both the order id and the project id.
            command += " WHERE ID_CAftr = '" + referenz.ID_CAftr.ToString() + "' AND CProj_ID = " + referenz.CProj_ID.ToString();
            try
            {
                sqlClass.zFktSetData(command);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets CProj_ID on the object passed in (the caller's object changes too), inserts it as a
        /// new order row and returns a fresh GetAuftragSettings result that carries the id the
        /// database assigned. If the insert fails, the changed input object is returned.
        /// </summary>
        public static Globals.AuftragSettings CreateAuftragSettings(int idProjekt, Globals.AuftragSettings referenz)
        {
            Globals.AuftragSettings referenz_in = referenz;
            referenz_in.CProj_ID = idProjekt;
            string command = "INSERT INTO tblCalAuftr (";
            string value = "";
            JObject baseAddress = JObject.Parse(JsonConvert.SerializeObject(referenz_in));
            IEnumerator<KeyValuePair<string, JToken>> enumerator2 = baseAddress.GetEnumerator();
            for (int i = 0; i < baseAddress.Count; i++)
            {
                enumerator2.MoveNext();
                string key = enumerator2.Current.Key;
                if (baseAddress[key].GetType().Name != "JArray")
                {
                    if (key != "ID_CAftr" && key != "AufGw_ID")
                    {
                        // The property at the last enumeration position closes both lists itself.
                        // If that last property is an array or an excluded key, it is skipped, and
                        // the trailing-comma blocks below close the lists instead.
                        if(i < baseAddress.Count-1)
                        {
                            command +=key + ",";
                            value += "'" + EscapeSqlLiteral(Globals.DecimaltoDB(baseAddress[key].ToString())) + "',";
                        }
                        else
                        {
                            command += key + ") VALUES (";
                            value += "'" + EscapeSqlLiteral(Globals.DecimaltoDB(baseAddress[key].ToString())) + "')";
                        }
                    }
                }
            }
            if (command.EndsWith(","))
            {
                command = command.Remove(command.Length - 1, 1);
                command += ") VALUES (";
            }
            if (value.EndsWith(","))
            {
                value = value.Remove(value.Length - 1, 1);
                value += ")";
            }
            command += value;
            try
            {
                sqlClass.zFktSetData(command);
                // The reload also creates or loads the phase splits, payments, billing entries and
                // special services for the new order.
                referenz_in = GetAuftragSettings(idProjekt);
                return referenz_in;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return referenz_in;

        }

        /// <summary>
        /// Reads the project's order row and copies each column onto the property of the same name
        /// through JSON, so columns that are empty keep the defaults of a new AuftragSettings. When
        /// no row exists, Rows[0] throws, the MessageBox shows the error and the defaults stay. The
        /// child lists are loaded or created afterwards either way.
        /// </summary>
        public static Globals.AuftragSettings GetAuftragSettings(int idProjekt)
        {
            string commandString = @"Select * from tblCalAuftr 
                WHERE CProj_ID = '" + idProjekt.ToString() + "' ";
            Globals.AuftragSettings AuftragsSettingsRef = new Globals.AuftragSettings();
            try
            {
                DataTable dtb = sqlClass.zFktGetDataFromSQL(commandString);
                JObject jObject = JObject.Parse(JsonConvert.SerializeObject(AuftragsSettingsRef));
                IEnumerator<KeyValuePair<string, JToken>> enumerator2 = jObject.GetEnumerator();
                for (int i = 0; i < jObject.Count; i++)
                {
                    enumerator2.MoveNext();
                    string key = enumerator2.Current.Key;
                    if (jObject[key].GetType().Name != "JArray")
                    {
                        // DBNull.ToString gives an empty string, so null columns are skipped here.
                        if (dtb.Rows[0][key] != null && dtb.Rows[0][key].ToString().Length > 0)
                        {
                            // Decimal commas become dots so ToObject can read numbers: "12,5"
                            // becomes "12.5".
                            jObject[key] = (JToken)dtb.Rows[0][key].ToString().Replace(",", ".");
                        }
                    }
                }
                AuftragsSettingsRef = ((JToken)jObject).ToObject<Globals.AuftragSettings>();

                // A missing AufGw_ID is looked up through Globals.projektSettings.Proje_ID, and
                // only when that project id is positive.
                if (AuftragsSettingsRef.AufGw_ID <= 0 && Globals.projektSettings.Proje_ID > 0)
                {
                    string cm = @"
                  SELECT ID_AufGw from tblAuftr 
                  left join  tblAuftrGwerk on ID_Auftr = Auftr_ID
                  WHERE Proje_ID = " + Globals.projektSettings.Proje_ID.ToString();
                    DataTable dt = sqlClass.zFktGetDataFromSQL(cm);
                    // Only a single match is accepted; with zero or several matches AufGw_ID stays
                    // unset. A found id is saved at once through UpdateAuftragsettings.
                    if (dt.Rows.Count == 1)
                    {
                        AuftragsSettingsRef.AufGw_ID = ((DataRow)dt.Rows[0]).RowIntByColumnName("ID_AufGw");
                        DatabaseHandler.UpdateAuftragsettings(AuftragsSettingsRef);
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The existence check goes by project id, but the rows are created and read by order
            // id.
            if (!ExistsAuftragLph(idProjekt))
            {
                CreateAuftragLPH(AuftragsSettingsRef.ID_CAftr);
                GetAuftragLPH(AuftragsSettingsRef.ID_CAftr, AuftragsSettingsRef);
            }
            else
            {
                GetAuftragLPH(AuftragsSettingsRef.ID_CAftr, AuftragsSettingsRef);
            }

            // If the order has no stored payments, any payments in the global
            // Globals.auftragSettings are written under this order's id. They are not loaded into
            // AuftragsSettingsRef on this path.
            if (!ExistsAbschlag(AuftragsSettingsRef.ID_CAftr))
            {
                if (Globals.auftragSettings.abschlagszahlungen.Count > 0)
                {
                    UpdateAbschlag(Globals.auftragSettings, AuftragsSettingsRef.ID_CAftr);
                }
                else
                {
                    AuftragsSettingsRef.abschlagszahlungen = new List<Globals.AuftragSettings.Abschlagszahlungen>();
                }
            }
            else
            {
                GetAbschlag(AuftragsSettingsRef.ID_CAftr, AuftragsSettingsRef);
            }

            // Same pattern for billing entries: write the global list when the table has none,
            // otherwise load the stored rows.
            if (!ExistsAbrechnungObjekt(AuftragsSettingsRef.ID_CAftr))
            {
                if (Globals.auftragSettings.abrechnungsliste.Count > 0)
                {
                    UpdateAbrechnungsObjekt(Globals.auftragSettings, AuftragsSettingsRef.ID_CAftr);
                }
                else
                {
                    AuftragsSettingsRef.abrechnungsliste = new List<Globals.AuftragSettings.AbrechnungsObjekt>();
                }
            }
            else
            {
                GetAbrechnungObjekt(AuftragsSettingsRef.ID_CAftr, AuftragsSettingsRef);
            }

            // Same pattern again for special services.
            if (!ExistsBesondereLeistungen(AuftragsSettingsRef.ID_CAftr))
            {
                if (Globals.auftragSettings.besondereLeistungen.Count > 0)
                {
                    UpdateBesondereLeistungen(Globals.auftragSettings, AuftragsSettingsRef.ID_CAftr);
                }
                else
                {
                    AuftragsSettingsRef.besondereLeistungen = new List<Globals.AuftragSettings.BesondereLeistungenZahlung>();
                }
            }
            else
            {
                GetBesondereLeistungen(AuftragsSettingsRef.ID_CAftr, AuftragsSettingsRef);
            }

            return AuftragsSettingsRef;
        }

        /// <summary>
        /// Stores the groups text in Value of the config row found by AufGw_ID, the fixed TableName
        /// and Kennung, and Table_ID equal to name. Needs a row created by InsertNewGroupTemplate
        /// first; returns true when no exception occurs, even if no row matched.
        /// </summary>
        public static bool UpdateGroupTemplate(string aufgw, string name, string groups)
        {
            string command = "UPDate tblCnfigVario SET Value = '" + EscapeSqlLiteral(groups) + "' "+
                "WHERE AufGw_ID = '"+EscapeSqlLiteral(aufgw)+ "' AND TableName = 'perGrTpl' AND KEnnung = 'groupListTemplate'"+
                " AND Table_ID = '"+EscapeSqlLiteral(name)+"'";
            try
            {
                sqlClass.zFktSetData(command);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Creates a template row without a Value; UpdateGroupTemplate fills in the groups
        /// afterwards. Errors are written to the console and give false.
        /// </summary>
        public static bool InsertNewGroupTemplate(string aufgw, string name)
        {
            string command = "Insert into tblCnfigVario (Aufgw_id,Tablename,Kennung, Table_ID) VALUES " +
                "('" + EscapeSqlLiteral(aufgw) + "','perGrTpl','groupListTemplate','" + EscapeSqlLiteral(name) + "')";
            try
            {
                sqlClass.zFktSetData(command);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the templates of one AufGw_ID sorted by Table_ID, with each row turned into a
        /// JObject by toListJObject. Exceptions are not caught here.
        /// </summary>
        public static List<JObject> GetGroupTemplates(string aufgw)
        {
            string command = "SELECT * from tblCnfigVario " +
                            "WHERE AufGw_ID = '" + EscapeSqlLiteral(aufgw) + "' AND TableName = 'perGrTpl' AND KEnnung = 'groupListTemplate' order by Table_ID asc";
            return sqlClass.zFktGetDataFromSQL(command).toListJObject();
        }
    }
}
