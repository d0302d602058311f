/*
 * Describes the table tblChkTp as rows of a table-definition DataSet and derives a SELECT
 * statement from it. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, five Col
 * rows and three Ref rows that link AufGw_ID, KenZi_ID and WeSta_ID to other tables. Each query
 * method rebuilds that DataSet per call and reads only its ColumnName values. The selected columns
 * therefore follow definition order, and nothing persists between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblChkTp { 

        // Listen gesondert aufbauen falls Daten aus abhängigen Tabellen (nach aussen geführte) abgefragt werden
        // Sie können dann via spz_WriteNode an zzentraleDatenbanktools übergeben werden
        public static List<string> eeListReferenceTables =new List<string>{"tblAuftrGwerk","tblKenZi","tblWebStatu"};

        public static string eeAufGwPlaceholder = "@AufGwID";  // einmalig, Parameter wird von eeGetFinalQuery ausgelesen


        /// <summary>
        /// Not assigned in this class, so it stays null until other code sets it.
        /// </summary>
        public static string eeTableNameUserDescription;
        
        
        // für Lizenzierung Einspielen der NS durch Anwender
        // wird von spz_exportddl genutzt um tblStubName, tblSourceName, tblObjektArt entsprechend (printf-style-)zu füllen
        public static string eeColumnDefinition;
        
        
        
        
        #region generierter Code tblChkTp.cs  Formbekanntmachung
        /// <summary>
        /// Returns a SELECT of each defined tblChkTp column, qualified by the table name, with the
        /// list read from fktGetTableDef rather than written here.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string erg = "";
            DataSet dsColList;
            List<string> listColumnName;

            dsColList = fktGetTableDef();

            listColumnName = new List<string> { "*" };


            // A present Col table replaces the "*" fallback with its names in row order, skipping
            // any name already listed.
            if (dsColList.Tables.Contains("Col")) {
                listColumnName = new List<string>();

                for (int i = 0; i < dsColList.Tables["Col"].Rows.Count; i++) {
                    string s = dsColList.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumnName.Contains(s)) listColumnName.Add(s);
                }
            }

            // For the five current columns this gives "Select tblChkTp.ID_ChkTp,
            // tblChkTp.AufGw_ID, tblChkTp.KenZi_ID, tblChkTp.WeSta_ID, tblChkTp.Bezeichnung from
            // tblChkTp ".
            erg = "Select tblChkTp." + string.Join(", tblChkTp.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChkTp ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetSqlQuery

        /// <summary>
        /// Repeats the steps and output of fktGetSqlQuery. A change to one has to be repeated in
        /// the other to keep them equal.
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

            erg = "Select tblChkTp." + string.Join(", tblChkTp.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChkTp ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetAlternateSqlQuery


        public static DataSet fktGetTableDef() { //Dataset anhand dessen die Fehlende Sql-Tabelle angelegt wird....

            DataSet dsInit = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow drTab;

            // Created first so that the Tables_ID of each Col and Ref row can copy its ID_Tables
            // value.
            drTab = dsInit.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChkTp";  // Tabellenname muss angegeben werden
            dsInit.Tables["Tab"].Rows.Add(drTab);

            // AutoIncStart 1100000000 with AutoInc 1, read as start and step, gives IDs from
            // 1100000000 upward. That leaves 1047483648 values up to the INT maximum of
            // 2147483647.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_ChkTp";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblChkTp";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 1100000000;
            dr["AutoInc"] = 1;
            dsInit.Tables["Col"].Rows.Add(dr);

            

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

           
            // A text key of length 10. For FK_tblChkTp_tblKenZi to be created, tblKenZi.ID_KenZi
            // must be a compatible character type.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "KenZi_ID";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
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

           
            // One Ref row per foreign key, each naming the local column, the parent table and that
            // table's key column.
            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChkTp_tblAuftrGwerk";
            dr["ColumnName"] = "AufGw_ID";
            dr["RefTableName"] = "tblAuftrGwerk";
            dr["RefColumnName"] = "ID_AufGw";

            dsInit.Tables["Ref"].Rows.Add(dr);

            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChkTp_tblKenZi";
            dr["ColumnName"] = "KenZi_ID";
            dr["RefTableName"] = "tblKenZi";
            dr["RefColumnName"] = "ID_KenZi";

            dsInit.Tables["Ref"].Rows.Add(dr);

            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChkTp_tblWebStatu";
            dr["ColumnName"] = "WeSta_ID";
            dr["RefTableName"] = "tblWebStatu";
            dr["RefColumnName"] = "ID_WeSta";

            dsInit.Tables["Ref"].Rows.Add(dr);

          
            
            return dsInit;

        }//Function fktGetTableDef

        #endregion generierter Code tblChkTp.cs  Formbekanntmachung

    }//Class chk_tblChkTp

}//NameSpace renviNo
