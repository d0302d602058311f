/*
 * Describes the table tblChkKa as rows of a table-definition DataSet and derives a SELECT
 * statement from it. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and five
 * Col rows but adds no Ref row, in line with the empty eeListReferenceTables. Both query methods
 * rebuild the definition on each call and take only its column names, so the query follows
 * definition order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblChkKa { 

        // Listen gesondert aufbauen falls Daten aus abhängigen Tabellen (nach aussen geführte) abgefragt werden
        // Sie können dann via spz_WriteNode an zzentraleDatenbanktools übergeben werden
        public static List<string> eeListReferenceTables =new List<string>{};

        public static string eeAufGwPlaceholder = "@AufGwID";  // einmalig, Parameter wird von eeGetFinalQuery ausgelesen


        /// <summary>
        /// Not assigned in this class, so it stays null until other code sets it.
        /// </summary>
        public static string eeTableNameUserDescription;
        
        
        // für Lizenzierung Einspielen der NS durch Anwender
        // wird von spz_exportddl genutzt um tblStubName, tblSourceName, tblObjektArt entsprechend (printf-style-)zu füllen
        public static string eeColumnDefinition;
        
        
        
        
        #region generierter Code tblChkKa.cs  Formbekanntmachung
        /// <summary>
        /// Returns a table-qualified column list for tblChkKa, drawn from a fresh fktGetTableDef,
        /// so columns added there reach the query directly.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string erg = "";
            DataSet dsColList;
            List<string> listColumnName;

            dsColList = fktGetTableDef();

            listColumnName = new List<string> { "*" };


            // When a Col table is present, "*" is replaced by the Col names in row order. Repeated
            // names are added only once.
            if (dsColList.Tables.Contains("Col")) {
                listColumnName = new List<string>();

                for (int i = 0; i < dsColList.Tables["Col"].Rows.Count; i++) {
                    string s = dsColList.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumnName.Contains(s)) listColumnName.Add(s);
                }
            }

            // With the current columns this gives "Select tblChkKa.ID_ChkKa, tblChkKa.Name,
            // tblChkKa.isKB, tblChkKa.isQS, tblChkKa.isTM from tblChkKa ".
            erg = "Select tblChkKa." + string.Join(", tblChkKa.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChkKa ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetSqlQuery

        /// <summary>
        /// Same steps and same output as fktGetSqlQuery, kept as a separate copy, so a change to
        /// one does not reach the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) { // für alternative Formdefinition... im Bedarfsfall als Funktion von druckgestellung übergeben 
            string erg = "";
            DataSet dsColList;
            List<string> listColumnName;

            dsColList = fktGetTableDef();

            listColumnName = new List<string> { "*" };


            if (dsColList.Tables.Contains("Col")) {
                listColumnName = new List<string>();

                for (int i = 0; i < dsColList.Tables["Col"].Rows.Count; i++) {
                    string s = dsColList.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumnName.Contains(s)) listColumnName.Add(s);
                }
            }

            erg = "Select tblChkKa." + string.Join(", tblChkKa.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChkKa ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetAlternateSqlQuery


        public static DataSet fktGetTableDef() { //Dataset anhand dessen die Fehlende Sql-Tabelle angelegt wird....

            DataSet dsInit = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow drTab;

            // Made first so that its ID_Tables value can be copied into the Tables_ID of each Col
            // row.
            drTab = dsInit.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChkKa";  // Tabellenname muss angegeben werden
            dsInit.Tables["Tab"].Rows.Add(drTab);

            // AutoIncStart 1400000000 and AutoInc 1, read as start and step, give IDs from
            // 1400000000 upward. That leaves 747483648 values up to the INT maximum of 2147483647.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_ChkKa";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblChkKa";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "FALSE";
            dr["AutoIncStart"] = 1400000000;
            dr["AutoInc"] = 1;
            dsInit.Tables["Col"].Rows.Add(dr);

            

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Name";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 200;
            dr["isNullable"] = "TRUE";
            dsInit.Tables["Col"].Rows.Add(dr);

           
            // isKB, isQS and isTM default to "(0)" with single parentheses, where the other chk_
            // classes write "((0))". Both are SQL text for 0.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "isKB";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dr["DefaultValue"] = "(0)";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "isQS";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dr["DefaultValue"] = "(0)";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "isTM";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dr["DefaultValue"] = "(0)";
            dsInit.Tables["Col"].Rows.Add(dr);
           
            return dsInit;

        }//Function fktGetTableDef

        #endregion generierter Code tblChkKa.cs  Formbekanntmachung

    }//Class chk_tblChkKa

}//NameSpace renviNo
