/*
 * Describes the tblDwgVoIdent table as an in-memory DataSet and derives a plain select statement
 * from that description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, six
 * Col rows and one Ref row. Both query builders call it afresh on each call and use only the
 * ColumnName values of the Col rows. The public static fields beside them hold per-table settings:
 * the referenced table list, a parameter placeholder and two descriptive strings that stay null
 * here.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;                     // fﾃｼr Erweiterungen von Strings
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblDwgVoIdent {
        /// <summary>
        /// basic query
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string ret = "";
            // Table and Columndefinition //
            DataSet tableDef = fktGetTableDef();
            // Columnlist //
            List<string> cols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int r = 0; r < tableDef.Tables["Col"].Rows.Count; r++) {
                    string colName = tableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name in definition order, so a duplicate
                    // Col row would not produce a repeated column.
                    if (!cols.Contains(colName)) cols.Add(colName);
                } // end of for() 
            } // end of if()
            // Join puts the table prefix between names and the literal adds it before the first,
            // e.g. ID_GVoId and DwgVo_ID become Select tblDwgVoIdent.ID_GVoId,
            // tblDwgVoIdent.DwgVo_ID.
            ret = "Select tblDwgVoIdent." + string.Join(", tblDwgVoIdent.", cols);
            ret += " from tblDwgVoIdent ";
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
            ret = "Select tblDwgVoIdent." + string.Join(", tblDwgVoIdent.", cols);
            ret += " from tblDwgVoIdent ";
            return ret;
        } // end of fktGetAlternateSqlQuery()
        /// <summary>
        /// table and column definition
        /// </summary>
        public static DataSet fktGetTableDef() {
            // Relies on zClassDsEmptyTableDef supplying the Tab, Col and Ref tables with the
            // column names written below; a missing table or column would throw when indexed.
            DataSet ret = new zClassDsEmptyTableDef();
            DataRow rr;
            DataRow C = ret.Tables["Tab"].NewRow();
            C["TableName"] = "tblDwgVoIdent";
            // The table row is added first, and every Col and Ref row copies its ID_Tables value,
            // which links them back to this table row.
            ret.Tables["Tab"].Rows.Add(C);

            // column definitions //
            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "ID_GVoId";
            rr["isPK"] = "True";
            rr["PKname"] = "PK_tblDwgVoIdent";
            rr["ColumnType"] = "INT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 10;
            rr["isNullable"] = "False";
            rr["AutoIncStart"] = 13000000;
            rr["AutoInc"] = 1;
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DwgVo_ID";
            rr["ColumnType"] = "INT";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 10;
            rr["isNullable"] = "False";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "Projekt";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 50;
            rr["isNullable"] = "True";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "VorlageName";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 50;
            rr["isNullable"] = "True";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "IdentText";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 50;
            rr["isNullable"] = "True";
            ret.Tables["Col"].Rows.Add(rr);

            rr = ret.Tables["Col"].NewRow();
            rr["ColumnName"] = "DwgTable";
            rr["ColumnType"] = "VARCHAR";
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ColumnLength"] = 50;
            rr["isNullable"] = "True";
            ret.Tables["Col"].Rows.Add(rr);

            // foreignkeys
            rr = ret.Tables["Ref"].NewRow();
            // DwgVo_ID points at tblDwgVo.ID_DwgVo, and the referenced table name here matches the
            // entry in eeListReferenceTables.
            rr["Tables_ID"] = C["ID_Tables"];
            rr["ConstraintName"] = "FK_tblDwgVoIdent_tblDwgVo";
            rr["ColumnName"] = "DwgVo_ID";
            rr["RefTableName"] = "tblDwgVo";
            rr["RefColumnName"] = "ID_DwgVo";
            ret.Tables["Ref"].Rows.Add(rr);
            return ret;
        }
        /// <summary>
        /// Matches the RefTableName of the single Ref row built in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDwgVo" };
        /// <summary>
        /// Holds the AufGw parameter name in T-SQL @ form; neither query built in this class
        /// inserts it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

    }
}
