/*
 * Describes tblFirmaFiKat, which ties a company to a category within one order trade, and builds a
 * SELECT over the table's own columns. Both query builders read the column names from
 * fktGetTableDef and prefix them with the table name. By default they restrict the rows by
 * AufGw_ID to the parameter named in eeAufGwPlaceholder. The rows have their own auto-incremented
 * key, ID_FiFKa, and foreign key rows lead to tblFirma, tblFiKat and tblAuftrGwerk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblFirmaFiKat
    {
        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strT = "";
            DataSet dsColumns = fktGetTableDef();
            // The "*" fallback applies only when the definition has no "Col" table.
            List<string> cols = new List<string> { "*" };
            if (dsColumns.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iCol = 0; iCol < dsColumns.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColumnName = dsColumns.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!cols.Contains(strColumnName)) cols.Add(strColumnName);
                }
            }
            // With the five defined columns, the select lists ID_FiFKa, Firma_ID, FiKat_ID,
            // AufGw_ID and rowguid, each with the tblFirmaFiKat prefix, in definition order.
            strT = "Select tblFirmaFiKat." + string.Join(", tblFirmaFiKat.", cols);


            // With addAufGwWhere only the rows of the order trade in the placeholder are returned.
            strT += " from tblFirmaFiKat ";
            // The statement carries the parameter name, not a value, so the order trade ID must be
            // bound before it runs. With false, all rows come back. eeAufGwPlaceholder is read at
            // call time.
            if (addAufGwWhere) strT += " where tblFirmaFiKat.AufGw_ID = " + eeAufGwPlaceholder;

            return strT;

        }//Funktion



        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strT = "";
            // Builds the same statement as fktGetSqlQuery from a freshly built definition.
            DataSet dsColumns = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (dsColumns.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iCol = 0; iCol < dsColumns.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColumnName = dsColumns.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!cols.Contains(strColumnName)) cols.Add(strColumnName);
                }
            }
            strT = "Select tblFirmaFiKat." + string.Join(", tblFirmaFiKat.", cols);


            strT += " from tblFirmaFiKat ";
            if (addAufGwWhere) strT += " where tblFirmaFiKat.AufGw_ID = " + eeAufGwPlaceholder;

            return strT;

        }//Funktion

        /// <summary>
        /// Alle Columns der Tabelle tblFirmaFiKat
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            // All column and reference rows below copy ID_Tables from this "Tab" row.
            DataRow drWrk = ds.Tables["Tab"].NewRow();
            drWrk["TableName"] = "tblFirmaFiKat";
            ds.Tables["Tab"].Rows.Add(drWrk);


            //Column tblFirmaFiKat.ID_FiFKa:INT isPK:True isNullable:False isUnique:False 
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_FiFKa";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblFimaFiKatAg";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // Identity settings: values start at 1 and grow by 1, so the first three rows get 1, 2
            // and 3.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFiKat.Firma_ID:INT isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            // Firma_ID, FiKat_ID and AufGw_ID are not marked as key columns here, so nothing in
            // this definition stops the same three values from appearing in several rows, each
            // with its own ID_FiFKa.
            drCol["ColumnName"] = "Firma_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFiKat.FiKat_ID:INT isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "FiKat_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaFiKat.AufGw_ID:INT isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column rowguid:uniqueidentifier isPK: isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // The default is stored as SQL expression text, parentheses included.
            drCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drCol);


            // Add Constraint
            //Referenz auf tblFirma
            DataRow drRefT = ds.Tables["Ref"].NewRow();
            // Three Ref rows follow, one per foreign key column, in the same order as the tables
            // in eeListReferenceTables.
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaFiKatAg_tblFirma";
            drRefT["ColumnName"] = "Firma_ID";
            drRefT["RefTableName"] = "tblFirma";
            drRefT["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblFiKat
            drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaFiKatAg_tblFiKat";
            drRefT["ColumnName"] = "FiKat_ID";
            drRefT["RefTableName"] = "tblFiKat";
            drRefT["RefColumnName"] = "ID_FiKat";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblAuftrGwerk
            drRefT = ds.Tables["Ref"].NewRow();
            // AufGw_ID, the column used by the query filter, references tblAuftrGwerk.ID_AufGw.
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirmaFiKatAg_tblAuftrGwerk";
            drRefT["ColumnName"] = "AufGw_ID";
            drRefT["RefTableName"] = "tblAuftrGwerk";
            drRefT["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRefT);


            return ds;
        }

        /// <summary>
        /// Liste der vom JSON-Dokument referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblFirma", "tblFiKat", "tblAuftrGwerk" };
        /// <summary>
        /// Parameter name used in the AufGw_ID filter of both query builders.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// Beschreibung der Table Columns wenn das JSON-Dokument ein Column-Array enthält
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
