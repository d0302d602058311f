/*
 * Describes the tblVrtrgPerso table, which links tblVrtrg rows to tblPerso rows, and builds a
 * query over it. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, twelve Col
 * rows and two Ref rows. Both query builders list those columns qualified by tblVrtrgPerso. They
 * add display columns for person, firm and contract from left outer joins on tblPerso, tblFirma
 * and tblVrtrg. By default they filter by AufGw_ID through the eeAufGwPlaceholder parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    /// <summary>
    /// Personen zu Vertraegen
    /// </summary>
    public static class chk_tblVrtrgPerso
    {
        /// <summary>
        /// Matches the two tables named in the Ref rows. tblFirma is joined in the query but has no
        /// Ref row here, and it is not listed.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblPerso", "tblVrtrg"};
        /// <summary>
        /// Appended as-is to the where clause. Any command that runs the query with addAufGwWhere
        /// true therefore needs a parameter of this name bound to an AufGw_ID value.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Set here, unlike the null value in chk_tblVrtrg and chk_tblVrtrgAbs.
        /// </summary>
        public static string eeTableNameUserDescription = "Personen zu Verträgen";
        public static string eeColumnDefinition = null;


        /// <summary>
        /// gets the sql-query necessary to query the table-data
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // Felder ermitteln.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // List for Fields
            System.Collections.Generic.List<string> listFields = new System.Collections.Generic.List<string>() {"*"};
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Fill List with Fields
                listFields = new System.Collections.Generic.List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++)
                {
                    string strFieldName = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!listFields.Contains(strFieldName))
                        listFields.Add(strFieldName);
                }
            }

            // Produces "Select tblVrtrgPerso.ID_VGPer, …, tblVrtrgPerso.BauUeb"; the joined
            // display columns follow after it.
            strSql = "Select tblVrtrgPerso." + string.Join(", tblVrtrgPerso.", listFields);

            // Person joins name, first name and firm: Name "N", Vorname "V" and firm "F" give "N,
            // V (F)". With SQL Server's default null handling, a NULL first name, or no matching
            // tblFirma row from the outer join, makes Person NULL. Name, however, stays filled
            // when only the firm is missing.
            strSql += " ,tblPerso.Name+', '+tblPerso.Vorname + ' (' + tblFirma.Name+')' as Person, tblVrtrg.AufGw_ID  ,tblPerso.Name+', '+tblPerso.Vorname as Name,tblFirma.Name as Firma ,tblVrtrg.Nummer, tblVrtrg.NummerIntern ";

            strSql += " from tblVrtrgPerso ";
            // An ON clause sees only the tables joined before it. Perso_ID here therefore resolves
            // to tblVrtrgPerso.Perso_ID, even though tblVrtrg, joined last, also has a Perso_ID
            // column. Moving the tblVrtrg join ahead of this line would make the name ambiguous.
            strSql += " left outer join tblPerso on ID_Perso = Perso_ID ";
            // Firma_ID is not a column of tblVrtrgPerso or tblVrtrg as defined in these files. The
            // firm is therefore found through another joined table, not through the contract's
            // Firma_ID_AG or Firma_ID_AN.
            strSql += " left outer join tblFirma on ID_Firma = Firma_ID ";
            strSql += " left outer join tblVrtrg on ID_Vrtrg = Vrtrg_ID ";
            // Among the tables defined here, only tblVrtrg has AufGw_ID. A link row without a
            // matching contract has NULL there after the outer join, so it drops out whenever the
            // filter is on. With addAufGwWhere false, every link row is returned.
            if (addAufGwWhere)
                strSql += " where AufGw_ID = " + eeAufGwPlaceholder;


            return strSql;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery, including the joins and the optional filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // Felder ermitteln.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // List for Fields
            System.Collections.Generic.List<string> listFields = new System.Collections.Generic.List<string>() {"*"};
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Fill List with Fields
                listFields = new System.Collections.Generic.List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++)
                {
                    string strFieldName = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!listFields.Contains(strFieldName))
                        listFields.Add(strFieldName);
                }
            }

            strSql = "Select tblVrtrgPerso." + string.Join(", tblVrtrgPerso.", listFields);

            strSql += " ,tblPerso.Name+', '+tblPerso.Vorname + ' (' + tblFirma.Name+')' as Person, tblVrtrg.AufGw_ID  ,tblPerso.Name+', '+tblPerso.Vorname as Name,tblFirma.Name as Firma ,tblVrtrg.Nummer, tblVrtrg.NummerIntern ";

            strSql += " from tblVrtrgPerso ";
            strSql += " left outer join tblPerso on ID_Perso = Perso_ID ";
            strSql += " left outer join tblFirma on ID_Firma = Firma_ID ";
            strSql += " left outer join tblVrtrg on ID_Vrtrg = Vrtrg_ID ";
            if (addAufGwWhere)
                strSql += " where AufGw_ID = " + eeAufGwPlaceholder;


            return strSql;
        }


        /// <summary>
        /// returns an DataSet containing all necessary tabledefinition-informations
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Builds a new definition set on each call.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow zeile;


            zeile = ds.Tables["Tab"].NewRow();
            zeile["TableName"] = "tblVrtrgPerso";
            ds.Tables["Tab"].Rows.Add(zeile);


            System.Data.DataRow zeileCol;
            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "ID_VGPer";
            // Flags in this class are written "True"/"False", while chk_tblVrtrg mostly uses upper
            // case, so readers of isPK and isNullable meet both forms.
            zeileCol["isPK"] = "True";
            zeileCol["PKname"] = "PK_tblVrtrgPerso";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "False";
            // The key's auto-increment start is recorded as 967000000 with step 1, unlike the
            // start of 1 in the other two classes.
            zeileCol["AutoIncStart"] = 967000000;
            zeileCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Vrtrg_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            // Vrtrg_ID and Perso_ID are both required, so each row links exactly one contract with
            // one person.
            zeileCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Perso_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            // The nine BIT columns from here on are all non-nullable with default "((0))". By this
            // definition, a new row that sets none of them gets 0 in every flag.
            zeileCol["ColumnName"] = "RechngPruef";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "NachtrPruef";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "BaultrAN";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "SiGeKo";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "ProjltrAN";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "ProjStr";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "MitarbAG";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "FachplWM";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "BauUeb";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "False";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);



            System.Data.DataRow zeileRef;

            // Two foreign keys: Perso_ID to tblPerso.ID_Perso and Vrtrg_ID to tblVrtrg.ID_Vrtrg.
            // Here ColumnName is set before ConstraintName, and the order makes no difference to
            // the row.
            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ColumnName"] = "Perso_ID";
            zeileRef["ConstraintName"] = "FK_tblVrtrgPerso_tblPerso";
            zeileRef["RefTableName"] = "tblPerso";
            zeileRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(zeileRef);

            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ColumnName"] = "Vrtrg_ID";
            zeileRef["ConstraintName"] = "FK_tblVrtrgPerso_tblVrtrg";
            zeileRef["RefTableName"] = "tblVrtrg";
            zeileRef["RefColumnName"] = "ID_Vrtrg";
            ds.Tables["Ref"].Rows.Add(zeileRef);


            return ds;
        }
    }
}
