/*
 * Describes the layout of tblCalProje as a DataSet of table, column and foreign-key rows, and
 * builds a select statement from that same description. Both query builders call fktGetTableDef,
 * read the ColumnName of each "Col" row in row order, and join the names into a table-qualified
 * column list. fktGetTableDef fills a new zClassDsEmptyTableDef in a fixed order: the "Tab" row,
 * then twenty-three column rows, then one "Ref" row. The static fields hold metadata next to the
 * definition, and eeListReferenceTables names the same parent table as the "Ref" row. No data
 * passes between calls except these public static fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Table definition and select-query builder for tblCalProje, which holds the calculated
    /// project with client and building data.
    /// </summary>
    public static class chk_tblCalProje
    {
        /// <summary>
        /// Builds "Select tblCalProje.ID_CProj, tblCalProje.Proje_ID, ... from tblCalProje ".
        /// Column order follows the "Col" rows.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            // A new definition is built for every query string. The text changes only when the
            // column rows in fktGetTableDef change, so the select list and the definition cannot
            // drift apart.
            DataSet dsTableDef = fktGetTableDef();
            // Used only when the definition lacks a "Col" table; the query then selects
            // "tblCalProje.*".
            List<string> cols = new List<string> { "*" };

            // Contains is checked before "Col" is indexed, so the loop only runs when the table
            // exists.
            if (dsTableDef.Tables.Contains("Col"))
            {
                // The "*" fallback is discarded here. An empty "Col" table therefore gives "Select
                // tblCalProje. from tblCalProje ", because string.Join over no items returns an
                // empty string.
                cols = new List<string>();
                // Names are compared exactly (case-sensitive), so only identical duplicates are
                // dropped.
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // List.Contains scans the list linearly, so removing duplicates takes time
                    // quadratic in the column count. For the twenty-three columns defined here
                    // that cost is small.
                    if (!cols.Contains(colName)) cols.Add(colName);
                }
            }

            // The first column gets its prefix from the literal, the rest from the separator.
            // Column names containing "ß" or "ä" are inserted unquoted as they stand.
            strSql = "Select " + "tblCalProje." + string.Join(", tblCalProje.", cols);

            strSql = strSql ?? "";
            // The trailing space lets callers append further SQL.
            strSql = strSql + " from tblCalProje ";

            strSql = strSql ?? "";
            // Every result ends in " from tblCalProje ", whichever branch built the column list.
            return strSql;
        }
        /// <summary>
        /// Same output as fktGetSqlQuery. Edit both when the query shape changes.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // This method builds its own definition rather than calling fktGetSqlQuery. The two
            // methods agree only while their bodies stay the same.
            string strSql = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                // Rows are read by index in insertion order, so the select order equals the order
                // of the Rows.Add calls in fktGetTableDef.
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(colName)) cols.Add(colName);
                }
            }

            // With the first three column rows this starts "Select tblCalProje.ID_CProj,
            // tblCalProje.Proje_ID, tblCalProje.Projekt".
            strSql = "Select " + "tblCalProje." + string.Join(", tblCalProje.", cols);

            strSql = strSql ?? "";
            strSql = strSql + " from tblCalProje ";

            strSql = strSql ?? "";
            return strSql;
        }
        /// <summary>
        /// Returns a new definition per call: one "Tab" row, the column rows in select order, and
        /// one "Ref" row.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // The "Tab", "Col" and "Ref" tables written below, and fields such as ColumnName, isPK
            // and AutoIncStart, come from this class. Their row layout is set there, not here.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            
            // Must be added before the columns, because each column copies this row's ID_Tables.
            System.Data.DataRow dr = ds.Tables["Tab"].NewRow();
            // This TableName, the FROM clause and the column prefix in both query builders all
            // spell tblCalProje. Renaming the table means changing all of them.
            dr["TableName"] = "tblCalProje";
            ds.Tables["Tab"].Rows.Add(dr);

            // This is the only column row that sets isPK, PKname, AutoIncStart and AutoInc. Every
            // other column row leaves these fields unset.
            System.Data.DataRow drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_CProj";
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblCalProje";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            // INT columns here carry ColumnLength 10, while VARCHAR, FLOAT and BIT columns carry
            // 0. The text columns therefore have no length in this definition.
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            // Identity starts at 391000000, step 1, so the first project gets 391000000.
            drColumn["AutoIncStart"] = 391000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);
            // NewRow only creates a detached row. It joins the definition, and so the select list,
            // only through Rows.Add.
            drColumn = ds.Tables["Col"].NewRow();
            // Nullable link to tblProje. It is the only column here with a foreign key, declared
            // in the "Ref" row below.
            drColumn["ColumnName"] = "Proje_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // Projekt, ProjektKz, ProjektNr and ProjektNr_NSIG are all nullable VARCHAR, so a
            // project row can be inserted with any of them empty.
            drColumn["ColumnName"] = "Projekt";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ProjektKz";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ProjektNr";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ProjektNr_NSIG";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // The Bauherr_ columns run from Name to Position in this order. Reordering these
            // blocks changes the column order of the generated select.
            drColumn["ColumnName"] = "Bauherr_Name";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // Column names containing non-ASCII letters must match the database exactly, since
            // they are used verbatim in the generated query.
            drColumn["ColumnName"] = "Bauherr_Straße";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bauherr_Nummer";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bauherr_Ort";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bauherr_PLZ";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bauherr_Ansprechpartner";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bauherr_Position";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Gebäude_Art";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // "Gebäude_Standart" is used verbatim. Changing its spelling here alone would make the
            // select list name a column the table does not have under that name.
            drColumn["ColumnName"] = "Gebäude_Standart";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // BPI_Quartal and BPI_Aktuell are nullable FLOAT, while RegionalFaktor below is
            // declared VARCHAR. Code that reads the factor gets text, not a number.
            drColumn["ColumnName"] = "BPI_Quartal";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "BPI_Aktuell";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "RegionalFaktor";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            // Not nullable with SQL default 0, so inserts may omit it.
            drColumn["ColumnName"] = "BPISave";
            // Apart from the key, the only non-nullable columns are the two BIT flags, BPISave and
            // ZahlungSkonto. Each has the default "((0))", so an insert that names none of the
            // optional columns still satisfies every NOT NULL rule except the key.
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            drColumn["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drColumn);
            // Payment terms of Globals.ProjektSettings (DatabaseHandler.UpdateProject, InsertNewProject).
            drColumn = ds.Tables["Col"].NewRow();
            // ZahlungsZiel, ZahlungTyp and ZahlungSkontoZiel are nullable INT with length 10.
            // ZahlungSkonto sits between them as a required flag.
            drColumn["ColumnName"] = "ZahlungsZiel";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZahlungTyp";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZahlungSkonto";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            // ZahlungSkonto follows the same pattern as BPISave: not nullable, defaulting to 0
            // when an insert leaves it out.
            drColumn["isNullable"] = "FALSE";
            drColumn["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drColumn);
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZahlungSkontoZiel";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drColumn);

            // Proje_ID references tblProje.ID_Proje. Unlike the other three tables, the parent
            // here is tblProje, not tblCalAuftr.
            System.Data.DataRow drRef = ds.Tables["Ref"].NewRow();
            // Tables_ID ties the reference to the same "Tab" row as the column rows, so all three
            // tables of the definition share one table identity.
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProje_tblCalProje";
            // ColumnName must match a "Col" row, here Proje_ID. Because that column is nullable, a
            // calculated project can exist without a tblProje parent.
            drRef["ColumnName"] = "Proje_ID";
            drRef["RefTableName"] = "tblProje";
            // RefColumnName gives the key column on the parent side. Together with RefTableName it
            // must match the entry in eeListReferenceTables.
            drRef["RefColumnName"] = "ID_Proje";
            ds.Tables["Ref"].Rows.Add(drRef);
            
            return ds;
        }
        /// <summary>
        /// Matches the RefTableName of the single "Ref" row.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblProje" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
