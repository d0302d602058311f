/*
 * Describes the tblSPDetVLTpl table and builds a select query over it. fktGetTableDef fills a new
 * definition DataSet with one Tab row naming the table, three Col rows for its columns and two Ref
 * rows for its foreign keys to tblStatuPlanDetail and tblVerLsTmpla. Both query methods call it,
 * join the Col names into a table-qualified select list and return the same unfiltered query text.
 * Nothing is cached between calls: every call builds a fresh DataSet, so the methods need no
 * particular call order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo {
    public static class chk_tblSPDetVLTpl {
        #region *** STATIC CODE GENERATOR REFERENCE   -----------------------------------------------------------------
        /// <summary>
        /// Names the tables that this table's foreign keys point to; the two entries match the
        /// RefTableName values of the two Ref rows built in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
                "tblStatuPlanDetail",
                "tblVerLsTmpla",
            };



        public static string eeAufGwPlaceholder = "@AufGwID";



        #endregion   -------------------------------------------------------- End STATIC CODE GENERATOR REFERENCE

        #region *** SqlQuery
        /// <summary>
        /// Builds a plain select over every column listed in the definition's Col table, each
        /// qualified with the table name. With the three columns defined below, the result is
        /// "Select tblSPDetVLTpl.StaDe_ID, tblSPDetVLTpl.VerTp_ID, tblSPDetVLTpl.rowguid from
        /// tblSPDetVLTpl ", with a trailing space and no where clause. The definition is rebuilt on
        /// each call, so a column added in fktGetTableDef shows up here with no other change.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            // compile a default sql-query in case the default query raw data din't exist (eg. not readed from sql.-db at application startup)
            string queryDefaultRaw = "";


            // get definition table
            DataSet tblDefinition = fktGetTableDef();

            // The starting value "*" is kept only when the definition has no Col table, which
            // gives "Select tblSPDetVLTpl.*".
            List<string> selColumns = new List<string>() { "*" };

            if (tblDefinition.Tables.Contains("Col")) {
                // concat column definitions to query
                selColumns = new List<string>();
                for (int i = 0; i < tblDefinition.Tables["Col"].Rows.Count; i++) {
                    var dbCol = tblDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated names are skipped, so a column listed twice in Col is selected
                    // once, at the position of its first entry.
                    if (!selColumns.Contains(dbCol))
                        selColumns.Add(dbCol);
                }
            }

            // string.Join puts the separator only between items, so the first column gets its
            // prefix from the literal "Select tblSPDetVLTpl." and each later column from ",
            // tblSPDetVLTpl.".
            queryDefaultRaw = "Select tblSPDetVLTpl." + string.Join(", tblSPDetVLTpl.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";

            queryDefaultRaw += " from tblSPDetVLTpl ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQuery

        #region *** SqlQueryAlternate
        /// <summary>
        /// Produces the same text as fktGetSqlQuery: the same column source, the same table, no
        /// join and no filter.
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

            queryDefaultRaw = "Select tblSPDetVLTpl." + string.Join(", tblSPDetVLTpl.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";
            queryDefaultRaw += " from tblSPDetVLTpl ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQueryAlternate

        #region *** TableDefinition
        /// <summary>
        /// Fills a fresh definition DataSet with one Tab row for tblSPDetVLTpl, one Col row per
        /// column and one Ref row per foreign key. The Tab, Col and Ref tables are looked up by
        /// name, so the DataSet created here has to contain all three; otherwise NewRow is called
        /// on a null table and throws.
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
            tblRow["TableName"] = "tblSPDetVLTpl";
            // The ID_Tables value of this Tab row is copied into every Col and Ref row below,
            // which ties them all to this one table entry.
            tblDefinition.Tables["Tab"].Rows.Add(tblRow);

            // required table of columns
            DataRow colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "StaDe_ID";
            // StaDe_ID and VerTp_ID both carry isPK and the same PKname, which describes one
            // primary key made of the two columns; neither is marked AutoInc, and each is also the
            // local column of one Ref row below.
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblSPDetVLTpl";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //-----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VerTp_ID";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblSPDetVLTpl";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //-----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "rowguid";
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            // The default is stored as SQL text with its parentheses, in line with the
            // DefaultValue note in the header comment.
            colRow["DefaultValue"] = "(newsequentialid())";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //-----------------------------------------------------------------------

            var refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            // Each Ref row pairs a local column with the key column of the referenced table; here
            // StaDe_ID points at tblStatuPlanDetail.ID_StaDe.
            refRow["ConstraintName"] = "FK_tblSPDetVLTpl_tblStatuPlanDetail";
            refRow["ColumnName"] = "StaDe_ID";
            refRow["RefTableName"] = "tblStatuPlanDetail";
            refRow["RefColumnName"] = "ID_StaDe";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            // Second foreign key: VerTp_ID points at tblVerLsTmpla.ID_VerTp, completing the pair
            // that also forms the primary key.
            refRow["ConstraintName"] = "FK_tblSPDetVLTpl_tblVerLsTmpla";
            refRow["ColumnName"] = "VerTp_ID";
            refRow["RefTableName"] = "tblVerLsTmpla";
            refRow["RefColumnName"] = "ID_VerTp";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);

            return tblDefinition;
        }
        #endregion   ----------------------------------------------------------- End TableDefinition

        #region *** Database Strings
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        #endregion   ------------------------------------------------------- End Database Strings

    }
}
