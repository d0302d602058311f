/*
 * Describes the tblVerEi table as metadata and builds the SELECT text that reads it.
 * fktGetTableDef fills a new DataSet on each call with one Tab row naming the table, one Col row
 * per column and one Ref row per foreign key. Both query builders call it every time and take the
 * select list from its Col rows, so a column added or renamed there changes the generated SQL as
 * well. The public static ee fields hold further settings for the same table: its reference
 * tables, a parameter placeholder, a display caption and a column list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEi
    {
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            // Takes ColumnName from each Col row in definition order and skips repeats, which
            // gives 13 names here. The list stays "*" only if the DataSet has no Col table, and
            // the query then starts with Select tblVerEi.*.
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            // tblVergb also has a VeNr column, so the tblVerEi prefix keeps each selected name
            // unambiguous. The text starts Select tblVerEi.ID_VerEi, tblVerEi.AufGw_ID,
            // tblVerEi.WeSta_ID, and so on.
            sSelect = "Select tblVerEi." + String.Join(", tblVerEi.", cols);
            // StatusText and VE_VU are computed output columns. For example, tblVergb.VeNr '12'
            // and tblVerEi.VeNr '3' give VE_VU '12 - 3'. When no tblVergb or tblWebStatu row
            // matches, the left joins feed nulls into these expressions.
            sSelect += " , tblWebStatu.Text as StatusText " + " ,tblVergb.VeNr + ' - ' + tblVerEi.VeNr as VE_VU ";
            sSelect += " from tblVerEi ";
            // The join conditions use unqualified names, so each of ID_WeSta, WeSta_ID, ID_Vergb
            // and Vergb_ID has to exist in only one of the three tables. The outer joins keep
            // tblVerEi rows whose WeSta_ID or Vergb_ID is null or has no match.
            sSelect += " left outer join tblWebStatu on ID_WeSta = WeSta_ID " + " left outer join tblVergb on ID_Vergb = Vergb_ID ";
            // Only the placeholder text is appended, not a value, so whoever executes the
            // statement has to supply a parameter named @AufGwID.
            if (addAufGwWhere) sSelect = sSelect + " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder;

            return sSelect;
        }
        /// <summary>
        /// Returns the same text as fktGetSqlQuery for the same addAufGwWhere value.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            sSelect = "Select tblVerEi." + String.Join(", tblVerEi.", cols);
            sSelect += " , tblWebStatu.Text as StatusText " + " ,tblVergb.VeNr + ' - ' + tblVerEi.VeNr as VE_VU ";
            sSelect += " from tblVerEi ";
            sSelect += " left outer join tblWebStatu on ID_WeSta = WeSta_ID " + " left outer join tblVergb on ID_Vergb = Vergb_ID ";
            if (addAufGwWhere) sSelect = sSelect + " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder;

            return sSelect;
        }

        /// <summary>
        /// Names the three targets of the Ref rows in fktGetTableDef, in the same order.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblWebStatu", "tblVergb" };
        /// <summary>
        /// Both query builders append this text when addAufGwWhere is true, so changing it changes
        /// the parameter name that has to be bound.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "Vergabeeinheiten";
        /// <summary>
        /// A pipe-separated list. StatusText is not a tblVerEi column but the alias produced by the
        /// query, so these entries name query output columns.
        /// </summary>
        public static string eeColumnDefinition = "VeNr{Nummer}|Bezeichnung|Datum|gesperrt|StatusText";

        // Table definition
        public static DataSet fktGetTableDef()
        {
            // The DataSet has to contain the Tab, Col and Ref tables with the column names used
            // below, or the first NewRow call throws. A new instance is made on each call, so
            // changes a caller makes to one result do not reach later calls.
            DataSet tblDef = new zClassDsEmptyTableDef();
            DataRow tblRow = tblDef.Tables["Tab"].NewRow();
            tblRow["TableName"] = "tblVerEi";
            // Every Col and Ref row below copies this row's ID_Tables after the row is added,
            // which links them to it by whatever value that column then holds.
            tblDef.Tables["Tab"].Rows.Add(tblRow);

            // The key column carries constraint name PK_tblVerEi, is not nullable, and stores
            // AutoIncStart 106000000 with AutoInc 1. Flags are strings, and this definition writes
            // them as 'True', 'False', 'TRUE' and 'FALSE'.
            DataRow colRow = tblDef.Tables["Col"].NewRow(); 
            colRow["ColumnName"] = "ID_VerEi";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblVerEi";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            colRow["AutoIncStart"] = 106000000;
            colRow["AutoInc"] = 1;
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "AufGw_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "WeSta_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VeNr";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 100;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VeNrIntern";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Bezeichnung";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 200;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Beschreibung";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Vergb_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Datum";
            colRow["ColumnType"] = "DATETIME";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "TRUE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "DatumFreigabe";
            colRow["ColumnType"] = "DATETIME";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "TRUE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "gesperrt";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "FALSE";
            // The default is stored as the expression text ((0)). The three BIT columns gesperrt,
            // info and funktional are the only columns here that have one.
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "info";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "FALSE";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "funktional";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "FALSE";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            // Each Ref row pairs ColumnName in this table with RefTableName.RefColumnName; here
            // AufGw_ID points to tblAuftrGwerk.ID_AufGw.
            DataRow refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEi_tblAuftrGwerk";
            refRow["ColumnName"] = "AufGw_ID";
            refRow["RefTableName"] = "tblAuftrGwerk";
            refRow["RefColumnName"] = "ID_AufGw";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEi_tblWebStatu";
            refRow["ColumnName"] = "WeSta_ID";
            refRow["RefTableName"] = "tblWebStatu";
            refRow["RefColumnName"] = "ID_WeSta";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEi_tblVergb";
            refRow["ColumnName"] = "Vergb_ID";
            refRow["RefTableName"] = "tblVergb";
            refRow["RefColumnName"] = "ID_Vergb";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            return tblDef;
        }
    }
}
