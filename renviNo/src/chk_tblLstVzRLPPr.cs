/*
 * Describes the database table tblLstVzRLPPr and builds its SELECT text. fktGetTableDef fills a
 * fresh zClassDsEmptyTableDef with one Tab row, three Col rows (a key and two INT references) and
 * two Ref rows for the foreign keys. Both query methods call fktGetTableDef and turn its Col rows
 * into a select list qualified with the table name, so adding a Col row there also adds the column
 * to both queries. The static fields hold the names of the referenced tables and the parameter
 * placeholder text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzRLPPr
    {

        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string DBstring = "";
            DataSet tableDef = fktGetTableDef();



            // The list starts as "*", so if the definition has no Col table the query becomes
            // "Select tblLstVzRLPPr.* from tblLstVzRLPPr ".
            List<string> lst = new List<string>();
            lst.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                lst = new List<string>();
                for (int colIndx = 0; colIndx <= tableDef.Tables["Col"].Rows.Count - 1; colIndx++)
                {
                        string colName = tableDef.Tables["Col"].Rows[colIndx]["ColumnName"].ToString();
                    // A repeated column name is skipped, so each name appears once, at its first
                    // position in the Col order.
                    if (!(lst.Contains(colName))) lst.Add(colName);
                }
            }

            // The literal gives the prefix for the first name and the separator gives it for the
            // rest, so the three defined columns yield "Select tblLstVzRLPPr.ID_LvRPP,
            // tblLstVzRLPPr.LvPrs_ID, tblLstVzRLPPr.LvRPo_ID" before " from tblLstVzRLPPr " is
            // appended.
            DBstring = "Select tblLstVzRLPPr." + string.Join(", tblLstVzRLPPr." , lst);
            DBstring = DBstring ?? "";
            DBstring += " from tblLstVzRLPPr ";
            DBstring = DBstring ?? "";

            return DBstring;
        }


        /// <summary>
        /// Builds the same plain select as fktGetSqlQuery, from the same column list.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) //'for more complex sql definitions
        {



            string DBstring = "";
            DataSet tableDef = fktGetTableDef();



            List<string> lst = new List<string>();
            lst.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                lst = new List<string>();
                for (int colIndx = 0; colIndx <= tableDef.Tables["Col"].Rows.Count - 1; colIndx++)
                {
                    string colName = tableDef.Tables["Col"].Rows[colIndx]["ColumnName"].ToString();
                    if (!(lst.Contains(colName))) lst.Add(colName);
                }
            }
            DBstring = "Select tblLstVzRLPPr." + string.Join(", tblLstVzRLPPr.", lst);
            DBstring = DBstring ?? "";
            DBstring += " from tblLstVzRLPPr ";
            DBstring = DBstring ?? "";

            return DBstring;
        }




        public static DataSet fktGetTableDef()
        {
            // Each call creates a new DataSet, so changes a caller makes to the result do not
            // reach later calls.
            DataSet DB = new zClassDsEmptyTableDef();
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;

            drTab = DB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblLstVzRLPPr";
            DB.Tables["Tab"].Rows.Add(drTab);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_LvRPP";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblLstVzRLPPr";
            drCol["ColumnType"] = "INT";
            // Every Col and Ref row copies ID_Tables from the Tab row, read after that row was
            // added, which ties it to this table.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Only the key column sets isPK, PKname, AutoIncStart and AutoInc.
            drCol["AutoIncStart"] = 1998000000;
            drCol["AutoInc"] = 1;
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LvPrs_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LvRPo_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            // Each Ref row records one foreign key as local column, referenced table and
            // referenced column. Here LvRPo_ID points to tblLstVzRLPos.ID_LvRPo.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzRLPos_tblLstVzRLPPr";
            drRef["ColumnName"] = "LvRPo_ID";
            drRef["RefTableName"] = "tblLstVzRLPos";
            drRef["RefColumnName"] = "ID_LvRPo";
            DB.Tables["Ref"].Rows.Add(drRef);

            // LvPrs_ID points to tblLstVzPreis.ID_LvPrs, and the two referenced tables match
            // eeListReferenceTables.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzPreis_tblLstVzRLPPr";
            drRef["ColumnName"] = "LvPrs_ID";
            drRef["RefTableName"] = "tblLstVzPreis";
            drRef["RefColumnName"] = "ID_LvPrs";
            DB.Tables["Ref"].Rows.Add(drRef);

            return DB;
        }

        //'needed to get referenced fkts
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzRLPos", "tblLstVzPreis" };
        /// <summary>
        /// The parameter name text that the sibling query builders put into their WHERE clauses. A
        /// caller must bind the value under exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;//<column>,<column2>,....

    }
}
