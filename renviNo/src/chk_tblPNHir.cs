/*
 * Describes table tblPNHir and builds SELECTs that add a type name and a display label. Each
 * tblPNHir row points to a parent row in the same table and to a type row in tblPNHTy.
 * fktGetTableDef fills the definition; both query methods read its Col rows to list the tblPNHir
 * columns, then append extra columns that come through a left outer join to tblPNHTy. The optional
 * filter uses the shared @AufGwID placeholder, which the caller binds.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPNHir
    {
        /// <summary>
        /// Both query methods here return identical text. Example: a row with Nummer "A1" and
        /// Bezeichnung "Top" whose type row has Name "Main" yields Typ "Main" and Hierarchie "[A1]
        /// - Top".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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

            // Lists the eight defined columns, from ID_PNHir to rowguid, each prefixed with
            // tblPNHir.
            sqlQuery = "Select tblPNHir." + String.Join(", tblPNHir.", l);
            // AufGw_ID is unqualified. It is not among the tblPNHir columns in fktGetTableDef,
            // while tblPNHTy's definition has it, so it comes from the joined type row.
            // Bezeichnung is nullable; under SQL Server's default NULL concatenation, Hierarchie
            // is NULL for a row without one.
            sqlQuery += " ,AufGw_ID, tblPNHTy.Name as Typ , '[' +tblPNHir.Nummer+'] - ' + tblPNHir.Bezeichnung as Hierarchie ";

            sqlQuery += " from tblPNHir ";
            // The left outer join keeps tblPNHir rows that have no matching type row, and their
            // Typ is NULL. The unqualified ID_PNHTy and PNHTy_ID each belong to only one of the
            // two tables.
            sqlQuery += " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID ";

            // The filter tests the same unqualified AufGw_ID that the select list adds, and the
            // caller binds the placeholder as in the other tables.
            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }
        /// <summary>
        /// Both referenced tables are listed, including this table itself for the parent link; they
        /// match the RefTableName values of the two Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPNHir", "tblPNHTy" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery, including the join and the flag
        /// handling.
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

            sqlQuery = "Select tblPNHir." + String.Join(", tblPNHir.", l);
            sqlQuery += " ,AufGw_ID, tblPNHTy.Name as Typ , '[' +tblPNHir.Nummer+'] - ' + tblPNHir.Bezeichnung as Hierarchie ";

            sqlQuery += " from tblPNHir ";
            sqlQuery += " left outer join tblPNHTy on ID_PNHTy = PNHTy_ID ";

            if (addAufGwWhere) sqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Row order here sets the SELECT column order. ID_PNHir is the key, with identity start
        /// and step of 1. PNHir_ID_parent is the only nullable INT, so a row may exist without a
        /// parent. Level and Sort default to 0.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblPNHir";
            tableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_PNHir";
            drc["isPK"] = "TRUE";
            drc["PKname"] = "PK_tblPNHir";
            drc["ColumnType"] = "INT";
            // As with every column row here, Tables_ID is copied from the Tab row after it was
            // added.
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            drc["AutoIncStart"] = 1;
            drc["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "PNHTy_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "PNHir_ID_parent";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Level";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            drc["DefaultValue"] = "(0)";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Sort";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            drc["DefaultValue"] = "(0)";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Nummer";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drc);
            drc = tableDef.Tables["Col"].NewRow();
            drc["ColumnName"] = "Bezeichnung";
            drc["ColumnType"] = "VARCHAR";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = -1;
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

            // The self-reference ties PNHir_ID_parent to ID_PNHir in the same table, linking a row
            // to its parent row.
            DataRow drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblPNHir_tblPNHir";
            drr["ColumnName"] = "PNHir_ID_parent";
            drr["RefTableName"] = "tblPNHir";
            drr["RefColumnName"] = "ID_PNHir";
            tableDef.Tables["Ref"].Rows.Add(drr);
            // The second key ties PNHTy_ID to tblPNHTy.ID_PNHTy, the same pair the queries join
            // on.
            drr = tableDef.Tables["Ref"].NewRow();
            drr["Tables_ID"] = dr["ID_Tables"];
            drr["ConstraintName"] = "FK_tblPNHTy_tblPNHir";
            drr["ColumnName"] = "PNHTy_ID";
            drr["RefTableName"] = "tblPNHTy";
            drr["RefColumnName"] = "ID_PNHTy";
            tableDef.Tables["Ref"].Rows.Add(drr);

            return tableDef;
        }
    }
}
