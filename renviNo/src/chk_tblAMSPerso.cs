/*
 * Describes the tblAMSPerso table, which pairs a tblAMsgS row and a tblPerso row with a NoMsg bit,
 * and builds select statements over it. fktGetTableDef returns a definition DataSet with four
 * columns and two foreign keys. Both query builders read its Col rows to list the table's own
 * columns. They then append left joins that add the message's Bezeichnung and a formatted person
 * label. When addAufGwWhere is true, the text ends in a filter comparing tblAMsgS.AufGw_ID with
 * the @AufGwID parameter name, which the executing command has to bind.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblAMSPerso
    {
        /// <summary>
        /// Differs from fktGetAlternateSqlQuery only by also selecting tblAMsgS.AufGw_ID. With
        /// addAufGwWhere false, the text ends after the last join and covers the rows for every
        /// AufGw_ID.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();

            List<string> listColumns = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) // only test columnnames if table definition set has been created
            {
                listColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++) // loop all columns
                {
                    string strColumnName = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString(); // get column name
                    if (!listColumns.Contains(strColumnName))
                        listColumns.Add(strColumnName); // add column name to list
                }
            }
            // header for column content
            sqlQuery = "Select " + " tblAMSPerso." + string.Join(", tblAMSPerso.", listColumns);

            // add columns of referenced tables
            sqlQuery += " ,tblAMsgS.Bezeichnung as Benachrichtigung, tblPerso.Name + ', ' + tblPerso.Vorname + ' ['+tblFirma.FirmaKuerzel+']' as Person, tblAMsgS.AufGw_ID  ";
            // The Person label is built as Name, Vorname [FirmaKuerzel]. For example, Name "N",
            // Vorname "V" and FirmaKuerzel "F" give "N, V [F]". With the + operator, a NULL part
            // such as a missing firm normally turns the whole label NULL.
            sqlQuery += " from tblAMSPerso ";
            // Left joins keep every tblAMSPerso row even when its message, person or firm is
            // missing. The unqualified names ID_AMsgS, AMsgS_ID, ID_Firma and Firma_ID resolve
            // only while each exists in just one joined table. Adding a same-named column to
            // another joined table makes the query ambiguous.
            sqlQuery += " left join tblAMsgS on ID_AMsgS = AMsgS_ID ";
            sqlQuery += " left join tblPerso on tblAMSPerso.Perso_ID = tblPerso.ID_Perso ";
            sqlQuery += " left join tblFirma on ID_Firma = Firma_ID ";
            // The filter reads the left-joined tblAMsgS. A row without a matching message has NULL
            // there, so it is dropped whenever the filter is added.
            if (addAufGwWhere) sqlQuery += " where tblAMsgS.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Uses the same joins and optional filter as fktGetSqlQuery, but the select list has no
        /// tblAMsgS.AufGw_ID column.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();

            List<string> listColumns = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) // only test columnnames if table definition set has been created
            {
                listColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++) // loop all columns
                {
                    string strColumnName = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString(); // get column name
                    if (!listColumns.Contains(strColumnName))
                        listColumns.Add(strColumnName); // add column name to list
                }
            }
            // header for column content
            sqlQuery = "Select " + " tblAMSPerso." + string.Join(", tblAMSPerso.", listColumns);

            // add columns of referenced tables
            sqlQuery += " ,tblAMsgS.Bezeichnung as Benachrichtigung, tblPerso.Name + ', ' + tblPerso.Vorname + ' ['+tblFirma.FirmaKuerzel+']' as Person ";
            sqlQuery += " from tblAMSPerso ";
            sqlQuery += " left join tblAMsgS on ID_AMsgS = AMsgS_ID ";
            sqlQuery += " left join tblPerso on tblAMSPerso.Perso_ID = tblPerso.ID_Perso ";
            sqlQuery += " left join tblFirma on ID_Firma = Firma_ID ";
            if (addAufGwWhere) sqlQuery += " where tblAMsgS.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }


        /// <summary>
        /// Builds a new definition on each call: one Tab row, four Col rows and two Ref rows, all
        /// tied to the Tab row through Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // generate new table
            DataRow drTables = dsTableDef.Tables["Tab"].NewRow();
            drTables["TableName"] = "tblAMSPerso";
            dsTableDef.Tables["Tab"].Rows.Add(drTables);

            // add column 'ID_AMSPe' to columns table
            DataRow drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ID_AMSPe";
            drColumns["isPK"] = "TRUE";
            drColumns["PKname"] = "PK_tblAMSPerso";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";
            // The identity starts at 162000000 and steps by 1.
            drColumns["AutoIncStart"] = 162000000;
            drColumns["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'AMsgS_ID' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "AMsgS_ID";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Perso_ID' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // Perso_ID and AMsgS_ID are both non-nullable, so every row has to name a person and a
            // message.
            drColumns["ColumnName"] = "Perso_ID";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'NoMsg' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "NoMsg";
            // NoMsg is a non-nullable BIT with ColumnLength 0 and no DefaultValue in this
            // definition.
            drColumns["ColumnType"] = "BIT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add foreign key constraints to referenced table
            DataRow drConstraints = dsTableDef.Tables["Ref"].NewRow();
            drConstraints["Tables_ID"] = drTables["ID_Tables"];
            drConstraints["ConstraintName"] = "FK_tblPerso_tblAMSPerso";
            drConstraints["ColumnName"] = "Perso_ID";
            drConstraints["RefTableName"] = "tblPerso";
            drConstraints["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(drConstraints);

            drConstraints = dsTableDef.Tables["Ref"].NewRow();
            drConstraints["Tables_ID"] = drTables["ID_Tables"];
            drConstraints["ConstraintName"] = "FK_tblAMSPerso_tblAMsgS";
            drConstraints["ColumnName"] = "AMsgS_ID";
            drConstraints["RefTableName"] = "tblAMsgS";
            drConstraints["RefColumnName"] = "ID_AMsgS";
            dsTableDef.Tables["Ref"].Rows.Add(drConstraints);

            return dsTableDef;
        }

        // List of tables that need to be created before this table is created 
        public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblAMsgS" };

        // Formatting   -----------------------------------------------------------------------------------------------------------
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
