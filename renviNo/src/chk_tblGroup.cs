using System.Data;
using System.Collections.Generic;
using System;

namespace renviNo
{
    public static class chk_tblGroup
    {
        // hier ausfüllen falls diese Tabelle Fremdschlüssel enthält
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null; 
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
            strSql = "Select " + "tblGroup.[" + String.Join("], tblGroup.[", listCol) + "]";
            strSql += " , tblFoldrTypen.Typ, tblFoldrTypen.IdIntern, (tblGroup.Gruppe + ISNULL(' - ' +tblGroup.Beschreibung, '')) as GruppeName ";                                            // fehlende Spalten ergänzen
            strSql += " from tblGroup ";
            strSql += " left outer join tblFoldrTypen on tblGroup.FldTy_ID = tblFoldrTypen.ID_FldTy";
            if (addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;                // Standarderweise immer auf die verweisende Tabelle einschränken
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
            strSql = "Select " + "tblGroup.`" + String.Join("`, tblGroup.`", listCol) + "`";
                                strSql = strSql ?? "";
                strSql += " from tblGroup ";
            strSql = strSql ?? "";
            if (addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;                // Standarderweise immer auf die verweisende Tabelle einschränken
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
            drT["TableName"] = "tblGroup";
            dsDef.Tables["Tab"].Rows.Add(drT);

            /// 2. Spaltendefinition
            DataRow drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_Group";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblGroup";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            drC["AutoIncStart"] = 550000000;
            drC["AutoInc"] = 1;
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Gruppe";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Beschreibung";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 500;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Read";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Write";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "Admin";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ownerRead";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "ownerWrite";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "FldTy_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "FldTypCount";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            drC["DefaultValue"] = "(0)";
            dsDef.Tables["Col"].Rows.Add(drC);
            drC = dsDef.Tables["Col"].NewRow();
            drC["ColumnName"] = "protectGroup";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            drC["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drC);
            
            /// 3. Fremdschlüssel (optional)
            DataRow drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblGroup_tblAuftrGwerk";
            drR["ColumnName"] = "AufGw_ID";
            drR["RefTableName"] = "tblAuftrGwerk";
            drR["RefColumnName"] = "ID_AufGw";
            dsDef.Tables["Ref"].Rows.Add(drR);
            drR = dsDef.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];                // Verlinkung mit den Spaltendefinitionen, die mit der eigenen Tabelle verknüpft sind.
            drR["ConstraintName"] = "FK_tblGroup_tblFoldrTypen";
            drR["ColumnName"] = "FldTy_ID";
            drR["RefTableName"] = "tblFoldrTypen";
            drR["RefColumnName"] = "ID_FldTy";
            dsDef.Tables["Ref"].Rows.Add(drR);

            return dsDef;
        }
    }
}
