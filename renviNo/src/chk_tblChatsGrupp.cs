/*
 * Describes the table tblChatsGrupp as rows of a table-definition DataSet and derives a SELECT
 * statement from that description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab
 * row, five Col rows and two Ref rows for foreign keys. Both query methods call it afresh each
 * time and read back only the ColumnName values. The query therefore lists the columns in
 * definition order, and nothing is carried between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo {
    public static class chk_tblChatsGrupp { 

        // Listen gesondert aufbauen falls Daten aus abhängigen Tabellen (nach aussen geführte) abgefragt werden
        // Sie können dann via spz_WriteNode an zzentraleDatenbanktools übergeben werden
        public static List<string> eeListReferenceTables =new List<string>{"tblPerso","tblAuftrGwerk"};

        public static string eeAufGwPlaceholder = "@AufGwID";  // einmalig, Parameter wird von eeGetFinalQuery ausgelesen


        /// <summary>
        /// Never assigned in this class, so it stays null until other code sets it.
        /// </summary>
        public static string eeTableNameUserDescription;
        
        
        // für Lizenzierung Einspielen der NS durch Anwender
        // wird von spz_exportddl genutzt um tblStubName, tblSourceName, tblObjektArt entsprechend (printf-style-)zu füllen
        public static string eeColumnDefinition;
        
        
        
        
        #region generierter Code tblChatsGrupp.cs  Formbekanntmachung
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string erg = "";
            DataSet dsColList;
            List<string> listColumnName;

            dsColList = fktGetTableDef();

            // Starting from "*" means that a definition without a Col table would give "Select
            // tblChatsGrupp.* from tblChatsGrupp ".
            listColumnName = new List<string> { "*" };


            // When a Col table exists, the "*" is dropped and the names are collected in row
            // order. A name already collected is skipped, so a duplicated Col row appears only
            // once.
            if (dsColList.Tables.Contains("Col")) {
                listColumnName = new List<string>();

                for (int i = 0; i < dsColList.Tables["Col"].Rows.Count; i++) {
                    string s = dsColList.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listColumnName.Contains(s)) listColumnName.Add(s);
                }
            }

            // Join puts the separator only between names, so the prefix supplies the qualifier for
            // the first one. The five current columns yield "Select tblChatsGrupp.ID_ChGru,
            // tblChatsGrupp.Perso_ID_Ersteller, tblChatsGrupp.Bezeichnung, tblChatsGrupp.AufGw_ID,
            // tblChatsGrupp.istGruppe".
            erg = "Select tblChatsGrupp." + string.Join(", tblChatsGrupp.", listColumnName);
            erg = erg ?? "";
            // The trailing space keeps any clause appended directly to the result apart from the
            // table name.
            erg = erg + " from tblChatsGrupp ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetSqlQuery

        /// <summary>
        /// Builds the same text as fktGetSqlQuery by the same steps. The two bodies are separate
        /// copies, so a change to one is not carried over to the other.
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

            erg = "Select tblChatsGrupp." + string.Join(", tblChatsGrupp.", listColumnName);
            erg = erg ?? "";
            erg = erg + " from tblChatsGrupp ";
            erg = erg ?? "";
            return erg;
        }//Function fktGetAlternateSqlQuery


        /// <summary>
        /// Creates the description anew on every call, so each caller gets its own DataSet and may
        /// change it freely.
        /// </summary>
        public static DataSet fktGetTableDef() { //Dataset anhand dessen die Fehlende Sql-Tabelle angelegt wird....

            DataSet dsInit = new zClassDsEmptyTableDef();
            DataRow dr;
            DataRow drTab;

            // The Tab row is made first so that its ID_Tables value can be copied into the
            // Tables_ID of every Col and Ref row, which ties those rows to this table.
            drTab = dsInit.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblChatsGrupp";  // Tabellenname muss angegeben werden
            dsInit.Tables["Tab"].Rows.Add(drTab);

            // The key is a UNIQUEIDENTIFIER with no AutoIncStart or AutoInc set, unlike the INT
            // keys defined in chk_tblCheck, chk_tblChkHs, chk_tblChkKa and chk_tblChkTp.
            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_ChGru";
            dr["isPK"] = "TRUE";
            dr["PKname"] = "PK_tblChatsGrupp";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dsInit.Tables["Col"].Rows.Add(dr);

            

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Perso_ID_Ersteller";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "FALSE";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bezeichnung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "TRUE";
            dsInit.Tables["Col"].Rows.Add(dr);

            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "FALSE";
            dsInit.Tables["Col"].Rows.Add(dr);


            dr = dsInit.Tables["Col"].NewRow();
            dr["ColumnName"] = "istGruppe";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "FALSE";
            dr["DefaultValue"] = "((0))";
            dsInit.Tables["Col"].Rows.Add(dr);

            

            // Each Ref row pairs a local column with a key column of another table. For this
            // constraint to be created, tblPerso.ID_Perso needs a type compatible with the INT
            // column Perso_ID_Ersteller.
            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChatsGrupp_tblPerso";
            dr["ColumnName"] = "Perso_ID_Ersteller";
            dr["RefTableName"] = "tblPerso";
            dr["RefColumnName"] = "ID_Perso";

            dsInit.Tables["Ref"].Rows.Add(dr);

            dr = dsInit.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblChatsGrupp_tblAuftrGwerk";
            dr["ColumnName"] = "AufGw_ID";
            dr["RefTableName"] = "tblAuftrGwerk";
            dr["RefColumnName"] = "ID_AufGw";

            dsInit.Tables["Ref"].Rows.Add(dr);


            
            return dsInit;

        }//Function fktGetTableDef

        #endregion generierter Code tblChatsGrupp.cs  Formbekanntmachung

    }//Class chk_tblChatsGrupp

}//NameSpace renviNo
