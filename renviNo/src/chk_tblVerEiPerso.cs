/*
 * Describes the tblVerEiPerso table, which links tblPerso rows to tblVerEi rows with a Funktion
 * text, a Sortierung value and a set of BIT flags, and builds the SQL to read it. fktGetTableDef
 * creates a new definition on each call. Both query builders take the select list from its Col
 * rows and add display columns from tblPerso, tblFirma and tblVerEi. The optional AufGw_ID filter
 * works through the joined tblVerEi row, because this table has no AufGw_ID column of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblVerEiPerso
    {
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSelect = "";
            DataSet tblDef = fktGetTableDef();
            List<String> cols = new List<string>() { "*" };
            // Collects the 21 ColumnName values of the Col rows in definition order and skips
            // repeats.
            if (tblDef.Tables.Contains("Col")) { cols = new List<string>(); for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++) { String cName = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString(); if (!cols.Contains(cName)) cols.Add(cName); } }

            sSelect = "Select tblVerEiPerso." + String.Join(", tblVerEiPerso.", cols);
            // Person combines tblPerso.Name, tblPerso.Vorname and tblFirma.Name, so 'A', 'B' and
            // 'C' give 'A, B (C)'. Name is the same without the company part, and VE joins VeNr
            // and Bezeichnung with '-'. A missing joined row leaves nulls in these expressions.
            // tblVerEi.AufGw_ID is selected so the filter value also appears in the output.
            sSelect += " ,tblPerso.Name+', '+tblPerso.Vorname + ' (' + tblFirma.Name+')' as Person, tblVerEi.AufGw_ID " + " ,tblPerso.Name+', '+tblPerso.Vorname as Name" + ",tblFirma.Name as Firma " + ",tblVerEi.VeNr + '-' + tblVerEi.Bezeichnung as VE ";
            sSelect += " from tblVerEiPerso ";
            // Firma_ID is not among this table's columns, so the tblFirma join depends on that
            // name resolving from another joined table. ID_Perso, Perso_ID, ID_VerEi and VerEi_ID
            // are likewise unqualified and have to be unique across the four tables.
            sSelect += " left outer join tblPerso on ID_Perso = Perso_ID " + " left outer join tblFirma on ID_Firma = Firma_ID " + " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            // The unqualified AufGw_ID has to resolve to tblVerEi.AufGw_ID, and the caller has to
            // bind @AufGwID.
            if (addAufGwWhere) sSelect = sSelect + " where AufGw_ID = " + eeAufGwPlaceholder;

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

            sSelect = "Select tblVerEiPerso." + String.Join(", tblVerEiPerso.", cols);
            sSelect += " ,tblPerso.Name+', '+tblPerso.Vorname + ' (' + tblFirma.Name+')' as Person, tblVerEi.AufGw_ID " + " ,tblPerso.Name+', '+tblPerso.Vorname as Name" + ",tblFirma.Name as Firma " + ",tblVerEi.VeNr + '-' + tblVerEi.Bezeichnung as VE ";
            sSelect += " from tblVerEiPerso ";
            sSelect += " left outer join tblPerso on ID_Perso = Perso_ID " + " left outer join tblFirma on ID_Firma = Firma_ID " + " left outer join tblVerEi on ID_VerEi = VerEi_ID ";
            if (addAufGwWhere) sSelect = sSelect + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sSelect;

        }

        /// <summary>
        /// Names the two Ref targets; tblFirma is joined by both queries but is not listed here.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblVerEi" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// A caption is set, while eeColumnDefinition stays null.
        /// </summary>
        public static string eeTableNameUserDescription = "Personen zu Vergabeeinheiten";
        public static string eeColumnDefinition = null;

        // Table definition
        public static DataSet fktGetTableDef()
        {
            DataSet tblDef = new zClassDsEmptyTableDef();
            DataRow tblRow = tblDef.Tables["Tab"].NewRow();
            tblRow["TableName"] = "tblVerEiPerso";
            // The Col and Ref rows below copy ID_Tables from this Tab row after it is added.
            tblDef.Tables["Tab"].Rows.Add(tblRow);

            // The key column ID_VEPer stores AutoIncStart 107000000 and AutoInc 1. The VerEi_ID
            // and Perso_ID columns that follow are non-nullable, so every row has to carry a value
            // for both.
            DataRow colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_VEPer";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblVerEiPerso";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            colRow["AutoIncStart"] = 107000000;
            colRow["AutoInc"] = 1;
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VerEi_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Perso_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            // Funktion is a required VARCHAR of length 200, while Email, of the same length, may
            // be null.
            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Funktion";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 200;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Email";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 200;
            colRow["isNullable"] = "True";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            // From istKern on, each BIT column is non-nullable and has the expression text ((0))
            // as its DefaultValue.
            colRow["ColumnName"] = "istKern";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            // Sortierung is non-nullable and, unlike the BIT columns around it, has no
            // DefaultValue.
            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Sortierung";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "istPruefer";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "neuAngbtBnch";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "neuAusschrBnch";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "neuFrageBnch";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "FehlerBnch";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "RechngPruef";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "NachtrPruef";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "BaultrAN";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "SiGeKo";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ProjltrAN";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ProjStr";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "MitarbAG";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "FachplWM";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            colRow = tblDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "BauUeb";
            colRow["ColumnType"] = "BIT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            colRow["DefaultValue"] = "((0))";
            tblDef.Tables["Col"].Rows.Add(colRow);

            // Perso_ID references tblPerso.ID_Perso and VerEi_ID references tblVerEi.ID_VerEi.
            // Here the constraint names put this table first, unlike in chk_tblVerEiBGwrk.
            DataRow refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEiPerso_tblPerso";
            refRow["ColumnName"] = "Perso_ID";
            refRow["RefTableName"] = "tblPerso";
            refRow["RefColumnName"] = "ID_Perso";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tblDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblVerEiPerso_tblVerEi";
            refRow["ColumnName"] = "VerEi_ID";
            refRow["RefTableName"] = "tblVerEi";
            refRow["RefColumnName"] = "ID_VerEi";
            tblDef.Tables["Ref"].Rows.Add(refRow);

            return tblDef;
        }
    }
}
