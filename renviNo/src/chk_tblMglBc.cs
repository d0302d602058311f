/*
 * Builds the SELECT text for tblMglBc rows and describes that table's schema as a DataSet. Both
 * query builders call fktGetTableDef and take its "Col" rows as the tblMglBc column list. They
 * then add fixed columns from the joined document, person, company and tblKenZi tables, the left
 * outer joins, and an optional WHERE clause. fktGetTableDef fills a zClassDsEmptyTableDef with one
 * "Tab" row, one "Col" row per column and one "Ref" row per foreign key. Static fields hold the
 * AufGw parameter name and a reference table list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblMglBc
    {
        #region Declaration As SQL Select Query
        /// <summary>
        /// Chooses the filter from param: with no param, or a null Data_ID, only the optional AufGw
        /// filter is added. With a Data_ID, DataIdTyp picks MNGBR, MNG or BGB filtering, or falls
        /// back to the AufGw filter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Both stay null when param is null, so no ID filter is applied later and no
            // tblBeghgMngel join is added.
            object parm1 = null;
            string DataIdTyp = null;
            if (param != null)
            {
                parm1 = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }
            string s = "";
            DataSet DatSetTab = fktGetTableDef();
            // "*" is the fallback when the schema set has no "Col" table, giving "Select
            // tblMglBc.*".
            List<string> columnNames = new List<string> { "*" };
            if (DatSetTab.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < DatSetTab.Tables["Col"].Rows.Count; i++)
                {
                    string ColumnName = DatSetTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name in schema order, so a repeated
                    // column is selected only once.
                    if (!columnNames.Contains(ColumnName))
                        columnNames.Add(ColumnName);
                }
            }
            // The separator carries the table prefix, and the literal supplies it for the first
            // name, so ID_MglBc and Mngel_ID become "Select tblMglBc.ID_MglBc, tblMglBc.Mngel_ID".
            s = "Select tblMglBc." + string.Join(", tblMglBc.", columnNames);
            // Adds the joined columns, renames the clashing Name and Bezeichnung columns to Firma
            // and Dokumentart, and repeats DvCon_ID under the alias ImageID.
            s = s + " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont," +
                "tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID,  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart , tblMglBc.DvCon_ID ImageID";
            s = s + " from tblMglBc ";
            // This is an inner join, so for BGB only rows with a matching tblBeghgMngel entry
            // remain. It must come before the WHERE clause, which refers to
            // tblBeghgMngel.Beghg_ID.
            if (DataIdTyp == "BGB")
                s += " join tblBeghgMngel on  tblBeghgMngel.Mngel_ID = tblMglBc.Mngel_ID ";

            // tblMngel is joined in every case because the MNGBR, MNG and AufGw filters all test
            // its columns.
            s += "left outer join tblMngel on ID_Mngel = tblMglBc.Mngel_ID ";
            // The joins form a chain: the document comes through DvCon_ID, the person through the
            // document's Perso_ID, and the company through the person's Firma_ID. Left outer joins
            // keep tblMglBc rows that lack any of these.
            s = s + " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                " left outer join tblKenZi on ID_KenZi = KenZi_ID ";
            //Hart codierter zusätzlicher Parametrisierter Filter
            if (parm1 != null)
            {
                // The ID is put into the text as a quoted literal with single quotes doubled, so
                // O'x becomes 'O''x'.
                if (DataIdTyp == "MNGBR")
                {
                    s = s + " where tblMngel.Beric_ID = '" + parm1?.ToString().Replace("'", "''") + "' ";

                }
                else if (DataIdTyp == "MNG")
                {
                    s = s + " where tblMngel.ID_Mngel = '" + parm1?.ToString().Replace("'", "''") + "' ";
                }
                else if (DataIdTyp == "BGB")
                {
                    s = s + " where tblBeghgMngel.Beghg_ID = '" + parm1?.ToString().Replace("'", "''") + "' ";
                }
                else if (addAufGwWhere)
                    s = s + " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;

            }
            else
                if (addAufGwWhere)
                s = s + " where tblMngel.AufGw_ID = @AufGwID ";

            // When an AufGw filter was added, the text holds a named parameter that the executing
            // command must supply.
            return s;
        }
        /// <summary>
        /// Builds the same column list and joins but never adds tblBeghgMngel. Its only filter is
        /// AufGw, taken from tblMglBc's own AufGw_ID.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string s = "";
            DataSet DatSetTab = fktGetTableDef();
            List<string> columnNames = new List<string> { "*" };
            if (DatSetTab.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < DatSetTab.Tables["Col"].Rows.Count; i++)
                {
                    string ColumnName = DatSetTab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(ColumnName))
                        columnNames.Add(ColumnName);
                }
            }
            s = "Select tblMglBc." + string.Join(", tblMglBc.", columnNames);
            s = s + " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont," +
                "tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID,  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart , tblMglBc.DvCon_ID ImageID";
            s = s + " from tblMglBc ";
            s = s + "left outer join tblMngel on ID_Mngel = Mngel_ID " +
                " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                " left outer join tblKenZi on ID_KenZi = KenZi_ID ";
            // Testing tblMglBc.AufGw_ID instead of tblMngel.AufGw_ID also filters rows whose
            // tblMngel join found no match.
            if (addAufGwWhere)
                  s = s + " where tblMglBc.AufGw_ID = " + eeAufGwPlaceholder;

            return s;
        }
        #endregion

        #region Declaration As DS-Dataset
        /// <summary>
        /// Returns a new DataSet on each call, so every query build above rebuilds the schema from
        /// scratch. Every "Col" and "Ref" row is linked to the single "Tab" row through that row's
        /// ID_Tables value.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet DS1 = new zClassDsEmptyTableDef();

            DataRow TabRow = DS1.Tables["Tab"].NewRow();
            TabRow["TableName"] = "tblMglBc";
            DS1.Tables["Tab"].Rows.Add(TabRow);

            DataRow NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "ID_MglBc";
            // Only ID_MglBc is flagged as the primary key, under the constraint name PK_tblMglBc.
            NewRow["isPK"] = "True";
            NewRow["PKname"] = "PK_tblMglBc";
            NewRow["ColumnType"] = "UNIQUEIDENTIFIER";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            // Length is 0 for the UNIQUEIDENTIFIER and BIT columns here; only VARCHAR and INT rows
            // carry nonzero lengths.
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "False";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "Mngel_ID";
            NewRow["ColumnType"] = "UNIQUEIDENTIFIER";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "True";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "Barcode";
            NewRow["ColumnType"] = "VARCHAR";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 50;
            NewRow["isNullable"] = "False";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "Titel";
            NewRow["ColumnType"] = "VARCHAR";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 100;
            NewRow["isNullable"] = "TRUE";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "Beschreibung";
            NewRow["ColumnType"] = "VARCHAR";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "TRUE";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "DvCon_ID";
            NewRow["ColumnType"] = "UNIQUEIDENTIFIER";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "TRUE";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "inFormular";
            NewRow["ColumnType"] = "BIT";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "False";
            // Defaults are stored as SQL expression text in parentheses, the form a CREATE TABLE
            // statement would use.
            NewRow["DefaultValue"] = "((0))";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "blanco";
            NewRow["ColumnType"] = "BIT";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "False";
            NewRow["DefaultValue"] = "((0))";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "AufGw_ID";
            NewRow["ColumnType"] = "INT";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 10;
            NewRow["isNullable"] = "True";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "printCount";
            NewRow["ColumnType"] = "INT";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 10;
            NewRow["isNullable"] = "True";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "MglTy_ID";
            NewRow["ColumnType"] = "INT";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 10;
            NewRow["isNullable"] = "true";
            DS1.Tables["Col"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Col"].NewRow();
            NewRow["ColumnName"] = "rowguid";
            NewRow["ColumnType"] = "UNIQUEIDENTIFIER";
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ColumnLength"] = 0;
            NewRow["isNullable"] = "False";
            // newsequentialid() is the SQL Server function that fills rowguid with increasing
            // GUIDs on insert.
            NewRow["DefaultValue"] = "(newsequentialid())";
            DS1.Tables["Col"].Rows.Add(NewRow);

            //==================Fremdschlüssel Definition
            NewRow = DS1.Tables["Ref"].NewRow();
            // Each "Ref" row pairs a local column with the referenced table and key column under a
            // named constraint, giving four foreign keys in all.
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ConstraintName"] = "FK_tblMglBc_tblMngel";
            NewRow["ColumnName"] = "Mngel_ID";
            NewRow["RefTableName"] = "tblMngel";
            NewRow["RefColumnName"] = "ID_Mngel";
            DS1.Tables["Ref"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Ref"].NewRow();
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ConstraintName"] = "FK_tblMglBc_tblDvCon";
            NewRow["ColumnName"] = "DvCon_ID";
            NewRow["RefTableName"] = "tblDvCon";
            NewRow["RefColumnName"] = "ID_DvCon";
            DS1.Tables["Ref"].Rows.Add(NewRow);

            NewRow = DS1.Tables["Ref"].NewRow();
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ConstraintName"] = "FK_tblMglBc_tblAuftrGwerk";
            NewRow["ColumnName"] = "AufGw_ID";
            NewRow["RefTableName"] = "tblAuftrGwerk";
            NewRow["RefColumnName"] = "ID_AufGw";
            DS1.Tables["Ref"].Rows.Add(NewRow);
            // MglTy_ID points to tblMngelTypen.ID_MglTy, so only type IDs present there are
            // accepted.
            NewRow = DS1.Tables["Ref"].NewRow();
            NewRow["Tables_ID"] = TabRow["ID_Tables"];
            NewRow["ConstraintName"] = "FK_tblMglBc_tblMngelTypen";
            NewRow["ColumnName"] = "MglTy_ID";
            NewRow["RefTableName"] = "tblMngelTypen";
            NewRow["RefColumnName"] = "ID_MglTy";
            DS1.Tables["Ref"].Rows.Add(NewRow);
            return DS1;
        }
        #endregion
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Holds the single name tblMngel, the table both queries left-join on Mngel_ID.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMngel" };
    }
}
