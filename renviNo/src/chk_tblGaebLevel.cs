using System.Data;
using System.Collections.Generic;
using System;

namespace renviNo
{
    public static class chk_tblGaebLevel
    {
        // hier ausfüllen falls diese Tabelle Fremdschlüssel enthält
        public static List<string> eeListReferenceTables = new List<string>() { "tblGaebBase", "tblAuftrGwerk", "tblBimAu"};
        public static string eeAufGwPlaceholder = "@AufGw";
        public static string eeTableNameUserDescription = "Struktur der GAEB-OZ"; 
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
            strSql = "Select tblGaebLevel." + String.Join(", tblGaebLevel.", listCol);
                                strSql = strSql ?? "";
                strSql += " from tblGaebLevel ";
            strSql += " left outer join tblGaebBase on ID_GaebBase = tblGaebLevel.GaebBase_ID ";
            if(addAufGwWhere) strSql += " where tblGaebBase.AufGw_ID = " + eeAufGwPlaceholder + " or tblGaebBase.AufGw_ID is null";
            // Standarderweise immer auf die verweisende Tabelle einschränken
            strSql += " order by Sort ";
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
            strSql = "Select tblGaebLevel." + String.Join(", tblGaebLevel.", listCol);
                                strSql += " ,case when (tblBimAu_ID is null and LvPLv_ID is null and LvTpl_ID is null and AufGw_ID is not null) then 1 else 0 end as pro ";
                strSql += " from tblGaebLevel ";
            if(addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null";
            strSql += " order by Sort ";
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
            drT["TableName"] = "tblGaebLevel";
            dsDef.Tables["Tab"].Rows.Add(drT);

            /// 2. Spaltendefinition
            DataRow drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_GaebLevel";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblGaebLevel";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["AutoIncStart"] = 803000000;
            drC["AutoInc"] = 1;
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "GaebBase_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Sort";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = -1;
            drC["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "typ";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "name";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "length";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "num";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 100;
            drC["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "startLevel";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            drC["DefaultValue"] = "1";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "stepLevel";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["DefaultValue"] = "1";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "startItem";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["DefaultValue"] = "10";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "stepItem";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "FALSE";
            drC["DefaultValue"] = "10";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);

            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "tblBimAu_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "LvPLv_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "LvTpl_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            
            /// 3. Fremdschlüssel (optional)
            DataRow drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblGaebBase_tblGaebLevel";
            drR["ColumnName"] = "GaebBase_ID";
            drR["RefTableName"] = "tblGaebBase";
            drR["RefColumnName"] = "ID_GaebBase";
            dsDef.Tables["Ref"].Rows.Add(drR);
            drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblAuftrGwerk_tblGaebLevel";
            drR["ColumnName"] = "AufGw_ID";
            drR["RefTableName"] = "tblAuftrGwerk";
            drR["RefColumnName"] = "ID_AufGw";
            dsDef.Tables["Ref"].Rows.Add(drR);
            drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblBimAu_tblGaebLevel";
            drR["ColumnName"] = "tblBimAu_ID";
            drR["RefTableName"] = "tblBimAu";
            drR["RefColumnName"] = "ID_tblBimAu";
            dsDef.Tables["Ref"].Rows.Add(drR);
            drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblLstVzPrjLv_tblGaebLevel";
            drR["ColumnName"] = "LvPLv_ID";
            drR["RefTableName"] = "tblLstVzPrjLv";
            drR["RefColumnName"] = "ID_LvPLv";
            dsDef.Tables["Ref"].Rows.Add(drR);
            drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblLstVzTempl_tblGaebLevel";
            drR["ColumnName"] = "LvTpl_ID";
            drR["RefTableName"] = "tblLstVzTempl";
            drR["RefColumnName"] = "ID_LvTpl";
            dsDef.Tables["Ref"].Rows.Add(drR);

            return dsDef;
        }
    }
}
