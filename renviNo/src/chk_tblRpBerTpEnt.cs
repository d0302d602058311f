/*
 * Describes the tblRpBerTpEnt table as DataSet rows and builds selects that pick the entries of
 * templates for one AufGw_ID. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row,
 * eight Col rows and two Ref rows. One Ref row ties RBTpl_ID to tblRpBerTempl, and the other ties
 * RBTEt_ID_parent back to this table's own key, so entries can form a tree under a template. Both
 * query methods rebuild the definition, list the columns qualified by table name, left join the
 * template and filter on its AufGw_ID.
 */
using System;
using System.Collections.Generic;
namespace renviNo
{ //* <TableSourceCode> */
    public static class chk_tblRpBerTpEnt
    {    /*fktGetSqlQuery(optional AufGw_ID als Parameter)*/
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            string sRet = "";
            System.Data.DataSet xTables = fktGetTableDef();
            // "*" stays only when the definition has no Col table, giving "tblRpBerTpEnt.*".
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
            // With the eight Col rows the list runs ID_RBTEt, RBTpl_ID, Nummer, Bezeichnung,
            // toIndex, isActiv, RBTEt_ID_parent, Sort, each prefixed "tblRpBerTpEnt.". No template
            // columns are selected, although tblRpBerTempl also has a Bezeichnung.
            sRet = "Select tblRpBerTpEnt." + string.Join(", tblRpBerTpEnt.", xColsSort);
            sRet = sRet ?? "";

            sRet += " from tblRpBerTpEnt ";
            // The unqualified join names resolve because ID_RBTpl exists only in tblRpBerTempl and
            // RBTpl_ID only in tblRpBerTpEnt.
            sRet += " left outer join tblRpBerTempl on ID_RBTpl = RBTpl_ID ";
            // An entry whose template is missing gets NULL from the left join and is dropped by
            // this filter, as is any entry whose template has a NULL AufGw_ID.
            sRet += " where AufGw_ID = @AufGwID ";
            return sRet;
        }   /* </SqlStringText> */
        /*fktGetSqlAlternateQuery(optional AufGw_ID als Parameter)*/
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {   /* <SqlStringText> */
            // Builds exactly the same text as fktGetSqlQuery, including the join and the AufGw_ID
            // filter.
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
            sRet = "Select tblRpBerTpEnt." + string.Join(", tblRpBerTpEnt.", xColsSort);
            sRet = sRet ?? "";

            sRet += " from tblRpBerTpEnt ";
            sRet += " left outer join tblRpBerTempl on ID_RBTpl = RBTpl_ID ";
            sRet += " where AufGw_ID = @AufGwID ";
            return sRet;
        }   /* </SqlStringText> */

        public static System.Data.DataSet fktGetTableDef()
        {
            // Rows go into Tab, Col and Ref in sequence, and the Col order is the select's column
            // order.
            System.Data.DataSet oRet = new zClassDsEmptyTableDef();

            System.Data.DataRow rTable = oRet.Tables["Tab"].NewRow();
            rTable["TableName"] = "tblRpBerTpEnt";
            oRet.Tables["Tab"].Rows.Add(rTable);

            System.Data.DataRow rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_RBTEt"; rCol["isPK"] = "True"; rCol["PKname"] = "PK_tblRpBerTpEnt";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            // Only the primary key row sets AutoIncStart and AutoInc; the other Col rows leave
            // them unset.
            rCol["AutoIncStart"] = 8100000; rCol["AutoInc"] = 1;
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "RBTpl_ID";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "FALSE";
            oRet.Tables["Col"].Rows.Add(rCol);


            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Nummer";
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = -1; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Bezeichnung";
            // Bezeichnung is the one VARCHAR column here marked not nullable, while Nummer above
            // is nullable.
            rCol["ColumnType"] = ("VARCHAR"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = -1; rCol["isNullable"] = "False";
            oRet.Tables["Col"].Rows.Add(rCol);



            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "toIndex";
            // DefaultValue holds SQL default text. toIndex defaults to (0) and isActiv below
            // defaults to (1), and both BIT columns are not nullable.
            rCol["ColumnType"] = ("BIT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 0; rCol["isNullable"] = "FALSE"; rCol["DefaultValue"] = "(0)";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "isActiv";
            rCol["ColumnType"] = ("BIT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 0; rCol["isNullable"] = "FALSE"; rCol["DefaultValue"] = "(1)";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            // Nullable, so a top-level entry has no parent. The second Ref row points this column
            // at ID_RBTEt of this same table.
            rCol["ColumnName"] = "RBTEt_ID_parent";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            rCol = oRet.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Sort";
            rCol["ColumnType"] = ("INT"); rCol["Tables_ID"] = rTable["ID_Tables"]; rCol["ColumnLength"] = 10; rCol["isNullable"] = "TRUE";
            oRet.Tables["Col"].Rows.Add(rCol);

            System.Data.DataRow rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblRpBerTempl_tblRpBerTpEnt";
            rRef["ColumnName"] = "RBTpl_ID"; rRef["RefTableName"] = "tblRpBerTempl"; rRef["RefColumnName"] = "ID_RBTpl";
            oRet.Tables["Ref"].Rows.Add(rRef);

            rRef = oRet.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTable["ID_Tables"]; rRef["ConstraintName"] = "FK_tblRpBerTpEnt_tblRpBerTpEnt";
            rRef["ColumnName"] = "RBTEt_ID_parent"; rRef["RefTableName"] = "tblRpBerTpEnt"; rRef["RefColumnName"] = "ID_RBTEt";
            oRet.Tables["Ref"].Rows.Add(rRef);


            return oRet;
        }
        //ReferenceTables
        public static List<string> eeListReferenceTables = new List<string> { "tblRpBerTempl" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } //* </TableSourceCode> */
}
