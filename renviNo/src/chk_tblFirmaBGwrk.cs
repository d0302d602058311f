/*
 * Describes the link table tblFirmaBGwrk in memory and builds a plain SELECT over its own columns.
 * Both query builders read the column names from fktGetTableDef, prefix each with the table name
 * and add only the from clause, with no joins and no filter. The definition holds two key columns,
 * Firma_ID and BGwrk_ID, and foreign key rows to tblBimGwerk and tblFirma. eeListReferenceTables
 * names those same two tables in the same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblFirmaBGwrk
    {
        /// <summary>
        /// Liefert den string für select.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strT = "";
            DataSet dsColumns = fktGetTableDef();
            // Only a missing "Col" table leaves this "*", and the statement then reads "Select
            // tblFirmaBGwrk.* from tblFirmaBGwrk ".
            List<string> cols = new List<string> { "*" };
            if (dsColumns.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iCol = 0; iCol < dsColumns.Tables["Col"].Rows.Count; iCol++)
                {
                    string strColumnName = dsColumns.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // Names are taken in definition order, and a name already in the list is not
                    // added again.
                    if (!cols.Contains(strColumnName)) cols.Add(strColumnName);
                }
            }
            // With the two defined columns this gives "Select tblFirmaBGwrk.Firma_ID,
            // tblFirmaBGwrk.BGwrk_ID", and the from clause is appended to that.
            strT = "Select tblFirmaBGwrk." + string.Join(", tblFirmaBGwrk.", cols);


            strT += " from tblFirmaBGwrk ";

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
            strT = "Select tblFirmaBGwrk." + string.Join(", tblFirmaBGwrk.", cols);


            strT += " from tblFirmaBGwrk ";

            return strT;

        }//Funktion

        /// <summary>
        /// Alle Columns der Tabelle tblFirmaBGwrk
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            // The column and reference rows below copy ID_Tables from this single "Tab" row, which
            // ties them to tblFirmaBGwrk.
            DataRow drWrk = ds.Tables["Tab"].NewRow();
            drWrk["TableName"] = "tblFirmaBGwrk";
            ds.Tables["Tab"].Rows.Add(drWrk);


            //Column tblFirmaBGwrk.Firma_ID:INT isPK:True isNullable:False isUnique:False 
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID";
            // Both columns share the PKname PK_tblFirmaBGwrk, so the pair Firma_ID, BGwrk_ID is
            // the key and the same pair cannot occur twice.
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblFirmaBGwrk";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);


            //Column tblFirmaBGwrk.BGwrk_ID:INT isPK:True isNullable:False isUnique:False 
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "BGwrk_ID";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblFirmaBGwrk";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drWrk["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(drCol);


            // Add Constraint
            //Referenz auf tblBimGwerk
            DataRow drRefT = ds.Tables["Ref"].NewRow();
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            // Each Ref row maps a local column to its referenced table and column. Here BGwrk_ID
            // points to tblBimGwerk.ID_BGwrk.
            drRefT["ConstraintName"] = "FK_tblBimGwerk_tblFirmaBGwrk";
            drRefT["ColumnName"] = "BGwrk_ID";
            drRefT["RefTableName"] = "tblBimGwerk";
            drRefT["RefColumnName"] = "ID_BGwrk";
            ds.Tables["Ref"].Rows.Add(drRefT);

            //Referenz auf tblFirma
            drRefT = ds.Tables["Ref"].NewRow();
            // The second reference maps Firma_ID to tblFirma.ID_Firma, matching the second entry
            // of eeListReferenceTables.
            drRefT["Tables_ID"] = drWrk["ID_Tables"];
            drRefT["ConstraintName"] = "FK_tblFirma_tblFirmaBGwrk";
            drRefT["ColumnName"] = "Firma_ID";
            drRefT["RefTableName"] = "tblFirma";
            drRefT["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(drRefT);
            

            return ds;
        }

        /// <summary>
        /// Liste der vom JSON-Dokument referenzierten Tabellen
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblBimGwerk", "tblFirma" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// Beschreibung der Table Columns wenn das JSON-Dokument ein Column-Array enthält
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
