/*
 * Describes table tblPNHTy as an in-memory definition and builds SELECT text from it.
 * fktGetTableDef fills a fresh DataSet with one table row, one row per column and one foreign-key
 * row. Both query methods call it on every use and read its Col rows back to list the selected
 * columns, so the SQL follows the names and order set there. The optional WHERE text ends in the
 * @AufGwID placeholder from a shared static field, and the caller has to bind a parameter of that
 * name before running the query.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPNHTy
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            // The definition is rebuilt on each call, so an edit to fktGetTableDef shows up in the
            // next query with nothing cached to refresh.
            DataSet ts = fktGetTableDef();
            List<string> l = new List<string>() { "*" };
            // The "*" fallback applies only when the definition has no Col table; otherwise it is
            // replaced by the explicit names.
            if (ts.Tables.Contains("Col"))
            {
                l = new List<string>();
                for (int i = 0; i < ts.Tables["Col"].Rows.Count; i++)
                {
                    string column = ts.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name listed twice in Col is selected once, at the position where it first
                    // appears.
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            // Join puts the table prefix before every name after the first, and the literal
            // supplies it for the first, so each column comes out qualified: ["ID_PNHTy","Name"]
            // gives "Select tblPNHTy.ID_PNHTy, tblPNHTy.Name".
            sqlQuery = "Select tblPNHTy." + String.Join(", tblPNHTy.", l);

            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPNHTy ";
            sqlQuery = sqlQuery ?? "";

            // The placeholder is pasted in as text rather than a value, so the caller must add a
            // parameter under that same name; with false, rows for every AufGw_ID are returned.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
        /// Names the tables this one refers to; the single entry matches the RefTableName of the
        /// only Ref row built in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
        /// <summary>
        /// Public, writable and read by both query methods, so assigning it changes the parameter
        /// name in every query built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Produces the same text as fktGetSqlQuery for this table, and handles the flag the same
        /// way.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet ts = fktGetTableDef();
            List<string> l = new List<string>() { "*" };
            if (ts.Tables.Contains("Col"))
            {
                l = new List<string>();
                for (int i = 0; i < ts.Tables["Col"].Rows.Count; i++)
                {
                    string column = ts.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!l.Contains(column)) l.Add(column);
                }
            }

            sqlQuery = "Select tblPNHTy." + String.Join(", tblPNHTy.", l);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblPNHTy ";
            sqlQuery = sqlQuery ?? "";

            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }



        /// <summary>
        /// The order in which column rows are added is the order the SELECT lists them. ID_PNHTy is
        /// the only row marked isPK and the only one given AutoIncStart and AutoInc, both 1.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            // Tab, Col and Ref come from the DataSet that zClassDsEmptyTableDef returns; if one
            // were absent, the name indexer would return null and the next call on it would throw.
            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblPNHTy";
            tableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_PNHTy";
            drc["isPK"] = "TRUE";
            drc["PKname"] = "PK_tblPNHTy";
            drc["ColumnType"] = "INT";
            // Each column row copies ID_Tables from the Tab row after that row was added, so every
            // Col and Ref row carries whatever value the Tab row holds at that point.
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            drc["AutoIncStart"] = 1;
            drc["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "AufGw_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Name";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = -1;
            drc["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Laenge";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "TRUE";
            drc["DefaultValue"] = "(1)";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "LevelTiefe";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "TRUE";
            drc["DefaultValue"] = "(2)";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "leerZeichen";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 1;
            drc["isNullable"] = "TRUE";
            drc["DefaultValue"] = "('0')";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "fillAllLevel";
            drc["ColumnType"] = "BIT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "((0))";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "LevelDef";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 200;
            drc["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "rowguid";
            drc["ColumnType"] = "UNIQUEIDENTIFIER";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(drc);

            // The single foreign key ties AufGw_ID to tblAuftrGwerk.ID_AufGw; AufGw_ID is also the
            // column the optional WHERE filter tests.
            DataRow drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblAuftrGwerk_tblPNHTy";
            drr["ColumnName"] = "AufGw_ID";
            drr["RefTableName"] = "tblAuftrGwerk";
            drr["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(drr);

            return tableDef;
        }
    }
}
