/*
 * Reads and writes a folder navigation tree and PDF templates by building SQL text and running it
 * through sqlClass, and returns query rows as lists of JObject. GetFolderStruktur reads the tree
 * of one UI category for one AufGw, limited by the user's firm, person and group rights.
 * InsertNewFolder starts a chain: it writes the folder, copies the parent's group and KenZi links,
 * then calls InsertNewNavig, which calls InsertNewNavigNaLang, and each step uses the ID the
 * previous one returned. ImportPDFCreatorVorlage writes a template and then its images, elements
 * and list columns, parent rows first. The two GetPDFCreatorVorlage methods read them back and
 * rebuild the objects.
 */
using RenbeZa;
using RenbeZa.norviRia;
using ExtensionMethods;

using System;
using System.Collections.Generic;
using System.Linq;
using static KostenberechnungWPF.Controls.CustomTreeView;
using Newtonsoft.Json.Linq;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Returns the rows of the folder tree for UI category UIKatManagement under AufGw aufgwid,
        /// with German names, the project of that AufGw and the rights of ActualUser.
        /// </summary>
        public static List<JObject> GetFolderStruktur(string aufgwid, string UIKatManagement)
        {

            // The script first drops leftover temp tables so a second run in the same session does
            // not fail on SELECT INTO. #tmpRights joins UI categories, navigation entries and
            // folders, and left joins the user's active admin entries. A row stays if its Filter
            // is empty, or if it belongs to the user's firm, to nobody, or to the user alone. The
            // first half of the union gives one row per rights row. The second half adds rows with
            // all navigation columns null for entries whose Navig_ID is null, and sorts them
            // through MSort from the category's folder. The quoted {2} and {3} go into int
            // variables, so SQL Server converts them and fails if they are not numeric.
            string sqlFolderTree = string.Format(@"IF OBJECT_ID(N'tempdb..#tmpUiKat', N'U') IS NOT NULL drop table #tmpUiKat;
                                IF OBJECT_ID(N'tempdb..#tmpNavig', N'U') IS NOT NULL drop table #tmpNavig;
                                IF OBJECT_ID(N'tempdb..#tmpRights', N'U') IS NOT NULL drop table #tmpRights;
                                
                                DECLARE @PersoID int, @FirmaID int, @UIKatID int,@AufGw_ID int, @Sprache varchar(10), @projeid int, @projenr varchar(10);
                                SET @PersoID = {0};
                                SET @FirmaID = {1};
                                SET @UIKatID = '{2}';
                                SET @AufGw_ID = '{3}';
                                SET @Sprache = 'de-DE';

                                select * into #tmpRights from (
                                select distinct * from (
                                    select tblFoldr.Sortierung, tblWebUIKat.Ebene, tblWebUIKat.UIKat_ID_folder,
                                    tblWebUIKat.ID_UIKat ID_Nakat, tblWebUIKat.UIKat_ID_sub,
                                    (select Name from tblWebUIKat where ID_UIKat=@UIKatID) UIName,
                                        tblWebUIKat.Name UI2Name, tblWebNavig.ID_Navig, tblWebNavig.Navig_ID,
                                        tblWebNavig.Firma_ID, coalesce(tblWebNavig.Perso_ID, @PersoID) Perso_ID,
                                        tblWebNavig.Ordner, tblWebNavig.Root, tblWebNavig.Foldr_ID, tblFoldr.Name Foldr_Name, tblWebNavig.Filter,
                                        tblWebNavig.AufGw_ID, tblWebUIKat.ID_UIKat, tblWebUIKat.Name,tblFoldr.Level
                                     from tblWebUiKat
                                     join tblWebNavig on tblWebNavig.UIKat_ID = tblWebUIKat.ID_UIKat and tblWebNavig.AufGw_ID = @AufGw_ID
                                     join tblFoldr on tblFoldr.ID_Foldr = tblWebNavig.Foldr_ID
                                     left join tblDvConFoldr on tblDvConFoldr.Foldr_ID = tblFoldr.ID_Foldr
                                     where tblWebUIKat.UIKat_ID = @UIKatID
                                    ) navig
                                    left join (
                                        select tblWebAdminUiKat.UIKat_ID, tblWebAdminUiKat.Aktiv
                                        from tblWebAdmin
                                        join tblPersoGroup on tblPersoGroup.Group_ID = tblWebAdmin.Group_ID and tblPersoGroup.Perso_ID = @PersoID
                                        join tblWebAdminUiKat on tblWebAdmin.ID_WebAd = tblWebAdminUiKat.WebAd_ID
                                        where tblWebAdmin.AufGw_ID = @AufGw_ID and tblWebAdminUiKat.Aktiv=1
                                            and (tblWebAdmin.Firma_ID = @FirmaID or tblWebAdmin.Perso_ID = @PersoID or tblWebAdmin.Group_ID in
                                                (select Group_ID from tblPersoGroup where Perso_ID = @PersoID and AufGw_ID = @AufGw_ID))
                                    ) webadmin on navig.ID_Nakat = webadmin.UIKat_ID
                                    where (navig.Filter = '' or (navig.Filter != '' and (navig.Firma_ID = @FirmaID or (navig.Firma_ID is null and navig.Perso_ID is null) or (navig.Firma_ID is null and navig.Perso_ID = @PersoID))))
                                ) rights

                                select * into #tmpUiKat
                                from tblWebNaLng
                                where UIKat_ID in(select ID_UIKat from #tmpRights)

                                select * into #tmpNavig
                                from tblWebNaLng
                                where Navig_ID in(select ID_Navig from #tmpRights)

                                select top 1 @projeid = ID_Proje, @projenr = ProjektNr from (
                                    select tblProje.ID_Proje, tblProje.ProjektNr
                                    from tblAuftrGwerk
                                    join tblAuftr on tblAuftrGwerk.Auftr_ID = tblAuftr.ID_Auftr
                                    join tblProje on tblProje.ID_Proje = tblAuftr.Proje_ID
                                    where ID_AufGw = @AufGw_ID
                                ) proje

                                select rights.Sortierung, 0 MSort, rights.Ebene,rights.Level, rights.UIKat_ID_folder, rights.ID_UIKat ID_Nakat, 
                                    @projeid Proje_ID, @projenr ProjektNr, @UIKatID UIKat_ID, rights.UIKat_ID_sub, 
                                    (select Name from tblWebUIKat where ID_UIKat=@UIKatID) UIName, rights.Name UI2Name, 
                                    uiklng.Uebersetzung NaKat, uiklng.Uebersetzung NaKatDE, 
                                    naviglng.Uebersetzung Navig, naviglng.Uebersetzung NavigDE, 
                                    rights.ID_Navig, rights.Navig_ID, rights.Firma_ID, rights.Perso_ID, NULL Maske, 
                                    rights.Ordner, rights.[Root], rights.Filter, rights.Foldr_ID, rights.Foldr_Name, rights.Aktiv 
                                from #tmpRights rights 
                                left join #tmpUiKat uiklng on rights.ID_UIKat = uiklng.UIKat_ID and uiklng.Sprache = @Sprache 
                                left join #tmpNavig naviglng on rights.ID_Navig = naviglng.Navig_ID and naviglng.Sprache = @Sprache 
                                union all 
                                select distinct 0 Sortierung, tblFoldr.Sortierung MSort, rights.Ebene,rights.Level, rights.UIKat_ID_folder, rights.ID_UIKat ID_Nakat, 
                                    @projeid Proje_ID, @projenr ProjektNr, @UIKatID UIKat_ID, rights.UIKat_ID_sub, 
                                    (select Name from tblWebUIKat where ID_UIKat=@UIKatID) UIName, null UI2Name, 
                                    uiklng.Uebersetzung NaKat, uiklng.Uebersetzung NaKatDE, 
                                    null Navig, null NavigDE, 
                                    null ID_Navig, null Navig_ID, null Firma_ID, null Perso_ID, null Maske, 
                                    null Ordner, null [Root], null Filter, null Foldr_ID, null Foldr_Name, null Aktiv 
                                from #tmpRights rights 
                                left join #tmpUiKat uiklng on rights.ID_UIKat = uiklng.UIKat_ID and uiklng.Sprache = @Sprache 
                                left join #tmpNavig naviglng on rights.ID_Navig = naviglng.Navig_ID and naviglng.Sprache = @Sprache
                                left join tblWebUIKat on uiklng.UIKat_ID = tblWebUIKat.ID_UIKat
                                left join tblFoldr on tblFoldr.ID_Foldr = tblWebUIKat.Foldr_ID
                                where rights.Navig_ID is null 
                                order by rights.Navig_ID, rights.Ebene, rights.Sortierung, MSort, naviglng.Uebersetzung, uiklng.Uebersetzung

                                drop table #tmpUiKat;
                                drop table #tmpNavig;
                                drop table #tmpRights;", ActualUser.persoid, ActualUser.idfirma, EscapeSqlLiteral(UIKatManagement), EscapeSqlLiteral(aufgwid));

            // The timeout-like argument 3000 is passed unchanged. The returned data becomes one
            // JObject per row, in the ORDER BY of the script.
            return sqlClass.zFktGetDataFromSQL(sqlFolderTree, 3000).toListJObject();
        }

        /// <summary>
        /// Creates a folder and its navigation node, and fills newpart for the tree. Returns the
        /// value the insert reports, which the code then stores as Foldr_ID. That value is -1 or
        /// not positive when nothing was written, and then no links, keys or navigation are added.
        /// </summary>
        public static int InsertNewFolder(TreePart newpart, string named, string kenzi, string typ, string sort, string level, string idParent, string parentNav)
        {
            // Foldr_ID_Parent is named and given a value only when idParent is not empty, so a
            // top-level folder gets the column default. A null kenzi is written as SQL NULL, not
            // as the text 'null'. AufGw_Id always comes from Globals.auftragSettings.
            string sqlStrInsert = $@"INSERT INTO TblFoldr ({(idParent.Length > 0 ? "Foldr_ID_Parent," : "")} Name, Sortierung, Level,KenZi_ID,FldTy_ID, AufGw_Id) 
                            VALUES ({(idParent.Length > 0 ? "'" + EscapeSqlLiteral(idParent) + "'," : "")} '{EscapeSqlLiteral(named)}','{EscapeSqlLiteral(sort)}','{EscapeSqlLiteral(level)}',{(kenzi == null ? "NULL" : "'" + EscapeSqlLiteral(kenzi) + "'")},'{EscapeSqlLiteral(typ)}','{Globals.auftragSettings.AufGw_ID}')";

            // Starting at -1 means the check below passes only when zFktSetData writes a positive
            // value into result.
            int result = -1;
            sqlClass.zFktSetData(sqlStrInsert, "", ref result, 3000);

            if (result > 0)
            {
                // With an empty idParent, GetFolderRechte and GetFolderKennzi return empty lists
                // without a query, so a top-level folder gets no copied links.
                var allGroup = GetFolderRechte(idParent);
                foreach (JObject group in allGroup)
                {
                    // Each group linked to the parent is linked to the new folder as well, so the
                    // child starts with the same rights.
                    sqlClass.zFktSetData($@"INSERT INTO [tblFoldrGroup] (Foldr_ID,Group_ID) VALUES({result},{group["ID_Group"]})");
                }

                // The parent's KenZi links are copied the same way, one INSERT per row.
                var allKenZi = GetFolderKennzi(idParent);
                foreach (JObject kenZi in allKenZi)
                {
                    sqlClass.zFktSetData($@"INSERT INTO [tblFoldrKenZi] (Foldr_ID,KenZi_ID) VALUES({result},'{EscapeSqlLiteral(kenZi["ID_KenZi"]?.ToString())}')");
                }

                // JObject.Add throws if the key already exists, so newpart.obj must not already
                // hold Level, Sortierung or Foldr_ID.
                newpart.obj.Add("Level", level);
                newpart.obj.Add("Sortierung", sort);
                // Foldr_ID must be in obj before InsertNewNavig runs, because that method reads
                // it. Name must be set before InsertNewNavigNaLang writes it as the translation.
                newpart.obj.Add("Foldr_ID", result.ToString());
                newpart.Name = named;
                InsertNewNavig(newpart, parentNav);
            }

            return result;
        }

        /// <summary>
        /// Adds a tblwebnavig row below navIdparent for the folder in newpart.obj and returns the
        /// reported ID. UIKat_ID is copied from the parent's own navigation row through the
        /// subquery. If that row does not exist, UIKat_ID becomes NULL.
        /// </summary>
        public static int InsertNewNavig(TreePart newpart, string navIdparent)
        {
            int resNavig = -1;
            string foldII = newpart.obj.GetValWithDef("Foldr_ID", "");
            // Filter is written as '' and Root as '1'. An empty Filter lets GetFolderStruktur show
            // the node to every user who passes the category rights.
            string sqlNavig = $@"INSERT INTO tblwebnavig (Navig_ID,UIKat_ID,AufGw_ID, Filter,Foldr_ID,Root) VALUES('{EscapeSqlLiteral(navIdparent)}',(SELECT top 1 UIKat_ID from tblwebnavig where ID_Navig = '{EscapeSqlLiteral(navIdparent)}'),{Globals.auftragSettings.AufGw_ID},'','{EscapeSqlLiteral(foldII)}','1')";

            sqlClass.zFktSetData(sqlNavig, "", ref resNavig, 3000);

            // These steps run whatever resNavig holds, so after a failed insert the part carries
            // "-1" as its ID and a translation row is still written for "-1". ID_Navig is added
            // with JObject.Add, which throws if the key is already present.
            newpart.ID = resNavig.ToString();
            newpart.obj.Add("ID_Navig", resNavig.ToString());

            InsertNewNavigNaLang(newpart, resNavig.ToString());

            return resNavig;
        }

        /// <summary>
        /// Writes only the 'de-DE' name, which is the language GetFolderStruktur reads. A new node
        /// therefore shows its name there, and other languages have no row.
        /// </summary>
        public static int InsertNewNavigNaLang(TreePart newpart, string navig)
        {
            int result = -1;
            string sqlStr = "INSERT INTO tblWebNaLng (Navig_ID,Sprache,Uebersetzung) VALUES('" + EscapeSqlLiteral(navig) + "','de-DE','" + EscapeSqlLiteral(newpart.Name) + "')";
            sqlClass.zFktSetData(sqlStr, "", ref result, 3000);
            return result;
        }

        /// <summary>
        /// Returns every KenZi row, ordered by ID_KenZi, with no AufGw limit.
        /// </summary>
        public static List<JObject> GetAllKennzi()
        {
            string sqlStr = $@"SELECT * from tblKenZi
                order by ID_KenZi";

            return sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
        }

        /// <summary>
        /// Returns the groups of the current AufGw, sorted by group name.
        /// </summary>
        public static List<JObject> GetAllRechte()
        {
            string sqlStr = $@"SELECT * from tblGroup
                where AufGw_ID = {Globals.auftragSettings.AufGw_ID} order by Gruppe";

            return sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
        }

        /// <summary>
        /// Returns the groups linked to folder foldrID. An empty ID gives an empty list without a
        /// query.
        /// </summary>
        public static List<JObject> GetFolderRechte(string foldrID)
        {
            if (foldrID.Length < 1) return new List<JObject> { };

            // The WHERE on Foldr_ID drops the null rows of the left join, so only groups with a
            // link row for this folder come back. They work like an inner join.
            string sqlStr = $@"SELECT * from tblGroup
                left join tblFoldrGroup on ID_Group = Group_ID
                where AufGw_ID ={Globals.auftragSettings.AufGw_ID} and Foldr_ID = '{EscapeSqlLiteral(foldrID)}'
                order by Gruppe";

            return sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
        }

        /// <summary>
        /// Like GetFolderRechte but for KenZi links, and it has no AufGw condition.
        /// </summary>
        public static List<JObject> GetFolderKennzi(string foldrID)
        {
            if (foldrID.Length < 1) return new List<JObject> { };

            string sqlStr = @"	SELECT * from tblKenZi
				left join tblFoldrKenZi on ID_KenZi = KenZi_ID 
				where Foldr_ID = '" + EscapeSqlLiteral(foldrID) + @"'
                order by ID_KenZi";

            return sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
        }

        /// <summary>
        /// Adds a folder type whose IdIntern is one above the current highest. For example, a
        /// highest value of 7 gives 8, and an empty table gives 1. Any exception, including one
        /// from reading the maximum, is logged, and the method then returns result, which is 0
        /// unless the insert already set it.
        /// </summary>
        public static int InsertNewFolderTyp(string name)
        {
            int result = 0;
            try
            {
                // The maximum is read in one statement and the insert runs in another, so two
                // callers running at the same time can get the same IdIntern.
                string sqlStr = $@"INSERT INTO tblFoldrTypen (Typ,IdIntern) VALUES ('{EscapeSqlLiteral(name)}','{GetMaxIdInternFolderTyp() + 1}')";
                sqlClass.zFktSetData(sqlStr, "", ref result, 1000);
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewFolderTyp");
            }
            return result;
        }

        /// <summary>
        /// Sorting by idIntern descending and taking the top row gives the highest value. int.Parse
        /// throws on a null or non-numeric IdIntern, and InsertNewFolderTyp catches that exception.
        /// </summary>
        private static int GetMaxIdInternFolderTyp()
        {
            string sqlStr = $"SELECT top 1 * from tblFoldrTypen order by idIntern desc";

            var typList = sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
            if (typList.Count == 0) return 0;
            return int.Parse(typList[0]["IdIntern"].ToString());
        }

        /// <summary>
        /// Saves a template and all its parts. The template row comes first, because each element
        /// needs its Vorla_ID, and each image and list column needs the ID of the row it belongs
        /// to. The new IDs are written back into vorlage, its images, elements and columns.
        /// </summary>
        public static void ImportPDFCreatorVorlage(PDF.PDFCreatorSite.PDFVorlage vorlage)
        {
            // An empty PageSize is saved as A4. Only the X coordinate of each line goes into the
            // database, passed through Globals.CutstringByInt with 9. The readers append ",0" when
            // the stored text has no comma.
            string sqlStrInsert = $@"INSERT INTO tblPD2Vorla (ListeObjekt, Name, Datum, Pages, PageSize, LineH1,LineH2,LineV1,LineV2,AufGw_ID) VALUES ('{EscapeSqlLiteral(Convert.ToString(vorlage.ListeObjekt))}','{EscapeSqlLiteral(vorlage.Name)}',
                        GetDate(), '{EscapeSqlLiteral(Convert.ToString(vorlage.AllPages))}','{(vorlage.PageSize.Length <= 0 ? "A4" : EscapeSqlLiteral(vorlage.PageSize))}','{Globals.CutstringByInt(vorlage.LineH1.X.ToString(), 9)}',
                        '{Globals.CutstringByInt(vorlage.LineH2.X.ToString(), 9)}',
                        '{Globals.CutstringByInt(vorlage.LineV1.X.ToString(), 9)}',
                        '{Globals.CutstringByInt(vorlage.LineV2.X.ToString(), 9)}','{EscapeSqlLiteral(Convert.ToString(vorlage.AufGw_ID))}');";

            int result = -1;
            sqlClass.zFktSetData(sqlStrInsert, "", ref result, 3000);

            // Elements are written only when the template insert reported a positive ID, because
            // every element row refers to it.
            if (result > 0)
            {
                vorlage.ID_Vorla = result;
                string sqlStr = "";
                foreach (PDF.PDFCreatorSite.PDFElement pe in vorlage.ListeElements)
                {
                    int resultIMG = -1;
                    // An image row is written only when an image with the element's ImgName exists
                    // in ListImagesPDF and its B64 text is not empty. Each image element inserts
                    // its own row, even when several elements share one image name.
                    if (pe.EleType == PDFElementType.Image)
                    {
                        var file = pe.ImgName;
                        var img = vorlage.ListImagesPDF.Find(x => x.Name == file);
                        if (img != null && img.B64.Length > 0)
                        {
                            var sqlImg = $@"INSERT INTO tblPD2Imags (Name,B64) VALUES ('{EscapeSqlLiteral(img.Name)}','{EscapeSqlLiteral(img.B64)}');";
                            sqlClass.zFktSetData(sqlImg, "", ref resultIMG, 3000);
                            img.ID_Imags = resultIMG;
                        }
                    }

                    int resultEle = -1;
                    // Placeholders {0} and {20} add the Imags_ID column and its value together, so
                    // the column list and the value list stay the same length. Position and Size
                    // are written through Globals.PointToStringDB, and the readers split them on
                    // ';' as X then Y. align and EleType are stored as their integer values.
                    sqlStr = string.Format(@"INSERT INTO tblPD2Eleme (Vorla_ID, Sortierung,Sperre,SperreHoch,SperreBreit,Underline,Bold,Fontsize,Position,
                    Size,Backgroundcolor,TextColor,Text,TextAlign,EleType,Rahmen,Variable,VariableListenSumme,Page {0}) VALUES (
                    '{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}',
                    '{10}','{11}','{12}','{13}','{14}','{15}','{16}','{17}','{18}',
                    '{19}' {20}
                    ); ", (resultIMG > 0 ? ",Imags_ID" : ""), result, pe.Sortierung, pe.Sperre, pe.SperreHoch, pe.SperreBreite, pe.Underline, pe.Bold, pe.FontSize, Globals.PointToStringDB(pe.Position), Globals.PointToStringDB(pe.Size), EscapeSqlLiteral(Convert.ToString(pe.BackgroundColor)), EscapeSqlLiteral(Convert.ToString(pe.TextColor)), EscapeSqlLiteral(pe.Text), (int)pe.align, (int)pe.EleType, pe.Rahmen, EscapeSqlLiteral(Convert.ToString(pe.Variable)), EscapeSqlLiteral(Convert.ToString(pe.ListenVarSumme)), pe.Page, (resultIMG > 0 ? $",'{resultIMG}' " : "")) + Environment.NewLine;




                    sqlClass.zFktSetData(sqlStr, "", ref resultEle, 3000);
                    // Gets the reported element ID, and -1 if none was written. List columns are
                    // stored only when this ID is positive.
                    pe.ID_Eleme = resultEle;
                    // Listenelemente mitimportieren
                    if (pe.EleType == PDFElementType.Liste)
                    {
                        if (resultEle > 0)
                        {
                            foreach (var dc in pe.ListColumns)
                            {
                                int resultLS = -1;
                                // Width goes in unquoted, with any comma turned into a dot. A
                                // culture that writes 12,5 would otherwise give the SQL an extra
                                // value, and this way it becomes the number 12.5.
                                sqlStr = string.Format(@"INSERT INTO [tblPD2LsCol] (Name,Width,Align,LastBold,LastUnderline,Eleme_ID,Summe) VALUES (
                            '{0}',{1},'{2}','{3}','{4}','{5}','{6}'
                            ) ", EscapeSqlLiteral(dc.Name), dc.Width.ToString().Replace(",", "."), (int)dc.align, dc.lastBold, dc.lastUnderline, resultEle, dc.summe);
                                sqlClass.zFktSetData(sqlStr, "", ref resultLS, 3000);
                                dc.ID_LsCol = resultLS;
                            }
                        }
                    }

                    resultIMG = -1;
                    resultEle = -1;
                }
            }
        }

        /// <summary>
        /// Returns every template row of AufGw aufgw. With onlyVorlage set, only rows whose
        /// ListeObjekt is 0 are returned. Elements are not loaded here.
        /// </summary>
        public static List<JObject> GetPDFCreatorVorlagen(string aufgw, bool onlyVorlage = false)
        {
            string sqlStr = @"SELECT*
                  FROM [tblPD2Vorla]
                where Aufgw_ID = '" + EscapeSqlLiteral(aufgw) + "' " + (onlyVorlage ? " and ListeObjekt = 0" : "") + @";
                ";

            return sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
        }

        /// <summary>
        /// Loads one template with its elements, list columns and images. Returns null when no row
        /// has ID vorlageID.
        /// </summary>
        public static PDF.PDFCreatorSite.PDFVorlage GetPDFCreatorVorlageByID(string vorlageID)
        {
            PDF.PDFCreatorSite.PDFVorlage result = new PDF.PDFCreatorSite.PDFVorlage();

            string sqlStr = @"SELECT*
                  FROM [tblPD2Vorla]
                where ID_Vorla = '" + EscapeSqlLiteral(vorlageID) + @"';
                ";
            var tempL = sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject().ToList();
            if (tempL.Count == 0)
            {
                return null;
            }
            var temp = tempL[0];

            // A stored line value without a comma gets ",0" added, so a plain X such as 150
            // becomes "150,0" before ToObject turns the row into the template.
            if (!temp["LineH1"].ToString().Contains(",")) temp["LineH1"] = temp["LineH1"]?.ToString() + ",0";
            if (!temp["LineH2"].ToString().Contains(",")) temp["LineH2"] = temp["LineH2"]?.ToString() + ",0";
            if (!temp["LineV1"].ToString().Contains(",")) temp["LineV1"] = temp["LineV1"]?.ToString() + ",0";
            if (!temp["LineV2"].ToString().Contains(",")) temp["LineV2"] = temp["LineV2"]?.ToString() + ",0";

            result = temp.ToObject<PDF.PDFCreatorSite.PDFVorlage>();

            //Elemente holen
            sqlStr = "SELECT * from tblPD2Eleme WHERE [Vorla_ID] = '" + EscapeSqlLiteral(vorlageID) + "'";
            // Elements are loaded in the order the database returns them, because this query has
            // no ORDER BY.
            var allElements = sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
            foreach (var element in allElements)
            {
                var pos = element["Position"].ToString();
                var size = element["Size"].ToString();
                // Position and Size are stored as "x;y" text, so they are removed before ToObject
                // and parsed by hand. For example, "120;45" becomes the point (120, 45).
                element.Remove("Position");
                element.Remove("Size");
                var el = element.ToObject<PDF.PDFCreatorSite.PDFElement>();
                el.Position = new System.Windows.Point(double.Parse(pos.Split(';')[0]), double.Parse(pos.Split(';')[1]));
                el.Size = new System.Windows.Point(double.Parse(size.Split(';')[0]), double.Parse(size.Split(';')[1]));
                // TextAlign holds the integer that ImportPDFCreatorVorlage wrote from align, and
                // here it is cast back to the iText enum.
                el.align = (iText.Layout.Properties.TextAlignment)int.Parse(element["TextAlign"].ToString());

                if (el.EleType == PDFElementType.Liste)
                {
                    // el.ID_Eleme comes from the ID_Eleme column during ToObject, and it selects
                    // the columns of this list element.
                    var sqlCols = string.Format("SELECT * from tblPD2LsCol WHERE Eleme_ID = '{0}'", el.ID_Eleme);
                    var jcols = sqlClass.zFktGetDataFromSQL(sqlCols).toListJObject();
                    foreach (var dc in jcols)
                    {
                        // Width is removed and parsed with float.Parse in the current culture,
                        // instead of being left to ToObject.
                        var w = dc["Width"].ToString();
                        dc.Remove("Width");
                        var dataColumns = dc.ToObject<PDF.PDFCreatorSite.PDFElement.ListenColumns>();
                        dataColumns.Width = float.Parse(w);
                        el.ListColumns.Add(dataColumns);
                    }
                }

                if (el.EleType == PDFElementType.Image)
                {
                    // A NULL Imags_ID becomes an empty string through ToString, so elements
                    // without an image skip the lookup.
                    var imgid = element["Imags_ID"].ToString();
                    if (imgid != "")
                    {
                        var sqlIMGs = "SELECT * from tblPD2Imags WHERE ID_Imags = '" + EscapeSqlLiteral(imgid) + "'";
                        var jimg = sqlClass.zFktGetDataFromSQL(sqlIMGs).toListJObject();
                        foreach (var img in jimg)
                        {
                            // The element takes the image's Name and the image goes into
                            // ListImagesPDF. This is the same name link that
                            // ImportPDFCreatorVorlage uses to find the image.
                            var this_img = img.ToObject<PDF.PDFCreatorSite.PDFVorlage.ImagesPDF>();
                            el.ImgName = this_img.Name;
                            result.ListImagesPDF.Add(this_img);
                        }
                    }
                }

                result.ListeElements.Add(el);
            }

            return result;
        }
        /// <summary>
        /// Like GetPDFCreatorVorlageByID, but it finds the template by AufGw and name. When several
        /// rows match, it uses the first one returned. Returns null when no row matches.
        /// </summary>
        public static PDF.PDFCreatorSite.PDFVorlage GetPDFCreatorVorlageByAufGW(string aufgw, string name)
        {
            PDF.PDFCreatorSite.PDFVorlage result = new PDF.PDFCreatorSite.PDFVorlage();

            string sqlStr = @"SELECT *
                  FROM [tblPD2Vorla]
                where Aufgw_ID = '" + EscapeSqlLiteral(aufgw) + "' and Name ='" + EscapeSqlLiteral(name) + @"';
                ";
            var tempL = sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject().ToList();
            if (tempL.Count == 0)
            {
                return null;
            }
            var temp = tempL[0];

            if (!temp["LineH1"].ToString().Contains(",")) temp["LineH1"] = temp["LineH1"]?.ToString() + ",0";
            if (!temp["LineH2"].ToString().Contains(",")) temp["LineH2"] = temp["LineH2"]?.ToString() + ",0";
            if (!temp["LineV1"].ToString().Contains(",")) temp["LineV1"] = temp["LineV1"]?.ToString() + ",0";
            if (!temp["LineV2"].ToString().Contains(",")) temp["LineV2"] = temp["LineV2"]?.ToString() + ",0";

            result = temp.ToObject<PDF.PDFCreatorSite.PDFVorlage>();

            //Elemente holen
            sqlStr = string.Format("SELECT * from tblPD2Eleme WHERE [Vorla_ID] = '{0}'", temp["ID_Vorla"]);
            var allElements = sqlClass.zFktGetDataFromSQL(sqlStr).toListJObject();
            foreach (var element in allElements)
            {
                var pos = element["Position"].ToString();
                var size = element["Size"].ToString();
                element.Remove("Position");
                element.Remove("Size");
                var el = element.ToObject<PDF.PDFCreatorSite.PDFElement>();
                el.Position = new System.Windows.Point(double.Parse(pos.Split(';')[0]), double.Parse(pos.Split(';')[1]));
                el.Size = new System.Windows.Point(double.Parse(size.Split(';')[0]), double.Parse(size.Split(';')[1]));
                el.align = (iText.Layout.Properties.TextAlignment)int.Parse(element["TextAlign"].ToString());

                // Spalten für Listenelement holen
                if (el.EleType == PDFElementType.Liste)
                {
                    var sqlCols = string.Format("SELECT * from tblPD2LsCol WHERE Eleme_ID = '{0}'", el.ID_Eleme);
                    var jcols = sqlClass.zFktGetDataFromSQL(sqlCols).toListJObject();
                    foreach (var dc in jcols)
                    {
                        var w = dc["Width"].ToString();
                        dc.Remove("Width");
                        var dataColumns = dc.ToObject<PDF.PDFCreatorSite.PDFElement.ListenColumns>();
                        dataColumns.Width = float.Parse(w);
                        el.ListColumns.Add(dataColumns);
                    }
                }

                // Bilder zum Element holen
                if (el.EleType == PDFElementType.Image)
                {
                    var imgid = element["Imags_ID"].ToString();
                    if (imgid != "")
                    {
                        var sqlIMGs = "SELECT * from tblPD2Imags WHERE ID_Imags = '" + EscapeSqlLiteral(imgid) + "'";
                        var jimg = sqlClass.zFktGetDataFromSQL(sqlIMGs).toListJObject();
                        foreach (var img in jimg)
                        {
                            var this_img = img.ToObject<PDF.PDFCreatorSite.PDFVorlage.ImagesPDF>();
                            el.ImgName = this_img.Name;
                            result.ListImagesPDF.Add(this_img);
                        }
                    }
                }

                result.ListeElements.Add(el);
            }

            return result;
        }
    }
}
