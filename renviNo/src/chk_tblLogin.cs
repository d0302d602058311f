/*
 * Describes the tblLogin table as an in-memory schema and builds two read queries that add person
 * and company data to each login. fktGetTableDef defines twenty-three columns and one reference to
 * tblPerso. Both query methods rebuild that definition, drop rowguid from the column list,
 * left-join tblPerso and tblFirma and exclude the DownloadUser login. fktGetSqlQuery quotes column
 * names with square brackets and fktGetAlternateSqlQuery with backticks. Their appended column
 * lists also differ, so the two results do not have the same shape.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
    public static class chk_tblLogin
    {
        // replace list of referenced tables for filtering of select OPTIONs in currentInputVars
        public static List<string> eeListReferenceTables = new List<string>() {"tblPerso"};

        // standard placeholder for @AufGwID
        public static string eeAufGwPlaceholder = "@AufGwID";

        // manual table name for user alert message
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds the bracket-quoted query: the 22 tblLogin columns left after skipping rowguid,
        /// then person and company fields from the joins.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ss = "";

            DataSet ds = fktGetTableDef();
            List<string> lCol = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                // filter
                lCol = new List<string>();
                for(int i=0;i<ds.Tables["Col"].Rows.Count;i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // The skip comes before the duplicate check, so rowguid can never enter the
                    // list even though the schema defines it.
                    if (colName == "rowguid")
                        continue;
                    if (!lCol.Contains(colName))
                        lCol.Add(colName);
                }
            }
            // Names are joined as "[a], [b]" and the trailing ", " runs into the appended fields,
            // so the text starts "Select [ID_Login], [Perso_ID], [Login], ..."; these names carry
            // no tblLogin prefix, so the database resolves them across all joined tables.
            ss = "Select [" + string.Join("], [", lCol) + "], ";
            // isTestLogin is 1 when the person has a Perso_ID_Test and 0 otherwise; tblFirma.Name
            // is aliased Firma so it does not clash with tblPerso.Name in the result.
            ss += " tblPerso.BlankoCard, tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblPerso.Firma_ID, tblPerso.Perso_ID_Test,  case when tblPerso.Perso_ID_Test is null then 0 else 1 end as isTestLogin, tblPerso.printAsBlanco  ";


            ss += " from tblLogin ";
            // Left outer joins keep logins whose Perso_ID is null or has no match; for such a row
            // every tblPerso and tblFirma field is NULL, and isTestLogin comes out 0 because
            // Perso_ID_Test is null.
            ss += " left outer join tblPerso on ID_Perso = tblLogin.Perso_ID ";
            ss += " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID ";
            // Removes the account whose Login is exactly 'DownloadUser' from every result of this
            // query.
            ss += " where [Login] <> 'DownloadUser' ";

            return ss;
         }
        /// <summary>
        /// Builds the same query with backtick-quoted identifiers, the quoting style MySQL accepts;
        /// its appended fields leave out tblPerso.printAsBlanco, so code that reads that field
        /// needs the bracketed variant.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ss = "";

            DataSet ds = fktGetTableDef();
            List<string> lCol = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                // filter
                lCol = new List<string>();
                for(int i=0;i<ds.Tables["Col"].Rows.Count;i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Uses the same rowguid exclusion as fktGetSqlQuery; the two loops must change
                    // together to keep both queries on the same tblLogin columns.
                    if (colName == "rowguid")
                        continue;
                    if (!lCol.Contains(colName))
                        lCol.Add(colName);
                }
            }
            // Produces "Select `ID_Login`, `Perso_ID`, ..." followed by the joined person and
            // company fields.
            ss = "Select `" + string.Join("`, `", lCol) + "`, ";
            ss += " tblPerso.BlankoCard, tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblPerso.Firma_ID, tblPerso.Firma_ID, tblPerso.Perso_ID_Test,  case when tblPerso.Perso_ID_Test is null then 0 else 1 end as isTestLogin ";


            ss += " from tblLogin ";
            ss += " left outer join tblPerso on ID_Perso = tblLogin.Perso_ID ";
            ss += " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID ";
            // Applies the same DownloadUser filter, with the Login column in backticks.
            ss += " where `Login` <> 'DownloadUser' ";

            return ss;
        }

        /// <summary>
        /// Returns a new DataSet on each call; all column rows and the reference row carry the
        /// "Tab" row's ID_Tables as Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // tblLogin
            DataSet dsStru = new zClassDsEmptyTableDef();

            DataRow drT;
            drT = dsStru.Tables["Tab"].NewRow();
            drT["TableName"] = "tblLogin";
            dsStru.Tables["Tab"].Rows.Add(drT);


            DataRow drC;
            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_Login";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblLogin";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            // The identity key starts at 60000000 and steps by 1.
            drC["AutoIncStart"] = 60000000;
            drC["AutoInc"] = 1;
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Perso_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Login";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Passwort";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Gesperrt";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "False";
            // "(0)" is a default expression, so the seven BIT flags defined with it (Gesperrt,
            // WebDevSpec, scanOnly, twoFactor, appPinEnabled, dsgvoConfirmed, pwChange) get 0 when
            // an insert omits them, while staying non-nullable.
            drC["DefaultValue"] = "(0)";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Barcode";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "WinUserName";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "rowguid";
            drC["ColumnType"] = "UNIQUEIDENTIFIER";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "False";
            // rowguid takes its value from the SQL Server default "(newsequentialid())", so
            // inserts need not supply it; this is the column both query builders skip.
            drC["DefaultValue"] = "(newsequentialid())";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "FailedLogins";
            drC["ColumnType"] = "TINYINT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "FailedLoginTime";
            drC["ColumnType"] = "SMALLDATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "LastPwChange";
            drC["ColumnType"] = "SMALLDATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "LastPw";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "WebDevSpec";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "False";
            drC["DefaultValue"] = "(0)";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "scanOnly";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            // Here DefaultValue is set before isNullable; the order of assignments to a row does
            // not affect the stored definition.
            drC["DefaultValue"] = "(0)";
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "LastLoginIP";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Pin";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 50;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "twoFactor";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["DefaultValue"] = "(0)";
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "secret";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 80;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "appPinEnabled";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["DefaultValue"] = "(0)";
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "dsgvoConfirmed";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["DefaultValue"] = "(0)";
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "pwChange";
            drC["ColumnType"] = "BIT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["DefaultValue"] = "(0)";
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "pwAlertCount";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            // This default is the integer 0, not the text "(0)" used for the BIT columns, so its
            // stored form differs from the other defaults.
            drC["DefaultValue"] = 0;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "dsgvoConfirmedDate";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            // dsgvoConfirmedDate is nullable and has no default, unlike the non-nullable
            // dsgvoConfirmed flag.
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);


            DataRow drR;

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            // The only reference, Perso_ID to tblPerso.ID_Perso, is the same link both queries
            // join on.
            drR["ConstraintName"] = "FK_tblLogin_tblPerso";
            drR["ColumnName"] = "Perso_ID";
            drR["RefTableName"] = "tblPerso";
            drR["RefColumnName"] = "ID_Perso";
            dsStru.Tables["Ref"].Rows.Add(drR);

            return dsStru;
        }

    }
}
