/*
 * Persists PDF templates, dynamic form templates, web statuses and their categories, ticket types,
 * ticket description templates, report summaries and tickets, and reads related rows back as lists
 * of JObject. Each statement is built as a T-SQL string, with text values passed through
 * EscapeSqlText, and runs through the shared sqlClass object. Reads go through zFktGetDataFromSQL
 * and writes through zFktSetData, whose ref overload is used where the new row's id is needed
 * afterwards. Many queries are scoped to Globals.auftragSettings.AufGw_ID, which must be set
 * before these methods are called. Ticket creation caches the ticket-number query in mangelNrSql
 * on first use and reuses it for later tickets.
 */
using RenbeZa.norviRia;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using KostenberechnungWPF.PDF.PDFTemplates;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using static KostenberechnungWPF.PDF.PDFCreatorSite.PDFVorlage;

namespace KostenberechnungWPF
{
    using ExtensionMethods;

    public static partial class DatabaseHandler
    {

        /// <summary>
        /// Saves a PDF template and its changed elements. A template whose ID_Vorla is 0 has no row
        /// yet and goes to ImportPDFCreatorVorlage instead. Otherwise the template row is updated
        /// first, then each element with HasChanged set is processed. New elements, pictures and
        /// list columns are inserted at once because their generated ids must be written back to
        /// the objects. Updates to existing rows are collected in updStr and sent in one batch at
        /// the end.
        /// </summary>
        public static void UpdatePDFCreatorVorlage(PDFVorlage vorlage)
        {
            if (vorlage.ID_Vorla == 0)
            {
                ImportPDFCreatorVorlage(vorlage);
                return;
            }
            // Only the X coordinate of each of the four guide lines is stored, each passed through
            // Globals.CutstringByInt with a limit of 9.
            string sql = string.Format(@"UPDATE tblPD2Vorla set ListeObjekt = '{0}', Name='{1}',Pages='{2}', PageSize='{3}',
                                        LineH1='{4}',
                                        LineH2='{5}',
                                        LineV1='{6}',
                                        LineV2='{7}', AufGw_ID = '{8}'
                            WHERE ID_Vorla = '{9}' ",
                           EscapeSqlText(vorlage.ListeObjekt?.ToString()),
                           EscapeSqlText(vorlage.Name),
                           vorlage.AllPages,
                           vorlage.PageSize,
                           Globals.CutstringByInt(vorlage.LineH1.X.ToString(),9),
                           Globals.CutstringByInt(vorlage.LineH2.X.ToString(), 9),
                           Globals.CutstringByInt(vorlage.LineV1.X.ToString(), 9),
                           Globals.CutstringByInt(vorlage.LineV2.X.ToString(), 9),
                           vorlage.AufGw_ID,
                           vorlage.ID_Vorla
                           );
            sqlClass.zFktSetData(sql);

            string updStr = "";
            // Only elements flagged as changed are written, and the flag is cleared as soon as
            // processing of the element starts.
            foreach (PDFElement ele in vorlage.ListeElements.FindAll(x => x.HasChanged))
            {
               
                ele.HasChanged = false;
                // idImage stays -1 unless the element is an image whose picture is already stored
                // or gets stored here. Only a positive value adds Imags_ID to the insert or update
                // below.
                int idImage = -1;
                if (ele.EleType == PDFElementType.Image)
                {
                    string imgBase = ele.ImgName;
                    // The picture is matched by name in the template's image list. A picture with
                    // Base64 data but no positive ID_Imags is inserted, and its new id is copied
                    // back so later saves reuse the row instead of inserting it again.
                    var img = vorlage.ListImagesPDF.Find(x => x.Name == imgBase);
                    if (img.B64.Length > 0 && img.ID_Imags <= 0)
                    {
                        string imgSql = "INSERT INTO tblPD2Imags (Name,B64) VALUES ('" + EscapeSqlText(img.Name) + "','" + img.B64 + "');";
                        sqlClass.zFktSetData(imgSql, "", ref idImage, 3000);
                        img.ID_Imags = idImage;
                    }
                    else if (img.ID_Imags > 0)
                    {
                        idImage = img.ID_Imags;
                    }
                }

                int idEleme = -1;
                // An ID_Eleme of 0 or less marks an element that has no row yet.
                if (ele.ID_Eleme <= 0)
                {
                    // Placeholder {0} adds the Imags_ID column name and {20} adds its value, both
                    // only when idImage is positive, so the column and value lists keep the same
                    // length. Position and Size go through Globals.PointToStringDB, and enums are
                    // stored as their integer values.
                    string insSql = string.Format(
                    @"INSERT INTO tblPD2Eleme (Vorla_ID, Sortierung,Sperre,SperreHoch,SperreBreit,Underline,Bold,Fontsize,Position,
                    Size,Backgroundcolor,TextColor,Text,TextAlign,EleType,Rahmen,Variable,VariableListenSumme,Page {0}) VALUES (
                    '{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}',
                    '{10}','{11}','{12}','{13}','{14}','{15}','{16}','{17}','{18}',
                    '{19}' {20}
                    ); ",
                    idImage > 0 ? ",Imags_ID" : "",
                    vorlage.ID_Vorla,
                    ele.Sortierung,
                    ele.Sperre,
                    ele.SperreHoch,
                    ele.SperreBreite,
                    ele.Underline,
                    ele.Bold,
                    ele.FontSize,
                    Globals.PointToStringDB(ele.Position),
                    Globals.PointToStringDB(ele.Size),
                    ele.BackgroundColor,
                    ele.TextColor,
                    EscapeSqlText(ele.Text?.ToString()),
                    (int)ele.align,
                    (int)ele.EleType,
                    ele.Rahmen,
                    ele.Variable,
                    ele.ListenVarSumme,
                    ele.Page,
                    idImage > 0 ? $",'{idImage}' ": ""
                    ) + Environment.NewLine;
                    sqlClass.zFktSetData(insSql, "", ref idEleme, 3000);
                    ele.ID_Eleme = idEleme;
                    // List elements also get one tblPD2LsCol row per column, but only if the
                    // element insert returned a positive id for the columns to reference.
                    if(ele.EleType == PDFElementType.Liste)
                    {
                        if (idEleme > 0)
                        {
                            foreach (var col in ele.ListColumns)
                            {
                                int idCol = -1;
                                // Width is written without quotes. Replace turns a decimal comma
                                // from culture-dependent ToString into a dot, so 12,5 becomes
                                // 12.5.
                                string insCol = string.Format(@"INSERT INTO [tblPD2LsCol] (Name,Width,Align,LastBold,LastUnderline,Eleme_ID,Summe) VALUES (
                            '{0}',{1},'{2}','{3}','{4}','{5}','{6}'
                            ) ",
                            EscapeSqlText(col.Name),
                            col.Width.ToString().Replace(",","."),
                            (int)col.align,
                            col.lastBold,
                            col.lastUnderline,
                            idEleme,
                            col.summe
                            );
                                sqlClass.zFktSetData(insCol, "", ref idCol, 3000);
                                col.ID_LsCol = idCol;
                            }
                        }
                    }
                }
                else
                {
                    // Existing elements are not written yet. Their UPDATE is appended to updStr,
                    // ending in a semicolon so the batch runs as separate statements.
                    idEleme = ele.ID_Eleme;
                    updStr += string.Format(@"UPDATE tblPD2Eleme SET Sortierung ='{0}', Sperre = '{1}', SperreHoch='{2}', SperreBreit='{3}',
                                Underline ='{4}',Bold ='{5}', FontSize ='{6}', Position ='{7}',
                                Size ='{8}', Backgroundcolor ='{9}', TextColor ='{10}', Text ='{11}', TextAlign ='{12}',
                                EleType ='{13}', Rahmen ='{14}', Variable ='{15}', VariableListenSumme ='{16}', Page ='{17}' 
                                 {18} WHERE ID_Eleme = '{19}'; ",
                                 ele.Sortierung ,
                                 ele.Sperre,
                                 ele.SperreHoch,
                                 ele.SperreBreite ,
                                 ele.Underline ,
                                 ele.Bold ,
                                 ele.FontSize ,
                                 Globals.PointToStringDB(ele.Position) ,
                                 Globals.PointToStringDB(ele.Size) ,
                                 ele.BackgroundColor ,
                                 ele.TextColor ,
                                 EscapeSqlText(ele.Text?.ToString()) ,
                                 (int)ele.align ,
                                 (int)ele.EleType ,
                                 ele.Rahmen ,
                                 ele.Variable ,
                                 ele.ListenVarSumme ,
                                 ele.Page ,
                                 idImage > 0 ? $",Imags_ID ='{idImage}'" : "",
                                 ele.ID_Eleme
                                 ) + Environment.NewLine;
                        

                    // Each column of an existing list element is looked up by ID_LsCol. A column
                    // with a row gets an UPDATE added to the batch. A column without a row is
                    // inserted at once and receives its new id.
                    if (ele.EleType == PDFElementType.Liste)
                    {
                        if (idEleme > 0)
                        {
                            foreach (var col in ele.ListColumns)
                            {
                                var r = sqlClass.zFktGetDataFromSQL($"SELECT * from tblPD2LsCol WHERE ID_LsCol = '{col.ID_LsCol}'");
                                if (r.Rows.Count > 0)
                                {
                                    updStr += string.Format(@"UPDATE tblPD2LsCol SET Name = '{0}', Width = '{1}',
                                        Align = '{2}', LastBold = '{3}', LastUnderline  ='{4}',
                                        Eleme_ID = '{5}', Summe = '{6}' where ID_LsCol = '{7}'",
                                    EscapeSqlText(col.Name),
                                    col.Width.ToString().Replace(",", "."),
                                    (int)col.align,
                                    col.lastBold,
                                    col.lastUnderline,
                                    ele.ID_Eleme,
                                    col.summe,
                                    col.ID_LsCol
                                    );
                                }
                                else
                                {
                                    int idCol = -1;
                                    string insCol = string.Format(@"INSERT INTO [tblPD2LsCol] (Name,Width,Align,LastBold,LastUnderline,Eleme_ID,Summe) VALUES (
                                    '{0}',{1},'{2}','{3}','{4}','{5}','{6}'
                                    ) ",
                                EscapeSqlText(col.Name),
                                col.Width.ToString().Replace(",", "."),
                                (int)col.align,
                                col.lastBold,
                                col.lastUnderline,
                                idEleme,
                                col.summe
                                );
                                    sqlClass.zFktSetData(insCol, "", ref idCol, 3000);
                                    col.ID_LsCol = idCol;
                                }
                            }
                        }
                    }
                }
                idImage = -1;
                idEleme = -1;
            }

            // Runs all collected element and column updates in one call, after every insert above
            // has already run.
            if (updStr.Length > 0)
            {
                sqlClass.zFktSetData(updStr);
            }
        }

        /// <summary>
        /// Deletes an element together with its picture and list columns. The picture goes first
        /// because its id is read from the element row through a subquery, and once the element row
        /// is gone that lookup finds nothing. The same ID_Eleme fills all three placeholders.
        /// </summary>
        public static void DeletePDFCreatorElement(PDFElement ele)
        {
            string  sql = string.Format(@"
                DELETE from tblPD2Imags WHERE ID_Imags = (SELECT Imags_ID from tblPD2Eleme WHERE ID_Eleme = '{0}' );
                DELETE from tblPD2LsCol WHERE Eleme_ID = '{1}';
                DELETE from tblPD2Eleme WHERE ID_Eleme = '{2}'; ",
                            ele.ID_Eleme,
                            ele.ID_Eleme,
                            ele.ID_Eleme
                           );
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Returns all rows of tblDynFoTyp, unfiltered.
        /// </summary>
        public static List<JObject> GetAllDynFoTemplateTypes()
        {
            string sql = $"SELECT * from tblDynFoTyp";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Lists the templates of one type for the current AufGw_ID. Ordering by Standard
        /// descending puts templates flagged as standard ahead of the rest.
        /// </summary>
        public static List<JObject> GetAllDynFoTemplates(string IDTyp)
        {
            string sql = string.Format("SELECT * from tblDynFoTempl where AufGw_ID = '{0}' and DyFoTyp_ID = '{1}' order by Standard desc", Globals.auftragSettings.AufGw_ID, EscapeSqlText(IDTyp));
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Field definitions belong to a template through DyFoT_ID.
        /// </summary>
        public static List<JObject> GetDynFoTemplateItems(string idtempl)
        {
            string sql = "SELECT * from tblDynFoTemplDef WHERE DyFoT_ID = '" + EscapeSqlText(idtempl) + "'";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Makes templID the standard template of its type and saves its fields. The first
        /// statement clears Standard for every template of this type in the current AufGw_ID. The
        /// second sets Standard on templID and renames it, leaving it as the only standard template
        /// of that type there, provided it belongs to that AufGw_ID.
        /// </summary>
        public static void UpdateDynFoFieldItems(string templID, bool standard, string idTyp, PdfTemplateVorlage vorlage)
        {
            string delSql = "";
            string updateSql = "";
            
            var upSql = $@"UPDATE tblDynFoTempl SET Standard = 0 WHERE AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' and DyFoTyp_ID = '{EscapeSqlText(idTyp)}' ; 
                                    UPDATE tblDynFoTempl SET Standard = 1, Name = '{EscapeSqlText(vorlage.Name)}' WHERE ID_DyFoT = '{EscapeSqlText(templID)}' and DyFoTyp_ID = '{EscapeSqlText(idTyp)}' ; ";
            sqlClass.zFktSetData(upSql);

            // Items with a non-empty ID_Item update their row, and items with an empty id are
            // inserted under templID. All these statements are joined and sent in one call.
            foreach (var item in vorlage.items)
            {
                if (item.ID_Item.Length > 0)
                {
                    updateSql += "UPDATE tblDynFoTemplDef set FieldName = '" + EscapeSqlText(item.FeldName) + "', Definition = '" + EscapeSqlText(item.Definition) + "' WHERE ID_DyFoDef = '" + EscapeSqlText(item.ID_Item) + "'; " + Environment.NewLine;
                }
                else
                {
                    updateSql += "INSERT INTO tblDynFoTemplDef (FieldName,Definition,DyFoT_ID) VALUES ('" + EscapeSqlText(item.FeldName) + "', '" + EscapeSqlText(item.Definition) + "','" + EscapeSqlText(templID) + "'); " + Environment.NewLine;
                }
            }

            // An empty batch is not sent.
            if (updateSql.Length > 3)
            {
                sqlClass.zFktSetData(updateSql);
            }
            if (delSql.Length > 3)
            {
                sqlClass.zFktSetData(delSql);
            }
        }

        /// <summary>
        /// Inserts a template row, then reads its id back by selecting on firma, aufgw, dvdok and
        /// typ. The name is not part of that filter, so when several templates share those four
        /// values the first returned row's id is used. Returns an empty string when the select
        /// finds nothing.
        /// </summary>
        public static string InsertNewTemplate(string dvdok, string aufgw, string firma, string name, string typ)
        {
            string createdTempl = "";
            string ins = "INSERT INTO tblDynFoTempl (Firma_ID,AufGw_ID,DvDok_ID,Name,DyFoTyp_ID) VALUES('" + EscapeSqlText(firma) + "','" + EscapeSqlText(aufgw) + "','" + EscapeSqlText(dvdok) + "','" + EscapeSqlText(name) + "','" + EscapeSqlText(typ) + "')";
            sqlClass.zFktSetData(ins);
            string sel = "SELECT ID_DyFoT FROM tbldynFoTempl WHERE Firma_ID = '" + EscapeSqlText(firma) + "' and Aufgw_ID= '" + EscapeSqlText(aufgw) + "' AND DvDok_ID ='" + EscapeSqlText(dvdok) + "' AND DyFoTyp_ID = '" + EscapeSqlText(typ) + "'";
            var ids = sqlClass.zFktGetDataFromSQL(sel).toListJObject();
            if(ids.Count > 0)
            {
                createdTempl = ids[0]["ID_DyFoT"].ToString();
            }
            return createdTempl;
        }

        /// <summary>
        /// Returns connections of the current AufGw_ID joined with their documents. Only result
        /// rows where PosX1 has a value are kept, and distinct drops duplicates the joins produce.
        /// </summary>
        public static List<JObject> GetDoksWithBemass()
        {
            string sql = $@"  SELECT distinct tblDvCon.*, tblDvDok.* from tblDvCon 
              left join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID
              left join tblDvConBeMas on ID_DvCon = tblDvConBeMas.DvCon_ID
              where tblDvCon.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' and PosX1 is not null";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Returns only the tblDvConBeMas columns for one connection of the current AufGw_ID.
        /// </summary>
        public static List<JObject> GetBemasFromDok(string dvcon)
        {
            string sql = $@"  SELECT distinct tblDvConBeMas.* from tblDvCon 
              left join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID
              left join tblDvConBeMas on ID_DvCon = tblDvConBeMas.DvCon_ID
              where tblDvCon.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' and Id_DvCon = '{EscapeSqlText(dvcon)}'";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Joins tbldvdok with its connection row and filters by connection id; GetFileInfoFromDok
        /// below does the same filtered by document id.
        /// </summary>
        public static List<JObject> GetFileInfoFromCon(string con)
        {
            string sql = @"SELECT * from tbldvdok 
                            left join tblDvCon on ID_DvCon = DvCon_ID
                            where ID_DvCon = '" + EscapeSqlText(con) + @"'
                ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        public static List<JObject> GetFileInfoFromDok(string dvdok)
        {
            string sql = @"SELECT * from tbldvdok 
                            left join tblDvCon on ID_DvCon = DvCon_ID
                            where ID_DvDok = '" + EscapeSqlText(dvdok) + @"'
                ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Creates a web status in the current AufGw_ID. A null farbe or folge is written as SQL
        /// NULL without quotes, and any other value as a quoted literal. Exceptions are logged and
        /// reported as false.
        /// </summary>
        public static bool InsertNewWebStatu(string name, string nr, string farbe, string kateg, string folge)
        {
            try
            {
                string sql = string.Format(@"INSERT INTO tblWebStatu (WsKat_ID,Text, Nr, AufGw_ID,Farbe,WsFlg_ID) VALUES 
                                ('{0}', '{1}','{2}','{3}',{4},{5} )",
                                EscapeSqlText(kateg),
                                EscapeSqlText(name),
                                EscapeSqlText(nr),
                                Globals.auftragSettings.AufGw_ID,
                                farbe == null ? "NULL" : "'"+EscapeSqlText(farbe)+"'",
                                folge == null ? "NULL" : "'"+EscapeSqlText(folge)+"'"
                                );
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewWebStatu");
                return false;
            }
        }

        /// <summary>
        /// Renames a web status and sets its follow-up and color, with null becoming SQL NULL as in
        /// InsertNewWebStatu. The statement is built before the try, so only errors from running it
        /// are logged and turned into false.
        /// </summary>
        public static bool UpdateWebStatu(string id, string named, string idfolge,string farbe)
        {
            string sql = @"Update tblWebStatu SET Text = '"+EscapeSqlText(named)+ "' , WsFlg_ID = "+(idfolge == null ? "NULL" : "'" + EscapeSqlText(idfolge)+"'")+ ", Farbe = "+(farbe == null ? "NULL" : "'" + EscapeSqlText(farbe) +"'")+" WHERE ID_WeSta = '" + EscapeSqlText(id) + "'";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateWebStatu");
                return false;
            }
        }

        /// <summary>
        /// Anzeige joins three fields with ' I ' separators. For example, InternId 3, Bezeichnung
        /// Offen and alsStatus 1 give '3 I Offen I Status: 1'.
        /// </summary>
        public static List<JObject> GetWebstatuFolgen()
        {
            string sql = "SELECT *, ('' +cast(InternId as varchar) + ' I ' + Bezeichnung + ' I ' + 'Status: ' +cast(alsStatus as varchar) ) as Anzeige from tblWebStatuFolge ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns every status category with its type and group, sorted by name. The left joins
        /// keep categories that have no type or group.
        /// </summary>
        public static List<JObject> GetWebstatusKategs()
        {
            string sql = @"SELECT * from tblWebStatuKateg
                left join tblWebStatuKaTyp on ID_WSKTy = WSKTy_ID
                left join tblWebStatuKaGrp on ID_WSKGp = WSKGp_ID
                order by tblWebStatuKateg.Bezeichnung 
                ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns the statuses of one category in the current AufGw_ID, together with their
        /// category and follow-up rows.
        /// </summary>
        public static List<JObject> GetWebstatuFromKateg(string kategID)
        {
            string sql = string.Format(@"SELECT * from tblWebStatu 
                left join tblWebStatuKateg on ID_WSKat = WSKat_ID
                left join tblWebStatuFolge on ID_WsFlg = WsFlg_ID
                where AufGw_ID = '{0}' and WsKat_ID = '{1}'", Globals.auftragSettings.AufGw_ID, EscapeSqlText(kategID));
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Walks from a ticket type to its category type, that type's categories and their
        /// statuses, returning up to 1000 joined rows. It is not scoped to an AufGw_ID. mglTy is an
        /// int, so it is formatted in without escaping, and the three-part table name ties the
        /// query to one named database.
        /// </summary>
        public static List<JObject> GetWebstatuFolgeFromMglTy(int mglTy)
        {
            string sql = string.Format(@"SELECT TOP (1000) [ID_MglTy]
                  ,[Typ]
                  ,[BcPxID]
                  ,[Kuerzel]
                  ,[FldTy_ID]
                  ,[tblMngelTypen].[rowguid]
                  ,[tblMngelTypen].[WSKTy_ID],
	              *
              FROM [cyribexDbProd01].[dbo].[tblMngelTypen]
              left join tblWebStatuKaTyp on ID_WSKTy = [tblMngelTypen].WSKTy_ID
              left join tblWebStatuKateg on tblWebStatuKateg.WSKTy_ID = ID_WSKTy
              left join tblWebStatu on WSKat_ID = ID_WSKat
 
              where ID_MglTy = '{0}'", mglTy);
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Creates a category type whose IndexIntern is one above the current maximum, so 7 becomes
        /// 8. The returned variable starts at 0 and holds whatever zFktSetData writes back.
        /// </summary>
        public static int InsertNewWebStatuKategTyp(string Name)
        {
            string ins = $"INSERT INTO tblWebStatuKaTyp (Bezeichnung,IndexIntern) VALUES ('{EscapeSqlText(Name)}','{GetMaxIdInternWebStatuKategTyp() + 1}')";
            int webstatukategtyp = 0;
            sqlClass.zFktSetData(ins, "", ref webstatukategtyp, 1000);
            return webstatukategtyp;
        }

        /// <summary>
        /// Reads the highest IndexIntern. The table must contain at least one row, or indexing [0]
        /// fails.
        /// </summary>
        public static int GetMaxIdInternWebStatuKategTyp()
        {
            string sql = "SELECT top 1 * from tblWebStatuKaTyp order by indexIntern desc";
            return int.Parse(sqlClass.zFktGetDataFromSQL(sql).toListJObject()[0]["indexIntern"].ToString());
        }
        /// <summary>
        /// Creates a status category flagged IstStatus = 1 under the given category type. It gets a
        /// fixed WSKGp_ID group and an IndexIntern one above the current maximum, and the id
        /// written back by zFktSetData is returned.
        /// </summary>
        public static int InsertNewWebStatuKateg(string name, int webstatukategtyp)
        {
            string ins = $"INSERT INTO tblWebStatuKateg (Bezeichnung,IstStatus,IndexIntern,WSKTy_ID,WSKGp_ID) VALUES ('{EscapeSqlText(name)}',1,'{GetMaxIdInternWebstatuKateg() + 1}','{webstatukategtyp}','432000002')";
            int webstatKateg = 0;
            sqlClass.zFktSetData(ins, "", ref webstatKateg, 1000);
            return webstatKateg;
        }

        /// <summary>
        /// Same rule as the category-type version: the table needs at least one row for [0] to
        /// exist.
        /// </summary>
        private static int GetMaxIdInternWebstatuKateg()
        {
            string sql = "SELECT top 1 * from tblWebStatuKateg order by IndexIntern desc";
            return int.Parse(sqlClass.zFktGetDataFromSQL(sql).toListJObject()[0]["IndexIntern"].ToString());

        }


        /// <summary>
        /// Overload taking a numeric category and a color that defaults to opaque white in ARGB
        /// hex. It sets no WsFlg_ID and, unlike the five-argument version, returns nothing, only
        /// logging failures.
        /// </summary>
        public static void InsertNewWebStatu(string name, int kateg, string nr, string farbe = "#FFFFFFFF")
        {
            string ins = $"INSERT INTO tblWebStatu (WSKat_ID,Text,Nr,AufGw_ID,Farbe) VALUES ('{kateg}','{EscapeSqlText(name)}','{EscapeSqlText(nr)}','{Globals.auftragSettings.AufGw_ID}','{EscapeSqlText(farbe)}')";
            try
            {
                sqlClass.zFktSetData(ins);
                return;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewWebStatu");
                return;

            }
        }

        /// <summary>
        /// Returns the first tblMngelTypen row for the type. An unknown type has no row, and
        /// indexing [0] then fails.
        /// </summary>
        public static JObject GetTicketTypeInfo(int mglTyp)
        {
            string sql = $"SELECT * from [tblMngelTypen] WHERE ID_MglTy = '{mglTyp}'";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject()[0];
        }

        /// <summary>
        /// Creates a ticket type, then links it to the current AufGw_ID in tblMngelTypenAufGw using
        /// the id returned by the first insert. Errors are logged, not thrown. The result stays 0
        /// if the first insert fails, but is the new type id if only the link insert fails.
        /// </summary>
        public static int InsertNewTicketTyp(string name, string kz, int folderTy, int wsKaTyp)
        {
            int ticktyp = 0;
            try
            {
                string sql = $"INSERT INTO tblMngelTypen (Typ,Kuerzel,FldTy_ID,WSKTy_ID) VALUES ('{EscapeSqlText(name)}','{EscapeSqlText(kz)}','{folderTy}','{wsKaTyp}')";
                sqlClass.zFktSetData(sql, "", ref ticktyp, 1000);
                sql = $"INSERT INTO tblMngelTypenAufGw (MngTy_ID,AufGw_ID) VALUES ('{ticktyp}','{Globals.auftragSettings.AufGw_ID}')";
                sqlClass.zFktSetData(sql);
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewTicketTyp");
            }
            return ticktyp;
        }
        /// <summary>
        /// Returns the description templates for one ticket type and one AufGw.
        /// </summary>
        public static List<JObject> GetTicketVorlagenBeschreibung(string id, string aufgw)
        {
            string sql = "SELECT * from tblMngelBesch WHERE aufgw_ID = '" + EscapeSqlText(aufgw) + "' and MglTy_ID = '" + EscapeSqlText(id) + "'";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// The key is a new GUID generated here, so each call inserts a new row even for identical
        /// text.
        /// </summary>
        public static bool CreateTicketVorlagenBeschreibung(string mgltTy, string aufgw, string Beschreibung)
        {
            string id = Guid.NewGuid().ToString();
            string sql = "INSERT INTO tblMngelBesch (ID_MglBe,MglTy_ID,Aufgw_ID, Beschreibung) VALUES ('" + id + "','" + EscapeSqlText(mgltTy) + "','" + EscapeSqlText(aufgw) + "','" + EscapeSqlText(Beschreibung) + "')";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "CreateTicketVorlagenBeschreibung");
                return false;
            }
        }
        public static bool UpdateTicketVorlagenBeschreibung(string id, string beschreibung)
        {
            string sql = "UPDATE tblMngelBesch SET Beschreibung = '" + EscapeSqlText(beschreibung) + "' where ID_MglBe = '" + EscapeSqlText(id) + "'";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateTicketVorlagenBeschreibung");
                return false;
            }
        }

        /// <summary>
        /// Inserts a report summary only if the current AufGw_ID has none with the same name,
        /// description and summary text. The check ignores dvcon, so identical text under another
        /// connection is not stored again. The AufGw id and the text values are passed twice, once
        /// for the check and once for the insert.
        /// </summary>
        public static void InsertBerichtZusammenfassung(string dvcon, string name, string besch, string zsmf)
        {
            var sql = string.Format(@"         IF NOT EXISTS(SELECT DvCon_Id FROM tblPD2Zsfas
                                                       WHERE Aufgw_ID ='{0}' 
                                                        AND Bezeichnung = '{1}' AND beschreibung = '{2}' and Zsf = '{3}')                                                     
                                           BEGIN
                                              insert into tblPD2Zsfas (Aufgw_ID,DvCon_Id,Bezeichnung,beschreibung,zsf) VALUES ('{4}','{5}'
                                            ,'{6}','{7}'
                                            ,'{8}')
                                           END
                                     ",
                                Globals.auftragSettings.AufGw_ID,
                                EscapeSqlText(name),
                                EscapeSqlText(besch),
                                EscapeSqlText(zsmf),
                                Globals.auftragSettings.AufGw_ID,
                                EscapeSqlText(dvcon),
                                EscapeSqlText(name),
                                EscapeSqlText(besch),
                                EscapeSqlText(zsmf));
            sqlClass.zFktSetData(sql);

        }
        /// <summary>
        /// Returns the id of the current AufGw_ID's folder named Ticketberichte, or an empty string
        /// if there is none.
        /// </summary>
        public static string GetTicketBerichtFolder()
        {
            var sql = string.Format(@"SELECT* from tblFoldr WHERE AufGw_ID = '{0}' and Name = 'Ticketberichte'", Globals.auftragSettings.AufGw_ID);
            var tbl = sqlClass.zFktGetDataFromSQL(sql).toListJObject();
            if(tbl.Count > 0)
            {
                return tbl[0]["ID_Foldr"].ToString();
            }
            return "";
        }

        public static List<JObject> GetBerichte()
        {
            var sql = string.Format(@"SELECT [ID_Zsfas]
                      ,[AufGw_ID]
                      ,[DvCon_ID]
                      ,[Bezeichnung]
                      ,[Beschreibung]
                      ,[Zsf]
                  FROM [tblPD2Zsfas] where AufGw_ID = '{0}'", Globals.auftragSettings.AufGw_ID);
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Resolves a room to its floor, building section and building ids through the chained left
        /// joins. Levels that are missing come back empty.
        /// </summary>
        public static List<JObject> GetGebStrFromRaum(string raumID)
        {
            var sql = @"select ID_HRaum,ID_HEtag, ID_HBaAb, ID_Hbaut from tblHobRaume
                left join tblHobEtageRaume on ID_HRaum = HRaum_ID
                left join tblHobEtage on ID_HEtag = tblHobEtageRaume.HEtag_ID
                left join tblHobBaAbs on ID_HBaAb = HBaAb_ID
                left join tblHobBaute on ID_Hbaut = Hbaut_ID
                where tblHobRaume.ID_HRaum = '"+EscapeSqlText(raumID)+@"'
                order by tblHobRaume.Codetext
                ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Creates a ticket located in a room. The number query's #AufGwId# placeholder is replaced
        /// and the text is embedded in parentheses as a subquery, so the database computes MangelNr
        /// during the insert. Person, status and type ids are fixed literals here. The ticket is
        /// then linked to the room's building structure, which requires GetGebStrFromRaum to return
        /// at least one row.
        /// </summary>
        public static void CreateTicket(string codetext, string ticketName, string mglKateg, string aufgw, string verei, string raumID)
        {
            var getMglNrSql = @"SELECT Abfrage
                                  FROM[tblQuery]
                                 WHERE Name = 'tblMngelNr' AND Namespace = 'NotizData'";

            // The static cache is filled once and not reset anywhere here. The tblQuery lookup
            // must return a row, or Rows[0] fails.
            if (mangelNrSql.Length < 1)
            {
                mangelNrSql = sqlClass.zFktGetDataFromSQL(getMglNrSql).Rows[0]["Abfrage"].ToString();
            }

            object newMglNummer = new object();
            string mglID = Guid.NewGuid().ToString();
            string kennz = CreateKennziffer();
            string insert = "INSERT INTO tblmngel (ID_Mngel, MangelNr, Zeitwert, Perso_ID, Mangel_Loc, MglKa_ID, AufGw_ID,WeSta_ID_Abarbeitung,\r\n                                                MangelBez,MglTy_ID, bearbeitet, Perso_ID_Bearbeiter, VerEi_ID, Kennziffer) \r\n                            VALUES ('" + mglID + "',(" + mangelNrSql.Replace("#AufGwId#", EscapeSqlText(aufgw)) + "),GETDATE(), '50000192', '" + EscapeSqlText(codetext) + "','" + EscapeSqlText(mglKateg) + "','" + EscapeSqlText(aufgw) + "','420005815','" + EscapeSqlText(ticketName) + "','12',getdate(),'50000192','" + EscapeSqlText(verei) + "','"+ kennz + "')";
            sqlClass.zFktSetData(insert, "", ref newMglNummer, 10);
            // Only the first row for the room is used for the structure link.
            JObject raum = GetGebStrFromRaum(raumID)[0];
            string mglGbStrID = Guid.NewGuid().ToString();
            insert = $"INSERT INTO tblMngelGbStr (ID_MglGs,Mngel_ID,Hbaut_ID,HBaab_ID,HEtag_ID,Hraum_ID) VALUES ('{mglGbStrID}','{mglID}','{raum["ID_Hbaut"]}','{raum["ID_HBaAb"]}','{raum["ID_HEtag"]}','{raum["ID_HRaum"]}')";
            sqlClass.zFktSetData(insert);
        }


        /// <summary>
        /// Creates a ticket through the two-argument overload and links it to beghgID with a new
        /// tblBeghgMngel row. When creation fails, it returns null without linking.
        /// </summary>
        public static JObject CreateTicket(string ticketName, string aufgw, string beghgID)
        {
            var createdTicket = CreateTicket(ticketName, aufgw);
            if(createdTicket == null)
            {
                return null;
            }
            string sql = $"INSERT INTO tblBeghgMngel (Beghg_ID,Mngel_ID,ID_BegMn) VALUES ('{EscapeSqlText(beghgID)}','{ EscapeSqlText(createdTicket.GetString("ID_Mngel")) }',NEWID())";
            sqlClass.zFktSetData(sql);
            return createdTicket;
        }

        /// <summary>
        /// Creates a ticket of type 12 in aufgw and returns it as loaded by GetTicketFromType. Any
        /// exception, including a reload that finds no ticket, is logged and yields null.
        /// </summary>
        public static JObject CreateTicket(string ticketName, string aufgw)
        {
            try
            {
                // Looks for the initial status of type 12 in aufgw by matching text or number
                // patterns.
                var getWSTSql = @"SELECT * from tblWebStatu 
                    left join tblWebStatuKateg on ID_WSKat = WSKat_ID
                    left join tblWebStatuKaTyp on ID_WSKTy = tblWebStatuKateg.WSKTy_ID
                    left join tblMngelTypen on ID_WSKTy = tblMngelTypen.WSKTy_ID
                    where AufGw_ID = '" + EscapeSqlText(aufgw) + "' and tblMngelTypen.ID_MglTy = 12 and (text like '%erfasst%' or Nr like '%01' or text like '%erstellt')";
                var tbl = sqlClass.zFktGetDataFromSQL(getWSTSql).toListJObject();
                string wichtWStatus = "null";
                // The status is set only when exactly one row matches; zero or several matches
                // leave WeSta_ID_Abarbeitung NULL. The quotes are part of the value because {4} is
                // inserted unquoted.
                if (tbl.Count == 1)
                {
                    var wsta = tbl[0];
                    wichtWStatus = "'" + wsta["ID_WeSta"].ToString() + "'";
                }
                else
                {
                    wichtWStatus = "NULL";
                }
                var getMglNrSql = @"SELECT Abfrage
                                  FROM[tblQuery]
                                 WHERE Name = 'tblMngelNr' AND Namespace = 'NotizData'";

                if (mangelNrSql.Length < 1)
                {
                    mangelNrSql = sqlClass.zFktGetDataFromSQL(getMglNrSql).Rows[0]["Abfrage"].ToString();
                }

                object newMglNummer = new object();
                string mglID = Guid.NewGuid().ToString();
                string kennz = CreateKennziffer();
                // Unlike the room overload, both creator and editor are ActualUser.persoid.
                string insert = string.Format(
                @"INSERT INTO tblmngel (ID_Mngel, MangelNr, Zeitwert, Perso_ID, AufGw_ID,WeSta_ID_Abarbeitung,
                                                MangelBez,MglTy_ID, bearbeitet, Perso_ID_Bearbeiter, Kennziffer ) 
                            VALUES ('{0}',({1}),GETDATE(), '{2}','{3}',{4},'{5}','12',getdate(),'{6}','{7}' )", mglID, mangelNrSql.Replace("#AufGwId#", EscapeSqlText(aufgw)), ActualUser.persoid, EscapeSqlText(aufgw), wichtWStatus, EscapeSqlText(ticketName), ActualUser.persoid, kennz);
                sqlClass.zFktSetData(insert, "", ref newMglNummer, 10);

                // The new row is reloaded by its id, filtered with
                // Globals.auftragSettings.AufGw_ID rather than the aufgw argument.
                var newTicket = GetTicketFromType(Globals.auftragSettings.AufGw_ID.ToString(), 0, mglID);
                // Shapes each row for display. Nr is the 1-based position, and Kennziffer gets the
                // type abbreviation as a prefix, so Kuerzel TK and Kennziffer 0042 give TK-0042.
                // Line breaks are removed from MangelBeschr before it is passed to
                // Globals.CutstringByInt with 25 and an ellipsis.
                foreach(var mgl in newTicket)
                {
                    mgl.Add("Nr", newTicket.IndexOf(mgl) + 1);
                    mgl["Kennziffer"] = mgl["Kuerzel"].ToString() + "-" + mgl["Kennziffer"];
                    mgl["MangelBeschr"] = Globals.CutstringByInt(mgl["MangelBeschr"].ToString().Replace("\n","").Replace("\n\r",""),25,"...");
                }
                return newTicket[0];
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "CreateTicket");
            }
            return null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted T-SQL literal; it's
        /// becomes it''s. A null input returns null, which string.Format and concatenation render
        /// as empty text.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
