/*
 * Describes the table tblVerLsFremd in memory and builds SELECT text for it. fktGetTableDef fills
 * a fresh table-definition DataSet with one Tab row, column rows in a fixed order, and foreign-key
 * Ref rows. Both query builders call it on every use and turn its Col rows, in that order, into an
 * explicit column list. fktGetSqlQuery then adds at most one where clause, filtering either by a
 * DvCon_ID list or by AufGw_ID through a named placeholder, while fktGetAlternateSqlQuery stops
 * after the from clause. The public static fields are shared, mutable state read at call time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Every member is static, so the fields act as process-wide settings rather than per-instance
    /// state.
    /// </summary>
    public static class chk_tblVerLsFremd
    {
        /// <summary>
        /// Names the target tables of the first four Ref rows that fktGetTableDef adds, in the same
        /// order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDvCon", "tblAuftrGwerk", "tblPerso", "tblWebStatu" };
        /// <summary>
        /// Read on each fktGetSqlQuery call, so reassigning it changes the parameter name in every
        /// query built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            // Both stay null when param is null, which sends control to the AufGw_ID branch below.
            object Data_ID = null;
            string DataIdTyp = null;
            if (param != null)
            {
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }
            // DataIdTyp values that get their own filter; only "pastLoadCon" is accepted.
            List<string> argvalList = new List<string> { "pastLoadCon" };

            // A new definition is built on every call, so the column list always matches the Col
            // rows defined below.
            DataSet tableDef = fktGetTableDef();
            List<string> colsAdd = new List<string> { "*" };

            // Without a Col table, colsAdd keeps "*" and the query becomes "Select
            // tblVerLsFremd.*".
            if (tableDef.Tables.Contains("Col"))
            {
                colsAdd = new List<string>();
                for (int iCol = 0; iCol < tableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string colName = tableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // Duplicate names are dropped, and the first occurrence keeps its position, so
                    // column order follows the Col row order.
                    if (!colsAdd.Contains(colName))
                        colsAdd.Add(colName);
                }
            }

            // Join puts the table prefix before every name after the first; the literal adds it to
            // the first. Two columns give "Select tblVerLsFremd.ID_VerFr, tblVerLsFremd.AufGw_ID".
            sqlQuery = "Select tblVerLsFremd." + string.Join(", tblVerLsFremd.", colsAdd);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblVerLsFremd ";
            // A null DataIdTyp is not in argvalList, so Contains is false, as it is for "" or any
            // unknown value; all of these fall to the else branch.
            if (DataIdTyp != "" && argvalList.Contains(DataIdTyp))
            {
                // In this branch addAufGwWhere has no effect: the DvCon_ID filter replaces the
                // AufGw_ID filter, and @InDvConID must be supplied by the caller.
                if (DataIdTyp == "pastLoadCon")
                {
                    sqlQuery += " where DvCon_ID in (@InDvConID) ";
                }
            }
            else if (addAufGwWhere)
                sqlQuery = sqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Produces the same select and from text as fktGetSqlQuery but never appends a where
        /// clause, whatever the arguments, so it selects every row of the table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet tableDef = fktGetTableDef();
            List<string> colsAdd = new List<string> { "*" };

            if (tableDef.Tables.Contains("Col"))
            {
                colsAdd = new List<string>();
                for (int iCol = 0; iCol < tableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string colName = tableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!colsAdd.Contains(colName))
                        colsAdd.Add(colName);
                }
            }

            sqlQuery = "Select tblVerLsFremd." + string.Join(", tblVerLsFremd.", colsAdd);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblVerLsFremd ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }

        /// <summary>
        /// Returns a new definition of tblVerLsFremd: one Tab row, 26 Col rows and 6 Ref rows. The
        /// query builders depend only on the Col rows' ColumnName values and their order.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables must exist in this set, because the DataSet indexer
            // returns null for an unknown name and the following calls would throw.
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow tmpRow;
            tmpRow = tableDef.Tables["Tab"].NewRow();
            tmpRow["TableName"] = "tblVerLsFremd";
            // The Tab row is added before any column is built, so any value the dataset assigns to
            // ID_Tables on add is in place before each Col and Ref row copies it.
            tableDef.Tables["Tab"].Rows.Add(tmpRow);

            DataRow tmpCol;
            tmpCol = tableDef.Tables["Col"].NewRow();
            // Only this column carries isPK and PKname; the other rows leave those fields unset.
            tmpCol["ColumnName"] = "ID_VerFr";
            tmpCol["isPK"] = "True";
            tmpCol["PKname"] = "PK_tblVerLsFremd";
            tmpCol["ColumnType"] = "INT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 10;
            // Flags are stored as the strings "True" and "False", not as booleans.
            tmpCol["isNullable"] = "False";
            // Identity start and step for the key column; only this row sets AutoIncStart and
            // AutoInc.
            tmpCol["AutoIncStart"] = 51000000;
            tmpCol["AutoInc"] = 1;

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            // AufGw_ID is the column fktGetSqlQuery filters on by default, and it is declared not
            // nullable.
            tmpCol["ColumnName"] = "AufGw_ID";
            tmpCol["ColumnType"] = "INT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 10;
            tmpCol["isNullable"] = "False";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "LieferscheinNr";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 50;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Revision";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 3;
            tmpCol["isNullable"] = "True";
            // Defaults are kept as SQL expression text with their parentheses, as here and for
            // VorabLieferschein below.
            tmpCol["DefaultValue"] = "(N'00')";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "RevText";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 500;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Lieferant";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 100;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Unterlieferant";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 100;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "VorabLieferschein";
            tmpCol["ColumnType"] = "BIT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            // Fixed-size types such as BIT, SMALLDATETIME, SMALLINT and UNIQUEIDENTIFIER use
            // length 0, while VARCHAR and INT rows give a length.
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "False";
            tmpCol["DefaultValue"] = "((0))";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "BestellNrLieferant";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 50;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "BelegDatum";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "AnliefDatum";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Perso_ID";
            tmpCol["ColumnType"] = "INT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 10;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Datum";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            // DvCon_ID is the column filtered by the "pastLoadCon" query and the source of the
            // first foreign key below.
            tmpCol["ColumnName"] = "DvCon_ID";
            tmpCol["ColumnType"] = "UNIQUEIDENTIFIER";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "WeSta_ID_VlFre";
            tmpCol["ColumnType"] = "INT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 10;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            DataRow rRow;
            // Each Ref row links a local column to a column of another table by constraint name,
            // and carries the same ID_Tables link as the columns.
            rRow = tableDef.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tmpRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblVerLsFremd_tblDvCon";
            rRow["ColumnName"] = "DvCon_ID";
            rRow["RefTableName"] = "tblDvCon";
            rRow["RefColumnName"] = "ID_DvCon";

            tableDef.Tables["Ref"].Rows.Add(rRow);
            rRow = tableDef.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tmpRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblVerLsFremd_tblAuftrGwerk";
            rRow["ColumnName"] = "AufGw_ID";
            rRow["RefTableName"] = "tblAuftrGwerk";
            rRow["RefColumnName"] = "ID_AufGw";

            tableDef.Tables["Ref"].Rows.Add(rRow);
            rRow = tableDef.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tmpRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblVerLsFremd_tblPerso";
            rRow["ColumnName"] = "Perso_ID";
            rRow["RefTableName"] = "tblPerso";
            rRow["RefColumnName"] = "ID_Perso";

            tableDef.Tables["Ref"].Rows.Add(rRow);
            rRow = tableDef.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tmpRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblVerLsFremd_tblWebStatu";
            rRow["ColumnName"] = "WeSta_ID_VlFre";
            rRow["RefTableName"] = "tblWebStatu";
            rRow["RefColumnName"] = "ID_WeSta";

            tableDef.Tables["Ref"].Rows.Add(rRow);
            // Col rows added after the Ref rows still go to the end of the Col table, so
            // RevisionDatum appears right after WeSta_ID_VlFre in the select list.
            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "RevisionDatum";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Adres_ID_Abs";
            tmpCol["ColumnType"] = "INT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 10;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Adres_ID_Empf";
            tmpCol["ColumnType"] = "INT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 10;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);
            // Two foreign keys point at tblAdres through different local columns, so each needs
            // its own constraint name.
            rRow = tableDef.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tmpRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblVerLsFremd_tblAdres_Abs";
            rRow["ColumnName"] = "Adres_ID_Abs";
            rRow["RefTableName"] = "tblAdres";
            rRow["RefColumnName"] = "ID_Adres";

            tableDef.Tables["Ref"].Rows.Add(rRow);
            rRow = tableDef.Tables["Ref"].NewRow();
            rRow["Tables_ID"] = tmpRow["ID_Tables"];
            rRow["ConstraintName"] = "FK_tblVerLsFremd_tblAdres_Empf";
            rRow["ColumnName"] = "Adres_ID_Empf";
            rRow["RefTableName"] = "tblAdres";
            rRow["RefColumnName"] = "ID_Adres";

            tableDef.Tables["Ref"].Rows.Add(rRow);
            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Lkw_nr";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 20;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "AnkunftLKW";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "AbfahrtLKW";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "GeplaLiefTermin";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Entladezeit";
            tmpCol["ColumnType"] = "SMALLINT";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "EntladeTerminBegin";
            tmpCol["ColumnType"] = "SMALLDATETIME";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 0;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            // The two Bemerkung columns are the last Col rows and therefore end the generated
            // column list.
            tmpCol["ColumnName"] = "Bemerkung";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 1000;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            tmpCol = tableDef.Tables["Col"].NewRow();
            tmpCol["ColumnName"] = "Bemerkung_Nachunt";
            tmpCol["ColumnType"] = "VARCHAR";
            tmpCol["Tables_ID"] = tmpRow["ID_Tables"];
            tmpCol["ColumnLength"] = 1000;
            tmpCol["isNullable"] = "True";

            tableDef.Tables["Col"].Rows.Add(tmpCol);

            // Callers get their own copy each time, so changing the returned set does not affect
            // later calls.
            return tableDef;
        }
    }
}
