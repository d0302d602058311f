/*
 * Describes the tblLanguLabel table, with seven columns and four foreign keys, as a definition
 * DataSet and builds two SELECT texts from it. fktGetTableDef fills a fresh zClassDsEmptyTableDef,
 * and both query methods read its Col rows to form the qualified column list. fktGetSqlQuery adds
 * Sprache and SprachKürzel from tblLangu through a left outer join on Langu_ID.
 * fktGetAlternateSqlQuery returns the table's own columns only. Neither method adds a WHERE clause
 * or uses the AufGw placeholder.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLanguLabel
    {
        #region funktionen 

        /// <summary>
        /// die SQL-Query für diese Tabelle
        /// </summary>
        /// <param name="addAufGwWhere">Optionaler Filter</param>
        /// <param name="param">In der Query verwendete Parameter</param>
        /// <returns>SQL-Querystring</returns>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {

            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            DataSet dsTemp = fktGetTableDef();

            // Column names come from the Col rows in order, with repeats skipped. "*" is kept only
            // when no Col table exists.
            List<string> columns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }
            // The join condition is unqualified. By the two definitions, ID_Langu exists only in
            // tblLangu and Langu_ID only in tblLanguLabel, so each name resolves to one table. The
            // left outer join keeps labels whose Langu_ID finds no tblLangu row, leaving Sprache
            // and SprachKürzel NULL. The list runs from tblLanguLabel.ID_LanLa to
            // tblLanguLabel.Gwerk_ID before the two tblLangu columns.
            string ee = "Select tblLanguLabel." + string.Join(", tblLanguLabel.", columns) + "" +
                " , tblLangu.Sprache, tblLangu.SprachKürzel " +
                " from tblLanguLabel " +
                "  left outer join tblLangu on ID_Langu = Langu_ID ";

            eeTempQuery = ee;
            return eeTempQuery;
        }
        /// <summary>
        /// Uses the same column list as fktGetSqlQuery but without the tblLangu join, so the result
        /// holds only the seven tblLanguLabel columns.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {

            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            DataSet dsTemp = fktGetTableDef();

            List<string> columns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }
            string ee = "Select tblLanguLabel." + string.Join(", tblLanguLabel.", columns) + "" +
                " from tblLanguLabel ";

            eeTempQuery = ee;
            return eeTempQuery;
        }

        /// <summary>
        /// Überschreibung der DefinitionsTabelle vom Datenmodell für diese spezielle Tabelle
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // A new definition DataSet is created per call. Every Col and Ref row is tied to the
            // single Tab row through its ID_Tables.
            System.Data.DataSet dsDatenmodell = new zClassDsEmptyTableDef();

            //Ergänzung der Tabelle in der Tabellendefinition
            DataRow dr = dsDatenmodell.Tables["Tab"].NewRow();
            dr["TableName"] = "tblLanguLabel";
            dsDatenmodell.Tables["Tab"].Rows.Add(dr);

            //Ergänzung der Columns in der Tabellendefinition
            DataRow drC = dsDatenmodell.Tables["Col"].NewRow();
            {
                // This is the primary key row, the only one carrying isPK, PKname and the
                // auto-increment start and step.
                drC["ColumnName"] = "ID_LanLa";
                drC["isPK"] = true;
                drC["PKname"] = "PK_tblLanguLabel";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                drC["AutoIncStart"] = 630000000;
                drC["AutoInc"] = 1;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                // Langu_ID and Label_ID are non-nullable, so every label row names both a language
                // and a label. Firma_ID and Gwerk_ID are nullable references.
                drC["ColumnName"] = "Langu_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Label_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Firma_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                // Übersetzung allows 2000 characters, the longest length in this definition, while
                // ControlID allows 100.
                drC["ColumnName"] = "Übersetzung";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 2000;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "ControlID";
                drC["ColumnType"] = "VARCHAR";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 100;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Gwerk_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);
            }

            //Ergänzung der Referencen in der Tabellendefinition
            DataRow drRef = dsDatenmodell.Tables["Ref"].NewRow();
            {
                // The four Ref rows cover Gwerk_ID, Langu_ID, Label_ID and Firma_ID. Übersetzung
                // and ControlID are plain data columns with no reference.
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLanguLabel_tblGwerk";
                drRef["ColumnName"] = "Gwerk_ID";
                drRef["RefTableName"] = "tblGwerk";
                drRef["RefColumnName"] = "ID_Gwerk";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLanguLabel_tblLangu";
                drRef["ColumnName"] = "Langu_ID";
                drRef["RefTableName"] = "tblLangu";
                drRef["RefColumnName"] = "ID_Langu";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLanguLabel_tblLabel";
                drRef["ColumnName"] = "Label_ID";
                drRef["RefTableName"] = "tblLabel";
                drRef["RefColumnName"] = "ID_Label";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLanguLabel_tblFirma";
                drRef["ColumnName"] = "Firma_ID";
                drRef["RefTableName"] = "tblFirma";
                drRef["RefColumnName"] = "ID_Firma";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);
            }





            // The RefTableName values match eeListReferenceTables below in name and order:
            // tblGwerk, tblLangu, tblLabel, tblFirma.
            return dsDatenmodell;
        }
        #endregion
        /// <summary>
        /// Liste der zu referenzierenden Tabellen
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string> { "tblGwerk", "tblLangu", "tblLabel", "tblFirma" };

        /// <summary>
        /// der verwendete Platzhalter 
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// die Benutzerdefinierten Änderungen der des Tabellen Namens
        /// </summary>
        public static string eeTableNameUserDescription = null;


        /// <summary>
        /// die Benutzerdefinierten Änderungen der der Colum Namen
        /// </summary>
        public static string eeColumnDefinition = null;

    }//end class
}//end namespace
