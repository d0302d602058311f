/*
 * Describes the tblRpBerTempl table as DataSet rows and builds selects over it. fktGetTableDef
 * fills a fresh zClassDsEmptyTableDef with one Tab row, five Col rows and two Ref rows, linking
 * AufGw_ID to tblAuftrGwerk and RBKat_ID to tblRpBerKateg. Both query methods rebuild that
 * definition on each call and qualify every Col name with the table name. fktGetSqlQuery limits
 * the rows to one AufGw_ID through a named parameter, while fktGetAlternateSqlQuery returns every
 * template.
 */
using System;
using System.Collections.Generic;
namespace renviNo
{/* <TableSourceCode> */
    public static class chk_tblRpBerTempl
    {   /*fktGetSqlQuery(optional AufGw_ID als Parameter)*/
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            string sRet = "";
            System.Data.DataSet xTables = fktGetTableDef();
            // "*" remains only when the definition has no Col table, giving "tblRpBerTempl.*".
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
            // With the five Col rows this yields "Select tblRpBerTempl.ID_RBTpl,
            // tblRpBerTempl.Bezeichnung, tblRpBerTempl.Beschreibung, tblRpBerTempl.AufGw_ID,
            // tblRpBerTempl.RBKat_ID".
            sRet = "Select tblRpBerTempl." + string.Join(", tblRpBerTempl.", xColsSort);
            sRet = sRet ?? "";

            sRet += " from tblRpBerTempl ";
            // AufGw_ID is nullable, and a comparison with NULL is never true, so templates without
            // an AufGw_ID are never returned by this query.
            sRet += " where AufGw_ID = @AufGwID ";
            return sRet;
        }   /* </SqlStringText> */

        /// <summary>
        /// Uses the same column list and from clause as fktGetSqlQuery but adds no where clause, so
        /// it reads all templates and needs no parameter.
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
            sRet = "Select tblRpBerTempl." + string.Join(", tblRpBerTempl.", xColsSort);
            sRet = sRet ?? "";

            sRet += " from tblRpBerTempl ";
            sRet = sRet ?? "";

            return sRet;
        }   /* </SqlStringText> */

        public static System.Data.DataSet fktGetTableDef()
        {
            // Rows are added to Tab, Col and Ref in sequence, and the Col order sets the select's
            // column order.
            System.Data.DataSet oRet = new zClassDsEmptyTableDef();

            System.Data.DataRow rTable = oRet.Tables["Tab"].NewRow();
            rTable["TableName"] = "tblRpBerTempl";
            oRet.Tables["Tab"].Rows.Add(rTable);

            System.Data.DataRow rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_RBTpl"; rCol["isPK"] = "True"; rCol["PKname"] = "PK_tblRpBerTempl";
            // Tables_ID is taken from the Tab row after it was added, so any value Tab assigns on
            // Add reaches every Col and Ref row.
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            rCol["AutoIncStart"] = 8000000; rCol["AutoInc"] = 1;
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Bezeichnung";
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = -1; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Beschreibung";
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = -1; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "AufGw_ID";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "RBKat_ID";
            // RBKat_ID is not nullable, so each template must name a category. The second Ref row
            // ties it to ID_RBKat in tblRpBerKateg.
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            oRet.Tables["Col"].Rows.Add(rCol);



            System.Data.DataRow rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblAuftrGwerk_tblRpBerTempl";
            rRef["ColumnName"] = "AufGw_ID"; rRef["RefTableName"] = "tblAuftrGwerk"; rRef["RefColumnName"] = "ID_AufGw";
            oRet.Tables["Ref"].Rows.Add(rRef);

            rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblRpBerKateg_tblRpBerTempl";
            rRef["ColumnName"] = "RBKat_ID"; rRef["RefTableName"] = "tblRpBerKateg"; rRef["RefColumnName"] = "ID_RBKat";
            oRet.Tables["Ref"].Rows.Add(rRef);


            return oRet;
        }
        //ReferenceTables
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
        /// <summary>
        /// Same parameter name that the where clause of fktGetSqlQuery spells out literally.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "Berichtstemplates";
        public static string eeColumnDefinition = null;
    }   /* </TableSourceCode> */
}
