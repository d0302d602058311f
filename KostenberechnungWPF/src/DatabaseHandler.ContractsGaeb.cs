/*
 * Reads and writes contract, contract-person, project-flag, GAEB header and item, and
 * list-position rows by building SQL text and handing it to sqlClass. For reads,
 * zFktGetDataFromSQL runs the query and toListJObject turns the result into a JObject list; for
 * writes, zFktSetData runs the statement and can return a new row ID through a ref argument. Text
 * arguments go between single quotes after passing through EscapeSqlValue. Whether a project,
 * company or person is enabled is stored as marker rows in tblCnfigVario: the Set methods write
 * them and the matching Get methods read them back. Some writers catch exceptions, log them
 * through Globals.WriteToLog and return false or an ID, while the rest let exceptions reach the
 * caller.
 */
using System;
using System.Collections.Generic;
using RenbeZa.norviRia;
using Newtonsoft.Json.Linq;
using ExtensionMethods;
using System.Windows;
using System.Windows.Threading;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Writes every editable column of one tblVrtrg row and returns true after zFktSetData
        /// returns, or false after any exception, which is logged under this method's name. The row
        /// is chosen by the vertrag argument, which fills placeholder {15} in the WHERE clause even
        /// though it comes late in the parameter list; placeholders {13} and {14} take werktage and
        /// arbeitstage. Amounts and dates arrive as strings and are passed as text after quote
        /// escaping, so their format is up to the caller.
        /// </summary>
        public static bool UpdateVertrag(string NummerIntern, string WeSta_ID, string Perso_ID_Verant, string Vertragsdatum,
                                        string Bemerkung, string SummeNetto, string SummeBrutto, string MwSt, string Nachlass,
                                        string Skonto, bool KumRn, string Prueffrist, string Scontofrist, string vertrag, bool werktage, bool arbeitstage)
        {
            // The three bool arguments are not escaped; string.Format writes them as the text True
            // or False inside the quotes.
            string qry = string.Format(@"UPDATE tblVrtrg SET NummerIntern='{0}',WeSta_ID = '{1}', Perso_ID_Verant ='{2}', Vertragsdatum = '{3}',
                        Bemerkung ='{4}',SummeNetto = '{5}', SummeBrutto = '{6}', MwSt = '{7}', Nachlass ='{8}',Skonto = '{9}',KumRn = '{10}',
                        Prueffrist = '{11}',Scontofrist = '{12}', werktage = '{13}', arbeitstage = '{14}' WHERE ID_Vrtrg = '{15}' ", EscapeSqlValue(NummerIntern), EscapeSqlValue(WeSta_ID), EscapeSqlValue(Perso_ID_Verant), EscapeSqlValue(Vertragsdatum),
                                        EscapeSqlValue(Bemerkung), EscapeSqlValue(SummeNetto), EscapeSqlValue(SummeBrutto), EscapeSqlValue(MwSt), EscapeSqlValue(Nachlass),
                                        EscapeSqlValue(Skonto), KumRn, EscapeSqlValue(Prueffrist), EscapeSqlValue(Scontofrist), werktage, arbeitstage, EscapeSqlValue(vertrag));

            try
            {
                sqlClass.zFktSetData(qry);
            }
            catch(Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateVertrag");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lists the companies linked to the given AufGw both through tblFirmaAufGw and through a
        /// category in tblFirmaFiKat, sorted by name. A two-argument call such as
        /// GetFirmaFromFika(aufgw, true) binds to this overload with bieterInclude set, because C#
        /// prefers the candidate that needs no default value filled in; the other overload is
        /// reached only with three arguments.
        /// </summary>
        public static List<JObject> GetFirmaFromFika(string aufgw, bool bieterInclude = false)
        {
            // Although written as left joins, the WHERE conditions on tblFirmaAufGw and
            // tblFirmaFiKat drop every company with no matching row in either table. DISTINCT
            // covers all selected columns, not only ID_Firma, but since only tblFirma columns are
            // selected, the repeats produced by several category links collapse into one row per
            // company.
            string qry = @"SELECT Distinct( ID_Firma), tblFirma.* from tblFirma 
            left join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID 
            left join tblFirmaFiKat on ID_Firma = tblFirmaFiKat.Firma_ID
            left join tblFiKat on ID_FiKat = tblFirmaFiKat.FiKat_ID
            WHERE tblFirmaAufGw.AufGw_ID = '" + EscapeSqlValue(aufgw) + "'  and tblFirmaFiKat.AufGw_ID = '" + EscapeSqlValue(aufgw) + "' ";

            // Without bieterInclude, categories whose IndexIntern is 9 are filtered out; a company
            // whose category link has no tblFiKat match has a null IndexIntern, NOT IN then
            // evaluates to unknown, and that row is dropped as well.
            if (!bieterInclude)
            {
                qry += " and tblFiKat.IndexIntern not in (9)";
            }
            qry += " order by Name";

            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Applies the same company filter as the two-argument overload, extended by a left join to
        /// tblPerso so the result holds one row per company and person, with ID_Perso null for a
        /// company without persons. Rows are sorted by company name and then by person name, so the
        /// persons of one company sit together.
        /// </summary>
        public static List<JObject> GetFirmaFromFika(string aufgw, bool allePersonen, bool bieterInclude = false)
        {
            // Here DISTINCT keeps a separate row for each person, because the person columns
            // differ between rows of the same company.
            string qry = @"SELECT Distinct( ID_Firma), tblFirma.*, ID_Perso, tblPerso.Vorname + ' ' + tblPerso.Name as PersonName from tblFirma 
            left join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID 
            left join tblFirmaFiKat on ID_Firma = tblFirmaFiKat.Firma_ID
            left join tblFiKat on ID_FiKat = tblFirmaFiKat.FiKat_ID
			left join tblPerso on ID_Firma = tblPerso.Firma_ID
            WHERE tblFirmaAufGw.AufGw_ID = '" + EscapeSqlValue(aufgw) + "'  and tblFirmaFiKat.AufGw_ID = '" + EscapeSqlValue(aufgw) + "' \r\n\r\n\t\t\t ";

            if (!bieterInclude)
            {
                qry += " and tblFiKat.IndexIntern not in (9)";
            }
            qry += " order by tblFirma.Name, PersonName";

            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Returns the persons assigned to one contract with their nine role flags and a Person
        /// display name built as first name, space, last name, sorted by first name. ID_VGPer in
        /// each row is the key that UpdateVertragPersonen and DeleteVertragPerson expect.
        /// </summary>
        public static List<JObject> GetVertragPersonen(string vertrag, string aufgw)
        {
            string qry = @"SELECT  [ID_VGPer]
                  ,[Vrtrg_ID]
                  ,[Perso_ID]
                  ,[RechngPruef]
                  ,[NachtrPruef]
                  ,[BaultrAN]
                  ,[SiGeKo]
                  ,[BauUeb]
                  ,[ProjltrAN]
                  ,[ProjStr]
                  ,[MitarbAG]
                  ,[FachplWM]
	              ,(tblPerso.Vorname + ' ' + tblPerso.Name) as Person
              FROM [tblVrtrgPerso]
              left join tblPerso on ID_Perso = Perso_ID
                WHERE Vrtrg_ID = '"+ EscapeSqlValue(vertrag)+@"'
              order by Tblperso.Vorname";

            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Assigns each person in persos to the contract, skipping persons already linked, and
        /// sends all blocks as one batch through a single zFktSetData call. New rows get only
        /// Vrtrg_ID and Perso_ID; their role flags are set afterwards with UpdateVertragPersonen.
        /// An empty list builds no SQL and sends nothing to the database.
        /// </summary>
        public static void InsertVertragPersonen(string vertrag, List<string> persos)
        {
            string qry = "";
            foreach (string pers in persos)
            {
                // The IF NOT EXISTS blocks run in order within the batch, so a person listed twice
                // is inserted by the first block and skipped by the second.
                string str = @"BEGIN
                               IF NOT EXISTS(SELECT ID_VGPer FROM tblVrtrgPerso
                                               WHERE Perso_ID = '" + EscapeSqlValue(pers) + "' AND Vrtrg_ID = '" + EscapeSqlValue(vertrag) + @"'     
                                            )
                               BEGIN
                                   INSERT INTO tblVrtrgPerso(Vrtrg_ID, Perso_ID)
                                   VALUES('" + EscapeSqlValue(vertrag) + "','" + EscapeSqlValue(pers) + @"')
                               END
                            END; ";
                qry += str;
            }
            if (qry .Length >0)
            {
                sqlClass.zFktSetData(qry);
            }
        }
        /// <summary>
        /// Sets the nine role flags of one tblVrtrgPerso row, chosen by its ID_VGPer value rather
        /// than by contract or person. The bool arguments map to columns by position, repr to
        /// RechngPruef, nach to NachtrPruef and so on through fach to FachplWM, each written as the
        /// text True or False. Exceptions from zFktSetData are not caught here.
        /// </summary>
        public static void UpdateVertragPersonen(string idv, bool repr, bool nach, bool bauAN, bool sige, bool bauü, bool projAN, bool projSt, bool mitAG, bool fach)
        {
            string qry = string.Format(@"UPDATE tblVrtrgPerso SET RechngPruef = '{0}', NachtrPruef='{1}',BaultrAN = '{2}',SiGeKo='{3}',BauUeb ='{4}',ProjltrAN ='{5}', ProjStr='{6}',MitarbAG ='{7}',FachplWM ='{8}' 
               WHERE ID_VGPer = '{9}' ",repr,nach,bauAN,sige,bauü,projAN,projSt,mitAG,fach,EscapeSqlValue(idv));

            sqlClass.zFktSetData(qry);
        }
        /// <summary>
        /// Removes one contract-person link by its ID_VGPer; the person and contract rows
        /// themselves are not touched.
        /// </summary>
        public static void DeleteVertragPerson(string idVP)
        {
            string qry = "DELETE from tblVrtrgPerso WHERE ID_VGPer = '"+EscapeSqlValue(idVP)+"'";

            sqlClass.zFktSetData(qry);
        }
        /// <summary>
        /// A project counts as active while tblCnfigVario holds no projectIsDisabled row for its
        /// AufGw with both Firma_ID and perso_ID null. Activating deletes such rows; deactivating
        /// inserts one with Value True only if none exists, so repeated calls in either direction
        /// add no further marker rows.
        /// </summary>
        public static void SetProjectActive(string aufgw, bool setActive)
        {
            string qry = "";
            if (setActive)
            {
                // The null conditions on Firma_ID and perso_ID leave company and person markers of
                // the same AufGw untouched.
                qry = @"DELETE from tblCnfigVario  WHERE Firma_ID is null                                  
                                               AND perso_ID is null
                                                AND AufGw_ID = '"+EscapeSqlValue(aufgw)+@"'
                                                AND Kennung = 'projectIsDisabled' ";
            }
            else
            {
                 // The insert leaves out Firma_ID and perso_ID; GetProjectActive sees the row only
                 // if both columns end up null.
                 qry = @"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblCnfigVario
                                               WHERE Firma_ID is null                                  
                                               AND perso_ID is null
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectIsDisabled'
                                            )
                               BEGIN
                                   INSERT INTO tblCnfigVario(Kennung, AufGw_ID, Value)
                                   VALUES('projectIsDisabled','" + EscapeSqlValue(aufgw) + @"','True')
                               END
                            END;";
            }

            if (qry.IsEmptyOrNull())
            {
                return;
            }

            sqlClass.zFktSetData(qry);
        }
        /// <summary>
        /// Reads the marker written by SetProjectActive; an AufGw that was never configured has no
        /// row and therefore counts as active.
        /// </summary>
        public static bool GetProjectActive(string aufgw)
        {
            string qry = @"SELECT* FROM tblCnfigVario
                                               WHERE Firma_ID is null                                  
                                               AND perso_ID is null
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectIsDisabled'
                                            ";

            return sqlClass.zFktGetDataFromSQL(qry).Rows.Count ==0 ; //if there's a row the project is not active
        }

        /// <summary>
        /// Uses the same marker scheme as SetProjectActive, scoped to one company within the AufGw
        /// under the key projectFirmaIsDisabled with perso_ID null; enabling deletes the marker,
        /// disabling inserts it once.
        /// </summary>
        public static void SetProjectFirmaActive(string aufgw, string firma, bool setActive)
        {
            string qry = "";
            if (setActive)
            {
                qry = @"DELETE from tblCnfigVario WHERE Firma_ID ='"+EscapeSqlValue(firma)+@"'                                  
                                               AND perso_ID is null
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectFirmaIsDisabled'";
            }
            else
            {
                qry = @"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblCnfigVario
                                               WHERE Firma_ID ='" + EscapeSqlValue(firma) + @"'                                  
                                               AND perso_ID is null
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectFirmaIsDisabled'
                                            )
                               BEGIN
                                   INSERT INTO tblCnfigVario(Kennung, AufGw_ID,Firma_ID, Value)
                                   VALUES('projectFirmaIsDisabled','" + EscapeSqlValue(aufgw) + @"','" + EscapeSqlValue(firma) + @"','True')
                               END
                            END;";
            }

            if (qry.IsEmptyOrNull())
            {
                return;
            }

            sqlClass.zFktSetData(qry);
        }
        /// <summary>
        /// Returns true unless a projectFirmaIsDisabled marker exists for this company and AufGw.
        /// The project-wide marker is not consulted here.
        /// </summary>
        public static bool GetFirmaProjectActive(string aufgw, string firma)
        {
            string qry = @"SELECT* FROM tblCnfigVario
                                               WHERE Firma_ID = '"+EscapeSqlValue(firma)+@"'                                  
                                               AND perso_ID is null
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectFirmaIsDisabled'
                                            ";

            return sqlClass.zFktGetDataFromSQL(qry).Rows.Count == 0; //if there's a row the project is not active
        }
        /// <summary>
        /// Person-level variant of the marker scheme with key projectPersonIsDisabled, Firma_ID
        /// null and perso_ID set; enabling deletes the marker, disabling inserts it only when it is
        /// absent.
        /// </summary>
        public static void SetProjectPersoActive(string aufgw, string perso, bool setActive)
        {
            string qry = "";
            if (setActive)
            {
                qry = @"DELETE from tblCnfigVario WHERE Firma_ID is null                                 
                                               AND perso_ID = '"+ EscapeSqlValue(perso)+@"'
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectPersonIsDisabled'";
            }
            else
            {
                qry = @"BEGIN
                               IF NOT EXISTS(SELECT* FROM tblCnfigVario
                                               WHERE Firma_ID is null                                 
                                               AND perso_ID = '" + EscapeSqlValue(perso) + @"' 
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectPersonIsDisabled'
                                            )
                               BEGIN
                                   INSERT INTO tblCnfigVario(Kennung, AufGw_ID,Perso_ID, Value)
                                   VALUES('projectPersonIsDisabled','" + EscapeSqlValue(aufgw) + @"','" + EscapeSqlValue(perso) + @"','True')
                               END
                            END;";
            }

            if (qry.IsEmptyOrNull())
            {
                return;
            }

            sqlClass.zFktSetData(qry);
        }
        /// <summary>
        /// True unless a projectPersonIsDisabled marker exists for this person in the AufGw;
        /// company and project markers are not checked.
        /// </summary>
        public static bool GetPersoProjectActive(string aufgw, string perso)
        {
            string qry = @"SELECT* FROM tblCnfigVario
                                               WHERE Firma_ID is null                                  
                                               AND perso_ID = '" + EscapeSqlValue(perso) +@"' 
                                                AND AufGw_ID = '" + EscapeSqlValue(aufgw) + @"'
                                                AND Kennung = 'projectPersonIsDisabled'
                                            ";

            return sqlClass.zFktGetDataFromSQL(qry).Rows.Count == 0; //if there's a row the project is not active
        }

        /// <summary>
        /// Returns the GAEB address rows stored for one AufGw, sorted by Name1.
        /// </summary>
        public static List<JObject> GetFirmaAdressesFromAufgw(string aufgw)
        {
            string qry = @"SELECT *
                FROM [tblGaebAdress] where AufGw_ID = '" + EscapeSqlValue(aufgw) + "' order by Name1";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Records who created a GAEB header by writing Perso_ID on that tblGaebBase row; if the
        /// update throws, the exception is logged and false is returned.
        /// </summary>
        public static bool SetGaebErstellerFirmaPerso(string gaeb, string perso)
        {
            try
            {
                 string qry = @"
                            UPDATE tblGaebBase SET Perso_ID = '" + EscapeSqlValue(perso) + "'  WHERE  ID_GaebBase ='" + EscapeSqlValue(gaeb) + "';";
                sqlClass.zFktSetData(qry);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "SetGaebErstellerFirmaPerso");
                return false;
            }
        }

        /// <summary>
        /// Returns all tblVerEi rows of one AufGw, in no defined order.
        /// </summary>
        public static List<JObject> GetAllVEFromAufgw(string aufgw)
        {
            string qry = "SELECT * from tblVerEi WHERE AufGw_ID = '"+EscapeSqlValue(aufgw)+"'";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Lists the bidders of one VerEi with their GAEB address and any header that address is
        /// contractor of, sorted by firma. The OR with null keeps bidders whose address has no
        /// header yet. The other conditions drop rows with isNotUsed set, rows with isBid 0 and
        /// side offers that carry a GaebBase_ID_SideOffer; null in isNotUsed or isBid counts as
        /// passing. A bidder whose address is contractor only on headers of other VerEi rows gets
        /// non-null VerEi_ID values that fail the filter and does not appear. Several addresses or
        /// headers give several rows.
        /// </summary>
        public static List<JObject> GetAllVeBieter(string Verei)
        {
            string qry = @"  SELECT * from tblbieter
                  left join tblGaebAdress on tblbieter.Firma_ID = tblGaebAdress.Firma_ID 
                  left join tblGaebBase on tblGaebAdress.ID_GaebAdress = tblGaebBase.contractor_GaebAdress_ID
                  where tblBieter.VerEi_ID = '" + EscapeSqlValue(Verei) + @"' and (tblGaebBase.VerEi_ID ='" + EscapeSqlValue(Verei) + @"' or tblGaebBase.VerEi_ID is null) 
                  and (isNotUsed = 0 or isNotUsed is null)  and (isBid = 1 or isBid is null) and GaebBase_ID_SideOffer is null
                    order by firma ";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Returns all tblLstVzPrjLv rows of one AufGw, in no defined order.
        /// </summary>
        public static List<JObject> GetAllLVFromAufgw(string aufgw)
        {
            string qry = "SELECT * from tblLstVzPrjLv WHERE AufGw_ID = '" + EscapeSqlValue(aufgw) + "'";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Returns the GAEB headers of one AufGw, sorted by VeNr, with the creator as "Vorname,
        /// Name", the creator's company and ID, and the joined VerEi and list IDs. Unless
        /// includeBid is true, only headers with isBid 0 come back, so offers made by
        /// InsertNewAngebot, which sets isBid 1, are left out by default.
        /// </summary>
        public static List<JObject> GetAllGaebBaseAufGW(string aufgw, bool includeBid = false)
        {
            string qry = @"SELECT  tblGaebBase.ID_GaebBase,tblGaebBase.DvCon_ID, tblGaebBase.Name,LvNr,VeNr,isActiv,Date,tblPerso.Vorname + ', ' + tblPerso.Name as Person,tblperso.Firma_ID,tblPerso.ID_Perso, tblGaebBase.gaebVersionNo, gaebTyp,isBid,gaebDate,ID_VerEi,ID_LvPLv from tblGaebBase 
                left join tblPerso on ID_Perso = Perso_ID
                left join tblVerEi on ID_VerEi = VerEi_ID
                left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID
                where tblGaebBase.AufGw_ID = '" + EscapeSqlValue(aufgw) + @"' " + (includeBid? "" : " and isBid = '0' ") + @" 
                order by VeNr";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Returns only position items (isPosition 1) of the header whose ID_GaebBase equals lvpos,
        /// ordered by oz, with every column of that header repeated on each item row.
        /// </summary>
        public static List<JObject> GetGaebItemsFromLV(string lvpos)
        {
            string qry = @"	SELECT * from tblGaebItem 
				left join tblGaebBase on ID_GaebBase = tblGaebItem.GaebBase_ID
				WHERE  isPosition = 1 and ID_GaebBase = '" + EscapeSqlValue(lvpos) + @"'
				order by oz";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Returns every item of one header, ordered by level rather than by oz.
        /// </summary>
        public static List<JObject> GetGaebItems(string id)
        {
            string qry = @"SELECT * from tblGaebItem where GaebBase_ID = '"+EscapeSqlValue(id)+"'  order by level";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Loads one item by ID_GaebItem; indexing with [0] throws ArgumentOutOfRangeException when
        /// no item matches, and nothing here catches it.
        /// </summary>
        public static JObject GetGaebItemInfo(string id)
        {
            string qry = "SELECT * from tblGaebItem where ID_GaebItem = '" + EscapeSqlValue(id) + "'";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject()[0];
        }
        /// <summary>
        /// Loads one header with its project, owner address (OwnAd), contractor address (ContrAd)
        /// and list row as one flattened record; the two tblGaebAdress aliases supply columns with
        /// identical names. Like GetGaebItemInfo, it throws when the ID matches nothing.
        /// </summary>
        public static JObject GetGaebBaseInfo(string gaebId)
        {
            string qry = @"SELECT tblGaebBase.*,tblGaebProject.*,OwnAd.*,ContrAd.*,tblLstVzPrjLv.*  from tblGaebBase 
                left join tblGaebProject on ID_GaebProject = GaebProject_ID
                left join tblGaebAdress as OwnAd on OwnAd.ID_GaebAdress = own_GaebAdress_ID
                left join tblGaebAdress as ContrAd on ContrAd.ID_GaebAdress =  contractor_GaebAdress_ID
                left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID
                WHERE  ID_GaebBase = '" + EscapeSqlValue(gaebId) +"'";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject()[0];
        }

        /// <summary>
        /// Returns the active headers of one AufGw whose gaebTyp ends in 83, oldest date first; the
        /// leading % in the LIKE pattern lets any prefix match.
        /// </summary>
        public static List<JObject> GetGaebAngeboteNachAufgw(string auf)
        {
            string qry = @"SELECT* from tblGaebBase
                        where AufGw_ID = '" + EscapeSqlValue(auf) + "' and isActiv = 1 and gaebTyp like '%83' order by date";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Returns the headers whose GaebBase_ID points at idGaeb, such as the offers
        /// InsertNewAngebot creates from that header, sorted by date, with creator name and
        /// contractor company.
        /// </summary>
        public static List<JObject> GetGaebAngeboteVonGaeb(string idGaeb)
        {
            // Confirma picks the display name: if Name1 is shorter than two characters, Name1, a
            // space and Name2 are joined, so Name1 "A" with Name2 "Bau" gives "A Bau"; otherwise
            // the linked company name is used. A null Name1 makes len null and the comparison
            // unknown, so the else branch returns tblFirma.Name.
            string qry = @"SELECT tblGaebBase.*,
                (CASE  when len( tblGaebAdress.Name1) < 2
                then 
	                (tblGaebAdress.Name1 + ' ' + tblGaebAdress.Name2)	
                else
	                tblFirma.Name
                end )  as Confirma,
                tblGaebAdress.Firma_ID, tblPerso.Vorname + ', ' + tblPerso.Name as Person from tblGaebBase 
                left join tblGaebAdress on ID_GaebAdress = contractor_GaebAdress_ID
                left join tblFirma on ID_Firma = tblGaebAdress.Firma_ID
                left join tblPerso on Perso_ID = ID_Perso
                where GaebBase_ID = '" + EscapeSqlValue(idGaeb) + "' order by date";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }

        /// <summary>
        /// Returns the GAEB address rows linked to one company.
        /// </summary>
        public static List<JObject> GetGaebAdressFromFirma(string firma)
        {
            string qry = "SELECT * from tblGaebAdress WHERE Firma_ID = '" + EscapeSqlValue(firma) + "'";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Returns the tblAdres rows of one company; the int argument is formatted directly and
        /// needs no escaping.
        /// </summary>
        public static List<JObject> GetAdressesFromFirma(int firma)
        {
            string qry =string.Format("SELECT * from tblAdres WHERE Firma_ID = '{0}'", firma);
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Returns the tblAdres rows with the given ID_Adres as a list rather than a single object.
        /// </summary>
        public static List<JObject> GetAdressFromID(string id)
        {
            string qry = "SELECT * from tblAdres WHERE ID_Adres = '"+EscapeSqlValue(id)+"'"; 
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Inserts one tblGaebAdress row from twelve properties of obj and returns the new ID
        /// delivered through zFktSetData's ref argument. Every key must be present: for a missing
        /// one the JObject indexer returns null and ToString throws while the query is built, which
        /// happens before the try block, so that exception reaches the caller unlogged. Exceptions
        /// from the insert itself are logged and newID is returned, which stays 0 unless it was set
        /// before the failure.
        /// </summary>
        public static int InsertNewGaebAdress(JObject obj)
        {
            int newID = 0;

            string qry = @"INSERT INTO tblGaebAdress (Aufgw_ID,Firma_ID,Name1,Street,PCode,City,Country,Bank,VATID,DvNo,CntryName,CntryType) VALUES (
                        '" + EscapeSqlValue(obj["AufGw_ID"].ToString()) + @"','" + EscapeSqlValue(obj["Firma_ID"].ToString()) + @"','" + EscapeSqlValue(obj["Name1"].ToString()) + @"','" + EscapeSqlValue(obj["Street"].ToString()) + @"',
                        '" + EscapeSqlValue(obj["PCode"].ToString()) + @"','" + EscapeSqlValue(obj["City"].ToString()) + @"','" + EscapeSqlValue(obj["Country"].ToString()) + @"','" + EscapeSqlValue(obj["Bank"].ToString()) + @"',
                        '" + EscapeSqlValue(obj["VATID"].ToString()) + @"', '" + EscapeSqlValue(obj["DvNo"].ToString()) + @"','" + EscapeSqlValue(obj["CntryName"].ToString()) + @"',
                        '" + EscapeSqlValue(obj["CntryType"].ToString()) + @"')
                        ";
            try
            {
                // The ref argument receives the ID of the inserted row.
                sqlClass.zFktSetData(qry, "", ref newID, 10);
                return newID;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewGaebAdress");
                return newID;
            }
        }

        /// <summary>
        /// Returns the items of one header ordered by oz, optionally limited to positions; it
        /// matches GetGaebAngebotItems except for that ordering.
        /// </summary>
        public static List<JObject> GetGaebAngebotePostionen(string idGaeb, bool justpos = false)
        {
            string qry = @"SELECT * from tblGaebItem 
                WHERE GaebBase_ID = '" + EscapeSqlValue(idGaeb) + "'";
            if (justpos)
            {
                qry += " AND isPosition = 1 ";
            }   
            qry += " Order by oz";
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Applies the same filter as GetGaebAngebotePostionen but has no ORDER BY, so rows come
        /// back in whatever order the database returns. InsertNewAngebot relies on this list giving
        /// each parent item before its children.
        /// </summary>
        public static List<JObject> GetGaebAngebotItems(string idGaeb, bool justpos = false)
        {
            string qry = @"SELECT * from tblGaebItem 
                WHERE GaebBase_ID = '" + EscapeSqlValue(idGaeb) + "'";
            if (justpos)
            {
                qry += " AND isPosition = 1 ";
            }
            return sqlClass.zFktGetDataFromSQL(qry).toListJObject();
        }
        /// <summary>
        /// Updates price, designation and description of one item; returns false and logs when
        /// anything throws, including a null price, since Replace is called inside the try.
        /// </summary>
        public static bool UpdateGaebAngebotItem(string id, string price, string bez, string besch)
        {
            try
            {
                // The price must use a comma as decimal separator: "1.234,56" loses its thousands
                // dots to become "1234,56", then the comma becomes a dot, giving "1234.56". Input
                // such as "12.5" would be read as 125.
                string qry = @"UPDATE tblGaebItem SET unitPrice = '"+EscapeSqlValue(price.Replace(".","").Replace(",", "."))+@"', designation = '" + EscapeSqlValue(bez) + @"', description = '" + EscapeSqlValue(besch) + @"' WHERE ID_GaebItem = '" + EscapeSqlValue(id) + @"'";
                sqlClass.zFktSetData(qry);
                return true;
              
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateGaebAngebotItem");
                return false;
            }
        }
        /// <summary>
        /// Creates a manual offer that copies the header and all items of a bill of quantities. It
        /// returns the new header ID, or a value of 0 or less when the header insert or the copy fails.
        /// </summary>
        public static int InsertNewAngebot(string idGaebbase, string firma, string aufgw, string firmaName)
        {
            // Maps each source ID_GaebItem to the ID of its copy, so copied children can point at
            // their copied parent.
            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
            // Holds the new header ID; the catch block reads it to decide whether anything has to
            // be deleted.
            int val = 0;
            try
            {
                string qry = @"SELECT* from tblGaebBase
                        where ID_GaebBase = '" + EscapeSqlValue(idGaebbase) + "'";
                // Throws ArgumentOutOfRangeException when idGaebbase matches no header; the catch
                // then sees val 0 and returns it without deleting.
                JObject gaeb = sqlClass.zFktGetDataFromSQL(qry).toListJObject()[0];

                List<JObject> items = new List<JObject>();
                items = GetGaebAngebotItems(gaeb["ID_GaebBase"].ToString());

                // The copy's name appends the bidder in brackets, so a header "Rohbau" copied for
                // firmaName "Muster" becomes "Rohbau - [Muster]".
                string name = gaeb["Name"].ToString() + " - ["+firmaName +"]";
                // The new header is flagged isBid 1 and isActiv 1, takes the current user as
                // Perso_ID, stores firma as contractor_GaebAdress_ID, keeps the project, BoQid and
                // VerEi of the source, and sets GaebBase_ID to the source header ID, which is the
                // link GetGaebAngeboteVonGaeb follows. The type, version and application fields
                // are fixed literals.
                string qr1 = $@"INSERT INTO tblGaebBase (Aufgw_ID,Name,gaebTyp,gaebVersion,gaebVersionNo,gaebDate,creationDate,AppSystem,App,Date,Perso_ID,
                                                            contractor_GaebAdress_ID,GaebProject_ID,BoQid,isBid,isActiv,VerEi_ID, GaebBase_ID) VALUES (
                                                            '{EscapeSqlValue(aufgw)}','{EscapeSqlValue(name)}','D84','DATA','32','201310',GETDATE(),'Manuelles Angebot','OFFICE',GETDATE(),'{EscapeSqlValue(ActualUser.persoid)}',
                                                            '{EscapeSqlValue(firma)}','{EscapeSqlValue(gaeb["GaebProject_ID"])}','{EscapeSqlValue(gaeb["BoQid"])}','1','1','{EscapeSqlValue(gaeb["VerEi_ID"])}','{EscapeSqlValue(idGaebbase)}');";
                // zFktSetData writes the new header ID into val through the ref argument.
                sqlClass.zFktSetData(qr1, "", ref val, 10);

                // A val of 0 or less means no header ID came back, so no items are copied and that
                // value is returned.
                if (val <= 0)
                {
                    return val;
                }
                int count = items.Count;
              
                // Items are copied one by one in the order GetGaebAngebotItems returned them; a
                // child met before its parent has no entry in keyValuePairs, the lookup throws
                // KeyNotFoundException, and the catch block removes the partial copy.
                foreach (var item in items)
                {
                    // Shows progress as a 1-based item index out of count.
                    Globals.LoadingScreen(true, items.IndexOf(item)+1, count, "Erstelle Position...", 0, 0);
                    int gaebItemID = 0;
                    // An empty parent text marks a top-level item and becomes null, which is later
                    // written as SQL NULL rather than as a quoted empty string.
                    string par =item["GaebItem_ID_parent"].ToString() == "" ? null : item["GaebItem_ID_parent"].ToString();
                    string id_par = null;
                    if (par != null)
                    {
                        id_par = keyValuePairs[par];
                    }
                        // Every column is copied except unitPrice, which the interpolation {0}
                        // fills with the number 0, so the offer starts without prices. Decimal
                        // fields have commas swapped for dots, so a quantity of "12,5" is stored
                        // as "12.5"; GaebBase_ID of each copy is the new header ID val.
                        string qr2 = $@"INSERT INTO tblGaebItem (GaebBase_ID,GaebItem_ID_parent, isLV,isInfo,isRegion,isPosition,level,id,number,oz,trade, designation,description,
                                        lvSum,discountPerc,discountAbs,afterDiscSum,inclusivSum,netSum,tax,grossSum,unitPrice,quantity,unit,notAppl,isRefBase,isRefPos,
                                        idAss,isSubDescr,isSplitMng,showSplitMng,isProvisPos,provisToTotal) VALUES (
                                        '{val}',{(id_par == null ? "NULL" : "'" + EscapeSqlValue(id_par) + "'")},'{EscapeSqlValue(item["isLV"])}','{EscapeSqlValue(item["isInfo"])}','{EscapeSqlValue(item["isRegion"])}','{EscapeSqlValue(item["isPosition"])}','{EscapeSqlValue(item["level"])}','{EscapeSqlValue(item["id"])}','{EscapeSqlValue(item["number"])}',
                                        '{EscapeSqlValue(item["oz"])}','{EscapeSqlValue(item["trade"])}','{EscapeSqlValue(item["designation"])}','{EscapeSqlValue(item["description"])}','{EscapeSqlValue(item["lvSum"].ToString().Replace(",","."))}','{EscapeSqlValue(item["discountPerc"].ToString().Replace(",", "."))}','{EscapeSqlValue(item["discountAbs"].ToString().Replace(",", "."))}',
                                        '{EscapeSqlValue(item["afterDiscSum"].ToString().Replace(",", "."))}','{EscapeSqlValue(item["inclusivSum"].ToString().Replace(",", "."))}','{EscapeSqlValue(item["netSum"].ToString().Replace(",", "."))}','{EscapeSqlValue(item["tax"].ToString().Replace(",", "."))}','{EscapeSqlValue(item["grossSum"].ToString().Replace(",", "."))}',
                                        '{0}','{EscapeSqlValue(item["quantity"].ToString().Replace(",", "."))}','{EscapeSqlValue(item["unit"])}','{EscapeSqlValue(item["notAppl"])}','{EscapeSqlValue(item["isRefBase"])}','{EscapeSqlValue(item["isRefPos"])}',
                                        '{EscapeSqlValue(item["idAss"])}','{EscapeSqlValue(item["isSubDescr"])}','{EscapeSqlValue(item["isSplitMng"])}','{EscapeSqlValue(item["showSplitMng"])}','{EscapeSqlValue(item["isProvisPos"])}','{EscapeSqlValue(item["provisToTotal"])}')";
                        sqlClass.zFktSetData(qr2, "", ref gaebItemID, 10);
                        // Records the old-to-new ID pair right after the insert so that later
                        // children can resolve their parent.
                        keyValuePairs.Add(item["ID_GaebItem"].ToString(), gaebItemID.ToString());

                }

                // All items were copied, so the new header ID is returned.
                return val;
            }
            catch (Exception ex) {

                // Exceptions from the header read, header insert, item inserts or parent lookup
                // all end up here after being logged.
                Globals.WriteToLog(ex, "InsertNewAngebot");

                // On failure, the items already inserted and the header row are deleted, and 0 is
                // returned.
                if (val <= 0)
                {
                    // No header was created, so there is nothing to undo and val, 0 or less, is
                    // returned unchanged.
                    return val;
                }
                // Items are deleted before the header in one batch, so no copied item is left
                // pointing at a removed header. Every item inserted before the failure carries
                // GaebBase_ID val, so this deletes the partial copy.
                string qry = $@"DELETE from tblGaebItem where GaebBase_ID = '{val}'; DELETE from tblGaebbase where ID_GaebBase = '{val}'";
                sqlClass.zFktSetData(qry);
                return 0;
            
            }
            

        }

        /// <summary>
        /// Writes isWinner as True or False on one header; other offers of the same tender keep
        /// their flag.
        /// </summary>
        public static void SetAngebotGAEBWinner(string idAng, bool winner)
        {
            string qry= string.Format("UPDATE tblGaebBase SET isWinner = '{0}' WHERE ID_GaebBase = '{1}' ", winner, EscapeSqlValue(idAng));
            sqlClass.zFktSetData(qry);
        }

        /// <summary>
        /// Removes the child positions of idgaebPos, those whose LvPPo_par_ID equals it, together
        /// with their quantity rows and tblLstVzPLPPr rows. Returns true when the batch ran and
        /// false after logging an exception. The position whose own ID is idgaebPos is not matched
        /// by any of the three statements.
        /// </summary>
        public static bool DeleteGaebPosition(string idgaebPos)
        {
            try
            {
                // Dependent rows go first, quantities and then tblLstVzPLPPr rows, and only then
                // the positions they reference. The left joins act as inner joins because the
                // WHERE tests a tblLstVzPLPos column.
                string qry = @"
                delete from tblLstVzMenge where ID_LvMng in (
	            SELECT ID_LvMng from tblLstVzMenge 
	            left join tblLstVzPLPos on ID_LvPPo = LvPPo_ID	
	            where LvPPo_par_ID = '" + EscapeSqlValue(idgaebPos) + @"'
	            )

                delete from tblLstVzPLPPr where ID_LvPPP in (
	                SELECT ID_LvPPP from tblLstVzPLPPr 
	                left join tblLstVzPLPos on ID_LvPPo = LvPPo_ID	
	                where LvPPo_par_ID = '" + EscapeSqlValue(idgaebPos) + @"'
	                )

                delete from tblLstVzPLPos where LvPPo_par_ID = '" + EscapeSqlValue(idgaebPos) + @"'
                ";

                sqlClass.zFktSetData(qry);

                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "DeleteGaebPosition");
                return false;
            }
        }

        /// <summary>
        /// Runs only the first step of DeleteGaebPosition, removing the quantity rows of the child
        /// positions of idgaebPos while keeping those positions.
        /// </summary>
        public static bool DeleteGaebPosMengen(string idgaebPos)
        {
            try
            {
                string qry = @"
                delete from tblLstVzMenge where ID_LvMng in (
	            SELECT ID_LvMng from tblLstVzMenge 
	            left join tblLstVzPLPos on ID_LvPPo = LvPPo_ID	
	            where LvPPo_par_ID = '" + EscapeSqlValue(idgaebPos) + @"'
	            )
                ";

                sqlClass.zFktSetData(qry);

                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "DeleteGaebPosMengen");
                return false;
            }
        }


        /// <summary>
        /// Deletes the quantity rows attached directly to the given position, whereas
        /// DeleteGaebPosMengen targets the rows of its children. Exceptions are not caught.
        /// </summary>
        public static void SetDeleteLvMenge(string position)
        {
            string qry = "DELETE from tblLstVzMenge" +
                "  where  LvPPo_ID = '" + EscapeSqlValue(position) + "'";
            sqlClass.zFktSetData(qry);
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string, anything
        /// else is converted with ToString and each single quote is doubled, so it's becomes it''s.
        /// Taking object lets JToken values from JObject rows be passed in directly.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
    }
}
