/*
 * Holds the column and foreign-key layout of tblBtbBerctDaten and builds a select over its columns
 * from that layout. fktGetTableDef returns a new dataset with seven Col rows and one Ref row,
 * linking Berct_ID to ID_Berct of tblBtbBerct. fktGetSqlQuery and fktGetAlternateSqlQuery rebuild
 * that dataset each time and join its column names into the select list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
namespace renviNo {
  // Class for sql query chk_tblBtbBerctDaten
  //
  public static class chk_tblBtbBerctDaten {

    ///<summary>
    /// Select query over all defined columns of the table
    ///</summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      // Stays "*" only if the dataset has no Col table, giving "Select tblBtbBerctDaten.* from
      // tblBtbBerctDaten ".
      List<string> alColumns = new List<string> { "*" };
      // Check if we have any columns
      if (dsTemp.Tables.Contains("Col")) {
        alColumns = new List<string>();
        // Walks the Col rows in insertion order, so the select list follows the order in which
        // fktGetTableDef adds columns.
        for (int iColInd = 0; iColInd < dsTemp.Tables["Col"].Rows.Count; iColInd++) {
          string sColname = dsTemp.Tables["Col"].Rows[iColInd]["ColumnName"].ToString();
          if ( ! alColumns.Contains(sColname) ) {
            alColumns.Add(sColname);
          }
        }
      }
      // Seven columns give "Select tblBtbBerctDaten.ID_BrDtn, tblBtbBerctDaten.Berct_ID, ...,
      // tblBtbBerctDaten.Value", and the from clause is appended next.
      sRetVal = "Select tblBtbBerctDaten." + String.Join(", tblBtbBerctDaten.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbBerctDaten ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    /// <summary>
    /// Runs the same steps as fktGetSqlQuery and produces the same output.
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
      sRetVal = "Select tblBtbBerctDaten." + String.Join(", tblBtbBerctDaten.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbBerctDaten ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    // Class for changeable referenced tables and column
    //

    public static List <string> eeListReferenceTables = new List<string> {"tblBtbBerct"};
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// Left null here. As public static fields these can be set by other code at run time, and
    /// every user of the class then sees the new value.
    /// </summary>
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static System.Data.DataSet fktGetTableDef() {
      // Creates a new dataset per call. Tab, Col and Ref must exist in it, as each is fetched by
      // name.
      System.Data.DataSet dsRetVal = new zClassDsEmptyTableDef();
      System.Data.DataRow drTab = dsRetVal.Tables["Tab"].NewRow();
      // Provide some table description
      drTab["TableName"] = "tblBtbBerctDaten";
      dsRetVal.Tables["Tab"].Rows.Add(drTab);
      // Primary key field
      System.Data.DataRow drCol = dsRetVal.Tables["Col"].NewRow();
      /// Description ID_BrDtn
      drCol["ColumnName"] = "ID_BrDtn";
      drCol["isPK"] = "True";
      drCol["PKname"] = "PK_tblBtbBerctDaten";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      // Tables_ID ties the column row to the Tab row created above through its ID_Tables value.
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      // Only the key column carries a DefaultValue. (newid()) is the SQL Server function that
      // yields a new GUID.
      drCol["DefaultValue"] = "(newid())";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Berct_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Berct_ID";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description BrTpl_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "BrTpl_ID";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Sortierung
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Sortierung";
      drCol["ColumnType"] = "SMALLINT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Checktime
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Checktime";
      drCol["ColumnType"] = "DATETIME";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "True";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Value
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Value";
      drCol["ColumnType"] = "NVARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);

      // This is the table's single Ref row. It ties Berct_ID to ID_Berct, the primary key defined
      // in chk_tblBtbBerct, and its RefTableName matches the one entry of eeListReferenceTables.
      System.Data.DataRow drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbBerctDaten_tblBtbBerct";
      drRef["ColumnName"] = "Berct_ID";
      drRef["RefTableName"] = "tblBtbBerct";
      drRef["RefColumnName"] = "ID_Berct";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      return dsRetVal;
    }
  }
}
