/*
 * Describes the tblVrtrg table in code and builds a select statement for it. fktGetTableDef fills
 * a new zClassDsEmptyTableDef with one Tab row for the table, one Col row per column and one Ref
 * row per foreign key, and ties each Col and Ref row to the Tab row through Tables_ID. Both query
 * builders call fktGetTableDef on every call. They turn its ColumnName values, in row order, into
 * a select list qualified by tblVrtrg, over that table alone. The public static fields hold
 * per-table settings that any caller can read or replace for all later users.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    /// <summary>
    /// Database Table Vertraege aus Auftrag GW
    /// </summary>
    public static class chk_tblVrtrg
    {
        /// <summary>
        /// Each distinct table named as RefTableName in the Ref rows below, once each. This
        /// includes tblVrtrg itself, through the self reference on Vrtrg_ID_Parent.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblVrtrg", "tblAuftrGwerk", "tblFirma", "tblLstVzPrjLv", "tblPerso", "tblWebStatu"};
        /// <summary>
        /// Parameter name used for an AufGw_ID filter, with the same value in the sibling table
        /// classes; chk_tblVrtrgPerso appends its copy to a where clause.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Left null here, while chk_tblVrtrgPerso sets a readable table name in its counterpart.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// gets the sql-query necessary to query the table-data
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // Felder ermitteln.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // List for Fields
            System.Collections.Generic.List<string> listFields = new System.Collections.Generic.List<string>() {"*"};
            // Without a Col table the list stays at "*", and the result becomes "Select tblVrtrg.*
            // from tblVrtrg ".
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Fill List with Fields
                listFields = new System.Collections.Generic.List<string>();
                // Walks the Col rows in insertion order, so the select list follows the order in
                // which fktGetTableDef adds columns, with KumRn, Prueffrist and Scontofrist at the
                // end.
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++)
                {
                    string strFieldName = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    // Skips a repeated ColumnName so that a column listed twice is selected once;
                    // List.Contains compares with case-sensitive string equality.
                    if (!listFields.Contains(strFieldName))
                        listFields.Add(strFieldName);
                }
            }

            // The literal prefix qualifies the first name and Join qualifies every later one:
            // ID_Vrtrg and WeSta_ID_Typ give "Select tblVrtrg.ID_Vrtrg, tblVrtrg.WeSta_ID_Typ".
            strSql = "Select tblVrtrg." + string.Join(", tblVrtrg.", listFields);

            // No join or where clause is added, so the statement returns every row of tblVrtrg;
            // the text ends in a space.
            strSql += " from tblVrtrg ";
            return strSql;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery by the same steps: a plain select over all
        /// defined columns of tblVrtrg.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // Felder ermitteln.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // List for Fields
            System.Collections.Generic.List<string> listFields = new System.Collections.Generic.List<string>() {"*"};
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Fill List with Fields
                listFields = new System.Collections.Generic.List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++)
                {
                    string strFieldName = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!listFields.Contains(strFieldName))
                        listFields.Add(strFieldName);
                }
            }

            strSql = "Select tblVrtrg." + string.Join(", tblVrtrg.", listFields);

            strSql += " from tblVrtrg ";

            return strSql;
        }


        /// <summary>
        /// returns an DataSet containing all necessary tabledefinition-informations
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Starts from a new, empty definition set on each call, so every caller gets its own
            // set to change. The set must already hold Tab, Col and Ref tables: for a missing name
            // the DataSet indexer returns null, and the NewRow calls below would then throw.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow zeile;


            // Every Col and Ref row below copies this row's ID_Tables into Tables_ID, which ties
            // them all to this single table entry.
            zeile = ds.Tables["Tab"].NewRow();
            zeile["TableName"] = "tblVrtrg";
            ds.Tables["Tab"].Rows.Add(zeile);


            System.Data.DataRow zeileCol;
            // The primary key row is the only one here with isPK, PKname, AutoIncStart and AutoInc
            // set, the last two both to 1.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "ID_Vrtrg";
            zeileCol["isPK"] = "TRUE";
            zeileCol["PKname"] = "PK_tblVrtrg";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "FALSE";
            zeileCol["AutoIncStart"] = 1;
            zeileCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(zeileCol);

            // The nullability flag is stored as text, and its casing differs between rows:
            // "TRUE"/"FALSE" here and "False" on the BIT columns further down.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "WeSta_ID_Typ";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "WeSta_ID_Kateg";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Nummer";
            zeileCol["ColumnType"] = "VARCHAR";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 100;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            // NummerIntern is non-nullable, like ID_Vrtrg, Perso_ID, Datum, AufGw_ID and the BIT
            // flags; all other columns allow NULL.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "NummerIntern";
            zeileCol["ColumnType"] = "VARCHAR";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 50;
            zeileCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "WeSta_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Vrtrg_ID_Parent";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "LvPLv_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Perso_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Perso_ID_Verant";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Firma_ID_AG";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Firma_ID_AN";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            // The DATE, SMALLDATETIME and FLOAT columns, and the VARCHAR column Bemerkung, are
            // stored with ColumnLength 0 instead of a size.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Vertragsdatum";
            zeileCol["ColumnType"] = "DATE";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Datum";
            zeileCol["ColumnType"] = "SMALLDATETIME";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Bemerkung";
            zeileCol["ColumnType"] = "VARCHAR";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "SummeNetto";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "SummeBrutto";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "MwSt";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Nachlass";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Skonto";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            // AufGw_ID is defined as non-nullable and as a foreign key to tblAuftrGwerk in the Ref
            // rows below.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "AufGw_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            // Each BIT flag is non-nullable and carries the default text "((0))", the form SQL
            // Server shows for a default of 0 in its catalog.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "werktage";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "arbeitstage";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);



            // Each Ref row maps a local ColumnName to RefTableName.RefColumnName under the given
            // constraint name. tblFirma and tblPerso are each referenced by two columns, and
            // tblWebStatu by three.
            System.Data.DataRow zeileRef;

            // Self reference: Vrtrg_ID_Parent points back to ID_Vrtrg of this same table.
            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__Vrtrg___20F125F4";
            zeileRef["ColumnName"] = "Vrtrg_ID_Parent";
            zeileRef["RefTableName"] = "tblVrtrg";
            zeileRef["RefColumnName"] = "ID_Vrtrg";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__AufGw___2B6EB467";
            zeileRef["ColumnName"] = "AufGw_ID";
            zeileRef["RefTableName"] = "tblAuftrGwerk";
            zeileRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__Firma___1F08DD82";
            zeileRef["ColumnName"] = "Firma_ID_AG";
            zeileRef["RefTableName"] = "tblFirma";
            zeileRef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__Firma___1FFD01BB";
            zeileRef["ColumnName"] = "Firma_ID_AN";
            zeileRef["RefTableName"] = "tblFirma";
            zeileRef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__LvPLv___1C2C70D7";
            zeileRef["ColumnName"] = "LvPLv_ID";
            zeileRef["RefTableName"] = "tblLstVzPrjLv";
            zeileRef["RefColumnName"] = "ID_LvPLv";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__Perso___1D209510";
            zeileRef["ColumnName"] = "Perso_ID";
            zeileRef["RefTableName"] = "tblPerso";
            zeileRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__Perso___1E14B949";
            zeileRef["ColumnName"] = "Perso_ID_Verant";
            zeileRef["RefTableName"] = "tblPerso";
            zeileRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__Skonto__1950042C";
            zeileRef["ColumnName"] = "WeSta_ID_Typ";
            zeileRef["RefTableName"] = "tblWebStatu";
            zeileRef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__WeSta___1A442865";
            zeileRef["ColumnName"] = "WeSta_ID_Kateg";
            zeileRef["RefTableName"] = "tblWebStatu";
            zeileRef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrg__WeSta___1B384C9E";
            zeileRef["ColumnName"] = "WeSta_ID";
            zeileRef["RefTableName"] = "tblWebStatu";
            zeileRef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            // These three Col rows are added after the Ref rows, so they end the Col table and the
            // select list built above; moving them changes the column order of the query result.
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "KumRn";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Prueffrist";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Scontofrist";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);


            // The returned set holds one Tab row, 26 Col rows and 10 Ref rows.
            return ds;
        }
    }
}
