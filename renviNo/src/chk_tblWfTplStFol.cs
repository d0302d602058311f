/*
 * Describes table tblWfTplStFol as a DataSet holding one Tab row, eight Col rows and two Ref rows,
 * and turns that description into a select statement. Both query methods call fktGetTableDef, take
 * ColumnName from each Col row in insertion order, drop repeats and join the names. The select
 * therefore lists exactly the columns defined below, in the same order. The referenced table names
 * are also written out in the static eeListReferenceTables, which is a literal list and is not
 * derived from the Ref rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;



namespace renviNo
{
    /// <summary>
    /// Static description of table tblWfTplStFol, whose rows hang under a step group through
    /// WtSGr_ID.
    /// </summary>
    public static class chk_tblWfTplStFol
    {

        /// <summary>
        /// Returns "Select tblWfTplStFol.ID_WtSFo, ... from tblWfTplStFol " with all eight columns;
        /// the parameters are ignored.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            // The table definition is rebuilt on every call, so the column list always matches
            // fktGetTableDef, at the cost of building the whole DataSet just to read names.
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            // With the eight names the separator gives 'Select tblWfTplStFol.ID_WtSFo,
            // tblWfTplStFol.WtSGr_ID, tblWfTplStFol.FolgeNr, ...'; the literal before the join
            // supplies the table prefix for the first name and the separator supplies it for every
            // later one.
            tmp = "Select tblWfTplStFol." + string.Join(", tblWfTplStFol.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWfTplStFol ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            // Reads the same definition as fktGetSqlQuery, so a column added in fktGetTableDef
            // appears in both statements without touching either method.
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            tmp = "Select tblWfTplStFol." + string.Join(", tblWfTplStFol.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWfTplStFol ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Ermittelt die Definition der Tabelle </summary>
        public static DataSet fktGetTableDef()
        {
            // A new DataSet on each call; nothing is cached.
            DataSet dsEmptyStructur = new zClassDsEmptyTableDef();
            DataRow dr1;

            // The single Tab row names the table and is added to its table before any Col or Ref
            // row reads its ID_Tables.
            dr1 = dsEmptyStructur.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblWfTplStFol";
            dsEmptyStructur.Tables["Tab"].Rows.Add(dr1);

            DataRow dr;
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_WtSFo";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWfTplStFol";
            dr["ColumnType"] = "INT";
            // Tables_ID on every Col and Ref row copies the Tab row's ID_Tables, whatever value
            // the zClassDsEmptyTableDef schema leaves there, which ties all rows to this one table
            // entry.
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            // Identity start for ID_WtSFo, one million below that of tblWfTplSteps.
            dr["AutoIncStart"] = 55000000;
            dr["AutoInc"] = 1;
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // WtSGr_ID is a nullable INT matching the INT key ID_WtSGr of tblWfTplStGru named in
            // the first Ref row, so a row may have no step group.
            dr["ColumnName"] = "WtSGr_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // FolgeNr is TINYINT and not nullable, so every row needs a value that fits the
            // TINYINT range.
            dr["ColumnName"] = "FolgeNr";
            dr["ColumnType"] = "TINYINT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // Endbedingung and Aktion are VARCHAR with ColumnLength 0, unlike ID_IppAk at 10 and
            // Beschreibung at 500; code that sizes text columns from ColumnLength has to handle 0
            // for these two.
            dr["ColumnName"] = "Endbedingung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);


            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // Timeout is an optional SMALLINT, so any stored value must fit the range -32768 to
            // 32767.
            dr["ColumnName"] = "Timeout";
            dr["ColumnType"] = "SMALLINT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            // Unlike the *_ID pattern used elsewhere, this foreign key column carries the same
            // name as the referenced key, ID_IppAk.
            dr["ColumnName"] = "ID_IppAk";
            // ID_IppAk is VARCHAR(10), the same type and length as IppAk_ID in tblWfTplSteps,
            // which references the same tblIppAk.ID_IppAk key.
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Aktion";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Beschreibung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 500;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);






            // Two references, matching the two entries in eeListReferenceTables below.
            DataRow dr2;

            // ConstraintName, ColumnName, RefTableName and RefColumnName together describe one
            // foreign key; here WtSGr_ID points to tblWfTplStGru.ID_WtSGr, whose identity starts
            // at 54000000.
            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWfTplStFol_tblWfTplStGru";
            dr2["ColumnName"] = "WtSGr_ID";
            dr2["RefTableName"] = "tblWfTplStGru";
            dr2["RefColumnName"] = "ID_WtSGr";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            // ID_IppAk appears as both ColumnName and RefColumnName, so in this row only
            // RefTableName tells the local side from the referenced one.
            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWfTplStFol_tblIppAk";
            dr2["ColumnName"] = "ID_IppAk";
            dr2["RefTableName"] = "tblIppAk";
            dr2["RefColumnName"] = "ID_IppAk";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);


            return dsEmptyStructur;
        }

        /// <summary>
        /// Same tables as the Ref rows; keep both in step.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblWfTplStGru", "tblIppAk" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



    }
}
