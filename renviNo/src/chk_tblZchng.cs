/*
 * Describes the tblZchng table as metadata rows and turns that description into SELECT text.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, one Col row per column and
 * one Ref row per foreign key, and ties each of them to the table row through its ID_Tables value.
 * Both query builders call it on every use and read only the ColumnName of each Col row, so the
 * order of the columns defined there is the order of the select list. fktGetSqlQuery then picks a
 * filter from the parameter object and addAufGwWhere, while fktGetAlternateSqlQuery returns the
 * bare select.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data;
using System.Linq;
using System.ComponentModel;

using System.Data.SqlClient;

namespace renviNo
{
    using sReferenceStringList = System.Collections.Generic.List<string>;

    /// <summary>
    /// Holds no instance state; everything goes through public static members, so a change to one
    /// of the ee fields affects every later call from any caller.
    /// </summary>
    public static class chk_tblZchng
    {
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string returnSel = "";

            object sendingObject = null;
            string DataIdTyp = null;
            // A null param leaves both locals null, which the checks below treat like any dataset
            // type that is not in the exclusion list.
            if (param != null)
            {
                sendingObject = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }


            // tag88(#001) bei where-condition: AufGw entfällt // Variable, um festzulegen, für welche DataIdTypen die ganze where-Condition weggelasen wird
            List<string> noWhereConditionIfDataset = new List<string>() {
                "pastLoadCon"                       
            };

            // Builds the whole metadata set only to read the column names from it; each call
            // constructs it anew rather than caching it.
            System.Data.DataSet ds = fktGetTableDef();

            // Spaltenliste zusammenstellen
            List<string> listTableNames = new List<string>() { "*" };
            // Falls back to "*" only when the set has no Col table, which would give "Select
            // tblZchng.*"; since fktGetTableDef writes into Col, the explicit list replaces it
            // here.
            if (ds.Tables.Contains("Col"))
            {
                listTableNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string curName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a repeated column name so the select list never names the same column
                    // twice; the first occurrence keeps its place in the order.
                    if (!listTableNames.Contains(curName))
                        listTableNames.Add(curName);
                }
            }
            // Join puts the table prefix between names and the literal before it supplies the
            // prefix for the first one, e.g. ID_Zchng and Bezeichnung become "Select
            // tblZchng.ID_Zchng, tblZchng.Bezeichnung".
            returnSel = "Select " + "tblZchng." + string.Join(", tblZchng.", listTableNames);
            returnSel = returnSel ?? "";
            // The trailing space lets a where clause be appended directly; together with the
            // leading space of " where " the text gets two spaces there, which SQL ignores.
            returnSel += " from tblZchng ";

            // A null DataIdTyp passes the first test but fails Contains, and an empty string fails
            // the first test, so both fall through to the AufGw branch. Only a type listed in
            // noWhereConditionIfDataset enters here, and then addAufGwWhere is not consulted at
            // all.
            if (DataIdTyp != "" && noWhereConditionIfDataset.Contains(DataIdTyp))
            {
                // pastLoadCon filters by DvCon_ID instead of AufGw_ID; with a single parameter
                // inside the parentheses, IN compares DvCon_ID against that one bound value.
                if (DataIdTyp == "pastLoadCon") {
                    returnSel += " where " + "DvCon_ID in " + "(@InDvConID) ";
                }
            }
            else if (addAufGwWhere)
                returnSel = returnSel + " where " +
                                    "AufGw_ID = " + eeAufGwPlaceholder;

            // Only parameter names appear in the text, never values, so one returned string can be
            // executed for any AufGw or DvCon value the caller binds.
            return returnSel;
        }
        /// <summary>
        /// Parameter name written after "AufGw_ID = " by fktGetSqlQuery. It is a mutable static, so
        /// reassigning it changes every query built afterwards, and the command that runs the text
        /// must add a parameter with exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Names each distinct RefTableName of the Ref rows in fktGetTableDef once: tblFirma backs
        /// three foreign keys and tblWebStatu two, yet each appears a single time. The list is
        /// written out by hand, so it does not follow changes to the Ref rows on its own.
        /// </summary>
        public static sReferenceStringList eeListReferenceTables = new sReferenceStringList { "tblDvCon", "tblAuftrGwerk", "tblBauGr", "tblCuben", "tblFirma", "tblPerso", "tblWebStatu" };

        /// <summary>
        /// Same column list and from clause as fktGetSqlQuery but never a where clause; both
        /// arguments are accepted and ignored, so the result selects every tblZchng row, e.g.
        /// "Select tblZchng.ID_Zchng, ... tblZchng.WeSta_ID_Rev from tblZchng ".
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string returnSel = "";

            System.Data.DataSet ds = fktGetTableDef();

            // Spaltenliste zusammenstellen
            List<string> listTableNames = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listTableNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string curName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listTableNames.Contains(curName))
                        listTableNames.Add(curName);
                }
            }
            returnSel = "Select " + "tblZchng." + string.Join(", tblZchng.", listTableNames);
            returnSel = returnSel ?? "";
            returnSel += " from tblZchng ";


            returnSel = returnSel ?? "";

            return returnSel;
        }
        /// <summary>
        /// Returns a new set on each call, so changes a caller makes to the returned rows do not
        /// reach later calls. The Tab row is added before any Col or Ref row reads its ID_Tables,
        /// and each later row copies that value into Tables_ID to tie itself to this table; in all
        /// it adds one Tab row, 26 Col rows and 10 Ref rows.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet returnds = new zClassDsEmptyTableDef();

            System.Data.DataRow drCurrentTable = returnds.Tables["Tab"].NewRow();

            drCurrentTable["TableName"] = "tblZchng";
            returnds.Tables["Tab"].Rows.Add(drCurrentTable);

            System.Data.DataRow drCurrentColumn;

            // The primary key is defined first, so it leads the select list; it is the only column
            // with isPK, PKname, AutoIncStart and AutoInc set. Flags are stored as the strings
            // "True" and "False", not as booleans.
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "ID_Zchng";
            drCurrentColumn["isPK"] = "True";
            drCurrentColumn["PKname"] = "PK_tblZchng";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            // INT columns carry a length of 10 throughout this table, while types that take no
            // length, such as FLOAT, SMALLDATETIME and UNIQUEIDENTIFIER, carry 0.
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "False";
            drCurrentColumn["AutoIncStart"] = 850000000;
            drCurrentColumn["AutoInc"] = 1;
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Bezeichnung";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 100;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Revision";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 3;
            drCurrentColumn["isNullable"] = "True";
            // DefaultValue holds SQL expression text in parentheses, here the Unicode literal
            // N'00', rather than a .NET value.
            drCurrentColumn["DefaultValue"] = "(N'00')";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "RevText";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 500;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            // AufGw_ID is declared non-nullable, unlike most columns here; it is the column the
            // default filter of fktGetSqlQuery compares with @AufGwID.
            drCurrentColumn["ColumnName"] = "AufGw_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "False";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Cuben_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "BauGr_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "WeSta_ID_DE";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "WeSta_ID_Plan";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Firma_ID_Fertiger";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Firma_ID_SubFert";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            // Column names may contain umlauts; they go into the select text unquoted and without
            // brackets, exactly as written here.
            drCurrentColumn["ColumnName"] = "Firma_ID_TechBüro";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Detailkube";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 120;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "PosKateg";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 120;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Bauteilart";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 120;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Gewicht";
            drCurrentColumn["ColumnType"] = "FLOAT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "ÜbergabePrüfer";
            drCurrentColumn["ColumnType"] = "SMALLDATETIME";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "ÜbergabeFertiger";
            drCurrentColumn["ColumnType"] = "SMALLDATETIME";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Perso_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Datum";
            drCurrentColumn["ColumnType"] = "SMALLDATETIME";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Position";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 50;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "PosNr";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 50;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Bauteilstatus";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 120;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "rowguid";
            drCurrentColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "False";
            // rowguid is non-nullable and carries the SQL Server default newsequentialid(), which
            // is valid only as a column default, so an insert can leave the value to the server.
            drCurrentColumn["DefaultValue"] = "(newsequentialid())";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            // DvCon_ID is the column the pastLoadCon filter in fktGetSqlQuery compares against
            // @InDvConID.
            drCurrentColumn["ColumnName"] = "DvCon_ID";
            drCurrentColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "WeSta_ID_Rev";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);

            // Each Ref row names one foreign key: the local ColumnName and the RefTableName and
            // RefColumnName it points to. All Ref rows are added after the last Col row, and each
            // local column appears in at most one of them.
            System.Data.DataRow drCurrentReferences;
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblDvCon";
            drCurrentReferences["ColumnName"] = "DvCon_ID";
            drCurrentReferences["RefTableName"] = "tblDvCon";
            drCurrentReferences["RefColumnName"] = "ID_DvCon";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblAuftrGwerk";
            drCurrentReferences["ColumnName"] = "AufGw_ID";
            drCurrentReferences["RefTableName"] = "tblAuftrGwerk";
            drCurrentReferences["RefColumnName"] = "ID_AufGw";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblBauGr";
            drCurrentReferences["ColumnName"] = "BauGr_ID";
            drCurrentReferences["RefTableName"] = "tblBauGr";
            drCurrentReferences["RefColumnName"] = "ID_BauGr";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblCuben";
            drCurrentReferences["ColumnName"] = "Cuben_ID";
            drCurrentReferences["RefTableName"] = "tblCuben";
            drCurrentReferences["RefColumnName"] = "ID_Cuben";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblFirma";
            drCurrentReferences["ColumnName"] = "Firma_ID_Fertiger";
            drCurrentReferences["RefTableName"] = "tblFirma";
            drCurrentReferences["RefColumnName"] = "ID_Firma";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            // tblFirma is referenced by three columns; the constraint names differ by a numeric
            // suffix so each key keeps its own name.
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblFirma1";
            drCurrentReferences["ColumnName"] = "Firma_ID_SubFert";
            drCurrentReferences["RefTableName"] = "tblFirma";
            drCurrentReferences["RefColumnName"] = "ID_Firma";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblFirma2";
            drCurrentReferences["ColumnName"] = "Firma_ID_TechBüro";
            drCurrentReferences["RefTableName"] = "tblFirma";
            drCurrentReferences["RefColumnName"] = "ID_Firma";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblPerso";
            drCurrentReferences["ColumnName"] = "Perso_ID";
            drCurrentReferences["RefTableName"] = "tblPerso";
            drCurrentReferences["RefColumnName"] = "ID_Perso";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblWebStatu";
            drCurrentReferences["ColumnName"] = "WeSta_ID_DE";
            drCurrentReferences["RefTableName"] = "tblWebStatu";
            drCurrentReferences["RefColumnName"] = "ID_WeSta";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            // tblWebStatu is referenced twice, from WeSta_ID_DE and WeSta_ID_Plan, again told
            // apart by the suffix on the constraint name.
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZchng_tblWebStatu1";
            drCurrentReferences["ColumnName"] = "WeSta_ID_Plan";
            drCurrentReferences["RefTableName"] = "tblWebStatu";
            drCurrentReferences["RefColumnName"] = "ID_WeSta";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);

            return returnds;
        }
    }
}
