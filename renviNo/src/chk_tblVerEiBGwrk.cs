/*
 * Describes the tblVerEiBGwrk table, whose rows pair a tblVerEi row with a tblBimGwerk row, and
 * builds SQL to read it. Both query builders take their column list from the Col rows of
 * fktGetTableDef, which creates a new definition on each call. The main query gets AufGw_ID
 * through tblVerEi, while the alternate one reads this table alone.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEiBGwrk
    {
        /// <summary>
        /// Adds AufGw_ID from the joined tblVerEi row. With addAufGwWhere true, link rows whose
        /// VerEi_ID is null or has no tblVerEi match get a null AufGw_ID and drop out of the
        /// result.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            sSelect = "Select tblVerEiBGwrk." + String.Join(", tblVerEiBGwrk.", cols);
            sSelect += " , AufGw_ID " ;
            sSelect += " from tblVerEiBGwrk ";
            // ID_VerEi exists only in tblVerEi and VerEi_ID only in this table, so the unqualified
            // names resolve without ambiguity.
            sSelect += " left join tblVerEi on ID_VerEi = VerEi_ID ";
            if (addAufGwWhere) sSelect = sSelect + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sSelect;
        }
        /// <summary>
        /// Has no join and no where clause, whatever addAufGwWhere is. It yields Select
        /// tblVerEiBGwrk.ID_VerGw, tblVerEiBGwrk.VerEi_ID, tblVerEiBGwrk.BGwrk_ID from
        /// tblVerEiBGwrk.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            sSelect = "Select tblVerEiBGwrk." + String.Join(", tblVerEiBGwrk.", cols);
            sSelect = sSelect + "" ;
            sSelect = sSelect + " from tblVerEiBGwrk ";
            sSelect = sSelect + "";

            return sSelect;
        }

        /// <summary>
        /// Matches both Ref targets below; tblBimGwerk is listed although neither query joins it.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new List<string>() { "tblBimGwerk", "tblVerEi" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Caption and column list are null here, whereas chk_tblVerEi sets both.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        // Table definition
        public static DataSet fktGetTableDef()
        {
            DataSet tblDef = new zClassDsEmptyTableDef();
            DataRow tblRow = tblDef.Tables["Tab"].NewRow();
            tblRow["TableName"] = "tblVerEiBGwrk";
            tblDef.Tables["Tab"].Rows.Add(tblRow);

            // A single-column key with AutoIncStart 119000000 and AutoInc 1; both link columns
            // that follow are nullable.
            DataRow colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_VerGw";
            colRow["isPK"] = "TRUE";
            colRow["PKname"] = "PK_tblVerEiBGwrk";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "FALSE";
            colRow["AutoIncStart"] = 119000000;
            colRow["AutoInc"] = 1;
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VerEi_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "BGwrk_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            // The constraint names here put the referenced table first, as in
            // FK_tblBimGwerk_tblVerEiBGwrk, which links BGwrk_ID to tblBimGwerk.ID_BGwrk.
            DataRow refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblBimGwerk_tblVerEiBGwrk";
            refRow["ColumnName"] = "BGwrk_ID";
            refRow["RefTableName"] = "tblBimGwerk";
            refRow["RefColumnName"] = "ID_BGwrk";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEi_tblVerEiBGwrk";
            refRow["ColumnName"] = "VerEi_ID";
            refRow["RefTableName"] = "tblVerEi";
            refRow["RefColumnName"] = "ID_VerEi";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            return tblDef;
        }
    }
}
