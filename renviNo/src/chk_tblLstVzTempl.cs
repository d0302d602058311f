/*
 * Describes the table tblLstVzTempl and builds a SELECT of its columns, optionally filtered by
 * AufGw_ID. fktGetTableDef fills a fresh zClassDsEmptyTableDef with the table row, five columns
 * and two foreign keys. Both query methods list the defined columns qualified with the table name.
 * When addAufGwWhere is true, both methods append the same WHERE text containing the
 * eeAufGwPlaceholder name, which the caller must bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzTempl
    {

        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string DBstring = "";
            DataSet tableDef = fktGetTableDef();



            // The list falls back to "*" only when the definition has no Col table.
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

            // With the five defined columns the list runs from tblLstVzTempl.ID_LvTpl through
            // tblLstVzTempl.Norm_ID, in definition order.
            DBstring = "Select tblLstVzTempl." + string.Join(", tblLstVzTempl." , lst);
            DBstring = DBstring ?? "";
            DBstring += " from tblLstVzTempl ";
            DBstring = DBstring ?? "";
            // The two conditions are not in parentheses, so a later "and ..." appended to this
            // text would bind only to the null test. Rows with a null AufGw_ID match whatever
            // value is bound. With addAufGwWhere false there is no WHERE.
            if (addAufGwWhere) DBstring += " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";

            return DBstring;
        }


        /// <summary>
        /// Builds the same statement as fktGetSqlQuery, including the optional filter.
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

            DBstring = "Select tblLstVzTempl." + string.Join(", tblLstVzTempl.", lst);
            DBstring = DBstring ?? "";
            DBstring += " from tblLstVzTempl ";
            DBstring = DBstring ?? "";
            if (addAufGwWhere) DBstring += " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null ";

            return DBstring;
        }




        public static DataSet fktGetTableDef()
        {
            // Each call creates a new DataSet, so callers get their own copy of the definition.
            DataSet DB = new zClassDsEmptyTableDef();
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;

            drTab = DB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblLstVzTempl";
            DB.Tables["Tab"].Rows.Add(drTab);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_LvTpl";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblLstVzTempl";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1993000000;
            drCol["AutoInc"] = 1;
            // Only the key column sets isPK, PKname and the AutoIncStart and AutoInc values.
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            // AufGw_ID is nullable, which is why the filter also accepts null.
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "true";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "istTlNrTmpl";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // The default is stored as the SQL text "((0))", and the column does not allow null.
            drCol["DefaultValue"] = "((0))";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Norm_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "true";
            DB.Tables["Col"].Rows.Add(drCol);

            // AufGw_ID points to tblAuftrGwerk.ID_AufGw, the same target used by tblLstVzSchzg.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblLstVzTempl";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            DB.Tables["Ref"].Rows.Add(drRef);

            // Norm_ID points to tblNorm.ID_Norm. Both referenced tables are listed in
            // eeListReferenceTables.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblNorm_tblLstVzTempl";
            drRef["ColumnName"] = "Norm_ID";
            drRef["RefTableName"] = "tblNorm";
            drRef["RefColumnName"] = "ID_Norm";
            DB.Tables["Ref"].Rows.Add(drRef);

            return DB;
        }

        //'needed to get referenced fkts
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblNorm" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;//<column>,<column2>,....

    }
}
