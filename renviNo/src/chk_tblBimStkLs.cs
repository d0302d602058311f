/*
 * Describes the tblBimStkLs table as metadata in a DataSet and derives a SELECT statement from
 * that metadata. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, one Col row
 * per column and one Ref row per foreign key, and links them through Tables_ID. fktGetSqlQuery and
 * fktGetAlternateSqlQuery rebuild that definition on each call and turn its ColumnName values into
 * a table-qualified column list. Adding or removing a Col row therefore changes both queries. The
 * public static fields are not read by any of these methods.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo 
{
    public static class chk_tblBimStkLs
    {

        /// <summary>
        /// Names the tables that the Ref rows in fktGetTableDef point to, in the same order:
        /// tblStkLs for StkLs_ID, then tblBimPosPlan for tblBimPosPlan_ID. It is a mutable static
        /// list, so a change made at run time lasts for the life of the process and every caller
        /// sees it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblStkLs", "tblBimPosPlan" };

        /// <summary>
        /// Neither query method in this class inserts this parameter name into the SQL text.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Retrieves a SQL query string to select specific columns from the tblBimStkLs table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the SQL query for selecting the specified columns from the tblBimStkLs table.</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String strSqlQuery = "";
            // A fresh definition is built on every call and nothing is cached, so the query always
            // matches the column rows coded in fktGetTableDef.
            DataSet dsTableDef = fktGetTableDef();
            // "*" is kept only if the definition has no Col table. With fktGetTableDef's Col
            // table, the list is replaced by its 15 column names. If a Col table existed but had
            // no rows, the list would stay empty and only the "tblBimStkLs." prefix would precede
            // " from".
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped while first-seen order is kept, so a column
                    // entered twice in fktGetTableDef appears once in the SELECT list.
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            // Join puts the separator only between items, so the first column gets its prefix from
            // the literal. For example, ["ID_tblBimStkLs", "tblBimPosPlan_ID"] gives "Select
            // tblBimStkLs.ID_tblBimStkLs, tblBimStkLs.tblBimPosPlan_ID".
            strSqlQuery = "Select tblBimStkLs." + String.Join
                            (", tblBimStkLs.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            // Because of the trailing space, text appended directly to the returned string stays
            // separated from the table name.
            strSqlQuery = strSqlQuery + " from tblBimStkLs ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves an alternate SQL query string to select specific columns from the tblBimStkLs table.
        /// </summary>
        /// <param name="addAufGwWhere">Determines whether to include a WHERE clause for aufGw filtering. Currently not implemented.</param>
        /// <param name="param">Reserved for future query parameters. Currently not implemented.</param>
        /// <returns>A string containing the alternate SQL query for selecting the specified columns from the tblBimStkLs table.</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds the column list and SQL text step for step like fktGetSqlQuery, so both
            // methods return the same string. A change to one has to be repeated in the other to
            // keep them alike.
            String strSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> listUseCols = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) {
                listUseCols = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) {
                    string sCN = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listUseCols.Contains(sCN)) {
                        listUseCols.Add(sCN);
                    }
                }
            }

            strSqlQuery = "Select tblBimStkLs." + String.Join
                            (", tblBimStkLs.", listUseCols);

            strSqlQuery = strSqlQuery ?? "";
            strSqlQuery = strSqlQuery + " from tblBimStkLs ";
            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Retrieves the table definition for tblBimStkLs, including its columns and references.
        /// </summary>
        /// <returns>A DataSet containing the table definition for tblBimStkLs.</returns>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef has to provide tables named Tab, Col and Ref with the columns
            // written below. The DataSet's table indexer returns null for an unknown name, and the
            // following NewRow call would then throw.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drTab;
            drTab = ds.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBimStkLs";
            // The Tab row is added before its ID_Tables value is read below, so any value the Tab
            // table supplies for that column on add is what every Col and Ref row receives.
            ds.Tables["Tab"].Rows.Add(drTab);

            DataRow drColumn;

            // isPK and isNullable are stored as the strings "True" and "False", not as booleans.
            // AutoIncStart 955000000 with AutoInc 1 describes a key sequence 955000000, 955000001
            // and so on.
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_tblBimStkLs";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimStkLs";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            drColumn["AutoIncStart"] = 955000000;
            drColumn["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drColumn);

            // This column is not nullable, unlike StkLs_ID, so the link to tblBimPosPlan is
            // required while the link to tblStkLs is optional.
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "tblBimPosPlan_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            // StkLsNr and StkLsIndex are the only VARCHAR columns here that are not nullable.
            // ColumnLength gives their character length, 50.
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "StkLsNr";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "StkLsIndex";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "StkLs_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            // This column and the VARCHAR columns after it through lfdNr share length 10 and are
            // nullable.
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DokArt";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Gebaude";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Ebene";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LstgsPhase";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Planer";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Gewerk";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "VermEinheit";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Raum";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "lfdNr";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drColumn);

            // This is the only column with a DefaultValue. It is stored as the expression text
            // "((0))", and ColumnLength is 0 as for the FLOAT-free, length-less BIT type.
            drColumn = ds.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "isActive";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = drTab["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            drColumn["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drColumn);


            DataRow drRef;

            // Each Ref row ties a local column to the key column of another table, here StkLs_ID
            // to tblStkLs.ID_StkLs. RefColumnName has to match that table's key name.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimStkLs_tblStkLs";
            drRef["ColumnName"] = "StkLs_ID";
            drRef["RefTableName"] = "tblStkLs";
            drRef["RefColumnName"] = "ID_StkLs";
            ds.Tables["Ref"].Rows.Add(drRef);

            // Ref rows follow the order of eeListReferenceTables. Nothing here keeps the two in
            // step, so a new foreign key needs both a Ref row and a list entry.
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimStkLs_tblBimPosPlan";
            drRef["ColumnName"] = "tblBimPosPlan_ID";
            drRef["RefTableName"] = "tblBimPosPlan";
            drRef["RefColumnName"] = "ID_tblBimPosPlan";
            ds.Tables["Ref"].Rows.Add(drRef);

            // AcceptChanges is not called, so every Tab, Col and Ref row reaches the caller with
            // RowState Added.
            return ds;
        }

    }
}
