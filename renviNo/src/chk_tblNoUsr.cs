/*
 * Describes the tblNoUsr table as a DataSet of Tab, Col and Ref rows and builds a select statement
 * from that description. fktGetTableDef fills an empty table-definition set with one Tab row, four
 * Col rows and three Ref rows. Both query builders call it, take the distinct Col names in row
 * order and prefix each with tblNoUsr. They then append a company name and a formatted person name
 * taken from left outer joins. The static fields hold related names for other code to read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Schema;

namespace renviNo
{
    public static class chk_tblNoUsr
    {
        /// <summary>
        /// Builds the select text without running it, and the result stops after the joins. With
        /// the four Col rows the list becomes tblNoUsr.ID_NoUsr, tblNoUsr.Notes_ID,
        /// tblNoUsr.Perso_ID, tblNoUsr.Firma_ID.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            DataSet zTableDef = fktGetTableDef();
            // The star is kept only if the definition has no Col table; otherwise it is replaced
            // by the explicit column list.
            List<string> columns = new List<string>() { "*" };


            if (zTableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();

                for (int i = 0; i < zTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string v = zTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name already collected, so a repeated Col row yields one select
                    // column and its first occurrence fixes the order.
                    if (!columns.Contains(v)) columns.Add(v);
                }
            }



            cmd = $"Select tblNoUsr.{string.Join(", tblNoUsr.", columns)}";
            // PersonName joins the surname, the first name and the name of the person's own
            // company in brackets; surname X, first name Y and company Z give 'X, Y (Z)'.
            cmd += ",tblFirma.Name as FirmaName  , tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+pf.Name+')' as PersonName ";
            cmd += " from tblNoUsr ";
            // tblFirma is joined twice: directly on the row's Firma_ID for FirmaName, and as alias
            // pf on the person's Firma_ID for the bracketed company. Left outer joins keep rows
            // whose Perso_ID or Firma_ID is null, and the joined names are then null.
            cmd += "left outer join tblFirma on ID_Firma = Firma_ID  left outer join tblPerso on ID_Perso = Perso_ID  left outer join tblFirma pf on pf.ID_Firma = tblPerso.Firma_ID ";

            return cmd;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, step for step.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string cmd = "";

            DataSet zTableDef = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };


            if (zTableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();

                for (int i = 0; i < zTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string v = zTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(v)) columns.Add(v);
                }
            }



            cmd = $"Select tblNoUsr.{string.Join(", tblNoUsr.", columns)}";
            cmd += ",tblFirma.Name as FirmaName  , tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+pf.Name+')' as PersonName ";
            cmd += " from tblNoUsr ";
            cmd += "left outer join tblFirma on ID_Firma = Firma_ID  left outer join tblPerso on ID_Perso = Perso_ID  left outer join tblFirma pf on pf.ID_Firma = tblPerso.Firma_ID ";




            return cmd;
        }


        /// <summary>
        /// Builds a new set on every call, so a caller can change the returned rows without
        /// affecting later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet zTableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = zTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblNoUsr";
            zTableDef.Tables["Tab"].Rows.Add(rowTab);
            DataRow rowRef;
            DataRow rowCol;

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_NoUsr";
            // Only the key column gets isPK, PKname and the AutoIncStart and AutoInc pair, both
            // set to 1.
            rowCol["isPK"] = "True";
            rowCol["PKname"] = "PK_tblNoUsr";
            rowCol["ColumnType"] = "INT";
            // Tables_ID is read from the Tab row after that row was added, so each Col and Ref row
            // carries whatever ID_Tables the Tab row holds at that point.
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Notes_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // Perso_ID and Firma_ID are nullable, unlike Notes_ID, which matches the left outer
            // joins that keep rows where these are null.
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = zTableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Firma_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            zTableDef.Tables["Col"].Rows.Add(rowCol);

            // Each Ref row names the foreign key column in this table and the table and column it
            // points to. Notes_ID points to tblNotes but is not joined in the query.
            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFirma_tblNoUsr";
            rowRef["ColumnName"] = "Firma_ID";
            rowRef["RefTableName"] = "tblFirma";
            rowRef["RefColumnName"] = "ID_Firma";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblNoUsr";
            rowRef["ColumnName"] = "Perso_ID";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            rowRef = zTableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblNotes_tblNoUsr";
            rowRef["ColumnName"] = "Notes_ID";
            rowRef["RefTableName"] = "tblNotes";
            rowRef["RefColumnName"] = "ID_Notes";
            zTableDef.Tables["Ref"].Rows.Add(rowRef);

            return zTableDef;

        }


        /// <summary>
        /// Names the three tables that the Ref rows point to, in a different order from those rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
            {"tblFirma"},
            {"tblPerso"},
            {"tblNotes"},
        };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "SQL_Table_Notizen_user";
        public static string eeColumnDefinition;
    }
}
