/*
 * Describes tblGaebCheck as a DataSet and builds the queries that list its rows. fktGetTableDef
 * builds a new DataSet on each call, with one Tab row, eleven Col rows and three Ref rows. Both
 * query builders call it and read the column names from the Col rows in the order they were added.
 * They prefix each name with tblGaebCheck and add a computed isTemplate column. They add a filter
 * on AufGw_ID only when addAufGwWhere is true, and then the caller must bind the contract ID under
 * eeAufGwPlaceholder.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Static definition of tblGaebCheck, which records checks on base rows, together with its
    /// listing query for one trade contract.
    /// </summary>
    public static class chk_tblGaebCheck
    {
        /// <summary>
        /// Builds its select list from the definition, so adding a Col row in fktGetTableDef adds
        /// the column here too. For example, the first two Col rows give "Select
        /// tblGaebCheck.ID_GaebCheck, tblGaebCheck.GaebBase_ID". If there were no Col table, the
        /// "*" fallback would give "Select tblGaebCheck.*".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qry = "";
            DataSet ds = fktGetTableDef();
            List<string> listColumnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listColumnNames = new List<string>();
                for (int cc = 0; cc < ds.Tables["Col"].Rows.Count; cc++)
                {
                    string columnName = ds.Tables["Col"].Rows[cc]["ColumnName"].ToString();
                    // A repeated name is dropped, and its first occurrence keeps its place in the
                    // list.
                    if (!listColumnNames.Contains(columnName))
                    {
                        listColumnNames.Add(columnName);
                    }
                }
            }
            // Both query methods return the same text; param is ignored.
            qry = @"Select tblGaebCheck." + string.Join(", tblGaebCheck.", listColumnNames);
            // A check without a base row counts as a template. isTemplate is 1 when GaebBase_ID is
            // null and 0 otherwise.
            qry += @" , case when (GaebBase_ID is null) then 1 else 0 end as isTemplate ";
            qry += @" from tblGaebCheck ";
            // With addAufGwWhere the filter is applied, and the caller must bind eeAufGwPlaceholder.
            if (addAufGwWhere) qry += @" where AufGw_ID = " + eeAufGwPlaceholder;
            // The text has no trailing semicolon. When addAufGwWhere is false, it contains no
            // parameter at all, so nothing needs binding. The unqualified AufGw_ID in the filter
            // can only mean tblGaebCheck's column, because no other table is joined.
            return qry;
        }
        /// <summary>
        /// Assembles the same pieces in the same order as fktGetSqlQuery. A change to the select
        /// list, the isTemplate column or the filter has to be made in both methods to keep their
        /// results equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qry = "";
            DataSet ds = fktGetTableDef();
            List<string> listColumnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listColumnNames = new List<string>();
                for (int cc = 0; cc < ds.Tables["Col"].Rows.Count; cc++)
                {
                    string columnName = ds.Tables["Col"].Rows[cc]["ColumnName"].ToString();
                    if (!listColumnNames.Contains(columnName))
                    {
                        listColumnNames.Add(columnName);
                    }
                }
            }
            qry = @"Select tblGaebCheck." + string.Join(", tblGaebCheck.", listColumnNames);
            qry += @" , case when (GaebBase_ID is null) then 1 else 0 end as isTemplate ";
            qry += @" from tblGaebCheck ";
            if (addAufGwWhere) qry += @" where AufGw_ID = " + eeAufGwPlaceholder;
            return qry;
        }
        /// <summary>
        /// Every Col and Ref row copies rowTab's ID_Tables into Tables_ID, which ties each of them
        /// to the single Tab row. The order of the Col rows here is the column order of both
        /// queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            //Tables
            DataRow rowTab = ds.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblGaebCheck";
            ds.Tables["Tab"].Rows.Add(rowTab);
            //Columns
            DataRow rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_GaebCheck";
            // ID_GaebCheck is the only row that sets isPK and PKname. Every other Col row leaves
            // them unset, and only this row sets AutoIncStart and AutoInc.
            rowCol["isPK"] = "True";
            rowCol["PKname"] = "PK_tblGaebCheck";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            // IDs start at 807000000, a separate range from tblGaebBase's 801000000.
            rowCol["AutoIncStart"] = 807000000;
            rowCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "GaebBase_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // Nullable, because template checks have no base row, as the isTemplate column in the
            // queries shows.
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Name";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Beschreibung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // Beschreibung uses -1, the length that tblGaebBase also gives its long text columns.
            // The tblGaebBase listing shows this column as ChkErgebnis for the newest check.
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Nummer";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Typ";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "GaebDatum";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BasisOrdner";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 500;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            // Datum decides which check counts as latest in the tblGaebBase listing. It is
            // nullable, and under SQL Server's descending sort, rows with a null Datum come last.
            rowCol["ColumnName"] = "Datum";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // Perso_ID is nullable here, while it is not nullable in tblGaebBase. The tblGaebBase
            // listing left-joins chPer on this column, so a check without a person still appears
            // there, with ChkPerson null.
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            //References
            DataRow rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblGaebBase_tblGaebCheck";
            rowRef["ColumnName"] = "GaebBase_ID";
            rowRef["RefTableName"] = "tblGaebBase";
            rowRef["RefColumnName"] = "ID_GaebBase";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblGaebCheck";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblGaebCheck";
            rowRef["ColumnName"] = "Perso_ID";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(rowRef);


            return ds;
        }
        /// <summary>
        /// Names the three tables that the Ref rows target, once each and in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblGaebBase", "tblAuftrGwerk", "tblPerso" };
        /// <summary>
        /// Has the same text as chk_tblGaebBase's placeholder, so a contract ID bound under this
        /// one name serves the queries of both classes.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = "Prüfungen zu GAEB-Daten";
        /// <summary>
        /// Set to null, and no method in this class reads it.
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
