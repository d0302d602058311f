/*
 * Describes the table tblLstVzSchzg and builds its SELECT statement, joined to tblLstVzRLPos and
 * tblLstVzRohLv and optionally filtered by AufGw_ID. fktGetTableDef fills a fresh
 * zClassDsEmptyTableDef with the table row, eight columns and two foreign keys. Both query methods
 * qualify the defined columns with the table name and add Einheit, zurMengenermittlung and
 * LvRLv_ID from the joined tables. When addAufGwWhere is true, the text contains the
 * eeAufGwPlaceholder name, so the caller must bind a value under that name before running it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzSchzg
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

            DBstring = "Select tblLstVzSchzg." + string.Join(", tblLstVzSchzg." , lst);
            // These names are left unqualified. In the definitions, Einheit and LvRLv_ID exist
            // only in tblLstVzRLPos and zurMengenermittlung exists only in tblLstVzRohLv.
            DBstring += " , Einheit , zurMengenermittlung, LvRLv_ID ";
            DBstring += " from tblLstVzSchzg ";
            // Both joins are inner joins. A row is kept only if its LvRPo_ID matches a position
            // and that position's LvRLv_ID matches a tblLstVzRohLv row.
            DBstring += " join tblLstVzRLPos on ID_LvRPo = LvRPo_ID " + " join tblLstVzRohLv on ID_LvRLv = LvRLv_ID " + " ";
            // With the filter, rows with a null AufGw_ID are also returned, as in the template
            // query.
            if (addAufGwWhere) DBstring += " where (AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null)";

            return DBstring;
        }


        /// <summary>
        /// Builds the same statement as fktGetSqlQuery. The only difference is the spacing before
        /// the extra columns.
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

            DBstring = "Select tblLstVzSchzg." + string.Join(", tblLstVzSchzg.", lst);
            DBstring += ", Einheit , zurMengenermittlung, LvRLv_ID ";
            DBstring += " from tblLstVzSchzg ";
            DBstring += " join tblLstVzRLPos on ID_LvRPo = LvRPo_ID " + " join tblLstVzRohLv on ID_LvRLv = LvRLv_ID " + " ";
            // AufGw_ID is unqualified, and among the three joined definitions only tblLstVzSchzg
            // has it.
            if (addAufGwWhere) DBstring += " where (AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null)";

            return DBstring;
        }




        public static DataSet fktGetTableDef()
        {
            // Each call creates a new DataSet, filled in the order that also sets the query column
            // order.
            DataSet DB = new zClassDsEmptyTableDef();
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;

            drTab = DB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblLstVzSchzg";
            DB.Tables["Tab"].Rows.Add(drTab);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_LvSzg";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblLstVzSchzg";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Only the key column sets isPK, PKname and the AutoIncStart and AutoInc values.
            drCol["AutoIncStart"] = 1997000000;
            drCol["AutoInc"] = 1;
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "LvRPo_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AllplanSpalte";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "False";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AllplanText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "aktiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // The default is stored as the SQL text "(1)".
            drCol["DefaultValue"] = "(1)";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "assignID";
            // UNIQUEIDENTIFIER is recorded with length 0, like the other types here that have no
            // set length.
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            drCol = DB.Tables["Col"].NewRow();
            // AufGw_ID is nullable; the query filter also keeps rows where it is null.
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            DB.Tables["Col"].Rows.Add(drCol);

            // LvRPo_ID points to tblLstVzRLPos.ID_LvRPo, which is the same key the query's first
            // join uses.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzRLPos_tblLstVzSchzg";
            drRef["ColumnName"] = "LvRPo_ID";
            drRef["RefTableName"] = "tblLstVzRLPos";
            drRef["RefColumnName"] = "ID_LvRPo";
            DB.Tables["Ref"].Rows.Add(drRef);

            // AufGw_ID points to tblAuftrGwerk.ID_AufGw. This is the column the optional filter
            // tests.
            drRef = DB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblLstVzSchzg";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            DB.Tables["Ref"].Rows.Add(drRef);

            return DB;
        }

        //'needed to get referenced fkts
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzRLPos", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;//<column>,<column2>,....

    }
}
