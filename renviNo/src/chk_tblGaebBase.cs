/*
 * Describes the tblGaebBase table as a DataSet of table, column and foreign-key rows, and builds
 * SQL text that reads it. Both query builders call fktGetTableDef first and turn its Col rows into
 * a column list prefixed with tblGaebBase, so adding a column row there also adds that column to
 * both selects. fktGetSqlQuery returns a multi-statement batch that creates, uses and drops a temp
 * table holding each row's newest check. fktGetAlternateSqlQuery returns a single select that adds
 * only the person's name. When filtering is on, both write eeAufGwPlaceholder into the text as a
 * parameter name, which the caller must bind before running it.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Holds only static members; each call builds a fresh DataSet and string, and nothing is kept
    /// between calls except the public fields at the end.
    /// </summary>
    public static class chk_tblGaebBase
    {
        /// <summary>
        /// Builds one T-SQL batch in four steps: drop any #tmpLastCheck, fill it, select the base
        /// rows with their joins, then drop it again. The batch must run as one command on one
        /// connection, because a temp table lives only in the session that created it. The select
        /// is the only statement in it that returns rows.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qry = "";
            DataSet ds = fktGetTableDef();
            // Starts as a single "*" so that, without a Col table, the select becomes
            // tblGaebBase.* instead of an empty column list.
            List<string> listColumnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                // Once a Col table exists, the "*" is replaced by the names and not kept alongside
                // them.
                listColumnNames = new List<string>();
                for (int cc = 0; cc < ds.Tables["Col"].Rows.Count; cc++)
                {
                    string columnName = ds.Tables["Col"].Rows[cc]["ColumnName"].ToString();
                    // Skips repeated names, so a column defined twice is selected once; the order
                    // follows the Col rows.
                    if (!listColumnNames.Contains(columnName))
                    {
                        listColumnNames.Add(columnName);
                    }
                }
            }
            // The temp table maps each base row of the contract to its newest check, using top 1
            // by Datum descending. Precomputing it keeps the later join to one tblGaebCheck row
            // per base row. A row with no checks gets a null lastGaebCheck_ID, so the check
            // columns come out null. If two checks share the newest Datum, which one wins is not
            // fixed. The drop at the start clears a leftover table from an earlier run on the same
            // connection. This filter uses the contract parameter only when addAufGwWhere is true,
            // so the temp table covers the same rows as the outer select.
            qry = @" IF OBJECT_ID(N'tempdb..#tmpLastCheck', N'U') IS NOT NULL drop table #tmpLastCheck;  select ID_GaebBase as GaebBase_ID ,(select top 1 ID_GaebCheck from tblGaebCheck where GaebBase_ID = ID_GaebBase order by Datum desc) as lastGaebCheck_ID into #tmpLastCheck  from tblGaebBase ";
            // The unqualified AufGw_ID can only mean tblGaebBase's column here, because that table
            // is the only one in this FROM.
            if (addAufGwWhere)
                qry += @" where AufGw_ID = " + eeAufGwPlaceholder + @" ";
            // string.Join puts the prefix before every name after the first, and the literal
            // supplies it for the first: ID_GaebBase and AufGw_ID give "tblGaebBase.ID_GaebBase,
            // tblGaebBase.AufGw_ID".
            qry += @" Select tblGaebBase." + string.Join(", tblGaebBase.", listColumnNames);
            // Person is Name, comma, Vorname, so X and Y give "X, Y". If no person matches, or
            // either part is null under SQL Server's default null concatenation, Person is null.
            // The company comes through the person's Firma_ID, not from a column of tblGaebBase.
            qry += @" ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, tblFirma.FirmaKuerzel, tblFirma.Name as Firma, tblFirma.ID_Firma  ,owa.Name1 as OwnFirma,owa.Firma_ID as Firma_ID_ow, coa.Name1 as ConFirma, coa.Firma_ID as Firma_ID_co ";
            // ChkPerson uses the chPer alias, a second join to tblPerso on the check's own
            // Perso_ID, so it can differ from Person.
            qry += @" ,tblGaebCheck.Beschreibung as ChkErgebnis, tblGaebCheck.Datum as ChkDatum, chPer.Name + ', ' + chPer.Vorname as ChkPerson,  tblLstVzPrjLv.LvNr , tblVerEi.VeNr ";
            qry += @" from tblGaebBase ";
            // Every join is a left join, so a base row with no person, company, address, check, Lv
            // or VerEi still appears, with nulls in those columns.
            qry += @" left outer join tblPerso on ID_Perso = Perso_ID  LEFT join tblFirma on ID_Firma = tblPerso.Firma_ID ";
            // owa and coa are two aliases of tblGaebAdress, one for the own address and one for
            // the contractor address; both are needed because each row can point to two different
            // addresses.
            qry += @" left join tblGaebAdress owa on owa.ID_GaebAdress = own_GaebAdress_ID  left join tblGaebAdress coa on coa.ID_GaebAdress = contractor_GaebAdress_ID ";
            // tblGaebCheck is reached only through #tmpLastCheck, so at most one check joins per
            // base row. These joins need the temp table to exist, which the statements earlier in
            // the batch ensure.
            qry += @" left join #tmpLastCheck on ID_GaebBase = #tmpLastCheck.GaebBase_ID  left join tblGaebCheck on ID_GaebCheck = #tmpLastCheck.lastGaebCheck_ID  left join tblPerso chPer on chPer.ID_Perso = tblGaebCheck.Perso_ID left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID  left join tblVerEi on ID_VerEi = VerEi_ID ";
            // When addAufGwWhere is false the outer select has no filter, and the temp table then
            // holds the rows of all contracts as well.
            if (addAufGwWhere)
                qry += @" where tblGaebBase.AufGw_ID = " + eeAufGwPlaceholder;
            // Dropping the temp table after the select keeps it from staying in tempdb for the
            // rest of the session.
            qry += @" IF OBJECT_ID(N'tempdb..#tmpLastCheck', N'U') IS NOT NULL drop table #tmpLastCheck; ";
            return qry;
        }
        /// <summary>
        /// Lighter listing that adds only the person's name, with no company, address or check
        /// joins. It filters by contract when addAufGwWhere is set, and param is not read.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qry = "";
            DataSet ds = fktGetTableDef();
            // Same column-list rule as fktGetSqlQuery: "*" only when there is no Col table, and
            // duplicates are dropped.
            List<string> listColumnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listColumnNames = new List<string>();
                for (int cc = 0; cc < ds.Tables["Col"].Rows.Count; cc++)
                {
                    string columnName = ds.Tables["Col"].Rows[cc]["ColumnName"].ToString();
                    if (!listColumnNames.Contains(columnName))
                    {
                        listColumnNames.Add(columnName);
                    }
                }
            }
            // There is no temp table here, so the text is a single select that can be run as it is
            // or wrapped in another query.
            qry = @"Select tblGaebBase." + string.Join(", tblGaebBase.", listColumnNames);
            qry += @" ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            qry += @" from tblGaebBase ";
            // The left outer join keeps rows whose Perso_ID finds no person; Person is then null.
            qry += @" left outer join tblPerso on ID_Perso = Perso_ID ";
            if (addAufGwWhere)
                qry += @" where AufGw_ID = " + eeAufGwPlaceholder;
            return qry;
        }
        /// <summary>
        /// Returns a new DataSet on each call, so a caller may change it without affecting others.
        /// It fills three tables of zClassDsEmptyTableDef: one Tab row naming tblGaebBase, one Col
        /// row per column and one Ref row per foreign key. The Col and Ref rows link back to the
        /// Tab row through Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            //Tables
            DataRow rowTab = ds.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblGaebBase";
            // The Tab row is added before any Col or Ref row reads its ID_Tables, so each of them
            // copies the value the row holds once it is in the table.
            ds.Tables["Tab"].Rows.Add(rowTab);
            //Columns
            DataRow rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_GaebBase";
            // Only this column sets isPK and PKname; the other column rows leave them at whatever
            // the empty definition gives.
            rowCol["isPK"] = "True";
            rowCol["PKname"] = "PK_tblGaebBase";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // isNullable is text, and the rows below spell it in several cases (FALSE, False,
            // true, TRUE, True), so anything comparing it must ignore case to treat them alike.
            rowCol["isNullable"] = "FALSE";
            // AutoIncStart and AutoInc are set only on this column.
            rowCol["AutoIncStart"] = 801000000;
            rowCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "GaebBase_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            // GaebBase_ID and GaebBase_ID_SideOffer each refer back to ID_GaebBase of this same
            // table (see the Ref rows), and both may be null.
            rowCol["isNullable"] = "true";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "GaebBase_ID_SideOffer";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "true";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Name";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "gaebTyp";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "gaebVersion";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "gaebVersionNo";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "gaebDate";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "creationDate";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // Every DATETIME, BIT and FLOAT column in this definition carries a ColumnLength of 0.
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AppSystem";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "App";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 200;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "certificate";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            // certificate and the two UNIQUEIDENTIFIER columns carry -1 as ColumnLength, unlike
            // the sized VARCHAR columns.
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BoQid";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BoQidAss";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Date";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            // Date, AufGw_ID, Perso_ID and GaebProject_ID are non-nullable and have no
            // DefaultValue, so a table built from this definition would need them on every insert.
            rowCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FileMd5";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 100;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DvCon_ID_import";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DvCon_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "own_GaebAdress_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "contractor_GaebAdress_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "GaebProject_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "isBid";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            // DefaultValue uses SQL Server's stored form with double parentheses. Only the BIT
            // columns set one: 0 for isBid, isNotUsed and isWinner, and 1 for isActiv and
            // showLevelSum.
            rowCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "isActiv";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "False";
            rowCol["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "isNotUsed";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "False";
            rowCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "isWinner";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "False";
            rowCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "LvPLv_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "MwSt";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Skonto";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Nachlass";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "NachlassProz";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BetragNetto";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "WeSta_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DatumWeSta";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "extendImportData";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "VerEi_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Frist";
            rowCol["ColumnType"] = "DATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rowCol);
            rowCol = ds.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "showLevelSum";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            rowCol["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(rowCol);
            //References
            DataRow rowRef = ds.Tables["Ref"].NewRow();
            // Each Ref row records that ColumnName in tblGaebBase refers to RefColumnName in
            // RefTableName, under ConstraintName.
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblGaebBase";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblGaebBase";
            rowRef["ColumnName"] = "Perso_ID";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            // This and the next Ref row are self-references, so a base row another row points to
            // cannot be removed while these keys are in force.
            rowRef["ConstraintName"] = "FK_tblGaebBase_tblGaebBase";
            rowRef["ColumnName"] = "GaebBase_ID";
            rowRef["RefTableName"] = "tblGaebBase";
            rowRef["RefColumnName"] = "ID_GaebBase";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblGaebBase_tblGaebBase_Side";
            rowRef["ColumnName"] = "GaebBase_ID_SideOffer";
            rowRef["RefTableName"] = "tblGaebBase";
            rowRef["RefColumnName"] = "ID_GaebBase";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            // DvCon_ID_import and DvCon_ID both refer to ID_DvCon in tblDvCon, under two separate
            // constraint names.
            rowRef["ConstraintName"] = "FK_tblDvConImport_tblGaebBase";
            rowRef["ColumnName"] = "DvCon_ID_import";
            rowRef["RefTableName"] = "tblDvCon";
            rowRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblDvCon_tblGaebBase";
            rowRef["ColumnName"] = "DvCon_ID";
            rowRef["RefTableName"] = "tblDvCon";
            rowRef["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblGaebAdressOwn_tblGaebBase";
            rowRef["ColumnName"] = "own_GaebAdress_ID";
            rowRef["RefTableName"] = "tblGaebAdress";
            rowRef["RefColumnName"] = "ID_GaebAdress";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblGaebAdressCont_tblGaebBase";
            rowRef["ColumnName"] = "contractor_GaebAdress_ID";
            rowRef["RefTableName"] = "tblGaebAdress";
            rowRef["RefColumnName"] = "ID_GaebAdress";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblGaebProject_tblGaebBase";
            rowRef["ColumnName"] = "GaebProject_ID";
            rowRef["RefTableName"] = "tblGaebProject";
            rowRef["RefColumnName"] = "ID_GaebProject";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblLstVzPrjLv_tblGaebBase";
            rowRef["ColumnName"] = "LvPLv_ID";
            rowRef["RefTableName"] = "tblLstVzPrjLv";
            rowRef["RefColumnName"] = "ID_LvPLv";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblGaebBase_tblWebStatu";
            rowRef["ColumnName"] = "WeSta_ID";
            rowRef["RefTableName"] = "tblWebStatu";
            rowRef["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(rowRef);
            rowRef = ds.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerEi_tblGaebBase";
            rowRef["ColumnName"] = "VerEi_ID";
            rowRef["RefTableName"] = "tblVerEi";
            rowRef["RefColumnName"] = "ID_VerEi";
            ds.Tables["Ref"].Rows.Add(rowRef);

            // The rows added here keep the Added state, because nothing in this method calls
            // AcceptChanges.
            return ds;
        }
        /// <summary>
        /// Public, static and writable, so a change made to this list is seen by every later reader
        /// in the process.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblPerso", "tblDvCon", "tblAuftrGwerk", "tblGaebAdress", "tblGaebProject" };
        /// <summary>
        /// Read on each call of both query builders, so assigning a new name changes the text they
        /// emit from then on; the caller's bound parameter name must match it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = "GaebBasisdaten";
        /// <summary>
        /// Starts as null, so any reader must handle null.
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
