/*
 * Describes the tblSession table and builds an unfiltered select over it. fktGetTableDef creates a
 * fresh definition DataSet with one Tab row, nine Col rows and two Ref rows, linking Login_ID to
 * tblLogin and AufGw_ID to tblAuftrGwerk. fktGetSqlQuery and fktGetAlternateSqlQuery each call it,
 * join the Col names into a table-qualified select list and return the same text. The definition
 * is rebuilt on every call, so nothing is shared between calls and no call order is needed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo {
    public static class chk_tblSession {
        #region *** STATIC CODE GENERATOR REFERENCE   -----------------------------------------------------------------
        /// <summary>
        /// Holds tblLogin, the target of the FK_tblSession_tblLogin row built in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblLogin" };



        public static string eeAufGwPlaceholder = "@AufGwID";



        #endregion   -------------------------------------------------------- End STATIC CODE GENERATOR REFERENCE

        #region *** SqlQuery
        /// <summary>
        /// Joins the nine Col names into one select: "Select tblSession.ID_Sessi,
        /// tblSession.Login_ID, tblSession.IP, tblSession.SessionID, tblSession.lastLogin,
        /// tblSession.lastActivity, tblSession.lastLogout, tblSession.lastPage, tblSession.AufGw_ID
        /// from tblSession ". The query has no where clause and ends with a space, so a caller can
        /// append one.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            // compile a default sql-query in case the default query raw data din't exist (eg. not readed from sql.-db at application startup)
            string queryDefaultRaw = "";


            // get definition table
            DataSet tblDefinition = fktGetTableDef();

            // Used only when the definition has no Col table, which gives "Select tblSession.*".
            List<string> selColumns = new List<string>() { "*" };

            if (tblDefinition.Tables.Contains("Col")) {
                // concat column definitions to query
                selColumns = new List<string>();
                for (int i = 0; i < tblDefinition.Tables["Col"].Rows.Count; i++) {
                    var dbCol = tblDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips names already collected, so each column appears once, at the position
                    // of its first Col row.
                    if (!selColumns.Contains(dbCol))
                        selColumns.Add(dbCol);
                }
            }

            // The first column is prefixed by the literal and every later one by the Join
            // separator, so every name is qualified with tblSession.
            queryDefaultRaw = "Select tblSession." + string.Join(", tblSession.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";

            queryDefaultRaw += " from tblSession ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQuery

        #region *** SqlQueryAlternate
        /// <summary>
        /// Builds the same text as fktGetSqlQuery from the same definition, with no join or filter.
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

            queryDefaultRaw = "Select tblSession." + string.Join(", tblSession.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";
            queryDefaultRaw += " from tblSession ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQueryAlternate

        #region *** TableDefinition
        /// <summary>
        /// Fills a fresh definition DataSet for tblSession: one Tab row, nine Col rows and two Ref
        /// rows, all tied to the Tab row through its ID_Tables value. The Tab, Col and Ref tables
        /// are fetched by name, so the DataSet created here has to provide all three, or NewRow
        /// throws on a null table.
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
            tblRow["TableName"] = "tblSession";
            tblDefinition.Tables["Tab"].Rows.Add(tblRow);

            // required table of columns
            DataRow colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_Sessi";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblSession";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            // ID_Sessi is the table's only primary key column and its only auto-increment column,
            // set by AutoInc 1; AutoIncStart is set alongside it.
            colRow["AutoIncStart"] = 1500000000;
            colRow["AutoInc"] = 1;
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            // Login_ID is not nullable, so every session row refers to one tblLogin row through
            // the first Ref row below.
            colRow["ColumnName"] = "Login_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            // IP and SessionID are both required VARCHAR(50) columns.
            colRow["ColumnName"] = "IP";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 50;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "SessionID";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 50;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "lastLogin";
            // lastLogin and lastActivity are required and lastLogout is nullable, so a session row
            // can exist without a logout time. Like the other DATETIME columns, these use
            // ColumnLength 0.
            colRow["ColumnType"] = "DATETIME";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "lastActivity";
            colRow["ColumnType"] = "DATETIME";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "lastLogout";
            colRow["ColumnType"] = "DATETIME";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "lastPage";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            // At 2048, lastPage is the widest column in this definition, and it is required.
            colRow["ColumnLength"] = 2048;
            colRow["isNullable"] = "False";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "AufGw_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            // AufGw_ID is nullable here, unlike in tblSensoGroup, so a session row does not need
            // an AufGw_ID; when one is set, the second Ref row ties it to tblAuftrGwerk.
            colRow["isNullable"] = "True";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            var refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            // Links Login_ID to tblLogin.ID_Login, the one table also named in
            // eeListReferenceTables.
            refRow["ConstraintName"] = "FK_tblSession_tblLogin";
            refRow["ColumnName"] = "Login_ID";
            refRow["RefTableName"] = "tblLogin";
            refRow["RefColumnName"] = "ID_Login";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            // Second foreign key: AufGw_ID points at tblAuftrGwerk.ID_AufGw, the same target
            // tblSensoGroup uses for its AufGw_ID.
            refRow["ConstraintName"] = "FK_tblSession_tblAuftrGwerk";
            refRow["ColumnName"] = "AufGw_ID";
            refRow["RefTableName"] = "tblAuftrGwerk";
            refRow["RefColumnName"] = "ID_AufGw";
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
