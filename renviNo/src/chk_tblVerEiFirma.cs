/*
 * Describes the tblVerEiFirma table, which pairs tblVerEi rows with tblFirma rows, and builds SQL
 * to read it. Both query builders return the same text. They build it from the Col rows of a new
 * fktGetTableDef result and add no join and no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEiFirma
    {
        /// <summary>
        /// addAufGwWhere has no effect, and this table has no AufGw_ID column. The result is Select
        /// tblVerEiFirma.VerEi_ID, tblVerEiFirma.Firma_ID from tblVerEiFirma.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            sSelect = "Select tblVerEiFirma." + String.Join(", tblVerEiFirma.", cols);
            sSelect = sSelect + "" ;
            sSelect = sSelect + " from tblVerEiFirma ";
            sSelect = sSelect + "";

            return sSelect;
        }
        /// <summary>
        /// Gives the same output as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            sSelect = "Select tblVerEiFirma." + String.Join(", tblVerEiFirma.", cols);
            sSelect = sSelect + "" ;
            sSelect = sSelect + " from tblVerEiFirma ";
            sSelect = sSelect + "";

            return sSelect;
        }

        /// <summary>
        /// Matches the two Ref targets below, tblFirma and tblVerEi.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new List<string>() { "tblFirma", "tblVerEi" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        // Table definition
        public static DataSet fktGetTableDef()
        {
            DataSet tblDef = new zClassDsEmptyTableDef();
            DataRow tblRow = tblDef.Tables["Tab"].NewRow();
            tblRow["TableName"] = "tblVerEiFirma";
            tblDef.Tables["Tab"].Rows.Add(tblRow);

            // Both columns are marked isPK under the one name PK_tblVerEiFirma, which describes a
            // two-column key. Neither column has AutoIncStart or AutoInc, and both are
            // non-nullable.
            DataRow colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VerEi_ID";
            colRow["isPK"] = "TRUE";
            colRow["PKname"] = "PK_tblVerEiFirma";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "FALSE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Firma_ID";
            colRow["isPK"] = "TRUE";
            colRow["PKname"] = "PK_tblVerEiFirma";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "FALSE";
            tblDef.Tables["Col"].Rows.Add(colRow);

            // Firma_ID references tblFirma.ID_Firma and VerEi_ID references tblVerEi.ID_VerEi.
            // Both constraint names put the referenced table first.
            DataRow refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblFirma_tblVerEiFirma";
            refRow["ColumnName"] = "Firma_ID";
            refRow["RefTableName"] = "tblFirma";
            refRow["RefColumnName"] = "ID_Firma";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEi_tblVerEiFirma";
            refRow["ColumnName"] = "VerEi_ID";
            refRow["RefTableName"] = "tblVerEi";
            refRow["RefColumnName"] = "ID_VerEi";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            return tblDef;
        }
    }
}
