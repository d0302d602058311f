/*
 * Describes the table tblPrintEmpfa as data and builds a select statement from it. fktGetTableDef
 * fills a new definition DataSet with the table row, twelve columns and nine foreign keys. Several
 * of these keys point at the same table through separate columns. Both query builders list all
 * twelve columns in definition order after "Select tblPrintEmpfa." and end with " from
 * tblPrintEmpfa ", with no where clause for any arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrintEmpfa
    {

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                // The Col rows replace the "*" start, and a repeated name is kept only once, at
                // its first position.
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            // With twelve names, the separator ", tblPrintEmpfa." appears eleven times between
            // them.
            sqlQuery_return =
                "Select tblPrintEmpfa."
                + string.Join(", tblPrintEmpfa.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrintEmpfa "
               ;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Returns the same string as fktGetSqlQuery. Neither argument changes it.
            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            sqlQuery_return =
                "Select tblPrintEmpfa."
                + string.Join(", tblPrintEmpfa.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrintEmpfa "
               ;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }


        /// <summary>
        /// Each referenced table appears once, although the Ref rows point at tblPerso three times
        /// and at tblFirma and tblGroup twice each. Nine Ref rows therefore map onto these five
        /// names.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPrint", "tblPerso", "tblFirma", "tblGroup", "tblMailMsges"
        };

        /// <summary>
        /// gibt einen leeren DataSet mit der entsprechenden Tabellenstruktur zurück
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            // Columns are added in the order that becomes the select order, and the Ref rows
            // follow all Col rows.
            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow tblTab = dsReturn.Tables["Tab"].NewRow();
            tblTab["TableName"] = "tblPrintEmpfa";
            dsReturn.Tables["Tab"].Rows.Add(tblTab);
            DataRow tblCol = dsReturn.Tables["Col"].NewRow();
            // Only ID_PrEmp is the key and sets AutoIncStart and AutoInc, both 1. Print_ID is the
            // only other non-nullable column.
            tblCol["ColumnName"] = "ID_PrEmp";
            tblCol["isPK"] = "TRUE";
            tblCol["PKname"] = "PK_tblPrintEmpfa";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "FALSE";
            tblCol["AutoIncStart"] = 1;
            tblCol["AutoInc"] = 1;
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Print_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            // The intern, extern and plain Perso columns, and the intern and extern Firma and
            // Group columns, are all nullable INT columns with length 10. Each of them gets its
            // own Ref row below.
            tblCol["ColumnName"] = "Perso_ID_intern";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Perso_ID_extern";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Perso_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Firma_ID_intern";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Firma_ID_extern";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Group_ID_intern";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Group_ID_extern";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "MaMsg_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            // MsgText stores -1 as its length and Email stores 500. Both are nullable and set no
            // default.
            tblCol["ColumnName"] = "MsgText";
            tblCol["ColumnType"] = "VARCHAR";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = -1;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Email";
            tblCol["ColumnType"] = "VARCHAR";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 500;
            tblCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            // Each Ref row ties one local column to one referenced column, and the constraint
            // names keep the order referenced table first. For example, Print_ID maps to
            // tblPrint.ID_Print.
            DataRow tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrint_tblPrintEmpfa";
            tblRef["ColumnName"] = "Print_ID";
            tblRef["RefTableName"] = "tblPrint";
            tblRef["RefColumnName"] = "ID_Print";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            // Three columns refer to tblPerso.ID_Perso. They are told apart by their ColumnName
            // and by the distinct constraint names FK_tblPersoInt_, FK_tblPersoExt_ and
            // FK_tblPerso_tblPrintEmpfa.
            tblRef["ConstraintName"] = "FK_tblPersoInt_tblPrintEmpfa";
            tblRef["ColumnName"] = "Perso_ID_intern";
            tblRef["RefTableName"] = "tblPerso";
            tblRef["RefColumnName"] = "ID_Perso";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPersoExt_tblPrintEmpfa";
            tblRef["ColumnName"] = "Perso_ID_extern";
            tblRef["RefTableName"] = "tblPerso";
            tblRef["RefColumnName"] = "ID_Perso";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPerso_tblPrintEmpfa";
            tblRef["ColumnName"] = "Perso_ID";
            tblRef["RefTableName"] = "tblPerso";
            tblRef["RefColumnName"] = "ID_Perso";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            // Firma_ID_intern and Firma_ID_extern both refer to tblFirma.ID_Firma, with Int and
            // Ext in their constraint names to keep them distinct.
            tblRef["ConstraintName"] = "FK_tblFirmaInt_tblPrintEmpfa";
            tblRef["ColumnName"] = "Firma_ID_intern";
            tblRef["RefTableName"] = "tblFirma";
            tblRef["RefColumnName"] = "ID_Firma";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblFirmaExt_tblPrintEmpfa";
            tblRef["ColumnName"] = "Firma_ID_extern";
            tblRef["RefTableName"] = "tblFirma";
            tblRef["RefColumnName"] = "ID_Firma";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblGroupInt_tblPrintEmpfa";
            tblRef["ColumnName"] = "Group_ID_intern";
            tblRef["RefTableName"] = "tblGroup";
            tblRef["RefColumnName"] = "ID_Group";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblGroupExt_tblPrintEmpfa";
            tblRef["ColumnName"] = "Group_ID_extern";
            tblRef["RefTableName"] = "tblGroup";
            tblRef["RefColumnName"] = "ID_Group";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            // MaMsg_ID is the only link to tblMailMsges, through its key ID_MaMsg.
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblMailMsges_tblPrintEmpfa";
            tblRef["ColumnName"] = "MaMsg_ID";
            tblRef["RefTableName"] = "tblMailMsges";
            tblRef["RefColumnName"] = "ID_MaMsg";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);

            return dsReturn;
        }

        /// <summary>
        /// Same placeholder name as the other classes, though neither query here has a where
        /// clause.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

}
