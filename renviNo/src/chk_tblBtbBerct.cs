/*
 * Describes the tblBtbBerct table in memory and turns that description into a plain select
 * statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, nine Col rows and
 * three Ref rows. Both query methods call it on every call and read only the ColumnName values of
 * the Col rows, in the order they were added. The static ee fields are shared by every caller of
 * the class and can be reassigned at run time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
namespace renviNo {
  // Class for sql query chk_tblBtbBerct
  //
  public static class chk_tblBtbBerct {

    ///<summary>
    /// Select query over all defined columns of the table
    ///</summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      // This is the fallback for a dataset without a Col table, where the result becomes "Select
      // tblBtbBerct.* from tblBtbBerct ".
      List<string> alColumns = new List<string> { "*" };
      // Check if we have any columns
      if (dsTemp.Tables.Contains("Col")) {
        alColumns = new List<string>();
        for (int iColInd = 0; iColInd < dsTemp.Tables["Col"].Rows.Count; iColInd++) {
          string sColname = dsTemp.Tables["Col"].Rows[iColInd]["ColumnName"].ToString();
          // Duplicates are dropped by an exact, case-sensitive string match, so the first
          // occurrence fixes a column's position in the select list.
          if ( ! alColumns.Contains(sColname) ) {
            alColumns.Add(sColname);
          }
        }
      }
      // The literal prefixes the first name and the separator prefixes every later one. With the
      // nine columns defined below this gives "Select tblBtbBerct.ID_Berct, tblBtbBerct.Perso_ID,
      // ..., tblBtbBerct.AufGw_ID".
      sRetVal = "Select tblBtbBerct." + String.Join(", tblBtbBerct.", alColumns);
      sRetVal = sRetVal ?? "";
      // The spaces on both sides keep " from" apart from the last column name and leave a
      // separator after the table name.
      sRetVal += " from tblBtbBerct ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    /// <summary>
    /// Builds its text the same way as fktGetSqlQuery, from a fresh table definition, so both
    /// methods return identical strings for this table.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      List<string> alColumns = new List<string> { "*" };
      // Check if we have any columns
      if (dsTemp.Tables.Contains("Col")) {
        alColumns = new List<string>();
        for (int iColInd = 0; iColInd < dsTemp.Tables["Col"].Rows.Count; iColInd++) {
          string sColname = dsTemp.Tables["Col"].Rows[iColInd]["ColumnName"].ToString();
          if ( ! alColumns.Contains(sColname) ) {
            alColumns.Add(sColname);
          }
        }
      }
      sRetVal = "Select tblBtbBerct." + String.Join(", tblBtbBerct.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbBerct ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    // Class for changeable referenced tables and column
    //

    public static List <string> eeListReferenceTables = new List<string> {"tblAuftrGwerk","tblBtbBerctTyp","tblPerso"};
    /// <summary>
    /// Written in the form of a SQL parameter name. Like the other ee fields it is public, static
    /// and writable, so a new value is seen by every caller.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    /// <summary>
    /// Returns a new dataset on each call, so callers may change it freely. It relies on
    /// zClassDsEmptyTableDef providing tables named Tab, Col and Ref, since each is looked up by
    /// name before rows are created.
    /// </summary>
    public static System.Data.DataSet fktGetTableDef() {
      System.Data.DataSet dsRetVal = new zClassDsEmptyTableDef();
      System.Data.DataRow drTab = dsRetVal.Tables["Tab"].NewRow();
      // Provide some table description
      drTab["TableName"] = "tblBtbBerct";
      // The table row is added first. Each Col and Ref row below copies its ID_Tables value into
      // Tables_ID to tie that row to this table.
      dsRetVal.Tables["Tab"].Rows.Add(drTab);
      // Primary key field
      System.Data.DataRow drCol = dsRetVal.Tables["Col"].NewRow();
      /// Description ID_Berct
      drCol["ColumnName"] = "ID_Berct";
      // Flags are stored as the strings "True" and "False", not as booleans. Fields left unset on
      // a row keep whatever default the Col table gives them.
      drCol["isPK"] = "True";
      drCol["PKname"] = "PK_tblBtbBerct";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      // (newid()) is the SQL Server expression for a fresh GUID, matching the UNIQUEIDENTIFIER
      // type of this key.
      drCol["DefaultValue"] = "(newid())";
      // Each row must be added after its fields are set, because NewRow alone does not put it in
      // the table.
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Perso_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Perso_ID";
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Zeitversatz
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Zeitversatz";
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "True";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Datum
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Datum";
      drCol["ColumnType"] = "SMALLDATETIME";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Titel
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Titel";
      drCol["ColumnType"] = "VARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 50;
      drCol["isNullable"] = "True";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Tmpla_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Tmpla_ID";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description BrTyp_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "BrTyp_ID";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Info
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Info";
      drCol["ColumnType"] = "VARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "True";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description AufGw_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AufGw_ID";
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);

      // Each Ref row records one foreign key: the constraint name, the local column and the column
      // it points to in the other table. The three target tables match the entries of
      // eeListReferenceTables, in the same order.
      System.Data.DataRow drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbBerct_tblAuftrGwerk";
      drRef["ColumnName"] = "AufGw_ID";
      drRef["RefTableName"] = "tblAuftrGwerk";
      drRef["RefColumnName"] = "ID_AufGw";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbBerct_tblBtbBerctTyp";
      drRef["ColumnName"] = "BrTyp_ID";
      drRef["RefTableName"] = "tblBtbBerctTyp";
      drRef["RefColumnName"] = "ID_BrTyp";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbBerct_tblPerso";
      drRef["ColumnName"] = "Perso_ID";
      drRef["RefTableName"] = "tblPerso";
      drRef["RefColumnName"] = "ID_Perso";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      return dsRetVal;
    }
  }
}
