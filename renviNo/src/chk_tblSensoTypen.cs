using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo {
    /// <summary>
    /// Holds the schema of tblSensoTypen, a lookup table with an id and a type name, and builds its
    /// SELECT.
    /// </summary>
    public static class chk_tblSensoTypen {
        #region *** STATIC CODE GENERATOR REFERENCE   -----------------------------------------------------------------
        /// <summary>
        /// The list holds one empty string, not nothing, so code reading it sees one entry.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "" };



        public static string eeAufGwPlaceholder = "@AufGwID";



        #endregion   -------------------------------------------------------- End STATIC CODE GENERATOR REFERENCE

        #region *** SqlQuery
        /// <summary>
        /// Returns an unfiltered SELECT of all defined columns. addAufGwWhere and param are not
        /// used, because the table has no AufGw_ID.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            // compile a default sql-query in case the default query raw data din't exist (eg. not readed from sql.-db at application startup)
            string queryDefaultRaw = "";


            // get definition table
            DataSet tblDefinition = fktGetTableDef();

            List<string> selColumns = new List<string>() { "*" };

            if (tblDefinition.Tables.Contains("Col")) {
                // concat column definitions to query
                selColumns = new List<string>();
                for (int i = 0; i < tblDefinition.Tables["Col"].Rows.Count; i++) {
                    var dbCol = tblDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A duplicate column name would be selected only once.
                    if (!selColumns.Contains(dbCol))
                        selColumns.Add(dbCol);
                }
            }

            // Example: "Select tblSensoTypen.ID_SenTy, tblSensoTypen.Typ from tblSensoTypen ".
            queryDefaultRaw = "Select tblSensoTypen." + string.Join(", tblSensoTypen.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";

            queryDefaultRaw += " from tblSensoTypen ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQuery

        #region *** SqlQueryAlternate
        /// <summary>
        /// Gives the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            // compile a default sql-query in case the default query raw data din't exist (eg. not readed from sql.-db at application startup)
            string queryDefaultRaw = "";


            // get definition table
            DataSet tblDefinition = fktGetTableDef();

            List<string> selColumns = new List<string>() { "*" };

            if (tblDefinition.Tables.Contains("Col")) {
                // concat column definitions to query
                selColumns = new List<string>();
                for (int i = 0; i < tblDefinition.Tables["Col"].Rows.Count; i++) {
                    var dbCol = tblDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!selColumns.Contains(dbCol))
                        selColumns.Add(dbCol);
                }
            }

            queryDefaultRaw = "Select tblSensoTypen." + string.Join(", tblSensoTypen.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";
            queryDefaultRaw += " from tblSensoTypen ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQueryAlternate

        #region *** TableDefinition
        /// <summary>
        /// Builds a new definition on every call, with no "Ref" rows because the table has no
        /// foreign keys.
        /// </summary>
        public static DataSet fktGetTableDef() {
            /* mandatory columns of definition table (db.tbl_Tables):
               ColumnName         | ColumnType | ColumnLength | isNullable | AutoInc     | AutoIncStart   | PKName                            | *isPK | *Tables_ID | *ValueExpression | *DefaultValue
               name of the column |   e.g. INT | 0            | true/false | 0=no 1=yes  | int (5-digits) | PK_<tablename>                    | true  | guid       | sql-query        | default as used in sql-database
               name of the column |   e.g. INT | 0            | true/false | 0=no 1=yes  | int (5-digits) |                                   | false | guid       | sql-query        | default as used in sql-database
           */
            DataSet tblDefinition = new zClassDsEmptyTableDef();

            // create tableName
            DataRow tblRow = tblDefinition.Tables["Tab"].NewRow();
            tblRow["TableName"] = "tblSensoTypen";
            tblDefinition.Tables["Tab"].Rows.Add(tblRow);

            // required table of columns
            DataRow colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_SenTy";
            colRow["isPK"] = "TRUE";
            colRow["PKname"] = "PK_tblSensoTypen";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "FALSE";
            // The identity starts at 799000000, just above tblSensoGroup's 798000000 range.
            colRow["AutoIncStart"] = 799000000;
            colRow["AutoInc"] = 1;
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //-----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Typ";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 50;
            colRow["isNullable"] = "FALSE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //-----------------------------------------------------------------------

            return tblDefinition;
        }

        #endregion   ----------------------------------------------------------- End TableDefinition

        #region *** Database Strings
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        #endregion   ------------------------------------------------------- End Database Strings

    }
}
