/*
 * Describes the table tblLstVzRohLv and builds a plain SELECT of its columns. fktGetTableDef fills
 * a fresh zClassDsEmptyTableDef with the table row and three columns, and adds no foreign-key
 * rows. Both query methods list those columns qualified with the table name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzRohLv
    {

        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string DBstring = "";
            DataSet tableDef = fktGetTableDef();



            List<string> lst = new List<string>();
            // The list falls back to "*" only when the definition has no Col table.
            lst.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                lst = new List<string>();
                for (int colIndx = 0; colIndx <= tableDef.Tables["Col"].Rows.Count - 1; colIndx++)
                {
                        string colName = tableDef.Tables["Col"].Rows[colIndx]["ColumnName"].ToString();
                    // A repeated column name is skipped, so each defined column appears once, in
                    // definition order.
                    if (!(lst.Contains(colName))) lst.Add(colName);
                }
            }

            // With the three defined columns this becomes "Select tblLstVzRohLv.ID_LvRLv,
            // tblLstVzRohLv.Bezeichnung, tblLstVzRohLv.zurMengenermittlung", followed by the FROM
            // clause.
            DBstring = "Select tblLstVzRohLv." + string.Join(", tblLstVzRohLv." , lst);
            DBstring = DBstring ?? "";
            DBstring += " from tblLstVzRohLv ";
            DBstring = DBstring ?? "";

            return DBstring;
        }


        /// <summary>
        /// Builds the same statement as fktGetSqlQuery.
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

            DBstring = "Select tblLstVzRohLv." + string.Join(", tblLstVzRohLv.", lst);
            DBstring = DBstring ?? "";
            DBstring += " from tblLstVzRohLv ";
            DBstring = DBstring ?? "";

            return DBstring;
        }




        public static DataSet fktGetTableDef()
        {
            // Only Tab and Col are filled. No Ref rows are added, because no column here is
            // declared as a foreign key.
            DataSet DB = new zClassDsEmptyTableDef();
            DataRow drTab;
            DataRow drCol;

            drTab = DB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblLstVzRohLv";
            DB.Tables["Tab"].Rows.Add(drTab);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_LvRLv";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblLstVzRohLv";
            drCol["ColumnType"] = "INT";
            // Copying ID_Tables from the Tab row ties each column row to this table.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Only the key column sets isPK, PKname and the AutoIncStart and AutoInc values.
            drCol["AutoIncStart"] = 1985000000;
            drCol["AutoInc"] = 1;
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "zurMengenermittlung";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            // The default is stored as SQL expression text, "((1))". The column still allows null.
            drCol["DefaultValue"] = "((1))";
            DB.Tables["Col"].Rows.Add(drCol);

            return DB;
        }

        //'needed to get referenced fkts
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;//<column>,<column2>,....

    }
}
