/*
 * Builds SQL text for the tblLstVzPLPos positions and their tblLstVzZuord assignments, runs it,
 * and returns the results; the related lookups cover norms, trades, quantities and companies.
 * Every method except zFktGetAllFirmen runs its SQL through the shared static sqlClass;
 * zFktGetAllFirmen uses the database object passed to it. String arguments are placed inside
 * quoted SQL literals after SqlText doubles their single quotes. Comma-separated ID lists are
 * first rewritten by SqlTextList and then replace a %ids placeholder. Results come back as a
 * DataTable, as JObject lists, or as objects mapped through JSON. Two queries filter by
 * Globals.auftragSettings.AufGw_ID, so that setting must be loaded before they run.
 */
using RenbeZa.norviRia;
using ExtensionMethods;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in a SQL literal: O'Neil
        /// becomes O''Neil. Null stays null, and an interpolated null renders as empty text, so the
        /// caller's quotes then produce ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Parses a comma-separated list and re-emits each token as a SQL literal for an IN clause.
        /// A quoted token, with or without an N prefix, is unquoted, with '' read as one quote, and
        /// then requoted through SqlText. An unquoted token made only of ASCII digits passes
        /// unchanged; any other unquoted token is trimmed and quoted. Example: "12, N'a''b' x, foo"
        /// becomes "12,N'a''b','foo'". An empty input gives an empty string, and a trailing comma
        /// adds no item.
        /// </summary>
        private static string SqlTextList(string list)
        {
            List<string> items = new List<string>();
            int i = 0;
            while (i < list.Length)
            {
                // Leading whitespace before each token is skipped; if only whitespace remains,
                // parsing stops without adding an item.
                while (i < list.Length && char.IsWhiteSpace(list[i])) { i++; }
                if (i >= list.Length) { break; }
                // N counts as a prefix only when a quote follows it directly, so an unquoted token
                // such as Nord goes to the unquoted branch with its N kept.
                bool unicode = (list[i] == 'N' || list[i] == 'n') && i + 1 < list.Length && list[i + 1] == '\'';
                if (unicode) { i++; }
                if (list[i] == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (i < list.Length)
                    {
                        if (list[i] == '\'')
                        {
                            // Inside a quoted token, two quotes in a row stand for one literal
                            // quote; a single quote ends the token.
                            if (i + 1 < list.Length && list[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(list[i++]);
                    }
                    // Any text between the closing quote and the next comma is discarded; in the
                    // example, the x after 'a''b' is lost.
                    while (i < list.Length && list[i] != ',') { i++; }
                    items.Add((unicode ? "N'" : "'") + SqlText(sb.ToString()) + "'");
                }
                else
                {
                    // An unquoted token runs up to the next comma or the end of the input. Two
                    // adjacent commas therefore yield an empty token, which becomes ''.
                    int end = list.IndexOf(',', i);
                    if (end < 0) { end = list.Length; }
                    string v = list.Substring(i, end - i).Trim();
                    i = end;
                    items.Add(v.Length > 0 && v.All(c => c >= '0' && c <= '9') ? v : "'" + SqlText(v) + "'");
                }
                // Steps over the comma that ended the token, or past the end, which ends the loop.
                i++;
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// Inserts a position row without unit or price. If a parent ID is given, the parent's Typ
        /// is read first. When the parent is a Text or Position row, the new row is attached to
        /// that parent's own parent instead, one level up only. As a result, rows of these two
        /// types never receive children through this overload.
        /// </summary>
        public static void CreateNewLVPositionEintrag(string kurz, string besc, string type,
                                                                                    string lvplv, string posnr, string sort, string parent = "")
        {
            if (parent.Length > 0)
            {
                string partsql = $"SELECT Typ,LvPPo_par_ID From tblLstVzPLPos where ID_LvPPo = '{SqlText(parent)}'";
                DataTable check_parent = sqlClass.zFktGetDataFromSQL(partsql);
                string type_parent = check_parent.Rows[0].RowStringByColumnName("Typ");
                if (type_parent == "Text" || type_parent == "Position")
                {
                    parent = check_parent.Rows[0].RowStringByColumnName("LvPPo_par_ID");
                }
            }

            // The optional parent column is added right after LvPLv_ID, and its value is appended
            // at the same spot below. The two conditional blocks must stay paired, or columns and
            // values shift out of alignment.
            string sql = "Insert into tblLstVzPLPos (LvPLv_ID";
            if (parent.Length > 0)
            {
                sql += ",LvPPo_par_ID ";
            }
            sql += $@", LvPSt_ID,BGwrk_ID,Typ, kurzbezeichnung,Beschreibung,posnr,sort) VALUES (
                '{SqlText(lvplv)}',";
            if (parent.Length > 0)
            {
                sql += $" '{SqlText(parent)}',";
            }
            // LvPSt_ID gets the fixed value '1991000000' and BGwrk_ID gets 0. A Text row stores an
            // empty posnr whatever posnr argument was passed.
            sql += $"'1991000000', 0,'{SqlText(type)}','{SqlText(kurz)}','{SqlText(besc)}','{(type == "Text"?"":SqlText(posnr))}','{SqlText(sort)}')";
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Inserts a position with unit and unit price and returns the value that zFktSetData
        /// leaves in retid. This overload does not redirect a Text or Position parent; the given
        /// parent ID is written exactly as passed.
        /// </summary>
        public static int CreateNewLVPositionEintrag(string kurz, string besc, string type,
                                                                                    string lvplv, string posnr, string sort, string einheit, string preis, string teillnr, string parent = "")
        {
            // Stays -1 unless zFktSetData assigns it through the ref parameter, so -1 is what the
            // caller sees if nothing is assigned.
            int retid = -1;
            string sql = "Insert into tblLstVzPLPos (LvPLv_ID";
            if (parent.Length > 0)
            {
                sql += ",LvPPo_par_ID ";
            }
            sql += $@", LvPSt_ID,BGwrk_ID,Typ, kurzbezeichnung,Beschreibung,posnr,sort,einheit,einheitspreis) VALUES (
                '{SqlText(lvplv)}',";
            if (parent.Length > 0)
            {
                sql += $" '{SqlText(parent)}',";
            }
            sql += $"'1991000000', " +
            $"0,'{SqlText(type)}','{SqlText(kurz)}','{SqlText(besc)}','{(type == "Text" ? "" : SqlText(posnr))}','{SqlText(sort)}','{SqlText(einheit)}','{SqlText(preis.Replace(",","."))}')";

            sqlClass.zFktSetData(sql, null, ref retid, 5);
            return retid;
        }

        /// <summary>
        /// Returns an empty DataTable for empty input without querying. Otherwise, the first
        /// statement collects the assignIDs of active assignments whose AllplanText is in the list,
        /// limited to the current AufGw_ID, into the temp table #tmpVzZuor; it drops that table
        /// first if it already exists. The second statement then returns every assignment row that
        /// shares one of those assignIDs, including rows for other texts.
        /// </summary>
        public static DataTable GetLeistungsverzeichnisDirektZuordnungAnzahl(string allIDS)
        {
            if (allIDS.Length < 1)
            {
                return new DataTable();
            }
            string sql = string.Format(
               $@"IF OBJECT_ID(N'tempdb..#tmpVzZuor', N'U') IS NOT NULL drop table #tmpVzZuor;
               
                select tmp.assignID into #tmpVzZuor
                from ( 
                select assignID
                from tblLstVzZuord 
                left join tblLstVzPLPos on LvPPo_ID = ID_LvPPo
                left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID     
                where  AllplanText in(%ids) and aktiv = 1 and Aufgw_ID = '{Globals.auftragSettings.AufGw_ID}'
                ) tmp
				select tblLstVzZuord.AllplanSpalte,tblLstVzZuord.AllplanText,assignID,ID_LvPLv,LvPPo_ID from tblLstVzZuord
                left join tblLstVzPLPos on LvPPo_ID = ID_LvPPo
                left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID  
				where assignID in (select assignID from #tmpVzZuor)");

            // The input is expected to end with one extra separator, which is cut off here: "a,b,"
            // becomes "a,b" before SqlTextList parses it.
            allIDS = allIDS.Remove(allIDS.Length - 1, 1);
            // The placeholder is replaced after the string is built, so the list text never passes
            // through string.Format.
            sql = sql.Replace("%ids", SqlTextList(allIDS));
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns the active Codetext assignment rows for one assignID and one position. The
        /// self-joins on the same assignID turn the other AllplanSpalte rows (Objectname,
        /// Bezeichnung, Brieftext, RaumFunktion) into columns of that row. Here allIDS is compared
        /// with = as a single value, not as a list.
        /// </summary>
        public static DataTable GetLeistungsverzeichnisZuordnungSpalten(string allIDS,string lvppo)
        {
            string sql = $@"	SELECT code.assignID,code.Aktiv, code.AllplanSpalte as Codetext, obj.AllplanText as Objektname, bez.AllplanText as Bezeichnung
				, kurzt.AllplanText as Brieftext, raum.AllplanText as RaumFunktion
				from tblLstVzZuord			
				left join tblLstVzZuord code on code.AllplanSpalte = 'Codetext' and code.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord obj on obj.AllplanSpalte = 'Objectname' and obj.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord bez on bez.AllplanSpalte = 'Bezeichnung' and bez.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord kurzt on kurzt.AllplanSpalte = 'Brieftext' and kurzt.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord raum on raum.AllplanSpalte = 'RaumFunktion' and raum.assignID = tblLstVzZuord.assignID			
				where tblLstVzZuord.aktiv = 1  and tblLstVzZuord.LvPPo_ID = '{SqlText(lvppo)}'  and tblLstVzZuord.AllplanSpalte = 'Codetext'
				and tblLstVzZuord.assignID = '{SqlText(allIDS)}'"; 
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns Position-type rows of the current AufGw_ID that have an assignment whose
        /// AllplanText equals allIDS, a single value. Each row carries the assignment columns
        /// merged in the same way as in GetLeistungsverzeichnisZuordnungSpalten. Results are
        /// ordered by PosNr and then Sort. A position matched by several assignment rows appears
        /// once per matching row.
        /// </summary>
        public static DataTable GetLeistungsVerzeichnisTeilDirektZuordnung(string allIDS)
        {
            string sql = string.Format(
                @"
                SELECT tblLstVzZuord.AllplanText as AllplanText, ID_LvPPo, LvPPo_par_ID, LvRPo_ID, LvPSt_ID,BGwrk_ID,Einheit,Typ,Kurzbezeichnung,Beschreibung,TeilleistungsNr,PosNr,Sort,Bauwerksstruktur,Teilbild,Einheitspreis,LvMenge,
				code.assignID,code.Aktiv, code.AllplanSpalte as Codetext, obj.AllplanText as Objektname, bez.AllplanText as Bezeichnung, 
				kurzt.AllplanText as Brieftext, raum.AllplanText as RaumFunktion

                  from tblLstVzPLPos
                  left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID
                  left join tblLstVzZuord on ID_LvPPo = LvPPo_ID				
				left join tblLstVzZuord code on code.AllplanSpalte = 'Codetext' and code.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord obj on obj.AllplanSpalte = 'Objectname' and obj.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord bez on bez.AllplanSpalte = 'Bezeichnung' and bez.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord kurzt on kurzt.AllplanSpalte = 'Brieftext' and kurzt.assignID = tblLstVzZuord.assignID
				left join tblLstVzZuord raum on raum.AllplanSpalte = 'RaumFunktion' and raum.assignID = tblLstVzZuord.assignID			
                  where  Aufgw_ID = '{0}' and tblLstVzZuord.AllplanText =  '{1}' and Typ = 'Position' 
                  order by PosNr, Sort   


                ", Globals.auftragSettings.AufGw_ID, SqlText(allIDS));
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Same list handling as GetLeistungsverzeichnisDirektZuordnungAnzahl, but without the
        /// empty-input check. On an empty string, Remove(-1, 1) throws ArgumentOutOfRangeException
        /// before any query runs.
        /// </summary>
        public static DataTable GetLeistungsverzeichnisDirektZuordnung(string allIDS)
        { 
            string sql = $@"SELECT PosNr,tblLstVzPLPos.Kurzbezeichnung,tblLstVzPLPos.TeilleistungsNr,tblLstVzPLPos.Einheit,tblLstVzPLPos.Typ,tblLstVzPLPos.Beschreibung,tblLstVzPLPos.Bauwerksstruktur,tblLstVzPLPos.Teilbild
                  FROM [tblLstVzZuord]
                  left join tblLstVzPLPos on LvPPo_ID = ID_LvPPo
                  left join tblBimGwerk on ID_BGwrk = BGWrk_ID
                  left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID
                  left join tblLstVzRLPos on ID_LvRPo = LvRPo_ID
                  left join tblLstVzRohLv on ID_LvRLv = LvRLv_ID
                  where aktiv = 1  and 
                 AllplanText in(%ids) 
                ";
            allIDS = allIDS.Remove(allIDS.Length - 1, 1);
            sql = sql.Replace("%ids", SqlTextList(allIDS));
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        public static void SetVEActive(string idGaeb, bool active)
        {
            // The bool is formatted into the SQL as the text True or False.
            string sql = string.Format("Update [tblGaebBase] SET isActiv = '{0}' WHERE ID_GaebBase = '{1}'", active, SqlText(idGaeb));
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Returns every row of tblBimGwerk with ID, name and short code.
        /// </summary>
        public static DataTable GetAllBimGewerke()
        {
            string sql = $@"SELECT [ID_BGwrk]
                  ,[Bezeichnung]
                  ,[Kürzel]      
              FROM [tblBimGwerk]";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        public static DataTable GetAllNormenTypen()
        {
            // Returns every norm type, including its LstVzAssignOnce flag.
            string sql = $@"SELECT  [ID_Norm]
                  ,[Nummer]
                  ,[Bezeichnung]
                  ,[Beschreibung]
                  ,[LstVzAssignOnce]
              FROM [tblNorm]";
            return sqlClass.zFktGetDataFromSQL(sql);
        }
        /// <summary>
        /// Looks up the norm of a template position through its norm-list entry. Returns -1 when
        /// there is no link row; if several exist, only the first row's Norm_ID is returned.
        /// </summary>
        public static int GetNormIDByRLPosID(int rlPosID)
        {
            string sql = $@"SELECT tblNormList.Norm_ID 
              FROM [tblLstVzRLPNm]
              left join tblNormList on ID_NrmLi = NrmLi_ID
              WHERE LvRPo_ID = {rlPosID}";
            DataTable data = sqlClass.zFktGetDataFromSQL(sql);
            if (data.Rows.Count < 1)
            {
                return -1;
            }
            else
            {
                return data.Rows[0].RowIntByColumnName("Norm_ID");
            }
            
        }

        /// <summary>
        /// Despite its name, idListe is matched against Norm_ID. The result lists that norm's
        /// entries, with the norm's own number added as NormNummer.
        /// </summary>
        public static DataTable GetAllNormenFromListe(int idListe)
        {
            string sql = $@"SELECT tblNorm.Nummer as NormNummer,
                    [ID_NrmLi]
                  ,[Norm_ID]
                  ,tblNormList.[Nummer]
                  ,[Kürzel]
                  ,tblNormList.[Bezeichnung]
                  ,tblNormList.[Beschreibung]
              FROM [tblNormList] 
                left join tblNorm on ID_Norm = Norm_ID
                WHERE Norm_ID = '{idListe}'";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns the project's LV rows joined with their order trade and order rows; SELECT *
        /// therefore includes columns from all three tables.
        /// </summary>
        public static DataTable GetVzProjektLv(int proje)
        {
            string sql = $@"SELECT  * from tblLstVzPrjLv
                    left join tblAuftrGwerk on ID_AufGw = AufGw_ID
                    left join tblAuftr on ID_Auftr = Auftr_ID
                    where  Proje_ID = {proje}";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns all positions of one LV. Ordering by Typ first groups rows by type, and posnr
        /// and Sort order them within each type.
        /// </summary>
        public static DataTable GetVzProjektPositionen(string proj)
        {
            string sql = $@"SELECT [ID_LvPPo]
                      ,[LvPLv_ID]
                      ,[LvPPo_par_ID]
                      ,[LvRPo_ID]
                      ,[LvPSt_ID]
                      ,[BGwrk_ID]
                      ,[ProjektPhase]
                      ,[Typ]
                      ,[Einheit]
                      ,[Kurzbezeichnung]
                      ,[Beschreibung]
                      ,[Menge]
                      ,[Einheitspreis]
                      ,[TeilleistungsNr]
                      ,[istAlternativ]
                      ,[LvPPo_ID_alt_ID]
                      ,[istBedarf]
                      ,[GaebLvPosNr]
                      ,[GaebLvID]
                      ,[PosNr]
                      ,[Sort]
                      ,[LvMenge]
                      ,[ListMenge]
                      ,[Bauwerksstruktur]
                      ,[Teilbild]
                      ,[tblBimAuBauTe_ID]
                      ,[HInSt_ID]
                      ,[freieMengeMelden]
                      ,[LvBauteil]
                      ,[rowguid]
                      ,[LvTPo_ID]
                      ,[mngSplitCol]
                      ,[mngSplitAsMng]
                      ,[mngSplitShowMng]
                      ,[LvPPo_source_ID]
                      ,[LvMengeTherm]
                      ,[Anmerkung]
                      ,[statusColor]
                      ,[LvPPo_ref_ID]
                      ,[EPAngebot]
                      ,[BedarfZuGesamt]
                      ,[Nachlass]
                      ,[NachlassAbs]
                  FROM [tblLstVzPLPos]
                  where LvPLv_ID = '{SqlText(proj)}'
                  order by Typ, posnr,Sort";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns the header of one LV with company and delivery-address columns; the left joins
        /// keep the LV even when these are missing.
        /// </summary>
        public static DataTable GetVzPrjektLv(string proj)
        {
            string sql = $@" Select Bezeichnung, ProjektPhase, LvNr, Firma_ID_Erst,tblLstVzPrjLv.Firma_ID,Firma_ID_Pruef,ID_Adres,AbgabeDatum,WarrEnd,ContrDate from tblLstVzPrjLv
                 left join tblfirma on tblLstVzPrjLv.Firma_ID = ID_Firma
                 left join tblAdres on Adres_ID_Abg = ID_Adres
                  where ID_LvPLv = '{SqlText(proj)}'";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns the level definitions of an LV in Sort order, converted by the toListJObject
        /// extension.
        /// </summary>
        public static List<JObject> GetStrukturDatenLVOZ(string lv)
        {
            string sql = $@"SELECT  [ID_GaebLevel]
                          ,[GaebBase_ID]
                          ,[Sort]
                          ,[typ]
                          ,[name]
                          ,[length]
                          ,[num]
                          ,[startLevel]
                          ,[stepLevel]
                          ,[startItem]
                          ,[stepItem]
                          ,[AufGw_ID]
                          ,[tblBimAu_ID]
                          ,[LvPLv_ID]
                          ,[LvTpl_ID]
                      FROM [tblGaebLevel]
                      where LvPLv_ID = '{SqlText(lv)}' order by Sort
                 ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns each distinct non-null unit used by any position, in alphabetical order.
        /// </summary>
        public static List<JObject> GetAllEinheitenVzProj()
        {
            string sql = @"SELECT Distinct Einheit from tblLstVzPLPos where Einheit is not null
                        order by Einheit";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Despite the parameter name, proj is matched against ID_LvPPo, so this returns at most
        /// the one position with that ID.
        /// </summary>
        public static DataTable GetVzProjektPosition(string proj)
        {
            string sql = $@"SELECT [ID_LvPPo]
                      ,[LvPLv_ID]
                      ,[LvPPo_par_ID]
                      ,[LvRPo_ID]
                      ,[LvPSt_ID]
                      ,[BGwrk_ID]
                      ,[ProjektPhase]
                      ,[Typ]
                      ,[Einheit]
                      ,[Kurzbezeichnung]
                      ,[Beschreibung]
                      ,[Menge]
                      ,[Einheitspreis]
                      ,[TeilleistungsNr]
                      ,[istAlternativ]
                      ,[LvPPo_ID_alt_ID]
                      ,[istBedarf]
                      ,[GaebLvPosNr]
                      ,[GaebLvID]
                      ,[PosNr]
                      ,[Sort]
                      ,[LvMenge]
                      ,[ListMenge]
                      ,[Bauwerksstruktur]
                      ,[Teilbild]
                      ,[tblBimAuBauTe_ID]
                      ,[HInSt_ID]
                      ,[freieMengeMelden]
                      ,[LvBauteil]
                      ,[rowguid]
                      ,[LvTPo_ID]
                      ,[mngSplitCol]
                      ,[mngSplitAsMng]
                      ,[mngSplitShowMng]
                      ,[LvPPo_source_ID]
                      ,[LvMengeTherm]
                      ,[Anmerkung]
                      ,[statusColor]
                      ,[LvPPo_ref_ID]
                      ,[EPAngebot]
                      ,[BedarfZuGesamt]
                      ,[Nachlass]
                      ,[NachlassAbs]
                  FROM [tblLstVzPLPos]
                  where ID_LvPPo = '{SqlText(proj)}'";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns the quantity rows of one position, leaving out rows with Perso_Id_MengeDeact
        /// set, which marks them as deactivated.
        /// </summary>
        public static DataTable GetVzProjektPositionMengen(string proj)
        {
            string sql = $@"SELECT [ID_LvMng]
                  ,[LvPPo_ID]
                  ,[LvPLv_ID]
                  ,[AllplanID]
                  ,[AllplanSchicht]
                  ,[AllplanTlNr]
                  ,[AllplanRaum]
                  ,[AllplanTopologie]
                  ,[AllplanEinheit]
                  ,[AllplanMenge]
                  ,[AllplanAbmessung]
                  ,[Länge]
                  ,[Breite]
                  ,[Höhe]
                  ,[LvMenge]
                  ,[istAktiv]
                  ,[LvMengeIstFix]
                  ,[AllplanMengeFile]
                  ,[FixMenge]
                  ,[istMassDef]
                  ,[AllplanMengeFileName]
                  ,[MengeImportDate]
                  ,[Perso_Id_MengeImport]
                  ,[MengeDeactDate]
                  ,[Perso_Id_MengeDeact]
                  ,[istRevBauTe]
                  ,[AllplanObject]
                  ,[AllplanElement]
                  ,[rowguid]
                  ,[HobCodeText]
                  ,[HRaum_ID]
              FROM [tblLstVzMenge]
              where LvPPo_ID = '{SqlText(proj)}' and Perso_Id_MengeDeact is null";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        public static DataTable GetVzRoh()
        {
            // Unlike the other methods here, this one returns null when sqlClass has not been set.
            if (sqlClass == null)
            {
                return null;
            }
            string sql = $@"SELECT  [ID_LvRLv]
                  ,[Bezeichnung]
                  ,[zurMengenermittlung]
              FROM [tblLstVzRohLv]";
            return sqlClass.zFktGetDataFromSQL(sql);
        }

        /// <summary>
        /// Returns the positions of one template LV as JObjects, with every value turned into a
        /// string and line breaks removed. Because the norm link is a left join, a position linked
        /// to several norm entries appears once per entry. A position with no norm gets " - " as
        /// its Norm text, since Concat treats the null parts as empty.
        /// </summary>
        public static List<JObject> GetVzRohLvs(int pos)
        {
            List<JObject> retvals = new List<JObject>();
            string sql = $@"SELECT [ID_LvRPo]
                  ,[LvRLv_ID]
                  ,[LvRPo_par_ID]
                  ,tblBimGwerk.Bezeichnung as Gewerk
                  ,BGwrk_ID
                  ,tblNormList.ID_NrmLi
				  ,Concat( tblNormList.ID_NrmLi , ' - ' , tblNormList.Bezeichnung) as Norm
                  ,[Typ]
                  ,[Einheit]
                  ,[Kurzbezeichnung]
                  ,[tblLstVzRLPos].[Beschreibung]
                  ,[Menge]
                  ,[Einheitspreis]
                  ,[TeilleistungsNr]
                  ,[tblBimLv_ID]
                  ,[extendImportData]
              FROM [tblLstVzRLPos]
              left join tblBimGwerk on [tblLstVzRLPos].BGwrk_ID = ID_BGwrk  
			  left join tblLstVzRLPNm on ID_LvRPo = tblLstVzRLPNm.LvRPo_ID
			  left join tblNormList on ID_NrmLi = tblLstVzRLPNm.NrmLi_ID
              WHERE LvRLv_ID = {pos}";
            DataTable data = sqlClass.zFktGetDataFromSQL(sql);
            foreach (DataRow row in data.Rows)
            {
                JObject o = new JObject();
                foreach (DataColumn col in data.Columns)
                {
                    // Every column becomes a string property, so numeric and null columns arrive
                    // as text; a null value renders as an empty string.
                    o.Add(col.ColumnName,
                          row.RowStringByColumnName(col.ColumnName).Replace("\n", "").Replace("\r", ""));
                }
                retvals.Add(o);
            }
            return retvals;
        }

        /// <summary>
        /// Returns distinct top-level categories (UIKat_ID is null) that are active both in
        /// tblWebUIKat and in the admin link for the given AufGw_ID, ordered by Sortierung.
        /// </summary>
        public static List<JObject> GetManagements(string aufgw)
        {
            string sql = $@"SELECT Distinct [ID_UIKat]
                      ,[tblWebUIKat].[UIKat_ID]
                      ,[Name]
                      ,[Sortierung]
                      ,[tblWebUIKat].[Aktiv]
                      ,[Ebene]
                      ,[UIKat_ID_sub]
                      ,[Maske]
                      ,[Kennziffer]
                      ,[UIKat_ID_folder]
                      ,[Umleitung]
                      ,[Dokument]
                      ,[Foldr_ID]
                  FROM [tblWebUIKat]
                  left join tblWebAdminUiKat on ID_UIKat = tblWebAdminUiKat.UIKat_ID
                  left join tblWebAdmin on tblWebAdminUiKat.WebAd_ID = ID_WebAd
                  where [tblWebUIKat].UIKat_ID is null and [tblWebUIKat].Aktiv = 1 and tblWebAdminUiKat.Aktiv = 1
                  and AufGw_ID = '{SqlText(aufgw)}'
                  order by Sortierung";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns the records for an AufGw_ID, newest Zeitwertstart first. When addindexZero is
        /// set, a default object is placed at index 0, ahead of the database rows.
        /// </summary>
        public static List<Globals.BegehungSerializable> GetBegehungFromAufgw(string aufgw, bool addindexZero = false)
        {
            string sql = $@"SELECT * from tblBeghg WHERE Aufgw_ID = '{SqlText(aufgw)}' order by Zeitwertstart desc";
            DataTable data = sqlClass.zFktGetDataFromSQL(sql, 30);
            List<Globals.BegehungSerializable> retvals = new List<Globals.BegehungSerializable>();
            if(addindexZero)
            {
                retvals.Add(new Globals.BegehungSerializable());
            }
            foreach (DataRow row in data.Rows)
            {
                // Starts from the JSON of a default instance, so properties with no matching
                // column keep their defaults. Each column then overwrites or adds a property as a
                // string, and ToObject converts the result back. Columns without a matching
                // property are ignored, which is Json.NET's default handling of unknown members.
                dynamic jObject = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.BegehungSerializable()));
                foreach (DataColumn column in row.Table.Columns)
                {
                    jObject[column.ColumnName] = row[column.ColumnName].ToString();

                }
                retvals.Add(jObject.ToObject<Globals.BegehungSerializable>());
            }
            return retvals;
        }

        public static List<Globals.TicketSerializable> GetTicketsFromAufgwBeghg(string aufgw,string begehng, bool addindexZero = false)
        {
            // Every $ in the query template TicketAbfrageBegehung is replaced by the escaped
            // begehng value. The rows are then mapped to objects exactly as in
            // GetBegehungFromAufgw.
            string sql = Globals.TicketSerializable.TicketAbfrageBegehung.Replace("$", SqlText(begehng));
            DataTable data = sqlClass.zFktGetDataFromSQL(sql, 30);
            List<Globals.TicketSerializable> retvals = new List<Globals.TicketSerializable>();
            if (addindexZero)
            {
                retvals.Add(new Globals.TicketSerializable());
            }
            foreach (DataRow row in data.Rows)
            {
                dynamic jObject = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(new Globals.TicketSerializable()));
                foreach (DataColumn column in row.Table.Columns)
                {
                    jObject[column.ColumnName] = row[column.ColumnName].ToString();

                }
                retvals.Add(jObject.ToObject<Globals.TicketSerializable>());
            }
            return retvals;
        }


        /// <summary>
        /// Lists people who can log in (lo.Gesperrt = 0, scanOnly = 0, isRealPerso = 1) and who are
        /// linked both to a company with web access for an order trade and to that order trade
        /// itself. The mail joins add email columns, and DISTINCT removes duplicate combinations.
        /// Any exception writes its message to the console and returns null.
        /// </summary>
        public static DataTable zFktGetAllFirmen(zClassDbsSQL zInsDB, bool firmenKatgorieBieterEntfernen = true)
        {
            try
            {
                string @sql = @" select distinct
                                per.ID_Perso, per.Vorname, per.Name Nachname,
                                fir.ID_Firma, fir.Name Firmaname,
                                mail.Email, mail.UseAsSender, 
                                
                                fir.Name fName, per.Name + ', ' + per.Vorname pName
                                from tblAuftrGwerk ag
                                join tblWebAdmin wa ON ag.ID_AufGw = wa.AufGw_ID
                                join tblFirma fir ON wa.Firma_ID = fir.ID_Firma
                                join tblPerso per ON per.Firma_ID = fir.ID_Firma and per.isRealPerso = 1
                                join tblPersoAufGw pagw on pagw.Perso_ID = per.ID_Perso and pagw.AufGw_ID = ag.ID_AufGw
                                join tblLogin lo ON per.ID_Perso = lo.Perso_ID
                                left join tblPersoEmail mail ON per.ID_Perso = mail.Perso_ID
                                left join tblMailGruppPerso mgp on mgp.Perso_ID = per.ID_Perso
                                left join tblMailGrupp mg on mg.ID_MaGru = mgp.MaGru_ID and mg.AufGw_ID = ag.ID_AufGw
                                where lo.Gesperrt = 0 and scanOnly = 0 ";

                DataTable q = zInsDB.zFktGetDataFromSQL(sql);
                // Optional second pass: removes every company whose only category has IndexIntern
                // "9". A company with more than one category row is kept even if one of them has
                // that index.
                if (firmenKatgorieBieterEntfernen)
                {
                    StringBuilder fi = new StringBuilder();
                    // Builds an unquoted, comma-separated list of company IDs, one entry per
                    // result row. A company with several people appears several times.
                    foreach (DataRow r in q.Rows)
                    {
                        if (fi.Length > 0) { fi.Append(","); }
                        fi.Append(r["ID_Firma"]);
                    }
                    if (fi.Length > 0)
                    {
                        List<string> removeFirma = new List<string>();
                        sql = "select Firma_ID, IndexIntern from tblFiKat join tblFirmaFiKat on tblFirmaFiKat.FiKat_ID = tblFiKat.ID_FiKat where tblFirmaFiKat.Firma_ID in (" + fi + ") ";

                        DataTable p = zInsDB.zFktGetDataFromSQL(sql);

                        foreach (string fristr in fi.ToString().Split(','))
                        {
                            // DataTable.Select takes a filter expression, so Firma_ID=123 returns
                            // the category rows of company 123.
                            DataRow[] pRows = p.Select("Firma_ID=" + fristr);
                            if (pRows.Length == 1 && pRows[0]["IndexIntern"].ToString() == "9")
                            {

                                // Duplicate IDs from the list above lead to repeated checks, so
                                // each company is recorded once.
                                if (!removeFirma.Contains(fristr))
                                {
                                    removeFirma.Add(fristr);
                                }
                            }
                        }

                        if (removeFirma.Count > 0)
                        {
                            foreach (string fristr in removeFirma)
                            {
                                // Select returns an array rather than a live view, so removing its
                                // rows from q inside the loop does not disturb the iteration.
                                DataRow[] qRows = q.Select("ID_Firma=" + fristr);
                                if (qRows.Length > 0)
                                {
                                    foreach (var row in qRows)
                                    {
                                        q.Rows.Remove(row);
                                    }
                                }
                            }
                        }
                    }
                }


                return q;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }

        }


    }
}
