/*
 * Describes the tblLstVzPrjLv table in code and builds the SELECT text used to read it.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef DataSet with one table row, one row per
 * column and one row per foreign key. Both query builders call it on every use and take their
 * column list from its Col rows, so the SELECT list follows the definition order. fktGetSqlQuery
 * adds firm lookups and filters either by a record key or by the AufGw placeholder.
 * fktGetAlternateSqlQuery selects only the table itself plus the logo alias. The static ee fields
 * hold the placeholder name and the reference table list next to the queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using renviNo;

namespace renviNo {
  /// <summary>
  /// Holds no state apart from the public static ee fields. Every method rebuilds its DataSet or
  /// string from scratch, so nothing is cached between calls.
  /// </summary>
  public static class chk_tblLstVzPrjLv {
    /// <summary>
    /// Returns SELECT text for tblLstVzPrjLv joined to tblFirma twice. The filter is chosen in this
    /// order: a non-null param.Data_ID matches on ID_LvPLv; otherwise addAufGwWhere adds the AufGw
    /// placeholder; otherwise there is no WHERE clause and all rows come back.
    /// </summary>
    public static string fktGetSqlQuery( bool addAufGwWhere = true, sqlQueryParameter param = null ) {
      // Both stay null when param is null, which turns off the keyed filter and also the
      // zero-valued extra columns below.
      object keyValue = null; string dataIdTyp = null;
      if( param != null ) { keyValue = param.Data_ID; dataIdTyp = param.DataIdTyp; }
      string strSql = "";
      // The definition is rebuilt on each call and is read here only for its column names.
      DataSet ds = fktGetTableDef();
      // The '*' fallback is used only if the DataSet had no Col table. fktGetTableDef always adds
      // Col rows, so in practice the explicit list is produced.
      List<string> colNames = new List<string> { "*" };
      if( ds.Tables.Contains( "Col" ) ) {
        colNames = new List<string>();
        for( int i = 0; i < ds.Tables["Col"].Rows.Count; i++ ) {
          string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Skips repeated names, so a column defined twice appears once and keeps the position of
          // its first entry.
          if( !colNames.Contains( colName ) ) colNames.Add( colName );
        }
      }
      // Each name gets the table prefix. For example, ID_LvPLv and AufGw_ID give 'Select
      // tblLstVzPrjLv.ID_LvPLv, tblLstVzPrjLv.AufGw_ID'. The prefix keeps these columns apart from
      // the tblFirma columns joined below.
      strSql = "Select tblLstVzPrjLv." + string.Join( ", tblLstVzPrjLv.", colNames );
      // DvCon_ID_Logo is selected a second time under the alias LogoImage. The fi columns come
      // from the join on Firma_ID and the fiPr columns from the join on Firma_ID_Pruef.
      strSql += " , DvCon_ID_Logo as LogoImage ,fi.FirmaKuerzel, fi.Name as Firma, fiPr.FirmaKuerzel as FirmaKuerzelPruefer, fiPr.Name as FirmaPruefer ";
      // Only these two DataIdTyp values add the block below. Any other value, including null,
      // leaves these columns out of the result.
      if( dataIdTyp == "LVSTR" || dataIdTyp == "LVSAU" ) {
        // None of these values is read from a table. The block adds numeric 0.00 columns, '0.00'
        // strings in the _Val columns and a fixed text in ScontoTxt, so every returned row carries
        // the same values for them.
        strSql += " , 0.00 as Netto , 0.00 as NachlassWrt , 0.00 as NettoNachlass , 0.00 as MwStWrt , 0.00 as Brutto  , '0.00' as Netto_Val , '0.00' as NachlassWrt_Val , '0.00' as Nachlass_Val , '0.00' as NettoNachlass_Val  , '0.00' as MwSt_Val , '0.00' as MwStWrt_Val , '0.00' as Brutto_Val , '0.00' as ScontoFrist_Val , '0.00' as Sconto_Val , 'Bei Zahlung innerhalb ............ Tagen wird ein Skonto in Höhe von .......... % gewährt.' as ScontoTxt ";
      }
      strSql += " from tblLstVzPrjLv ";
      // Left joins keep rows whose Firma_ID or Firma_ID_Pruef is null or has no match; the firm
      // columns are then null for that row.
      strSql += " left join tblFirma fi on fi.ID_Firma = Firma_ID  left join tblFirma fiPr on fiPr.ID_Firma = Firma_ID_Pruef ";
      // A key takes precedence over addAufGwWhere, so passing both never gives the AufGw filter.
      if( keyValue != null ) {
        // The key is written as a quoted literal with each single quote doubled. For example,
        // Data_ID 12 gives where ID_LvPLv = '12', and O'x gives where ID_LvPLv = 'O''x'.
        strSql += " where ID_LvPLv = '" + ( keyValue.ToString() ?? "" ).Replace( "'", "''" ) + "' ";
      } else if( addAufGwWhere ) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;
      return strSql;
    }

    /// <summary>
    /// Builds a plainer SELECT over tblLstVzPrjLv alone: the same column list and LogoImage alias,
    /// but no firm joins and no zero-valued columns. param is never read, so no keyed filter is
    /// possible. addAufGwWhere alone decides between the AufGw placeholder filter and all rows.
    /// </summary>
    public static string fktGetAlternateSqlQuery( bool addAufGwWhere = true, sqlQueryParameter param = null ) {
      string strSql = "";
      DataSet ds = fktGetTableDef();
      List<string> colNames = new List<string> { "*" };
      if( ds.Tables.Contains( "Col" ) ) {
        colNames = new List<string>();
        for( int i = 0; i < ds.Tables["Col"].Rows.Count; i++ ) {
          string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if( !colNames.Contains( colName ) ) colNames.Add( colName );
        }
      }
      // Uses the same prefixed list as fktGetSqlQuery, so both queries return the table columns in
      // the same order.
      strSql = "Select tblLstVzPrjLv." + string.Join( ", tblLstVzPrjLv.", colNames );
      strSql += " , DvCon_ID_Logo as LogoImage ";
      strSql += " from tblLstVzPrjLv ";
      strSql = (strSql == null ? "" : strSql);
      // Without the flag, the text ends at the FROM clause and selects every row.
      if( addAufGwWhere ) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;
      return strSql;
    }
    // function to provide DataSet with table definition - uses zClassDsEmptyTableDef (tblTables, tblColumns, tblReferences)
    // CREATE TABLE tblLstVzPrjLv (ID_LvPLv INT   IDENTITY (1987000000,1) NOT NULL, AufGw_ID INT   NOT NULL, ProjektPhase VARCHAR (50)  NULL, LvNr VARCHAR (50)  NULL, Bezeichnung VARCHAR (200)   NOT NULL, Firma_ID INT  NULL, Firma_ID_Pruef INT  NULL, Firma_ID_Erst INT  NULL, Adres_ID_Abg INT  NULL, Perso_ID INT  NULL, lvMngPrio BIT        NULL, lvIsFix BIT        NULL, AbgabeDatum SMALLDATETIME    NULL, Bindefrist SMALLDATETIME    NULL, Cur VARCHAR (100)  NULL, CurLbl VARCHAR (50)  NULL, Cat VARCHAR (100)  NULL, SpecialType VARCHAR (100)  NULL, OpenDateTime DATETIME    NULL, EvalEnd DATETIME    NULL, CnstStart DATETIME    NULL, CnstEnd DATETIME    NULL, BidDate DATETIME    NULL, SubmLoc VARCHAR (500)   NULL, ContrDate DATETIME    NULL, AcceptType VARCHAR (200)  NULL, AcceptDate DATETIME    NULL, WarrDur INT  NULL, WarrUnit VARCHAR (100)  NULL, WarrEnd DATETIME    NULL, PerformPcnt FLOAT        NULL, WarrantPcnt FLOAT        NULL, DvCon_ID_Logo UNIQUEIDENTIFIER     NULL, MwSt FLOAT        NULL, Nachlass FLOAT        NULL, Scontofrist INT  NULL, Sconto FLOAT        NULL, Norm_ID INT  NULL, BoQid UNIQUEIDENTIFIER     NULL, NachlassAbs FLOAT        NULL, BetragNetto FLOAT        NULL, showLevelSum BIT        NOT NULL);
    public static DataSet fktGetTableDef() {
      // A new DataSet is built on each call, so changes a caller makes to the result do not carry
      // over to later calls. The Tab, Col and Ref tables come from zClassDsEmptyTableDef. Each Col
      // and Ref row is tied to the table row by setting Tables_ID from drTab's ID_Tables.
      DataSet ret = new zClassDsEmptyTableDef(); //table definition: tblTables, tblColumns, tblReferences
      DataRow drTab = ret.Tables["Tab"].NewRow();
      drTab["TableName"] = "tblLstVzPrjLv"; ret.Tables["Tab"].Rows.Add( drTab ); // add row with TableName
      DataRow drCol = ret.Tables["Col"].NewRow(); //add first Column: ID_LvPLv: INT IDENTITY (1987000000,1) NOT NULL
      // The key column is the only one that sets isPK and PKname. AutoIncStart and AutoInc carry
      // the IDENTITY seed and step from the CREATE TABLE line.
      drCol["ColumnName"] = "ID_LvPLv"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblLstVzPrjLv"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 1987000000; drCol["AutoInc"] = 1; ret.Tables["Col"].Rows.Add( drCol );
      // Each further column reuses drCol: NewRow gives a fresh row, which is filled and added
      // before the next one starts. ColumnLength is 10 for INT, the character length for VARCHAR,
      // and 0 for BIT, date, FLOAT and UNIQUEIDENTIFIER columns.
      drCol = ret.Tables["Col"].NewRow(); //add further Columns
      // isNullable is stored as text. AufGw_ID is FALSE, so with the first reference row below,
      // every row points at exactly one tblAuftrGwerk entry.
      drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "ProjektPhase"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "LvNr"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      // Bezeichnung is the only VARCHAR column marked not nullable.
      drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 200; drCol["isNullable"] = "FALSE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Firma_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Firma_ID_Pruef"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Firma_ID_Erst"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Adres_ID_Abg"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Perso_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      // DefaultValue holds the default as SQL expression text, here 1. Only lvMngPrio, lvIsFix and
      // showLevelSum set one.
      drCol["ColumnName"] = "lvMngPrio"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; drCol["DefaultValue"] = "((1))"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "lvIsFix"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; drCol["DefaultValue"] = "((0))"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AbgabeDatum"; drCol["ColumnType"] = "SMALLDATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Bindefrist"; drCol["ColumnType"] = "SMALLDATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Cur"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 100; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "CurLbl"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 50; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Cat"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 100; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "SpecialType"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 100; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "OpenDateTime"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "EvalEnd"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "CnstStart"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "CnstEnd"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "BidDate"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "SubmLoc"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 500; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "ContrDate"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AcceptType"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AcceptDate"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "WarrDur"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "WarrUnit"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 100; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "WarrEnd"; drCol["ColumnType"] = "DATETIME"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "PerformPcnt"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "WarrantPcnt"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      // This is the column both queries repeat as LogoImage, and the one the
      // FK_tblDvCon_tblLstVzPrjLv reference row ties to tblDvCon.
      drCol["ColumnName"] = "DvCon_ID_Logo"; drCol["ColumnType"] = "UNIQUEIDENTIFIER"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol[ "isNullable" ] = "True"; ret.Tables[ "Col" ].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "MwSt"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Nachlass"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Scontofrist"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Sconto"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Norm_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; ret.Tables["Col"].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "BoQid"; drCol["ColumnType"] = "UNIQUEIDENTIFIER"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol[ "isNullable" ] = "True"; ret.Tables[ "Col" ].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "NachlassAbs"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol[ "isNullable" ] = "True"; ret.Tables[ "Col" ].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      drCol["ColumnName"] = "BetragNetto"; drCol["ColumnType"] = "FLOAT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol[ "isNullable" ] = "True"; ret.Tables[ "Col" ].Rows.Add( drCol );
      drCol = ret.Tables["Col"].NewRow();
      // showLevelSum is the last column. Unlike the other BIT columns it is not nullable, and it
      // has a recorded default of 1.
      drCol["ColumnName"] = "showLevelSum"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 0; drCol["isNullable"] = "FALSE"; drCol["DefaultValue"] = "((1))"; ret.Tables["Col"].Rows.Add( drCol );
      // Each reference row names the local column, the target table and the target column. Three
      // of them point at tblFirma.ID_Firma, from Firma_ID, Firma_ID_Pruef and Firma_ID_Erst, each
      // under its own constraint name.
      DataRow drRef = ret.Tables["Ref"].NewRow(); //add References
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblLstVzPrjLv"; drRef["ColumnName"] = "AufGw_ID"; drRef["RefTableName"] = "tblAuftrGwerk"; drRef["RefColumnName"] = "ID_AufGw"; ret.Tables["Ref"].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblFirma_tblLstVzPrjLv"; drRef["ColumnName"] = "Firma_ID"; drRef["RefTableName"] = "tblFirma"; drRef["RefColumnName"] = "ID_Firma"; ret.Tables["Ref"].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblFirmaPruef_tblLstVzPrjLv"; drRef["ColumnName"] = "Firma_ID_Pruef"; drRef["RefTableName"] = "tblFirma"; drRef["RefColumnName"] = "ID_Firma"; ret.Tables["Ref"].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblFirmErst_tblLstVzPrjLv"; drRef["ColumnName"] = "Firma_ID_Erst"; drRef["RefTableName"] = "tblFirma"; drRef["RefColumnName"] = "ID_Firma"; ret.Tables["Ref"].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblAdresAbg_tblLstVzPrjLv"; drRef["ColumnName"] = "Adres_ID_Abg"; drRef["RefTableName"] = "tblAdres"; drRef["RefColumnName"] = "ID_Adres"; ret.Tables["Ref"].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblPerso_tblLstVzPrjLv"; drRef["ColumnName"] = "Perso_ID"; drRef["RefTableName"] = "tblPerso"; drRef["RefColumnName"] = "ID_Perso"; ret.Tables["Ref"].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblDvCon_tblLstVzPrjLv"; drRef["ColumnName"] = "DvCon_ID_Logo"; drRef["RefTableName"] = "tblDvCon"; drRef["RefColumnName"] = "ID_DvCon"; ret.Tables[ "Ref" ].Rows.Add( drRef );
      drRef = ret.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblNorm_tblLstVzPrjLv"; drRef["ColumnName"] = "Norm_ID"; drRef["RefTableName"] = "tblNorm"; drRef["RefColumnName"] = "ID_Norm"; ret.Tables[ "Ref" ].Rows.Add( drRef );
      return ret;
    }

    /// <summary>
    /// Holds only tblAuftrGwerk, the table reached through AufGw_ID and the AufGw placeholder. The
    /// other tables named in the Ref rows are not in this list.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };

    /// <summary>
    /// Both query builders append this name when addAufGwWhere is set and no key applies. Changing
    /// it changes the parameter name the executing command must bind.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// Both fields start null, and no method in this class reads them.
    /// </summary>
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
  }
}
