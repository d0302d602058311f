/*
 * Defines tblBtbStnAuf as a GUID primary key plus one non-nullable NVARCHAR column, Aufbau, and
 * builds a select over both. The query methods take the names from the Col rows that
 * fktGetTableDef produces on each call. The table records no foreign keys of its own, though
 * chk_tblBtbTmpla points its StnAu_ID column at ID_StnAu here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
namespace renviNo {
  // Class for sql query chk_tblBtbStnAuf
  //
  public static class chk_tblBtbStnAuf {

    ///<summary>
    /// Select query over all defined columns of the table
    ///</summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      // Only a dataset without a Col table leaves this in place, selecting tblBtbStnAuf.*.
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
      // Gives "Select tblBtbStnAuf.ID_StnAu, tblBtbStnAuf.Aufbau" here, and the next line appends
      // " from tblBtbStnAuf ".
      sRetVal = "Select tblBtbStnAuf." + String.Join(", tblBtbStnAuf.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbStnAuf ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    /// <summary>
    /// Builds the same text as fktGetSqlQuery.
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
      sRetVal = "Select tblBtbStnAuf." + String.Join(", tblBtbStnAuf.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbStnAuf ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    // Class for changeable referenced tables and column
    //

    public static List <string> eeListReferenceTables = new List<string> {""};
    /// <summary>
    /// As with the other ee fields, this is static and writable, so any change applies to every
    /// later use of the class.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static System.Data.DataSet fktGetTableDef() {
      // Returns a newly built dataset each time, with its Tab and Col tables reached by name.
      System.Data.DataSet dsRetVal = new zClassDsEmptyTableDef();
      System.Data.DataRow drTab = dsRetVal.Tables["Tab"].NewRow();
      // Provide some table description
      drTab["TableName"] = "tblBtbStnAuf";
      dsRetVal.Tables["Tab"].Rows.Add(drTab);
      // Primary key field
      System.Data.DataRow drCol = dsRetVal.Tables["Col"].NewRow();
      /// Description ID_StnAu
      drCol["ColumnName"] = "ID_StnAu";
      drCol["isPK"] = "True";
      drCol["PKname"] = "PK_tblBtbStnAuf";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      // The key defaults to (newid()), the SQL Server expression that makes a new GUID.
      drCol["DefaultValue"] = "(newid())";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Aufbau
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Aufbau";
      drCol["ColumnType"] = "NVARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);

      // Returned without any Ref rows added by this method.
      return dsRetVal;
    }
  }
}
