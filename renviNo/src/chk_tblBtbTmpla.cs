/*
 * Gives the layout of tblBtbTmpla (seven columns with a GUID key, and two foreign keys) and turns
 * the column names into a select statement. fktGetTableDef builds a new dataset on every call.
 * fktGetSqlQuery and fktGetAlternateSqlQuery both read its Col rows in order, skip repeated names
 * and join them with the table name as prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
namespace renviNo {
  // Class for sql query chk_tblBtbTmpla
  //
  public static class chk_tblBtbTmpla {

    ///<summary>
    /// Select query over all defined columns of the table
    ///</summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      // If no Col table exists, the select falls back to tblBtbTmpla.*.
      List<string> alColumns = new List<string> { "*" };
      // Check if we have any columns
      if (dsTemp.Tables.Contains("Col")) {
        // The list is rebuilt empty before the loop, so the "*" never mixes with real column
        // names.
        alColumns = new List<string>();
        for (int iColInd = 0; iColInd < dsTemp.Tables["Col"].Rows.Count; iColInd++) {
          string sColname = dsTemp.Tables["Col"].Rows[iColInd]["ColumnName"].ToString();
          if ( ! alColumns.Contains(sColname) ) {
            alColumns.Add(sColname);
          }
        }
      }
      // With the seven columns below, the list reads "tblBtbTmpla.ID_Tmpla,
      // tblBtbTmpla.Kennziffer, tblBtbTmpla.aktiv, tblBtbTmpla.Daten, tblBtbTmpla.StnAu_ID,
      // tblBtbTmpla.Bezeichnung, tblBtbTmpla.AufGw_ID".
      sRetVal = "Select tblBtbTmpla." + String.Join(", tblBtbTmpla.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbTmpla ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    /// <summary>
    /// Runs the same steps as fktGetSqlQuery and returns the same text.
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
      sRetVal = "Select tblBtbTmpla." + String.Join(", tblBtbTmpla.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbTmpla ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    // Class for changeable referenced tables and column
    //

    public static List <string> eeListReferenceTables = new List<string> {"tblAuftrGwerk","tblBtbStnAuf"};
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static System.Data.DataSet fktGetTableDef() {
      // Tab, Col and Ref are fetched from the new dataset by name, so it must provide all three.
      System.Data.DataSet dsRetVal = new zClassDsEmptyTableDef();
      System.Data.DataRow drTab = dsRetVal.Tables["Tab"].NewRow();
      // Provide some table description
      drTab["TableName"] = "tblBtbTmpla";
      dsRetVal.Tables["Tab"].Rows.Add(drTab);
      // Primary key field
      System.Data.DataRow drCol = dsRetVal.Tables["Col"].NewRow();
      /// Description ID_Tmpla
      drCol["ColumnName"] = "ID_Tmpla";
      drCol["isPK"] = "True";
      drCol["PKname"] = "PK_tblBtbTmpla";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      // The default (newid()) supplies a GUID for the UNIQUEIDENTIFIER key.
      drCol["DefaultValue"] = "(newid())";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Kennziffer
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Kennziffer";
      drCol["ColumnType"] = "VARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description aktiv
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "aktiv";
      drCol["ColumnType"] = "BIT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Daten
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Daten";
      drCol["ColumnType"] = "NVARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description StnAu_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "StnAu_ID";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      // StnAu_ID is the only nullable reference column of this table; AufGw_ID, the other one, is
      // not nullable.
      drCol["isNullable"] = "True";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Bezeichnung
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Bezeichnung";
      drCol["ColumnType"] = "VARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      // Bezeichnung here is VARCHAR(100), while the column of the same name in chk_tblBtbBerctTyp
      // has length 50.
      drCol["ColumnLength"] = 100;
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

      // AufGw_ID points to tblAuftrGwerk.ID_AufGw, the same target as the AufGw_ID reference in
      // chk_tblBtbBerct. The two Ref rows match, in order, the entries of the public static
      // eeListReferenceTables.
      System.Data.DataRow drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbTmpla_tblAuftrGwerk";
      drRef["ColumnName"] = "AufGw_ID";
      drRef["RefTableName"] = "tblAuftrGwerk";
      drRef["RefColumnName"] = "ID_AufGw";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      // StnAu_ID points to tblBtbStnAuf.ID_StnAu, the key defined in chk_tblBtbStnAuf.
      drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbTmpla_tblBtbStnAuf";
      drRef["ColumnName"] = "StnAu_ID";
      drRef["RefTableName"] = "tblBtbStnAuf";
      drRef["RefColumnName"] = "ID_StnAu";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      return dsRetVal;
    }
  }
}
