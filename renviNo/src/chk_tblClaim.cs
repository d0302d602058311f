/*
 * Describes the tblClaim table as data and turns that description into a SELECT statement.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row naming the table, one Col row
 * per column carrying type, length, nullability and key flags, and one Ref row per foreign key.
 * Both query builders call fktGetTableDef on every call, read the ColumnName values from its Col
 * table in row order and prefix each with the table name. The column order of the generated query
 * therefore follows the order in which the Col rows are added. The static fields list the
 * referenced tables and hold fixed strings for callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblClaim
    {
        /// <summary>
        /// Returns the column-qualified SELECT for tblClaim with no WHERE clause. With the thirteen
        /// Col rows below, it yields "Select tblClaim.ID_Claim, tblClaim.Nummer, ... ,
        /// tblClaim.WeSta_ID_Ursache from tblClaim ", which ends in a space after the table name.
        /// The definition is rebuilt on each call, so nothing is cached between calls.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            // This list falls back to a single "*" when the definition has no Col table, which
            // gives "Select tblClaim.* from tblClaim ".
            List<string> sListColumnNames = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                sListColumnNames = new List<string>();
                // Walks the Col rows in insertion order. The Contains check keeps only the first
                // occurrence of a repeated name, so a column defined twice still appears once in
                // the select list.
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            // string.Join places ", tblClaim." between names and the leading "tblClaim." covers
            // the first one. For example, ["ID_Claim", "Nummer"] becomes "Select
            // tblClaim.ID_Claim, tblClaim.Nummer".
            sSqlQuery = "Select tblClaim." + string.Join(", tblClaim.", sListColumnNames);

            sSqlQuery += " from tblClaim ";

            
            return sSqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery by the same steps. A change to how one builder
        /// collects or joins columns has to be repeated in the other to keep both results equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sSqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();
            List<string> sListColumnNames = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                sListColumnNames = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!sListColumnNames.Contains(sColName)) sListColumnNames.Add(sColName);
                }
            }

            sSqlQuery = "Select tblClaim." + string.Join(", tblClaim.", sListColumnNames);

            sSqlQuery += " from tblClaim ";

            return sSqlQuery;
        }



        public static DataSet fktGetTableDef()
        {
            // Starts from a new zClassDsEmptyTableDef on each call, so every caller gets its own
            // DataSet and can change it without affecting later calls.
            DataSet ds = new zClassDsEmptyTableDef();
           
            //Erstelle Tabellenvorlage für Tabelle tblClaim
            DataRow drEditTabDef = ds.Tables["Tab"].NewRow();
            drEditTabDef["TableName"] = "tblClaim";
            // The Tab row is added before any Col or Ref row. Every later row copies this row's
            // ID_Tables value into Tables_ID, which ties each column and foreign key to this one
            // table row.
            ds.Tables["Tab"].Rows.Add(drEditTabDef);

            //Column ID_Claim
            DataRow drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "ID_Claim";
            // isPK and PKname are set only on this key column, and the other Col rows leave them
            // unset. The flags are assigned as the strings "TRUE"/"FALSE", not as booleans.
            drEditColDef["isPK"] = "TRUE";
            drEditColDef["PKname"] = "PK__tblClaim__D7CFAB029FD46C2D";
            drEditColDef["ColumnType"] = "UNIQUEIDENTIFIER";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            // ColumnLength is 0 here and on the SMALLDATETIME columns, while every INT column in
            // this table carries 10.
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Nummer
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Nummer";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "FALSE";          
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Thema
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Thema";
            drEditColDef["ColumnType"] = "VARCHAR";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column AufGw_ID
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "AufGw_ID";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Datum
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Datum";
            drEditColDef["ColumnType"] = "SMALLDATETIME";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column WeSta_ID
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "WeSta_ID";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            // WeSta_ID may be NULL, whereas WeSta_ID_Ursache, which references the same
            // tblWebStatu key, is defined as not nullable.
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Perso_ID_Verantw
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Perso_ID_Verantw";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Perso_ID_Ersteller
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Perso_ID_Ersteller";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Firma_ID_Verursacher
            drEditColDef = ds.Tables["Col"].NewRow();
            // Three columns point at tblFirma.ID_Firma, one per role, and each of them is
            // nullable.
            drEditColDef["ColumnName"] = "Firma_ID_Verursacher";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Firma_ID_Subverursacher
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Firma_ID_Subverursacher";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Firma_ID_Antragsteller
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Firma_ID_Antragsteller";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column Datum_Frist
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "Datum_Frist";
            drEditColDef["ColumnType"] = "SMALLDATETIME";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 0;
            drEditColDef["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            //Column WeSta_ID_Ursache
            drEditColDef = ds.Tables["Col"].NewRow();
            drEditColDef["ColumnName"] = "WeSta_ID_Ursache";
            drEditColDef["ColumnType"] = "INT";
            drEditColDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditColDef["ColumnLength"] = 10;
            drEditColDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drEditColDef);

            

            //FK__tblClaim__Firma___002431E5
            DataRow drEditRefDef = ds.Tables["Ref"].NewRow();
            // Each Ref row names a local column in ColumnName and its target in
            // RefTableName/RefColumnName, under the constraint name in ConstraintName. Eight such
            // rows follow: three to tblFirma, two to tblPerso, two to tblWebStatu and one to
            // tblAuftrGwerk.
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__Firma___002431E5";
            drEditRefDef["ColumnName"] = "Firma_ID_Verursacher";
            drEditRefDef["RefTableName"] = "tblFirma";
            drEditRefDef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__Firma___5B23F077
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__Firma___5B23F077";
            drEditRefDef["ColumnName"] = "Firma_ID_Subverursacher";
            drEditRefDef["RefTableName"] = "tblFirma";
            drEditRefDef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__Firma___6CFC80A2
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__Firma___6CFC80A2";
            drEditRefDef["ColumnName"] = "Firma_ID_Antragsteller";
            drEditRefDef["RefTableName"] = "tblFirma";
            drEditRefDef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__Perso___389D9532
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__Perso___389D9532";
            drEditRefDef["ColumnName"] = "Perso_ID_Verantw";
            drEditRefDef["RefTableName"] = "tblPerso";
            drEditRefDef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__Perso___3991B96B
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__Perso___3991B96B";
            drEditRefDef["ColumnName"] = "Perso_ID_Ersteller";
            drEditRefDef["RefTableName"] = "tblPerso";
            drEditRefDef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__WeSta___3A85DDA4
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__WeSta___3A85DDA4";
            drEditRefDef["ColumnName"] = "WeSta_ID";
            drEditRefDef["RefTableName"] = "tblWebStatu";
            drEditRefDef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__AufGw___3C6E2616
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__AufGw___3C6E2616";
            // AufGw_ID is the only link to tblAuftrGwerk and is defined as not nullable, so every
            // row of this definition requires a value for it.
            drEditRefDef["ColumnName"] = "AufGw_ID";
            drEditRefDef["RefTableName"] = "tblAuftrGwerk";
            drEditRefDef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);

            //FK__tblClaim__WeSta___7F300DAC
            drEditRefDef = ds.Tables["Ref"].NewRow();
            drEditRefDef["Tables_ID"] = drEditTabDef["ID_Tables"];
            drEditRefDef["ConstraintName"] = "FK__tblClaim__WeSta___7F300DAC";
            drEditRefDef["ColumnName"] = "WeSta_ID_Ursache";
            drEditRefDef["RefTableName"] = "tblWebStatu";
            drEditRefDef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(drEditRefDef);


            // The returned DataSet holds one Tab row, thirteen Col rows and eight Ref rows.
            return ds;
        }


        /// <summary>
        /// Names each distinct RefTableName from the Ref rows once, so the eight foreign keys
        /// collapse to these four tables. A Ref row that targets a new table needs a matching entry
        /// here to keep the two in step.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
            "tblFirma",
            "tblPerso",
            "tblWebStatu",
            "tblAuftrGwerk",           
        };

        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both description fields are left null, so any code reading them must handle null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
