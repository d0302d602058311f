using System.Data;
using System.Collections.Generic;
using System;

namespace renviNo
{
    public static class chk_tblGaebProject
    {
        // hier ausfüllen falls diese Tabelle Fremdschlüssel enthält
        public static List<string> eeListReferenceTables = new List<string>() { ""};
        public static string eeAufGwPlaceholder = "@AufGw";
        public static string eeTableNameUserDescription = "GAEB Projektdefinition"; 
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Beispiel für die Definition des GET-Sql Abfrage String, z.B. in der Checks-Datei
        /// zum generischen GET-Aufruf für diese Tabelle benötigt werden, bzw. explizit für die generischen
        /// Get-Methoden.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> listCol = new List<string>() {"*"};
            if (dsTabDef.Tables.Contains("Col")) {
                listCol = new List<string>();
                for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++) {
                    string e = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCol.Contains(e)) listCol.Add(e);
                }
            }
            strSql = "Select tblGaebProject." + String.Join(", tblGaebProject.", listCol);
                                strSql = strSql ?? "";
                strSql += " from tblGaebProject ";
            strSql += " left outer join tblGaebBase on ID_GaebProject = GaebProject_ID "; 
            if (addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSql;
        }

        /// <summary>
        /// Beispiel für die Definition des GET-Sql Abfrage String, z.B. in der Checks-Datei
        /// zum generischen GET-Aufruf für diese Tabelle benötigt werden, bzw. explizit für die generischen
        /// Get-Methoden.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> listCol = new List<string>() { "*" };
            if (dsTabDef.Tables.Contains("Col"))
            {
                listCol = new List<string>();
                for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
                {
                    string e = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCol.Contains(e)) listCol.Add(e);
                }
            }
            strSql = "Select tblGaebProject." + String.Join(", tblGaebProject.", listCol);
                                strSql = strSql ?? "";
                strSql += " from tblGaebProject ";
            strSql += " left outer join tblGaebBase on ID_GaebProject = GaebProject_ID "; 
            if (addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSql;
        }

        
        ///GENERATED CODE, DO NOT EDIT FOLLOWING LINES!
        /// <summary>
        /// Statische Funktion mit der ein DataSet zurückgegeben wird. Dieses Dataset beinhaltet alle Tabellendefinition (Name, Spalten, Fremdschlüssel).
        /// Weitere Informationen zu den speziellen Tabellen finden sich innerhalb der Datei classDsEmptyTableDef.cs
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet dsDef = new zClassDsEmptyTableDef();            // leere Tabelle bereitstellen
            /// HIER DIE ZU VERWENDENDE TABELLE DEFINIEREN
            /// 1. Tabellennamen
            DataRow drT = dsDef.Tables["Tab"].NewRow();
            drT["TableName"] = "tblGaebProject";
            dsDef.Tables["Tab"].Rows.Add(drT);

            /// 2. Spaltendefinition
            DataRow drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_GaebProject";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblGaebProject";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["AutoIncStart"] = 805000000;
            drC["AutoInc"] = -1;
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "NamePrj";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "designation";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "description";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = -1;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Cur";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "CurLbl";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Cat";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "SpecialType";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "OpenDateTime";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "EvalEnd";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "CnstStart";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "CnstEnd";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "BidDate";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "SubmLoc";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 500;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ContrNo";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 500;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ContrDate";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "AcceptType";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "AcceptDate";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "WarrDur";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "WarrUnit";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "WarrEnd";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "PerformPcnt";
            drC["ColumnType"] = "FLOAT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "WarrantPcnt";
            drC["ColumnType"] = "FLOAT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "extendImportData";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);

            return dsDef;
        }
    }
}
