/*
 * Describes the tblRpBerKateg table as rows in a DataSet and builds a select over all of it.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, four Col rows and one Ref
 * row that ties AufGw_ID to tblAuftrGwerk. Both query methods call it on every invocation and
 * qualify each Col name with the table name. They return the same text with no join and no where
 * clause, so every category row is read. The static fields carry the placeholder name, the
 * referenced table list and a display text.
 */
using System;
using System.Collections.Generic;
namespace renviNo
{
    /// <summary> _0002 - Projektkategorien_C# 
    /// betroffene ReferenceTables: tblAuftrGwerk
    /// </summary>
    public static class chk_tblRpBerKateg
    {
        /// <summary>
        /// The returned text contains no where clause and no parameter, so nothing needs binding
        /// when it runs.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            string sRet = "";
            System.Data.DataSet xTables = fktGetTableDef();
            // "*" survives only if the definition lacks a Col table, giving "tblRpBerKateg.*".
            List<string> xColsSort = new List<string> { "*" };
            if (xTables.Tables.Contains("Col"))
            {
                xColsSort = new List<string> { };
                for (int i = 0; i < xTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = xTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated name is kept once, at its first position.
                    if (!xColsSort.Contains(sColName))
                    {
                        xColsSort.Add(sColName);
                    }
                }
            }
            // With the four Col rows this becomes "Select tblRpBerKateg.ID_RBKat,
            // tblRpBerKateg.AufGw_ID, tblRpBerKateg.Kategorie, tblRpBerKateg.Beschreibung", to
            // which " from tblRpBerKateg " is appended.
            sRet = "Select tblRpBerKateg." + string.Join(", tblRpBerKateg.", xColsSort);
            sRet = sRet ?? "";
            sRet += " from tblRpBerKateg ";
            sRet = sRet ?? "";

            return sRet;
        }   /* </SqlStringText> */


        /// <summary>
        /// Builds the same text as fktGetSqlQuery, so both return one unfiltered select over the
        /// table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            string sRet = "";
            System.Data.DataSet xTables = fktGetTableDef();
            List<string> xColsSort = new List<string> { "*" };
            if (xTables.Tables.Contains("Col"))
            {
                xColsSort = new List<string> { };
                for (int i = 0; i < xTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = xTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!xColsSort.Contains(sColName))
                    {
                        xColsSort.Add(sColName);
                    }
                }
            }
            sRet = "Select tblRpBerKateg." + string.Join(", tblRpBerKateg.", xColsSort);
            sRet = sRet ?? "";
            sRet += " from tblRpBerKateg ";
            sRet = sRet ?? "";

            return sRet;
        }   /* </SqlStringText> */

        public static System.Data.DataSet fktGetTableDef()
        {
            // Rows are added to Tab, Col and Ref in sequence, and the order of the Col rows is the
            // column order of the select.
            System.Data.DataSet oRet = new zClassDsEmptyTableDef();

            System.Data.DataRow rTable = oRet.Tables["Tab"].NewRow();
            rTable["TableName"] = "tblRpBerKateg";
            oRet.Tables["Tab"].Rows.Add(rTable);

            System.Data.DataRow rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_RBKat"; rCol["isPK"] = "True"; rCol["PKname"] = "PK_tblRpBerKateg";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            // Only the primary key row sets AutoIncStart and AutoInc; the other Col rows leave
            // them unset.
            rCol["AutoIncStart"] = 9400000; rCol["AutoInc"] = 1;
            oRet.Tables["Col"].Rows.Add(rCol);



            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "AufGw_ID";
            // AufGw_ID is nullable, so a category need not point at a tblAuftrGwerk row. When it
            // is set, the Ref row below links it to ID_AufGw.
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);


            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Kategorie";
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 200; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Beschreibung";
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = -1; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);



            System.Data.DataRow rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblAuftrGwerk_tblRpBerKateg";
            rRef["ColumnName"] = "AufGw_ID"; rRef["RefTableName"] = "tblAuftrGwerk"; rRef["RefColumnName"] = "ID_AufGw";
            oRet.Tables["Ref"].Rows.Add(rRef);


            return oRet;
        }
        /// <summary>
        /// Lists tblAuftrGwerk, the one table named by the Ref row in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "Berichtskategorien";
        public static string eeColumnDefinition = null;
    }   /* </TableSourceCode> */
}
