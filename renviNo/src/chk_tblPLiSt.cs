/*
 * Describes the table tblPLiSt as rows in a table-definition DataSet and turns that description
 * into SELECT text. fktGetTableDef fills one Tab row, six Col rows and two Ref rows. Both query
 * builders call it and take their select list from the ColumnName values of the Col rows, so
 * adding or renaming a column there changes the generated SQL. Both builders then left-join six
 * more tables, add a Person and two status columns, and by default filter on tblProto.AufGw_ID
 * through the parameter name held in eeAufGwPlaceholder.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPLiSt
    {
        /// <summary>
        /// Builds the query text from a fresh table definition on every call. With the six Col rows
        /// below, the select list reads "Select tblPLiSt.ID_PLiSt, tblPLiSt.ProLi_ID,
        /// tblPLiSt.Beschreibung, tblPLiSt.Perso_ID, tblPLiSt.Datum, tblPLiSt.ProSt_ID". The
        /// Person, StatusText and StatusNr columns follow, then the joins. Passing false for
        /// addAufGwWhere leaves out the WHERE clause, so rows from every AufGw_ID are returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktGetSqlQuery = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columns = new List<string>();
            columns.Add("*");
            // fktGetTableDef has already written rows into Tables["Col"], so the table exists by
            // the time this check runs, and the "*" fallback is replaced by the real column names.
            if (tableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int k = 0; k < tableDef.Tables["Col"].Rows.Count; k++)
                {
                    var item = tableDef.Tables["Col"].Rows[k]["ColumnName"].ToString();
                    // The Contains check keeps the first occurrence of a name, so a column listed
                    // twice would appear only once in the SELECT.
                    if (!columns.Contains(item)) columns.Add(item);
                }
            }
            // string.Join puts the "tblPLiSt." prefix only between items, so the literal in front
            // supplies the prefix for the first column.
            fktGetSqlQuery = "Select tblPLiSt." + string.Join(", tblPLiSt.", columns);
            // In SQL Server, concatenating with + gives NULL when either part is NULL, so a list
            // row with no matching tblPerso row gets a NULL Person.
            fktGetSqlQuery += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, tblProSt.StatusText , tblProSt.StatusNr  ";
            fktGetSqlQuery += " from tblPLiSt ";
            // The ON columns are unqualified, and each one can only be resolved from a table that
            // appears earlier in the chain. ProUp_ID, ProHp_ID and Proto_ID are not among
            // tblPLiSt's columns, so the order tblProLi, then tblProUp, then tblProHp, then
            // tblProto has to be kept.
            fktGetSqlQuery += "left outer join tblPerso on ID_Perso = tblPLiSt.Perso_ID " +
                    " left outer join tblProSt on ID_ProSt = ProSt_ID " +
                    " left outer Join tblProLi on ID_ProLi = ProLi_ID " +
                    " left outer join tblProUp on ID_ProUp = ProUp_ID " +
                    " left outer join tblProHp on ID_ProHp = ProHp_ID " +
                    " left outer join tblProto on ID_Proto = Proto_ID ";
            // The placeholder goes in as text, not as a value, so whoever runs the query must bind
            // a parameter with that name. Rows with no tblProto match have a NULL AufGw_ID and do
            // not pass this filter.
            if (addAufGwWhere) fktGetSqlQuery += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;
            return fktGetSqlQuery;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery, step for step, so a change to one has to be
        /// repeated in the other to keep them equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktGetAlternateSqlQuery = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columns = new List<string>();
            columns.Add("*");
            if (tableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int k = 0; k < tableDef.Tables["Col"].Rows.Count; k++)
                {
                    var item = tableDef.Tables["Col"].Rows[k]["ColumnName"].ToString();
                    if (!columns.Contains(item)) columns.Add(item);
                }
            }
            fktGetAlternateSqlQuery = "Select tblPLiSt." + string.Join(", tblPLiSt.", columns);
            fktGetAlternateSqlQuery += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, tblProSt.StatusText , tblProSt.StatusNr  ";
            fktGetAlternateSqlQuery += " from tblPLiSt ";
            fktGetAlternateSqlQuery += "left outer join tblPerso on ID_Perso = tblPLiSt.Perso_ID " +
                    " left outer join tblProSt on ID_ProSt = ProSt_ID " +
                    " left outer Join tblProLi on ID_ProLi = ProLi_ID " +
                    " left outer join tblProUp on ID_ProUp = ProUp_ID " +
                    " left outer join tblProHp on ID_ProHp = ProHp_ID " +
                    " left outer join tblProto on ID_Proto = Proto_ID ";
            if (addAufGwWhere) fktGetAlternateSqlQuery += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;
            return fktGetAlternateSqlQuery;
        }
        /// <summary>
        /// Returns a new DataSet on every call. The data set is built from zClassDsEmptyTableDef,
        /// whose Tab, Col and Ref tables must define every column name set below, because the
        /// DataRow indexer throws on an unknown column.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            DataSet output = new zClassDsEmptyTableDef();

            // ------------------
            // Table Begin: tblPLiSt
            // ------------------
            DataRow dNewRow = output.Tables["Tab"].NewRow();
            dNewRow["TableName"] = "tblPLiSt";
            // The Tab row is added before any Col or Ref row reads its ID_Tables, so each of those
            // rows takes the value the Tab row holds once it is in its table.
            output.Tables["Tab"].Rows.Add(dNewRow);

            // Only the key row sets isPK, PKname, AutoIncStart and AutoInc. The other column rows
            // leave these fields at whatever default the Col table gives them.
            DataRow cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "ID_PLiSt";
            cNewRow["isPK"] = "TRUE";
            cNewRow["PKname"] = "PK_tblPLiSt";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "FALSE";
            cNewRow["AutoIncStart"] = 1;
            cNewRow["AutoInc"] = 1;
            output.Tables["Col"].Rows.Add(cNewRow);

            // A fresh row is needed for each column, because adding a DataRow that already belongs
            // to the table throws.
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "ProLi_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "FALSE";
            output.Tables["Col"].Rows.Add(cNewRow);

            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Beschreibung";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 500;
            cNewRow["isNullable"] = "TRUE";
            output.Tables["Col"].Rows.Add(cNewRow);

            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Perso_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "FALSE";
            output.Tables["Col"].Rows.Add(cNewRow);

            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Datum";
            cNewRow["ColumnType"] = "SMALLDATETIME";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "FALSE";
            output.Tables["Col"].Rows.Add(cNewRow);

            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "ProSt_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "TRUE";
            output.Tables["Col"].Rows.Add(cNewRow);


            // Each Ref row links a column of this table to a column of another table under a
            // constraint name, tied to the Tab row through Tables_ID.
            DataRow foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblProLi_tblPLiSt";
            foreignKeysRow["ColumnName"] = "ProLi_ID";
            foreignKeysRow["RefTableName"] = "tblProLi";
            foreignKeysRow["RefColumnName"] = "ID_ProLi";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);


            foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPLiSt_tblProSt";
            foreignKeysRow["ColumnName"] = "ProSt_ID";
            foreignKeysRow["RefTableName"] = "tblProSt";
            foreignKeysRow["RefColumnName"] = "ID_ProSt";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            // ------------------
            // Table End: tblPLiSt
            // ------------------



            return output;
        }

        /// <summary>
        /// Holds the same two table names as the RefTableName values of the Ref rows above.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        {
            "tblProLi",
            "tblProSt"
        };

        /// <summary>
        /// Read at the moment a query is built, so changing this static field changes the parameter
        /// name in every query built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
