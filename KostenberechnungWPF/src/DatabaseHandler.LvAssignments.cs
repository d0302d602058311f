/*
 * Reads and changes how companies, persons, LV positions, quantities, assignments and norms link
 * to each other. It builds SQL text by concatenation and hands it to sqlClass: zFktGetDataFromSQL
 * for reads that return a DataTable, zFktSetData for writes. Every string argument passes through
 * EscapeSqlValue before it is embedded, and QuoteSqlValueList does the same for a comma-separated
 * list. Most setters first query for an existing row, then insert, update or delete only as that
 * state requires, so a repeated call adds no duplicate row. Quantity rows are first stamped with
 * MengeDeactDate and are deleted later, and the lookup queries skip stamped rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows.Documents;
using ExtensionMethods;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null stays null, and a null concatenated into the SQL string becomes
        /// empty text.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits a comma-separated list whose items may be single-quoted with '' as an embedded
        /// quote, then re-emits each item escaped and quoted. Example: a, 'b,c' ,'d''e' yields the
        /// items a, "b,c" and d'e, and the output 'a','b,c','d''e'. An empty input yields one empty
        /// item, ''.
        /// </summary>
        private static string QuoteSqlValueList(string list)
        {
            List<string> values = new List<string>();
            StringBuilder current = new StringBuilder();
            // inQuotes is true between an opening and a closing quote, so commas there belong to
            // the value; quoted marks that the current item began with a quote, so it is neither
            // trimmed nor extended by unquoted text after the closing quote.
            bool inQuotes = false;
            bool quoted = false;
            for (int i = 0; i < list.Length; i++)
            {
                char c = list[i];
                if (inQuotes)
                {
                    if (c == '\'')
                    {
                        // Inside quotes, '' is one literal quote; i++ skips the second quote so it
                        // does not close the run.
                        if (i + 1 < list.Length && list[i + 1] == '\'')
                        {
                            current.Append('\'');
                            i++;
                        }
                        else
                            inQuotes = false;
                    }
                    else
                        current.Append(c);
                }
                else if (c == '\'')
                {
                    // Clearing drops the whitespace collected before the opening quote; when the
                    // item is already quoted, a second quoted run is appended, so 'a' 'b' becomes
                    // ab.
                    if (!quoted)
                        current.Clear();
                    inQuotes = true;
                    quoted = true;
                }
                else if (c == ',')
                {
                    // The item ends at a comma outside quotes; unquoted items are trimmed, quoted
                    // ones keep inner spaces.
                    values.Add(quoted ? current.ToString() : current.ToString().Trim());
                    current.Clear();
                    quoted = false;
                }
                else if (!quoted)
                    current.Append(c);
            }
            // The text after the last comma is the final item, so a trailing comma produces an
            // extra empty item.
            values.Add(quoted ? current.ToString() : current.ToString().Trim());
            return string.Join(",", values.Select(v => "'" + EscapeSqlValue(v) + "'"));
        }

        /// <summary>
        /// Returns the persons of one company whose Austritt is empty or later than today, sorted
        /// by first name, optionally including gesperrt and BlankoCard persons.
        /// </summary>
        public static DataTable GetPersoZuFirma(string firma, bool gesperrteDazu = false, bool blankoAnzeigen = false)
        {
            // The tblLogin join can repeat a person; distinct merges rows that are identical in
            // every selected column.
            string sql = "SELECT distinct tblFirma.ID_Firma,tblFirma.Name as Firmaname, Vorname,tblPerso.Name as Nachname,Vorname + ' ' + tblPerso.Name as PersoName,  ID_Perso, gesperrt as Gesperrt from tblPerso\r\n                left join tblFirma on ID_Firma = Firma_ID\r\n                left join tblLogin on Perso_ID = ID_Perso\r\n                WHERE  Firma_ID = '" + EscapeSqlValue(firma) + "'  and (Austritt is null or  Austritt > CONVERT (Date, CURRENT_TIMESTAMP))";
            if (!gesperrteDazu)
                sql += " and (gesperrt = 0 or gesperrt is null)";
            if (!blankoAnzeigen)
                sql += " and BlankoCard = 0 ";
            sql += " order by Vorname";
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        /// <summary>
        /// Loads the companies assigned to an AufGw and, unless bieterDazu is true, removes every
        /// company whose category data for this AufGw is a single row with IndexIntern "9".
        /// </summary>
        public static DataTable GetFirmenZuProjekt(string aufgw, bool bieterDazu = false)
        {
            string sql = "select tblFirma.*, tblFirmaFirma.Firma_ID as SubFiID, null as SubFirmaVon from tblFirmaAufGw\r\n                left join tblFirma on ID_Firma = Firma_ID\r\n                left join tblFirmaFirma on tblFirma.ID_Firma = tblFirmaFirma.Firma_ID_sub and tblFirmaFirma.AufGw_ID = tblFirmaAufGw.AufGw_ID\r\n                where tblFirmaAufGw.AufGw_ID = '" + EscapeSqlValue(aufgw) + "'";
            DataTable dt = sqlClass.zFktGetDataFromSQL(sql);
            // Collects the ID_Firma values as an unquoted comma list, used both in the IN clause
            // below and split again for the per-company lookup.
            StringBuilder sb = new StringBuilder();

            foreach (DataRow row in dt.Rows)
            {
                if (sb.Length > 0)
                    sb.Append(",");
                sb.Append(row["ID_Firma"]);
            }

            // With no companies the second query is skipped, because an empty IN () list is not
            // valid SQL.
            if (sb.Length > 0)
            {
                List<string> biederFirmen = new List<string>();
                sql = "select Firma_ID, IndexIntern from tblFiKat join tblFirmaFiKat on tblFirmaFiKat.FiKat_ID = tblFiKat.ID_FiKat where tblFirmaFiKat.Firma_ID in (" + sb + ") and AufGw_ID = '" + EscapeSqlValue(aufgw) + "'";
                DataTable fiKatDt = sqlClass.zFktGetDataFromSQL(sql, 10);

                foreach (string firmaID in sb.ToString().Split(','))
                {
                    // A company is only marked when it has exactly one category row and that row
                    // is "9"; one with several rows, or none, is kept. Example: rows 9 and 3 keep
                    // the company.
                    DataRow[] rows = fiKatDt.Select("Firma_ID=" + firmaID);
                    if (rows.Length == 1 && rows[0]["IndexIntern"].ToString() == "9" && !biederFirmen.Contains(firmaID))
                        biederFirmen.Add(firmaID);
                }

                if (biederFirmen.Count > 0 && !bieterDazu)
                {
                    foreach (string firmaID in biederFirmen)
                    {
                        // The tblFirmaFirma join can give one company several rows; Select returns
                        // them all and each is removed. Select returns an array, so removing from
                        // dt.Rows inside the loop does not disturb the iteration.
                        DataRow[] rows = dt.Select("ID_Firma=" + firmaID);
                        if (rows.Length > 0)
                        {
                            foreach (DataRow row in rows)
                            {
                                dt.Rows.Remove(row);
                            }
                        }
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// With SetActive, inserts the person–group row for the AufGw if it is missing and then
        /// makes sure a tblPersoAufgw row links the person to the AufGw. Without it, deletes only
        /// the group row and leaves the tblPersoAufgw link in place.
        /// </summary>
        public static void SetBenutzerRechtGroup(string perso, string aufgw, string idgroup, bool SetActive)
        {
            string sql = "SELECT Group_ID from tblpersoGroup WHERE Perso_ID = '" + EscapeSqlValue(perso) + "' AND AufGw_ID = '" + EscapeSqlValue(aufgw) + "' AND Group_ID = '" + EscapeSqlValue(idgroup) + "' ";
            if (SetActive)
            {
                // If the group row already exists the method returns here, so the tblPersoAufgw
                // check below is skipped.
                if (sqlClass.zFktGetDataFromSQL(sql).Rows.Count > 0)
                    return;
                else
                    sql = "INSERT INTO tblPersoGroup (Perso_ID,AufGw_ID,Group_ID) VALUES ('" + EscapeSqlValue(perso) + "','" + EscapeSqlValue(aufgw) + "','" + EscapeSqlValue(idgroup) + "');";
                sqlClass.zFktSetData(sql);
                sql = "SELECT * from tblPersoAufgw WHERE Perso_ID = '" + EscapeSqlValue(perso) + "' and AufGw_ID = '" + EscapeSqlValue(aufgw) + "'";
                if (sqlClass.zFktGetDataFromSQL(sql).Rows.Count > 0)
                    return;
                sql = "INSERT INTO tblPersoAufgw (Perso_ID,AufGw_ID) VALUES ('" + EscapeSqlValue(perso) + "','" + EscapeSqlValue(aufgw) + "');";
                sqlClass.zFktSetData(sql);
            }
            else
            {
                if (sqlClass.zFktGetDataFromSQL(sql).Rows.Count > 0)
                {
                    sql = "DELETE from tblPersoGroup  WHERE Perso_ID = '" + EscapeSqlValue(perso) + "' AND AufGw_ID = '" + EscapeSqlValue(aufgw) + "' AND Group_ID = '" + EscapeSqlValue(idgroup) + "' ";
                    sqlClass.zFktSetData(sql);
                }
            }
        }
        /// <summary>
        /// Adds or removes the link between a company and an AufGw in tblFirmaAufGw, checking first
        /// so that adding twice or removing a missing link does nothing.
        /// </summary>
        public static void SetFirmaZuAuftrag(string firma, string aufgw, bool hinzu)
        {
            string sql = "SELECT * from tblFirmaAufgW WHERE AufGw_ID = '" + EscapeSqlValue(aufgw) + "' and Firma_ID = '" + EscapeSqlValue(firma) + "'";
            if (hinzu)
            {
                if (sqlClass.zFktGetDataFromSQL(sql).Rows.Count > 0)
                    return;
                sql = "INSERT INTO tblFirmaAufgw (AufGw_ID , Firma_ID) VALUES ('" + EscapeSqlValue(aufgw) + "','" + EscapeSqlValue(firma) + "')";
                sqlClass.zFktSetData(sql);
            }
            else
            {
                if (sqlClass.zFktGetDataFromSQL(sql).Rows.Count > 0)
                {
                    sql = "DELETE from tblFirmaAufgw  WHERE AufGw_ID = '" + EscapeSqlValue(aufgw) + "' and Firma_ID = '" + EscapeSqlValue(firma) + "'";
                    sqlClass.zFktSetData(sql);
                }
            }
        }

        /// <summary>
        /// Reads the norms listed for one LvRPo_ID and turns each row into a JObject that holds
        /// every column as a string. The int argument cannot contain a quote, so it goes into the
        /// SQL without escaping.
        /// </summary>
        public static List<Newtonsoft.Json.Linq.JObject> GetNormenByNormID(int rlPos)
        {
            List<Newtonsoft.Json.Linq.JObject> normen = new List<Newtonsoft.Json.Linq.JObject>();
            string sql = @"SELECT tblNorm.Nummer as NormNummer, tblNormList.*
                    FROM [tblLstVzRLPNm]
                    left join tblNormList on ID_NrmLi = NrmLi_ID
                    left join tblNorm on Norm_ID = ID_Norm
                WHERE LvRPo_ID = '" + rlPos.ToString() + "'";

            var dt = sqlClass.zFktGetDataFromSQL(sql);
            foreach (DataRow item in dt.Rows)
            {
                Newtonsoft.Json.Linq.JObject row = new Newtonsoft.Json.Linq.JObject();
                foreach (DataColumn col in dt.Columns)
                {
                    // Line breaks are stripped from every value, e.g. "a\r\nb" becomes "ab".
                    row.Add(col.ColumnName, item.RowStringByColumnName(col.ColumnName).Replace("\n", "").Replace("\r", ""));
                }
                normen.Add(row);
            }
            return normen;
        }

        /// <summary>
        /// Runs the same norm query by LvRPo_ID and builds the same per-row JObjects with CR and LF
        /// stripped.
        /// </summary>
        public static List<Newtonsoft.Json.Linq.JObject> GetNormenByRLPosID(int rlPos)
        {
            List<Newtonsoft.Json.Linq.JObject> normen = new List<Newtonsoft.Json.Linq.JObject>();
            string sql = @"SELECT tblNorm.Nummer as NormNummer, tblNormList.*
                    FROM [tblLstVzRLPNm]
                    left join tblNormList on ID_NrmLi = NrmLi_ID
                    left join tblNorm on Norm_ID = ID_Norm
                WHERE LvRPo_ID = '" + rlPos.ToString() + "'";

            var dt = sqlClass.zFktGetDataFromSQL(sql);
            foreach (DataRow item in dt.Rows)
            {
                Newtonsoft.Json.Linq.JObject row = new Newtonsoft.Json.Linq.JObject();
                foreach (DataColumn col in dt.Columns)
                {
                    row.Add(col.ColumnName, item.RowStringByColumnName(col.ColumnName).Replace("\n", "").Replace("\r", ""));
                }
                normen.Add(row);
            }
            return normen;
        }

        /// <summary>
        /// Returns the active quantity rows (MengeDeactDate null) for the given AllplanIDs, with
        /// the PosNr of their position. An empty list makes Remove(-1, 1) throw
        /// ArgumentOutOfRangeException, so at least one id is required.
        /// </summary>
        public static DataTable GetImportPosnrs(List<string> ids)
        {
            string apln = "";
            ids.ForEach(x => { apln += "'" + EscapeSqlValue(x) + "',"; });
            // Drops the trailing comma: [a, b] gives 'a','b',, which becomes 'a','b'.
            apln = apln.Remove(apln.Length - 1, 1);
            string sql = @"SELECT PosNr, LvPPo_ID, AllplanTlNr, AllplanID, AllplanSchicht
              FROM [tblLstVzMenge]
              left join tblLstVzPLPos on ID_LvPPo = LvPPo_ID
              where AllplanID in (%ids) and  MengeDeactDate is null";
            sql = sql.Replace("%ids", apln);
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        public static DataTable GetAnsprechPartnerFirma(string aufgw, string firmaID)
        {
            // In SQL Server, + with any NULL part yields NULL under the default
            // CONCAT_NULL_YIELDS_NULL setting, so Ansprech is NULL when Anrede, Vorname or Name is
            // missing.
            string sql = @"SELECT [ID_PPosi]
                      ,[Perso_ID] 
                        ,tblPerso.Anrede + ' ' + tblPerso.Vorname + ' ' + tblPerso.Name as Ansprech
                  FROM[tblPersoPosit]
                    left join tblPerso on ID_Perso = Perso_ID
                  where AufGw_ID = '" + EscapeSqlValue(aufgw) + "' and tblPersoPosit.Firma_ID = '" + EscapeSqlValue(firmaID) + @"'
                  and ProjAnspPart = 1";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Deletes every quantity row of one LvPLv inside the caller's transaction and then
        /// finishes that transaction. It commits on success and rolls back on any exception, so
        /// earlier work in the same transaction is committed or undone with it.
        /// </summary>
        public static bool DeleteLVMengen(SqlTransaction trans, string lvPl)
        {
            int affeced = -1;
            try
            {
                string sql = "Delete from tblLstVzMenge WHERE LvPLv_ID = '" + EscapeSqlValue(lvPl) + "'";
                sqlClass.zFktSetData(sql, trans, ref affeced, 10, true);
                trans.Commit();
            }
            catch (Exception)
            {
                trans.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the assignment rows for one position inside the caller's transaction, without
        /// committing or rolling back. A Codetext row is always written, and each other column gets
        /// a row only when its text is non-empty. On an exception it logs and returns false, and
        /// rows already inserted stay pending in the caller's transaction.
        /// </summary>
        public static bool CreateLeistungsverzeichnisZuordnungPosition(SqlTransaction trans, string lvpos, string codetext, string objname, string bez, string kurzt, string raumfnkt)
        {
            bool erstellt = false;
            int affected = 0;
            try
            {
                // One GUID is shared by every row of this call; SetZuordnungAktivAssign and
                // SetZuordnungAktivAssignAndSpalte use it to address the group.
                string assignment = System.Guid.NewGuid().ToString();
                string sql = $@"INSERT INTO tblLstVzZuord (LvPPo_ID,AllplanSpalte,AllplanText,aktiv,assignID) VALUES (
                    '{EscapeSqlValue(lvpos)}','Codetext','{EscapeSqlValue(codetext)}',1,'{assignment}'
                    ); " + Environment.NewLine;
                sqlClass.zFktSetData(sql, trans, ref affected, 10, false);
                // A null objname, kurzt, raumfnkt or bez throws here, inside the try, so the
                // method logs and returns false after the Codetext row was sent.
                if (objname.Length > 0)
                {
                    sql = $@"INSERT INTO tblLstVzZuord (LvPPo_ID,AllplanSpalte,AllplanText,aktiv,assignID) VALUES (
                    '{EscapeSqlValue(lvpos)}','Objectname','{EscapeSqlValue(objname)}',1,'{assignment}'
                    ); ";
                    sqlClass.zFktSetData(sql, trans, ref affected, 10, false);
                }
                if (kurzt.Length > 0)
                {
                    sql = $@"INSERT INTO tblLstVzZuord (LvPPo_ID,AllplanSpalte,AllplanText,aktiv,assignID) VALUES (
                    '{EscapeSqlValue(lvpos)}','Brieftext','{EscapeSqlValue(kurzt)}',1,'{assignment}'
                    ); ";
                    sqlClass.zFktSetData(sql, trans, ref affected, 10, false);
                }
                if (raumfnkt.Length > 0)
                {
                    sql = $@"INSERT INTO tblLstVzZuord (LvPPo_ID,AllplanSpalte,AllplanText,aktiv,assignID) VALUES (
                    '{EscapeSqlValue(lvpos)}','RaumFunktion','{EscapeSqlValue(raumfnkt)}',1,'{assignment}'
                    ); ";
                    sqlClass.zFktSetData(sql, trans, ref affected, 10, false);
                }
                if (bez.Length > 0)
                {
                    sql = $@"INSERT INTO tblLstVzZuord (LvPPo_ID,AllplanSpalte,AllplanText,aktiv,assignID) VALUES (
                    '{EscapeSqlValue(lvpos)}','Bezeichnung','{EscapeSqlValue(bez)}',1,'{assignment}'
                    ); ";
                    sqlClass.zFktSetData(sql, trans, ref affected, 10, false);
                }
                erstellt = true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "CreateLeistungsverzeichnisZuordnungPosition");
                erstellt = false;
            }
            return erstellt;
        }

        /// <summary>
        /// Builds one INSERT per JObject and sends them all in one zFktSetData call. Every row is
        /// stored as active, with LvMengeIstFix 0, the server time and ActualUser.persoid.
        /// </summary>
        public static void InsertLvMenge(string lvplv, string filename, List<Newtonsoft.Json.Linq.JObject> lvmenge)
        {
            string sql = "";
            lvmenge.ForEach(x =>
            {
                // LvPPo_ID must be a JArray, and only its first element is used; any other type
                // makes the as-cast null and throws. The source keys map as follows:
                // Allright_Bauteil_ID to AllplanID, Schichtnummer to AllplanSchicht, Codetext to
                // AllplanTlNr, Topologie_Raum to AllplanRaum, Topology to AllplanTopologie and
                // Bauteilnummer to AllplanElement. Menge fills both AllplanMenge and LvMenge.
                sql += $"INSERT INTO tblLstVzMenge " +
                $@"([LvPPo_ID]
                  ,[LvPLv_ID]
                  ,[AllplanID]
                  ,[AllplanSchicht]
                  ,[AllplanTlNr]
                  ,[AllplanRaum]
                  ,[AllplanTopologie]
                  ,[AllplanEinheit]
                  ,[AllplanMenge]
                  ,[AllplanAbmessung]                 
                  ,[LvMenge]
                  ,[istAktiv]
                  ,[LvMengeIstFix]
                  ,[AllplanMengeFile]  
                  ,[MengeImportDate]
                  ,[Perso_Id_MengeImport]
                  ,[AllplanObject]
                  ,[AllplanElement]
                 )
                    VALUES(
                    '{EscapeSqlValue(((x["LvPPo_ID"] as Newtonsoft.Json.Linq.JArray)[0]).ToString())}'
                    , '{EscapeSqlValue(lvplv)}', '{EscapeSqlValue(x.RowStringByColumnName("Allright_Bauteil_ID"))}'
                    ,'{EscapeSqlValue(x.RowStringByColumnName("Schichtnummer"))}', '{EscapeSqlValue(x.RowStringByColumnName("Codetext"))}', '{EscapeSqlValue(x.RowStringByColumnName("Topologie_Raum"))}'
                    ,'{EscapeSqlValue(x.RowStringByColumnName("Topology"))}','{EscapeSqlValue(x.RowStringByColumnName("Einheit"))}', '{EscapeSqlValue(x.RowStringByColumnName("Menge"))}'
                    ,'{EscapeSqlValue(x.RowStringByColumnName("Abmessungen"))}', '{EscapeSqlValue(x.RowStringByColumnName("Menge"))}', '1', '0', '{EscapeSqlValue(filename)}',GetDate(), '{ActualUser.persoid}'
                    ,'{EscapeSqlValue(x.RowStringByColumnName("Objektname"))}','{EscapeSqlValue(x.RowStringByColumnName("Bauteilnummer"))}'

                    ); " + Environment.NewLine;
            });
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Writes one UPDATE per item, keyed by its ID_LvMng, into a single batch. It overwrites
        /// AllplanMenge, AllplanAbmessung and LvMenge with the imported values, sets istAktiv back
        /// to 1 and stamps the import time and user.
        /// </summary>
        public static void UpdateLvMenge(string lvpos, List<Newtonsoft.Json.Linq.JObject> lvmenge)
        {
            string sql = "";
            lvmenge.ForEach(x =>
            {
                sql += $"UPDATE tblLstVzMenge SET AllplanMenge = '{EscapeSqlValue(x.RowStringByColumnName("Menge"))}', " +
                    $@"AllplanAbmessung = '{EscapeSqlValue(x.RowStringByColumnName("Abmessungen"))}', LvMenge ='{EscapeSqlValue(x.RowStringByColumnName("Menge"))}', istAktiv = 1,
                    MengeImportDate = GetDate(), Perso_Id_MengeImport = '{ActualUser.persoid}' WHERE 
                    ID_LvMng = '{EscapeSqlValue(x.RowStringByColumnName("ID_LvMng"))}'" + Environment.NewLine;
            });
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Deletes the listed quantity rows of this LvPLv, and in the same statement every row of
        /// this LvPLv already stamped by SetDeactLvMenge, whether listed or not. The list must not
        /// be empty.
        /// </summary>
        public static void SetDeleteLvMenge(string lvpos, List<string> lvmengeIds)
        {
            string allids = "";
            lvmengeIds.ForEach(x => { allids += $"'{EscapeSqlValue(x)}'" + ","; });
            allids = allids.Remove(allids.Length - 1, 1);
            string sql = $"DELETE from tblLstVzMenge  where (ID_LvMng in (" + allids + $") AND LvPLv_ID = '{EscapeSqlValue(lvpos)}') or ( LvPLv_ID = '{EscapeSqlValue(lvpos)}' and MengeDeactDate is not null) ";
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Stamps MengeDeactDate on the listed rows that are still active, so a row deactivated
        /// earlier keeps its first date. Stamped rows then drop out of the lookup queries that
        /// check MengeDeactDate is null.
        /// </summary>
        public static void SetDeactLvMenge(string lvpos, List<string> lvmengeIds)
        {
            string allids = "";
            lvmengeIds.ForEach(x => { allids += $"'{EscapeSqlValue(x)}'" + ","; });
            allids = allids.Remove(allids.Length - 1, 1);
            string sql = "UPDATE tblLstVzMenge SET MengeDeactDate = GetDate() where ID_LvMng in (" + allids + ") AND MengeDeactDate is null and LvPLv_ID = '" + EscapeSqlValue(lvpos) + "' ";
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Removes all quantity rows of one position in one LvPLv, whether they are active or
        /// stamped.
        /// </summary>
        public static void SetDeleteLvMenge(string lvpos, string position)
        {
            string sql = $"DELETE from tblLstVzMenge  where  LvPLv_ID = '{EscapeSqlValue(lvpos)}' AND LvPPo_ID = '{EscapeSqlValue(position)}'";
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Returns the active quantity rows of one LvPLv whose AllplanID is in the first list and
        /// whose AllplanTopologie is in the second list. Both lists are checked separately, not as
        /// pairs: with ids [A, B] and [x, y], a row (A, y) matches. Both lists must be non-empty.
        /// </summary>
        public static DataTable GetVorhandeneMengenLvPos(string lvpos, List<string> allplanids, List<string> allplantlnr)
        {
            string allids = "";
            allplanids.ForEach(x => { allids += $"'{EscapeSqlValue(x)}'" + ","; });
            allids = allids.Remove(allids.Length - 1, 1);

            string alltlnr = "";
            allplantlnr.ForEach(x => { alltlnr += $"'{EscapeSqlValue(x)}'" + ","; });
            alltlnr = alltlnr.Remove(alltlnr.Length - 1, 1);

            string sql_query = $@"SELECT ID_LvMng, AllplanID,AllplanSchicht,AllplanTlNr,AllplanRaum,AllplanTopologie,AllplanObject,LvPPo_ID
              FROM [tblLstVzMenge]
              where LvPLv_ID = '" + EscapeSqlValue(lvpos) + $"' and AllplanID in (" + allids + $") and AllplanTopologie in (" + alltlnr + ") and MengeDeactDate is null ";
            return sqlClass.zFktGetDataFromSQL(sql_query);
        }

        public static DataTable GetLeistungsVerzeichnisBeteiligteFirmen(string aufgw)
        {
            // Returns every column of the company assignments and of the joined company for one
            // AufGw, sorted by company name.
            string sql = @"
              SELECT* from tblFirmaAufGw
                  left join tblfirma on ID_Firma = Firma_ID
                  WHERE AufGw_ID = '" + EscapeSqlValue(aufgw) + "' order by tblFirma.Name ";
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        /// <summary>
        /// Returns the rows of Typ 'Position' for several LvPLv ids, sorted by PosNr and then Sort.
        /// The list must be non-empty, and unlike the string overload the result has no LvPLv_ID
        /// column.
        /// </summary>
        public static DataTable GetProjektLeistungsVerzeichnisZuordnung(List<string> lvPlv_ID)
        {
            string lvs = "";
            lvPlv_ID.ForEach(x => { lvs += $"'{EscapeSqlValue(x)}'" + ","; });
            lvs = lvs.Remove(lvs.Length - 1, 1);
         
            string sql = @"  SELECT ID_LvPPo, LvPPo_par_ID, LvRPo_ID, LvPSt_ID,BGwrk_ID,Einheit,Typ,Kurzbezeichnung,Beschreibung,TeilleistungsNr,PosNr,Sort,Bauwerksstruktur,Teilbild,Einheitspreis,LvMenge
                  from tblLstVzPLPos
                  left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID
                  WHERE ID_LvPLv in(" + lvs + @") and Typ = 'Position' 
                  order by PosNr, Sort";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        public static DataTable GetProjektLeistungsVerzeichnisZuordnung(string lvPlv_ID)
        {
            string sql = @"  SELECT ID_LvPPo,LvPLv_ID, LvPPo_par_ID, LvRPo_ID, LvPSt_ID,BGwrk_ID,Einheit,Typ,Kurzbezeichnung,Beschreibung,TeilleistungsNr,PosNr,Sort,Bauwerksstruktur,Teilbild,Einheitspreis,LvMenge
                  from tblLstVzPLPos
                  left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID
                  WHERE ID_LvPLv = '" + EscapeSqlValue(lvPlv_ID) + @"' and Typ = 'Position' 
                  order by PosNr, Sort";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        public static DataTable GetAllGewerkeLV()
        {
            // Each Gewerk label is Kürzel and Bezeichnung joined by " - ".
            string sql = "SELECT tblBimGwerk.ID_BGwrk, tblBimGwerk.Kürzel + ' - ' + tblBimGwerk.Bezeichnung Gewerk from tblBimGwerk";
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        /// <summary>
        /// Switches every row of one assignment group on or off. The bool is formatted as 'True' or
        /// 'False', which SQL Server converts to 1 or 0 for a bit column.
        /// </summary>
        public static void SetZuordnungAktivAssign(string assign, bool aktiv)
        {
            string sql = string.Format("UPDATE tblLstVzZuord SET Aktiv = '{0}' WHERE assignID = '{1}'", aktiv, EscapeSqlValue(assign));
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Sets one column of an assignment group. When aktiv, an existing row is updated, and a
        /// missing one is inserted with spaltentext and lvppo, which are used only there. When not
        /// aktiv, only an existing row is switched off; no row is ever deleted.
        /// </summary>
        public static void SetZuordnungAktivAssignAndSpalte(string assign, string spalte, bool aktiv, string spaltentext, string lvppo)
        {
            string sql = "SELECT * from tblLstVzZuord WHERE  AllplanSpalte = '" + EscapeSqlValue(spalte) + "' and assignID = '" + EscapeSqlValue(assign) + "'";
            DataTable dt = sqlClass.zFktGetDataFromSQL(sql);
            if (aktiv)
            {
                if (dt.Rows.Count > 0)
                {
                    sql = string.Format("UPDATE tblLstVzZuord SET Aktiv = '{0}' WHERE  AllplanSpalte = '{1}' and assignID = '{2}'", aktiv, EscapeSqlValue(spalte), EscapeSqlValue(assign));
                    sqlClass.zFktSetData(sql);
                }
                else
                {
                    sql = string.Format(@"INSERT INTO tblLstVzZuord (LvPPo_ID
                          ,AllplanSpalte
                          ,AllplanText
                          ,aktiv
                          ,assignID) VALUES ('{0}','{1}','{2}','{3}','{4}')", EscapeSqlValue(lvppo), EscapeSqlValue(spalte), EscapeSqlValue(spaltentext), aktiv, EscapeSqlValue(assign));
                    sqlClass.zFktSetData(sql);
                }
            }
            else
            {
                if (dt.Rows.Count > 0)
                {
                    sql = string.Format("UPDATE tblLstVzZuord SET Aktiv = '{0}' WHERE  AllplanSpalte = '{1}' and assignID = '{2}'", aktiv, EscapeSqlValue(spalte), EscapeSqlValue(assign));
                    sqlClass.zFktSetData(sql);
                }
            }
        }
        public static DataTable GetRohLvImportData(string idLV)
        {
            string sql = $@" 
                    SELECT Einheit,Kurzbezeichnung,Beschreibung,Einheitspreis,TeilleistungsNr
				  from tblLstVzRLPos 				
                  Where ID_LvRPo = '" + EscapeSqlValue(idLV) + "'";
            // Returns one raw position by ID_LvRPo.
            return sqlClass.zFktGetDataFromSQL(sql, 30);
        }

        /// <summary>
        /// Finds raw positions marked zurMengenermittlung = 1 whose TeilleistungsNr equals suche
        /// exactly; unlike GetVorhandenLeistungsVerzeichnisZuordnung, it also returns ID_LvRPo.
        /// </summary>
        public static DataTable GetVorhandenRohLeistungsVerzeichnisZuordnung(string suche)
        {
            string sql = @"  SELECT tblLstVzRLPos.ID_LvRPo, tblLstVzRohLv.Bezeichnung LV,tblLstVzRLPos.Kurzbezeichnung, tblLstVzRLPos.TeilleistungsNr,  tblLstVzRLPos.Typ,   tblLstVzRLPos.Einheit,tblBimGwerk.ID_BGwrk Gewerk, tblLstVzRLPos.Typ,
				  tblLstVzRLPos.Beschreibung  ,tblLstVzRLPos.Einheitspreis, Menge LvMenge
				  from tblLstVzRLPos 
				  left join tblLstVzRohLv on ID_LvRLv = LvRLv_ID
				  left join tblBimGwerk on ID_BGwrk = BGWrk_ID
                  Where zurMengenermittlung  = 1 and 
				 ";
            // The base text ends with "and", so this condition completes the WHERE clause.
            sql += " (tblLstVzRLPos.TeilleistungsNr = '" + EscapeSqlValue(suche) + "') ";
            return sqlClass.zFktGetDataFromSQL(sql, 30);
        }

        /// <summary>
        /// Searches raw positions marked zurMengenermittlung = 1. match chooses an exact comparison
        /// over a LIKE '%suche%' contains test, teilleistungsnr wins over ktlt, and with neither
        /// flag all three columns are tested. Example: suche "Beton", match false, ktlt true finds
        /// rows whose Kurzbezeichnung or Beschreibung contains Beton.
        /// </summary>
        public static DataTable GetVorhandenLeistungsVerzeichnisZuordnung(string suche, bool match = false, bool teilleistungsnr = false, bool ktlt = false)
        {
            // Escaped once here, because the value is reused in up to three comparisons below.
            suche = EscapeSqlValue(suche);
            string sql = @"  SELECT tblLstVzRohLv.Bezeichnung LV,tblLstVzRLPos.Kurzbezeichnung, tblLstVzRLPos.TeilleistungsNr,  tblLstVzRLPos.Typ,   tblLstVzRLPos.Einheit,tblBimGwerk.ID_BGwrk Gewerk, tblLstVzRLPos.Typ,
				  tblLstVzRLPos.Beschreibung  ,tblLstVzRLPos.Einheitspreis, Menge LvMenge
				  from tblLstVzRLPos 
				  left join tblLstVzRohLv on ID_LvRLv = LvRLv_ID
				  left join tblBimGwerk on ID_BGwrk = BGWrk_ID
                  Where zurMengenermittlung  = 1 and 
				 ";
            if (match)
            {
                if (teilleistungsnr)
                {
                    sql += " (tblLstVzRLPos.TeilleistungsNr = '" + suche + "') ";
                }
                else if (ktlt)
                {
                    sql += " (tblLstVzRLPos.Kurzbezeichnung = '" + suche + "' OR  tblLstVzRLPos.Beschreibung = '" + suche + "') ";
                }
                else
                {
                    sql += " (tblLstVzRLPos.Kurzbezeichnung = '" + suche + "' OR  tblLstVzRLPos.Beschreibung = '" + suche + "' or tblLstVzRLPos.TeilleistungsNr = '" + suche + "')";
                }
            }
            else
            {
                if (teilleistungsnr)
                {
                    sql += " (tblLstVzRLPos.TeilleistungsNr like '%" + suche + "%') ";
                }
                else if (ktlt)
                {
                    sql += " (tblLstVzRLPos.Kurzbezeichnung like '%" + suche + "%' OR  tblLstVzRLPos.Beschreibung like '%" + suche + "%') ";
                }
                else
                {
                    sql += " (tblLstVzRLPos.Kurzbezeichnung like '%" + suche + "%' OR  tblLstVzRLPos.Beschreibung like '%" + suche + "%' or tblLstVzRLPos.TeilleistungsNr like '%" + suche + "%')  ";
                }
            }
            return sqlClass.zFktGetDataFromSQL(sql, 30);
        }
        /// <summary>
        /// Counts, for each id, the raw positions with that TeilleistungsNr (in Anzahl) and the
        /// assignments with that AllplanText (in Anzahl2), each half putting 0 in the other column.
        /// An id found in both gives two rows, and UNION merges rows that are fully identical. An
        /// empty string returns an empty DataTable without columns.
        /// </summary>
        public static DataTable GetRohLeistungsVerzeichnisVorhanden(string allIDS)
        {
            if (allIDS.Length < 1)
                return new DataTable();
            string sqlQuery = @"SELECT count (tblLstVzRLPos.ID_LvRPo) Anzahl , TeilleistungsNr , 0 Anzahl2              
                  
                FROM tblLstVzRLPos				
                left join tblLstVzRohLv on ID_LvRLv = LvRLv_ID								
                where TeilleistungsNr in(%ids)  and zurMengenermittlung  = 1
                group by TeilleistungsNr
				union 
				  SELECT  0 Anzahl ,AllplanText , count(assignID) as Anzahl2       
                FROM tblLstVzZuord				
                where AllplanText in(%ids) 
                group by AllplanText";
            // The input is expected to end with a separator, which is cut off before quoting:
            // "A,B," becomes "A,B", then 'A','B'. The input "," becomes "" and then the single
            // empty item ''.
            allIDS = allIDS.Remove(allIDS.Length - 1, 1);
            sqlQuery = sqlQuery.Replace("%ids", QuoteSqlValueList(allIDS));
            return sqlClass.zFktGetDataFromSQL(sqlQuery);
        }
        public static void UpdateProjektLVInfo(string idlv, string proph, string lvb, string lvn, int firma, int ansprech)
        {
            // The firma int goes into the SQL as is; only the string values are escaped.
            string sql = string.Format("UPDATE tblLstVzPrjLv SET ProjektPhase = '{0}', Bezeichnung = '{1}', LvNr = '{2}', Firma_ID_Erst ='{3}' WHERE ID_LvPLv = '{4}' ", EscapeSqlValue(proph), EscapeSqlValue(lvb), EscapeSqlValue(lvn), firma, EscapeSqlValue(idlv));
            sqlClass.zFktSetData(sql);
        }
        public static void UpdateProjektLVPos(
            string idlvpo, string tlnummer, string posphase, string teilbil, string bauwe, int gewerk, int stat, string statcolor, string preis, string einheit,
            string lvmengeHand, bool beda, bool bedaGes, bool alterb, bool bauteile, string kurzt, string langte, string typ)
        {
            // The four text columns are always set, and the optional parts below are added only
            // for a positive gewerk or stat or a non-empty statcolor or lvmengeHand, so otherwise
            // those columns keep their stored values. Each optional part ends with ", " and the
            // fixed tail always follows, so the commas stay valid.
            string sql = "UPDATE tblLstVzPLPos SET TeilleistungsNr = '" + EscapeSqlValue(tlnummer) + "', ProjektPhase = '" + EscapeSqlValue(posphase) + "', Teilbild = '" + EscapeSqlValue(teilbil) + "', Bauwerksstruktur ='" + EscapeSqlValue(bauwe) + "',";
            if (gewerk > 0)
            {
                sql += string.Format("BGwrk_ID = {0}, ", gewerk);
            }
            if (stat > 0)
            {
                sql += string.Format("LvPSt_ID = {0}, ", stat);
            }
            if (statcolor.Length > 0)
            {
                sql += "statusColor = '" + EscapeSqlValue(statcolor) + "', ";
            }
            if (lvmengeHand.Length > 0)
            {
                sql += "LVMenge = '" + EscapeSqlValue(lvmengeHand) + "', ";
            }
            // The bools are formatted as 'True' or 'False' and converted to bit by SQL Server.
            sql += $" istBedarf = '{beda}',BedarfZuGesamt = '{bedaGes}', istAlternativ ='{alterb}', LvBauteil = '{bauteile}', Kurzbezeichnung ='{EscapeSqlValue(kurzt)}', Beschreibung = '{EscapeSqlValue(langte)}', Einheitspreis = '{EscapeSqlValue(preis)}', Einheit = '{EscapeSqlValue(einheit)}', Typ = '{EscapeSqlValue(typ)}' ";
            sql += " WHERE ID_LvPPo = '" + EscapeSqlValue(idlvpo) + "' ";
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Returns the HauTe entries linked through quantities to every position that shares the
        /// given position's parent, including the position itself. Under default ANSI_NULLS, a
        /// position whose LvPPo_par_ID is null matches no rows.
        /// </summary>
        public static DataTable CheckHauteBezeichnungLvPos(string id_Lv)
        {
            string sql = @"SELECT [tblLstVzPLPos].Kurzbezeichnung, tblHauTe.Bezeichnung,ID_HauTe
              FROM [tblLstVzPLPos]
              left join tblLstVzMenge on ID_LvPPo = LvPPo_ID
              left join tblLstVzMgHaT on ID_LvMng = LvMng_ID
              left join tblHauTe on ID_HauTe = HauTe_ID
              where  LvPPo_par_ID = (
				SELECT LvPPo_par_ID from tblLstVzPLPos WHERE ID_LvPPo = '" + EscapeSqlValue(id_Lv) + @"'
			  ) and ID_HauTe is not null";
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        /// <summary>
        /// Sends one UPDATE per dictionary entry in a single batch, using the int key as ID_HauTe
        /// and the escaped value as the new Bezeichnung.
        /// </summary>
        public static void UpdateHauteBezeichnungLvPos(Dictionary<int, string> haute)
        {
            string sql = "";
            foreach (var item in haute.Keys)
            {
                sql += string.Format("UPDATE tblHauTe SET tblHauTe.Bezeichnung = '{0}' WHERE ID_Haute = {1}; ", EscapeSqlValue(haute[item]), item) + Environment.NewLine;
            }
            sqlClass.zFktSetData(sql);
        }
        /// <summary>
        /// Returns the tblHauTe columns reached from one position through its quantities. Because
        /// every join is a left join with no filter on tblHauTe, a position with no linked HauTe
        /// still yields a row whose tblHauTe columns are all null.
        /// </summary>
        public static DataTable GetHauteFromLvPos(string lv)
        {
            string sql = @"SELECT tblHauTe.*
              FROM [tblLstVzPLPos]
              left join tblLstVzMenge on ID_LvPPo = LvPPo_ID
              left join tblLstVzMgHaT on ID_LvMng = LvMng_ID
              left join tblHauTe on ID_HauTe = HauTe_ID
              where  ID_LvPPo = '" + EscapeSqlValue(lv) + "'";
            return sqlClass.zFktGetDataFromSQL(sql, 0);
        }
    }
}
