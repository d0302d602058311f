/*
 * Describes the tblLstVzMenge table as an in-memory schema and builds the SELECT batches that read
 * its rows together with their project list, position and room. fktGetTableDef fills a fresh
 * DataSet with one Tab row, one Col row per column and one Ref row per foreign key. Both query
 * builders call it and turn the Col rows, in insertion order, into the qualified select list. The
 * main query unions quantities tied to a position with quantities that hang directly on a project
 * list, and filters either by a list ID taken from the parameter or by the order placeholder. The
 * public static fields are read on each call, so changing them affects every later query.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzMenge
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Both stay null when param is null, which sends the filter choice below to the
            // addAufGwWhere branch.
            object Data_ID = null;
            string DataIdTyp = null;
            if (param != null)
            {
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }
            string strReturn = "";

            DataSet ds_TableDef = fktGetTableDef();
            // Starts as a single "*" so that, if the DataSet has no Col table, the select list
            // becomes tblLstVzMenge.* instead of an empty list.
            List<string> lVornKomma = new List<string>() { "*" };

            if (ds_TableDef.Tables.Contains("Col"))
            {
                lVornKomma = new List<string>();
                // Collects column names in the order the Col rows were added and skips repeats, so
                // the SELECT column order follows fktGetTableDef from ID_LvMng to HRaum_ID.
                for (int i = 0; i < ds_TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string myColumnName = ds_TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lVornKomma.Contains(myColumnName)) lVornKomma.Add(myColumnName);
                }
                
            }
            // eeAufGwPlaceholder is written verbatim after SET, giving "SET @AufGw =  @AufGwID"
            // with the default value; that name has to be supplied before the batch can run, and
            // both branches then compare against the local @AufGw.
            strReturn = "DECLARE @AufGw int " +
                " SET @AufGw =  " + eeAufGwPlaceholder;

            // string.Join puts the table prefix between names and the leading literal supplies it
            // for the first, so [ID_LvMng, LvPPo_ID] becomes "tblLstVzMenge.ID_LvMng,
            // tblLstVzMenge.LvPPo_ID".
            strReturn += " Select distinct tblLstVzMenge." + string.Join(", tblLstVzMenge.", lVornKomma);
            // BGwrk_ID and HInSt_ID are unqualified, so each has to resolve to exactly one of the
            // joined tables.
            strReturn += " ,tblLstVzPrjLv.AufGw_ID, BGwrk_ID, HInSt_ID , tblHobRaume.Codetext as Raum ";

            strReturn += " from tblLstVzMenge ";
            // First branch: quantities with a position reach the project list through
            // tblLstVzPLPos.LvPLv_ID; the inner joins drop any quantity whose position or list row
            // is missing.
            strReturn += " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                        " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID ";
            // The left join keeps quantities without a room; their Raum is then null.
            strReturn += " left join tblHobRaume on ID_HRaum = HRaum_ID ";
            if (Data_ID != null)
            {
                // Data_ID becomes a quoted literal with each single quote doubled, so a value O'X
                // is written as 'O''X'; when it is set, addAufGwWhere is ignored.
                strReturn += " where ID_LvPLv = '" + Data_ID.ToString().Replace("'", "''") + "' ";
            }
            else if (addAufGwWhere) strReturn += " where tblLstVzPrjLv.AufGw_ID = @AufGw ";
            // UNION also removes rows that are identical across or within the branches, so the
            // result holds no duplicate rows.
            strReturn += " union ";
            strReturn += " Select distinct tblLstVzMenge." + string.Join(", tblLstVzMenge.", lVornKomma);
            // The second branch lists the same columns in the same order so UNION lines them up;
            // BGwrk_ID and HInSt_ID are null because these rows have no position to take them
            // from.
            strReturn += " ,tblLstVzPrjLv.AufGw_ID, null as BGwrk_ID, null as HInSt_ID , tblHobRaume.Codetext as Raum ";
            strReturn += " from tblLstVzMenge ";
            // Position-less quantities join the project list through their own LvPLv_ID; this
            // branch always has a WHERE, which is why the filters that follow start with "and".
            strReturn += " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
                        " left join tblHobRaume on ID_HRaum = HRaum_ID " +
                        " where LvPPo_ID is null ";
            if (Data_ID != null)
            {
                // Repeats the list filter so both halves of the UNION are restricted to the same
                // ID_LvPLv.
                strReturn += " and ID_LvPLv = '" + Data_ID.ToString().Replace("'", "''") + "' ";
            }
            else if (addAufGwWhere) strReturn += " and tblLstVzPrjLv.AufGw_ID = @AufGw ";


            return strReturn;
        }
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";

            DataSet ds_TableDef = fktGetTableDef();
            List<string> lVornKomma = new List<string>() { "*" };

            if (ds_TableDef.Tables.Contains("Col"))
            {
                lVornKomma = new List<string>();
                for (int i = 0; i < ds_TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string myColumnName = ds_TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lVornKomma.Contains(myColumnName)) lVornKomma.Add(myColumnName);
                }
                
            }
            strReturn = "DECLARE @AufGw int " +
                " SET @AufGw =  " + eeAufGwPlaceholder;

            strReturn += " Select tblLstVzMenge." + string.Join(", tblLstVzMenge.", lVornKomma);
            // No Raum column here, so this result has one column fewer than the one from
            // fktGetSqlQuery.
            strReturn += " ,AufGw_ID, BGwrk_ID, HInSt_ID ";

            strReturn += " from tblLstVzMenge ";
            strReturn += "join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                        " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID ";
            // AufGw_ID is unqualified here and has to resolve to one joined table, unlike
            // tblLstVzPrjLv.AufGw_ID in the main query.
            if (addAufGwWhere) strReturn += " where AufGw_ID = @AufGw ";
            strReturn += " union ";
            strReturn += " Select tblLstVzMenge." + string.Join(", tblLstVzMenge.", lVornKomma);
            strReturn += " ,AufGw_ID, null as BGwrk_ID, null as HInSt_ID ";
            strReturn += " from tblLstVzMenge ";
            strReturn += " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
                        " where LvPPo_ID is null ";
            // Uses "and" because this branch already carries its LvPPo_ID-is-null WHERE.
            if (addAufGwWhere) strReturn += " and AufGw_ID = @AufGw ";



            return strReturn;
        }
        /// <summary>
        /// Builds the schema description from scratch on every call, so each caller gets its own
        /// DataSet. The Tab row is added first and its ID_Tables value is then written into every
        /// Col and Ref row as Tables_ID, tying them to this table. The order in which Col rows are
        /// added becomes the select-list order of both queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newTab;
            DataRow newCol;
            DataRow newRef;

            newTab = ds.Tables["Tab"].NewRow();
            newTab["TableName"] = "tblLstVzMenge";
            ds.Tables["Tab"].Rows.Add(newTab);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_LvMng";
            // Only this column sets isPK, PKname, AutoIncStart and AutoInc; none of the other Col
            // rows assign these fields.
            newCol["isPK"] = "TRUE";
            newCol["PKname"] = "PK_tblLstVzMenge";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "FALSE";
            newCol["AutoIncStart"] = 1995000000;
            newCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "LvPPo_ID";
            // INT columns are given ColumnLength 10, while FLOAT, BIT, DATETIME and
            // UNIQUEIDENTIFIER columns below are given 0.
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "LvPLv_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanID";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 50;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanSchicht";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanTlNr";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanRaum";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 1000;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanTopologie";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 1000;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanEinheit";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 50;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanMenge";
            newCol["ColumnType"] = "FLOAT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanAbmessung";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanObject";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanElement";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanMengeFile";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AllplanMengeFileName";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Länge";
            newCol["ColumnType"] = "FLOAT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Breite";
            newCol["ColumnType"] = "FLOAT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Höhe";
            newCol["ColumnType"] = "FLOAT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "FixMenge";
            newCol["ColumnType"] = "FLOAT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "LvMenge";
            newCol["ColumnType"] = "FLOAT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "istAktiv";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            // DefaultValue holds the default expression as SQL Server text, such as ((1)); the
            // three other BIT columns default to ((0)).
            newCol["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "LvMengeIstFix";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "istMassDef";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "istRevBauTe";
            newCol["ColumnType"] = "BIT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "FALSE";
            newCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "MengeImportDate";
            newCol["ColumnType"] = "DATETIME";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Perso_Id_MengeImport";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "MengeDeactDate";
            newCol["ColumnType"] = "DATETIME";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Perso_Id_MengeDeact";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            // rowguid is non-nullable with newsequentialid() as its default, so an insert can
            // leave it out and still get a value.
            newCol["ColumnName"] = "rowguid";
            newCol["ColumnType"] = "UNIQUEIDENTIFIER";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "False";
            newCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "HobCodeText";
            newCol["ColumnType"] = "Varchar";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 20;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "HRaum_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            // Each Ref row maps ColumnName in this table to RefColumnName in RefTableName, e.g.
            // LvPLv_ID to tblLstVzPrjLv.ID_LvPLv, the same pair the second query branch joins on.
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblLstVzPrjLv_tblLstVzMenge";
            newRef["ColumnName"] = "LvPLv_ID";
            newRef["RefTableName"] = "tblLstVzPrjLv";
            newRef["RefColumnName"] = "ID_LvPLv";
            ds.Tables["Ref"].Rows.Add(newRef);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzMenge";
            newRef["ColumnName"] = "LvPPo_ID";
            newRef["RefTableName"] = "tblLstVzPLPos";
            newRef["RefColumnName"] = "ID_LvPPo";
            ds.Tables["Ref"].Rows.Add(newRef);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblPerso_tblLstVzMenge_Import";
            newRef["ColumnName"] = "Perso_Id_MengeImport";
            newRef["RefTableName"] = "tblPerso";
            newRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newRef);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblPerso_tblLstVzMenge_Deact";
            newRef["ColumnName"] = "Perso_Id_MengeDeact";
            newRef["RefTableName"] = "tblPerso";
            newRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newRef);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblHobRaume_tblLstVzMenge";
            newRef["ColumnName"] = "HRaum_ID";
            newRef["RefTableName"] = "tblHobRaume";
            newRef["RefColumnName"] = "ID_HRaum";
            ds.Tables["Ref"].Rows.Add(newRef);

            return ds;
        }
        /// <summary>
        /// Names two of the tables the Ref rows point to; tblPerso and tblHobRaume are not in it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzPrjLv", "tblLstVzPLPos" };
        /// <summary>
        /// Read each time a query is built, so reassigning it changes the text of every query built
        /// afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
