/*
 * Describes the tblDynFoField table, with a Field and a Value column per row tied to a tblDynFo
 * row through DynFo_ID, and turns the description into a select. fktGetTableDef builds one Tab
 * row, four Col rows and one Ref row. Both query builders call it and return the same select of
 * those four columns, without joins or filter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;                     // fﾃｼr Erweiterungen von Strings
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblDynFoField {
        /// <summary>
        /// basic query
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string ret = "";
            // Table and Columndefinition //
            DataSet tableDef = fktGetTableDef();
            // Columnlist //
            List<string> cols = new List<string>() { "*" };
            // Without a Col table the list stays * and the select becomes tblDynFoField.*.
            if (tableDef.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int r = 0; r < tableDef.Tables["Col"].Rows.Count; r++) {
                    string colName = tableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                } // end of for() 
            } // end of if()
            ret = "Select tblDynFoField." + string.Join(", tblDynFoField.", cols);
            ret += " from tblDynFoField ";
            return ret;
        } // end of fktGetSqlQuery()
        /// <summary>
        /// basic query
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string ret = "";
            // Table and Columndefinition //
            DataSet tableDef = fktGetTableDef();
            // Columnlist //
            List<string> cols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int r = 0; r < tableDef.Tables["Col"].Rows.Count; r++) {
                    string colName = tableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                } // end of for() 
            } // end of if()
            ret = "Select tblDynFoField." + string.Join(", tblDynFoField.", cols);
            ret += " from tblDynFoField ";
            return ret;
        } // end of fktGetAlternateSqlQuery()
        /// <summary>
        /// table and column definition
        /// </summary>
        public static DataSet fktGetTableDef() {
            // Each Col and Ref row takes ID_Tables from the Tab row added just before, tying all
            // rows to tblDynFoField.
            DataSet ret = new zClassDsEmptyTableDef();
            DataRow rr;
            DataRow C = ret.Tables["Tab"].NewRow();
            C["TableName"] = "tblDynFoField";
            ret.Tables["Tab"].Rows.Add(C);

            // column definitions //
            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "ID_DyFoF";
            rr["isPK"] = "TRUE";
            rr["PKname"] = "PK_tblDynFoField";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DynFo_ID";
            rr["ColumnType"] = "UNIQUEIDENTIFIER";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 0;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Field";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            // Field is required and limited to 100 characters, while Value, at 1000, may be null,
            // so a field row can exist without a value.
            rr["ColumnLength"] = 100;
            rr["isNullable"] = "FALSE";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Value";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 1000;
            rr["isNullable"] = "TRUE";
            ret.Tables["Col"].Rows.Add(rr);

            // foreignkeys
            rr = ret.Tables["Ref"].NewRow();
            // DynFo_ID refers to tblDynFo.ID_DynFo, the UNIQUEIDENTIFIER key defined in
            // chk_tblDynFo.
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDynFoField_tblDynFo";
            rr["ColumnName"] = "DynFo_ID";
            rr["RefTableName"] = "tblDynFo";
            rr["RefColumnName"] = "ID_DynFo";
            ret.Tables["Ref"].Rows.Add(rr);
            return ret;
        }
        /// <summary>
        /// Matches the RefTableName of the single Ref row above.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDynFo" };
        /// <summary>
        /// T-SQL parameter name; neither query built in this class inserts it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    }
}
