/*
 * Describes the table tblFirmaKommu in code and builds a SELECT statement over it. fktGetTableDef
 * fills a fresh zClassDsEmptyTableDef with one "Tab" row, eighteen "Col" rows and six "Ref" rows,
 * and each column and reference row carries the table row's ID_Tables in Tables_ID. Both query
 * builders call fktGetTableDef and read the column names back out of its "Col" table. They prefix
 * each name with the table name, then append six readable columns taken from left outer joins to
 * the company, address, person and status tables. The static ee fields hold the referenced table
 * names, a pipe-separated list of result column names and two further settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
#region "Temp File"

#region "Table"
    public static class chk_tblFirmaKommu
    {
        /// <summary>
        /// Returns a SELECT with no WHERE or ORDER BY. It lists the table's own columns as
        /// fktGetTableDef defines them, then six display columns resolved through joins, so a
        /// change to the column rows below changes the SELECT list on the next call.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Dieser Query liefert die Tabellenspalten wie sie in der Datenbank benannt sind

            string erg = "";

            System.Data.DataSet dsTableDef = fktGetTableDef();
            // Starts as "*" so that a definition without a "Col" table still gives a usable
            // statement, "Select tblFirmaKommu.*" followed by the display columns.
            List<string> colNames = new List<string>(new string[] { "*" });
            if (dsTableDef.Tables.Contains("Col")) // prüfen ob es die Spalten-Definition gibt
            {
                // Without clearing, the list would begin with "*" and then repeat every column by
                // name.
                colNames = new List<string>(); // '* löschen

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) // alle Spaltennamen der Tabelle 1 durchloufen
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated names are kept once, in first-seen order; the eighteen names
                    // defined below are distinct, so none is dropped.
                    if (!colNames.Contains(tmpColName))
                        colNames.Add(tmpColName); // Spaltenname noch nicht in der Liste, hinzufügen
                }
            }

            // String.Join puts ", tblFirmaKommu." only between names, so the first name gets its
            // prefix from the literal: "Select tblFirmaKommu.ID_FiKom, tblFirmaKommu.Firma_ID,
            // ..., tblFirmaKommu.WeSta_ID". A "Col" table with no rows would leave just "Select
            // tblFirmaKommu." with no column.
            erg = "Select tblFirmaKommu." + String.Join(", tblFirmaKommu.", colNames);

            // These six columns also appear by name in eeColumnDefinition. In T-SQL with default
            // settings, + on a NULL operand yields NULL. So when a left join finds no person, or
            // that person has no company row, Ersteller or PersonWiedervorlage is NULL rather than
            // partial text.
            erg += " ,fi.Name as Firma " +
 " ,ad.Zweigstellenname " +
 " ,pB.Name + ', ' + pb.Vorname + ' ('+pBfi.Name+')' as Ersteller " +
 " ,pK.Name + ', ' + pK.Vorname as PersonKontakt " +
 " ,pW.Name + ', ' + pw.Vorname + ' ('+pWfi.Name+')' as PersonWiedervorlage " +
 " ,st.Nr + ' - ' + st.Text as Status "; // Subselects der Fremdschluessel

            erg += " from tblFirmaKommu ";

            // Left outer joins keep every tblFirmaKommu row even when a key is NULL or has no
            // match. pBfi and pWfi join on pB.Firma_ID and pW.Firma_ID, so they must stay after
            // the pB and pW joins. tblPerso and tblFirma are each joined more than once, so every
            // join needs its own alias.
            erg += " left outer join tblFirma fi on fi.ID_Firma = tblFirmaKommu.Firma_ID " +
 " left outer join tblAdres ad on ad.ID_Adres = tblFirmaKommu.Adres_ID " +
 " left outer join tblPerso pB on pB.ID_Perso = tblFirmaKommu.Perso_ID_Bearb " +
 " left outer join tblFirma pBfi on pBfi.ID_Firma = pB.Firma_ID " +
 " left outer join tblPerso pK on pK.ID_Perso = tblFirmaKommu.Perso_ID_Kontakt " +
 " left outer join tblPerso pW on pW.ID_Perso = tblFirmaKommu.Perso_ID_Wiedervorlage " +
 " left outer join tblFirma pWfi on pWfi.ID_Firma = pW.Firma_ID " +
 " left outer join tblWebStatu st on st.ID_WeSta = tblFirmaKommu.WeSta_ID   "; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Produces the same columns, joins and order as fktGetSqlQuery. The only textual
        /// difference is that the first display column follows the table columns as ",fi.Name"
        /// without a leading space, which SQL reads the same way.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Dieser Query liefert die Tabellenspalten wie sie in der Datenbank benannt sind

            string erg = "";

            System.Data.DataSet dsTableDef = fktGetTableDef();
            List<string> colNames = new List<string>(new string[] { "*" });
            if (dsTableDef.Tables.Contains("Col")) // prüfen ob es die Spalten-Definition gibt
            {
                colNames = new List<string>(); // '* löschen

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++) // alle Spaltennamen der Tabelle 1 durchloufen
                {
                    string tmpColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(tmpColName))
                        colNames.Add(tmpColName); // Spaltenname noch nicht in der Liste, hinzufügen
                }
            }

            erg = "Select tblFirmaKommu." + String.Join(", tblFirmaKommu.", colNames);

            erg += "" +
 ",fi.Name as Firma " +
 " ,ad.Zweigstellenname " +
 " ,pB.Name + ', ' + pb.Vorname + ' ('+pBfi.Name+')' as Ersteller " +
 " ,pK.Name + ', ' + pK.Vorname as PersonKontakt " +
 " ,pW.Name + ', ' + pw.Vorname + ' ('+pWfi.Name+')' as PersonWiedervorlage " +
 " ,st.Nr + ' - ' + st.Text as Status "; // Subselects der Fremdschluessel

            erg += " from tblFirmaKommu ";

            erg += " left outer join tblFirma fi on fi.ID_Firma = tblFirmaKommu.Firma_ID " +
 " left outer join tblAdres ad on ad.ID_Adres = tblFirmaKommu.Adres_ID " +
 " left outer join tblPerso pB on pB.ID_Perso = tblFirmaKommu.Perso_ID_Bearb " +
 " left outer join tblFirma pBfi on pBfi.ID_Firma = pB.Firma_ID " +
 " left outer join tblPerso pK on pK.ID_Perso = tblFirmaKommu.Perso_ID_Kontakt " +
 " left outer join tblPerso pW on pW.ID_Perso = tblFirmaKommu.Perso_ID_Wiedervorlage " +
 " left outer join tblFirma pWfi on pWfi.ID_Firma = pW.Firma_ID " +
 " left outer join tblWebStatu st on st.ID_WeSta = tblFirmaKommu.WeSta_ID   "; // Fremdschlüssel
            return erg;
        }

        /// <summary>
        /// Builds the in-memory schema of tblFirmaKommu. "Tab" holds the table, "Col" holds one row
        /// per column with type, length, nullability and key data, and "Ref" holds one row per
        /// foreign key. Each call returns a new DataSet, so no caller sees another caller's
        /// changes.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet erg = new zClassDsEmptyTableDef();

            // Tabelle definieren
            DataRow dr = erg.Tables["Tab"].NewRow();
            // dr stays referenced after it is added so every later column and reference row can
            // copy its ID_Tables.
            dr["TableName"] = "tblFirmaKommu";
            erg.Tables["Tab"].Rows.Add(dr);
            // --Tabelle

            // Spalten der Tabelle definieren

            DataRow drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_FiKom";
            // isPK and isNullable are stored as text such as "True" or "False", not as bool
            // values; only this key column sets isPK and PKname.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblFirmaKommu";
            drCol["ColumnType"] = "INT";
            // Tables_ID is what ties a "Col" or "Ref" row to the "Tab" row; the same assignment is
            // repeated for every such row.
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // Identity with seed 1 and step 1, so generated keys run 1, 2, 3; no other column here
            // sets AutoIncStart or AutoInc.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // Firma_ID is the only foreign key column marked not nullable. Adres_ID,
            // Perso_ID_Kontakt, Perso_ID_Bearb, Perso_ID_Wiedervorlage and WeSta_ID all allow
            // NULL.
            drCol["isNullable"] = "False";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Adres_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Kontakt";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kontakt";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Telefon";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Fax";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Email";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 250;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Internet";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 250;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Position";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = dr["ID_Tables"];
            // The SMALLDATETIME and BIT columns carry ColumnLength 0 instead of a character count.
            // Datum is not nullable, unlike DatumWiedervorlage.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Bearb";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Stichwort";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DatumWiedervorlage";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Wiedervorlage";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WiedervorlageAktiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // DefaultValue holds the default expression as text and is set only on this column.
            drCol["DefaultValue"] = "((0))";

            erg.Tables["Col"].Rows.Add(drCol);

            drCol = erg.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WeSta_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";

            erg.Tables["Col"].Rows.Add(drCol);

            // --Spalte

            // FK-Definition

            DataRow drRef = erg.Tables["Ref"].NewRow();
            // Each "Ref" row says that ColumnName in this table points to RefColumnName in
            // RefTableName. For example, Adres_ID points to tblAdres.ID_Adres, the same pair the
            // query joins on as ad.
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFirmaKommu_tblAdres";
            drRef["ColumnName"] = "Adres_ID";
            drRef["RefTableName"] = "tblAdres";
            drRef["RefColumnName"] = "ID_Adres";
            erg.Tables["Ref"].Rows.Add(drRef);

            drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFirmaKommu_tblFirma";
            drRef["ColumnName"] = "Firma_ID";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            erg.Tables["Ref"].Rows.Add(drRef);

            drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            // Three constraints point to tblPerso.ID_Perso from different columns, and the
            // suffixes 1 and 2 keep their names distinct.
            drRef["ConstraintName"] = "FK_tblFirmaKommu_tblPerso";
            drRef["ColumnName"] = "Perso_ID_Wiedervorlage";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            erg.Tables["Ref"].Rows.Add(drRef);

            drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFirmaKommu_tblPerso1";
            drRef["ColumnName"] = "Perso_ID_Bearb";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            erg.Tables["Ref"].Rows.Add(drRef);

            drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFirmaKommu_tblPerso2";
            drRef["ColumnName"] = "Perso_ID_Kontakt";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            erg.Tables["Ref"].Rows.Add(drRef);

            drRef = erg.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblFirmaKommu_tblWebStatu";
            drRef["ColumnName"] = "WeSta_ID";
            drRef["RefTableName"] = "tblWebStatu";
            drRef["RefColumnName"] = "ID_WeSta";
            erg.Tables["Ref"].Rows.Add(drRef);
            // --FK

            return erg;
        }

        /// <summary>
        /// Names each table in the "Ref" rows once: six constraints but four tables, because
        /// tblPerso is referenced three times. The list is written out by hand, so adding a "Ref"
        /// row does not change it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblAdres", "tblFirma", "tblPerso", "tblWebStatu" });
        /// <summary>
        /// Seventeen result column names from fktGetSqlQuery, separated by '|'. They mix table
        /// columns such as Kontakt and Datum with display columns such as Firma and Ersteller, and
        /// leave out every ID and _ID key column.
        /// </summary>
        public static string eeColumnDefinition = "Firma|Zweigstellenname|PersonKontakt|Kontakt|Position|Telefon|Fax|Email|Internet|Stichwort|Bemerkung|Status|PersonWiedervorlage|DatumWiedervorlage|WiedervorlageAktiv|Ersteller|Datum";
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;

    }
#endregion

#region "Conv"

#endregion

#region "View"

#endregion

#region "StoredProdedure"





#endregion

#region "Function"



#endregion

#region "Description"

#region "TableDescriptionUser"

#endregion

#region "ColumnDescriptionUser"

#endregion

#region "StoredProcedureDescription"

#endregion

#region "FunctionDescription"

#endregion

#endregion

#endregion
}
