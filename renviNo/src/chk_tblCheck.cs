/*
 * Describes the table tblCheck as rows of a table-definition DataSet and derives a SELECT
 * statement from it. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, seven Col
 * rows and three Ref rows that link AufGw_ID, DvCon_ID and WeSta_ID to other tables. Both query
 * methods rebuild that DataSet on each call and use only its ColumnName values. Column order in
 * the query therefore follows definition order, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblCheck { 

        // Listen gesondert aufbauen falls Daten aus abhängigen Tabellen (nach aussen geführte) abgefragt werden
        // Sie können dann via spz_WriteNode an zzentraleDatenbanktools übergeben werden
        public static List<string> eeListReferenceTables =new List<string>{"tblAuftrGwerk","tblDvCon","tblWebStatu"};

        public static string eeAufGwPlaceholder = "@AufGwID";  // einmalig, Parameter wird von eeGetFinalQuery ausgelesen


        /// <summary>
        /// Not assigned in this class, so it remains null until other code sets it.
        /// </summary>
        public static string eeTableNameUserDescription;
        
        
        // für Lizenzierung Einspielen der NS durch Anwender
        // wird von spz_exportddl genutzt um tblStubName, tblSourceName, tblObjektArt entsprechend (printf-style-)zu füllen
        public static string eeColumnDefinition;
        
        
        
        
        #region generierter Code tblCheck.cs  Formbekanntmachung
        /// <summary>
        /// Returns a table-qualified SELECT over tblCheck whose column list is read from
        /// fktGetTableDef, so a Col row added there reaches the query without any edit to this
        /// method.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string erg = "";
            DataSet dsColList;
            List<string> listColumnName;

            dsColList = fktGetTableDef();

            listColumnName = new List<string> { "*" };


            // When the Col table exists, the "*" fallback is replaced by its names in row order.
            // Repeated names are skipped, so each column is selected only once.
            if (dsColList.Tables.Contains("Col")) {
                listColumnName = new List<string>();

                for (int i = 0; i < dsColList.Tables["Col"].Rows.Count; i++) {
                    string s = dsColList.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumnName.Contains(s)) listColumnName.Add(s);
                }
            }

            // For the seven current columns this yields "Select tblCheck.ID_Check,
            // tblCheck.AufGw_ID, tblCheck.DvCon_ID, tblCheck.WeSta_ID, tblCheck.Bezeichnung,
            // tblCheck.Bemerkung, tblCheck.ChkTp_ID". The prefix qualifies the first name and the
            // separator qualifies each later one.
            erg = "Select tblCheck." + string.Join(", tblCheck.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblCheck ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetSqlQuery

        /// <summary>
        /// Takes the same steps and gives the same result as fktGetSqlQuery. Because it is a
        /// separate copy, it has to be edited on its own to stay equal.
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

            erg = "Select tblCheck." + string.Join(", tblCheck.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblCheck ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetAlternateSqlQuery


        public static DataSet fktGetTableDef() { //Dataset anhand dessen die Fehlende Sql-Tabelle angelegt wird....

            DataSet dsInit = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow drTab;

            // Created first so that its ID_Tables value can be copied into the Tables_ID of each
            // Col and Ref row that follows.
            drTab = dsInit.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblCheck";  // Tabellenname muss angegeben werden
            dsInit.Tables["Tab"].Rows.Add(drTab);

            // The INT key carries AutoIncStart 1200000000 and AutoInc 1. Read as start and step,
            // the IDs would run 1200000000, 1200000001 and so on, leaving 947483648 values up to
            // the INT maximum of 2147483647.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_Check";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblCheck";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 1200000000;
            dr["AutoInc"] = 1;
            dsInit.Tables["Col"].Rows.Add(dr);

            

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

            

            // For FK_tblCheck_tblDvCon to be created, tblDvCon.ID_DvCon must have a type
            // compatible with this UNIQUEIDENTIFIER column.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "DvCon_ID";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

           
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "WeSta_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bezeichnung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 200;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bemerkung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsInit.Tables["Col"].Rows.Add(dr);

            // This column is nullable and has no Ref row, so this definition puts no foreign-key
            // constraint on ChkTp_ID.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "ChkTp_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "TRUE";
            dsInit.Tables["Col"].Rows.Add(dr);

            // Constraint names follow the pattern FK_, then this table, then the parent table,
            // with one Ref row per foreign key.
            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblCheck_tblAuftrGwerk";
            dr["ColumnName"] = "AufGw_ID";
            dr["RefTableName"] = "tblAuftrGwerk";
            dr["RefColumnName"] = "ID_AufGw";

            dsInit.Tables["Ref"].Rows.Add(dr);

            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblCheck_tblDvCon";
            dr["ColumnName"] = "DvCon_ID";
            dr["RefTableName"] = "tblDvCon";
            dr["RefColumnName"] = "ID_DvCon";

            dsInit.Tables["Ref"].Rows.Add(dr);

            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblCheck_tblWebStatu";
            dr["ColumnName"] = "WeSta_ID";
            dr["RefTableName"] = "tblWebStatu";
            dr["RefColumnName"] = "ID_WeSta";

            dsInit.Tables["Ref"].Rows.Add(dr);

          
            
            return dsInit;

        }//Function fktGetTableDef

        #endregion generierter Code tblCheck.cs  Formbekanntmachung

    }//Class chk_tblCheck

}//NameSpace renviNo
