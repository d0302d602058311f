/*
 * Describes the table tblChkHs as rows of a table-definition DataSet and derives a SELECT
 * statement from it. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, nine Col
 * rows and two Ref rows. The Ref rows tie Check_ID to tblCheck and Perso_ID to tblPerso. The two
 * query methods call fktGetTableDef on every call and keep only the ColumnName values, so the
 * selected columns follow definition order and no state carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblChkHs { 

        // Listen gesondert aufbauen falls Daten aus abhängigen Tabellen (nach aussen geführte) abgefragt werden
        // Sie können dann via spz_WriteNode an zzentraleDatenbanktools übergeben werden
        public static List<string> eeListReferenceTables =new List<string>{"tblCheck","tblPerso"};

        public static string eeAufGwPlaceholder = "@AufGwID";  // einmalig, Parameter wird von eeGetFinalQuery ausgelesen


        /// <summary>
        /// Not assigned in this class, so it stays null until other code sets it.
        /// </summary>
        public static string eeTableNameUserDescription;
        
        
        // für Lizenzierung Einspielen der NS durch Anwender
        // wird von spz_exportddl genutzt um tblStubName, tblSourceName, tblObjektArt entsprechend (printf-style-)zu füllen
        public static string eeColumnDefinition;
        
        
        
        
        #region generierter Code tblChkHs.cs  Formbekanntmachung
        /// <summary>
        /// Returns a SELECT of every defined column of tblChkHs, each prefixed with the table name,
        /// built from a fresh fktGetTableDef result.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string erg = "";
            DataSet dsColList;
            List<string> listColumnName;

            dsColList = fktGetTableDef();

            listColumnName = new List<string> { "*" };


            // If a Col table is present, "*" gives way to its ColumnName values in row order. Any
            // name already taken is skipped, so duplicates are selected only once.
            if (dsColList.Tables.Contains("Col")) {
                listColumnName = new List<string>();

                for (int i = 0; i < dsColList.Tables["Col"].Rows.Count; i++) {
                    string s = dsColList.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumnName.Contains(s)) listColumnName.Add(s);
                }
            }

            // With the nine current columns the result is "Select tblChkHs.ID_ChkHs,
            // tblChkHs.Check_ID, tblChkHs.Perso_ID, tblChkHs.Datum, tblChkHs.Ja, tblChkHs.Nein,
            // tblChkHs.Unverändert, tblChkHs.Unnötig, tblChkHs.Bemerkung from tblChkHs ". The
            // names go in unbracketed, including those with umlauts.
            erg = "Select tblChkHs." + string.Join(", tblChkHs.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChkHs ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetSqlQuery

        /// <summary>
        /// A separate copy of fktGetSqlQuery with identical steps and output. Edits to either one
        /// are not shared with the other.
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

            erg = "Select tblChkHs." + string.Join(", tblChkHs.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChkHs ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetAlternateSqlQuery


        /// <summary>
        /// Builds a new DataSet on each call, so callers may alter it without touching later
        /// results.
        /// </summary>
        public static DataSet fktGetTableDef() { //Dataset anhand dessen die Fehlende Sql-Tabelle angelegt wird....

            DataSet dsInit = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow drTab;

            // The Tab row comes first because each Col and Ref row copies its ID_Tables value into
            // Tables_ID.
            drTab = dsInit.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChkHs";  // Tabellenname muss angegeben werden
            dsInit.Tables["Tab"].Rows.Add(drTab);

            // AutoIncStart 1300000000 with AutoInc 1, read as start and step, gives IDs
            // 1300000000, 1300000001 and onward. That leaves 847483648 values up to the INT
            // maximum of 2147483647.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_ChkHs";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblChkHs";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 1300000000;
            dr["AutoInc"] = 1;
            dsInit.Tables["Col"].Rows.Add(dr);

            

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Check_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Perso_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

            // This column is not nullable and has no DefaultValue, so every inserted row must
            // supply Datum itself.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Datum";
            dr["ColumnType"] = "DATETIME";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dsInit.Tables["Col"].Rows.Add(dr);

            // Ja, Nein, Unverändert and Unnötig are separate NOT NULL bits that default to 0.
            // Nothing in this definition ties them together, so any combination of them can be
            // stored.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Ja";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Nein";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsInit.Tables["Col"].Rows.Add(dr);

           
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Unverändert";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Unnötig";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bemerkung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsInit.Tables["Col"].Rows.Add(dr);

           

            // Check_ID and Perso_ID are INT, so tblCheck.ID_Check and tblPerso.ID_Perso need
            // compatible types for these constraints to be created.
            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChkHs_tblCheck";
            dr["ColumnName"] = "Check_ID";
            dr["RefTableName"] = "tblCheck";
            dr["RefColumnName"] = "ID_Check";

            dsInit.Tables["Ref"].Rows.Add(dr);

            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChkHs_tblPerso";
            dr["ColumnName"] = "Perso_ID";
            dr["RefTableName"] = "tblPerso";
            dr["RefColumnName"] = "ID_Perso";

            dsInit.Tables["Ref"].Rows.Add(dr);

          
            
            return dsInit;

        }//Function fktGetTableDef

        #endregion generierter Code tblChkHs.cs  Formbekanntmachung

    }//Class chk_tblChkHs

}//NameSpace renviNo
