/*
 * Holds an in-memory definition of the tblLoginMsges table and builds two select statements for
 * it. fktGetTableDef fills a new zClassDsEmptyTableDef DataSet with one Tab row, seven Col rows
 * and three Ref rows, and eeListReferenceTables names the same three referenced tables.
 * fktGetSqlQuery takes its base column list from the Col rows. It then adds lookup columns from
 * joined mail, person and company tables and, when asked, a filter on the @AufGwID placeholder.
 * fktGetAlternateSqlQuery returns only the base columns of tblLoginMsges with no joins or filter.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLoginMsges
    {
        public static List<string> eeListReferenceTables = new List<string> { "tblLogin", "tblMailMsges", "tblPerso" };
        /// <summary>
        /// Inserted as literal text into the where clause, so the query carries a parameter name,
        /// not a value, and the value has to be supplied where the query is run.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmpRet = "";
            System.Data.DataSet dsRefTables = fktGetTableDef();
            var ColNames = new List<string> { "*" };
            if (dsRefTables.Tables.Contains("Col"))
            {
                ColNames = new List<string>();
                for (var i = 0; i <= dsRefTables.Tables["Col"].Rows.Count - 1; i++)
                {
                    var newColumnName = dsRefTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColNames.Contains(newColumnName))
                        ColNames.Add(newColumnName);
                }
            }
            // Starts with the seven defined columns, each prefixed with tblLoginMsges, before the
            // lookup columns are appended.
            tmpRet = "Select tblLoginMsges." + String.Join(", tblLoginMsges.", ColNames);
            
// Lookup
            tmpRet += " ,msp.Name + ', ' + msp.Vorname as Versender, msf.Name as Versenderfirma";
            // AufGw_ID is unqualified and is not among the defined columns, so it resolves from
            // one of the joined tables; the where clause below filters on the same name.
            tmpRet += ",AufGw_ID,  tblMailEmpfa.Email as EmpfängerMail";
            tmpRet += ",  emp.Name + ', ' + emp.Vorname as EmpfängerIntern, emf.Name as EmpfängerInternFirma ";
            // End Lookup
            tmpRet += " from tblLoginMsges ";
            // The joins run in order: the mail message, its sender and the sender's company, then
            // the recipient rows, each internal recipient and that recipient's company.
            tmpRet += " left join tblMailMsges on ID_MaMsg = MaMsg_ID ";
            tmpRet += " left join tblPerso msp on msp.ID_Perso = Perso_ID ";
            tmpRet += " left join tblFirma msf on msf.ID_Firma = msp.Firma_ID ";
            // A message with several tblMailEmpfa rows repeats the log row once per recipient; for
            // example three recipients give three result rows, and none gives one row with NULL
            // recipient columns.
            tmpRet += " left join tblMailEmpfa on ID_MaMsg = tblMailEmpfa.MaMsg_ID ";
            // Sender and recipient both join tblPerso and tblFirma, so the aliases msp/msf and
            // emp/emf keep the two lookups apart.
            tmpRet += " left join tblPerso emp on emp.ID_Perso = tblMailEmpfa.Perso_ID_Empf ";
            tmpRet += " left join tblFirma emf on emf.ID_Firma = emp.Firma_ID ";

            // With addAufGwWhere true the text ends in " where AufGw_ID = @AufGwID"; with false it
            // ends after the last join and returns rows for every AufGw_ID.
            if (addAufGwWhere)
                tmpRet += " where AufGw_ID = " + eeAufGwPlaceholder;
            return tmpRet;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmpRet = "";
            System.Data.DataSet dsRefTables = fktGetTableDef();
            var ColNames = new List<string> { "*" };
            if (dsRefTables.Tables.Contains("Col"))
            {
                ColNames = new List<string>();
                for (var i = 0; i <= dsRefTables.Tables["Col"].Rows.Count - 1; i++)
                {
                    var newColumnName = dsRefTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ColNames.Contains(newColumnName))
                        ColNames.Add(newColumnName);
                }
            }
            // Same base column list as fktGetSqlQuery, but without the lookup columns, joins or
            // where clause.
            tmpRet = "Select tblLoginMsges." + String.Join(", tblLoginMsges.", ColNames);
tmpRet = tmpRet ?? "";
            tmpRet += " from tblLoginMsges ";
tmpRet = tmpRet ?? "";
            return tmpRet;
        }

        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsRefTabDef = new zClassDsEmptyTableDef();
            System.Data.DataRow myRowTab = dsRefTabDef.Tables["Tab"].NewRow();
            System.Data.DataRow myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            System.Data.DataRow myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            // Tabellendefinition
            myRowTab["TableName"] = "tblLoginMsges";
            dsRefTabDef.Tables["Tab"].Rows.Add(myRowTab);

            // Spaltendefinition
            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "ID_LoMsg";
            myRowCol["isPK"] = "TRUE";
            myRowCol["PKname"] = "PK_tblLoginMsges";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "FALSE";
            myRowCol["AutoIncStart"] = 1;
            myRowCol["AutoInc"] = 1;
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Login_ID";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "FALSE";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "MaMsg_ID";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            myRowCol["isNullable"] = "TRUE";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Datum";
            // Datum is SMALLDATETIME, non-null and has no DefaultValue in this definition, unlike
            // the DATETIME Datum of tblLogUsAct, so inserts must set it.
            myRowCol["ColumnType"] = "SMALLDATETIME";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 0;
            myRowCol["isNullable"] = "FALSE";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Email";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 200;
            myRowCol["isNullable"] = "TRUE";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Bemerkung";
            myRowCol["ColumnType"] = "VARCHAR";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 0;
            myRowCol["isNullable"] = "TRUE";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            myRowCol = dsRefTabDef.Tables["Col"].NewRow();
            myRowCol["ColumnName"] = "Perso_ID";
            myRowCol["ColumnType"] = "INT";
            myRowCol["Tables_ID"] = myRowTab["ID_Tables"];
            myRowCol["ColumnLength"] = 10;
            // Perso_ID is non-null here, so every row must reference a person through the
            // FK_tblPerso_tblLoginMsges row below.
            myRowCol["isNullable"] = "FALSE";
            dsRefTabDef.Tables["Col"].Rows.Add(myRowCol);

            // Referenzdefinition
            myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            myRowRef["Tables_ID"] = myRowTab["ID_Tables"];
            myRowRef["ConstraintName"] = "FK_tblLogin_tblLoginMsges";
            myRowRef["ColumnName"] = "Login_ID";
            myRowRef["RefTableName"] = "tblLogin";
            myRowRef["RefColumnName"] = "ID_Login";
            dsRefTabDef.Tables["Ref"].Rows.Add(myRowRef);
            myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            myRowRef["Tables_ID"] = myRowTab["ID_Tables"];
            myRowRef["ConstraintName"] = "FK_tblMailMsges_tblLoginMsges";
            myRowRef["ColumnName"] = "MaMsg_ID";
            myRowRef["RefTableName"] = "tblMailMsges";
            myRowRef["RefColumnName"] = "ID_MaMsg";
            dsRefTabDef.Tables["Ref"].Rows.Add(myRowRef);
            myRowRef = dsRefTabDef.Tables["Ref"].NewRow();
            myRowRef["Tables_ID"] = myRowTab["ID_Tables"];
            myRowRef["ConstraintName"] = "FK_tblPerso_tblLoginMsges";
            myRowRef["ColumnName"] = "Perso_ID";
            myRowRef["RefTableName"] = "tblPerso";
            myRowRef["RefColumnName"] = "ID_Perso";
            dsRefTabDef.Tables["Ref"].Rows.Add(myRowRef);
            // The returned DataSet holds one Tab row, seven Col rows and three Ref rows.
            return dsRefTabDef;
        }
    }
}
