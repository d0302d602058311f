/*
 * Describes one database table in code and builds a SELECT from that description that joins a type
 * table and filters by one parameter. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one
 * Tab row, eight Col rows and three Ref rows. Both query methods read the Col names back in row
 * order and prefix each with tblStdTx. They add two columns from a left outer join on tblSTTyp
 * and, if addAufGwWhere is true, a WHERE on AufGw_ID. The caller binds the value for
 * eeAufGwPlaceholder. No static field is changed, so calls can come in any order.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// This class provides the SQL query and the field mapping of this table.
    /// for better mainainance use Table-Class instead of inline SQL query
    /// </summary>
    public static class chk_tblStdTx
    {
        /// <summary>
        /// Holds a single empty entry, so the list has a count of one rather than zero.
        /// </summary>
        public static List<string> eeListReferenceTables =
            new List<string>() { "" };
        /// <summary>
        /// Appended as text into the WHERE clause, so the command that runs the query must supply a
        /// parameter with exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet tableDef = fktGetTableDef();
            // Replaced by the Col names below, since fktGetTableDef always creates Col rows.
            List<string> columnList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {

                    string colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(colName))
                        columnList.Add(colName);
                }
            }

            sqlString = "Select tblStdTx." + string.Join(", tblStdTx.", columnList);
            // Extra columns come after the table's own; the brackets quote the Namespace
            // identifier, and TypText and TypNamespace are the names under which callers receive
            // these values.
            sqlString += " ,tblSTTyp.Bezeichnung as TypText, tblSTTyp.[Namespace] as TypNamespace ";
            sqlString += " from tblStdTx ";
            // Left outer join keeps tblStdTx rows whose STTyp_ID has no match in tblSTTyp, with
            // TypText and TypNamespace null for them.
            sqlString += "   left outer join tblSTTyp on ID_STTyp = STTyp_ID ";

            // The WHERE is appended last, after the join, because SQL requires it to follow the
            // FROM clause.
            if (addAufGwWhere)
                sqlString = sqlString + " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlString;
        }


        /// <summary>
        /// Differs from fktGetSqlQuery only in the spaces before "left outer join", so both return
        /// equivalent SQL.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columnList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {

                    string colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(colName))
                        columnList.Add(colName);
                }
            }

            sqlString = "Select tblStdTx." + string.Join(", tblStdTx.", columnList);
            sqlString += " ,tblSTTyp.Bezeichnung as TypText, tblSTTyp.[Namespace] as TypNamespace ";
            sqlString += " from tblStdTx ";
            sqlString += "  left outer join tblSTTyp on ID_STTyp = STTyp_ID ";

            if (addAufGwWhere)
                sqlString = sqlString + " where AufGw_ID = " + eeAufGwPlaceholder;
            return sqlString;
        }
        /// <summary>
        /// Returns a new DataSet each call; Col row order sets the select-list order used by both
        /// query methods.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();

            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblStdTx";
            tableDef.Tables["Tab"].Rows.Add(dr);

            DataRow drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_StdTx";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblStdTx";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            // Flags here are written TRUE and FALSE, while the other two table classes write True
            // and False.
            drColumn["isNullable"] = "FALSE";
            // ID_StdTx is recorded as an identity column starting at 6000000 and increasing by 1.
            drColumn["AutoIncStart"] = 6000000;
            drColumn["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "AufGw_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "STTyp_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bezeichnung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            // The Col order puts Text after Bezeichnung, so it comes after Bezeichnung in the
            // select list.
            drColumn["ColumnName"] = "Text";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = -1;
            drColumn["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Placeholder";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 100;
            drColumn["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Firma_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Kennung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 100;
            drColumn["isNullable"] = "TRUE";
            tableDef.Tables["Col"].Rows.Add(drColumn);


            // Three foreign keys: AufGw_ID, STTyp_ID and Firma_ID, each to the ID column of its
            // referenced table.
            DataRow drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblAuftrGwerk_tblStdTx";
            drref["ColumnName"] = "AufGw_ID";
            drref["RefTableName"] = "tblAuftrGwerk";
            drref["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            // This STTyp_ID reference matches the join condition both query methods use for
            // tblSTTyp.
            drref["ConstraintName"] = "FK_tblSTTyp_tblStdTx";
            drref["ColumnName"] = "STTyp_ID";
            drref["RefTableName"] = "tblSTTyp";
            drref["RefColumnName"] = "ID_STTyp";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblFirma_tblStdTx";
            drref["ColumnName"] = "Firma_ID";
            drref["RefTableName"] = "tblFirma";
            drref["RefColumnName"] = "ID_Firma";
            tableDef.Tables["Ref"].Rows.Add(drref);


            return tableDef;
        }
    }
}
