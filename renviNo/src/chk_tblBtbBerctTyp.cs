/*
 * Defines tblBtbBerctTyp as three columns (a GUID primary key, an INT and a VARCHAR of length 50)
 * and builds a select over them. Both query methods rebuild the definition with fktGetTableDef and
 * join its Col names, and no foreign keys are recorded for this table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
namespace renviNo {
  // Class for sql query chk_tblBtbBerctTyp
  //
  public static class chk_tblBtbBerctTyp {

    ///<summary>
    /// Select query over all defined columns of the table
    ///</summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      // Used only when the dataset lacks a Col table, which yields a select of tblBtbBerctTyp.*.
      List<string> alColumns = new List<string> { "*" };
      // Check if we have any columns
      if (dsTemp.Tables.Contains("Col")) {
        alColumns = new List<string>();
        for (int iColInd = 0; iColInd < dsTemp.Tables["Col"].Rows.Count; iColInd++) {
          string sColname = dsTemp.Tables["Col"].Rows[iColInd]["ColumnName"].ToString();
          // A column name already listed is skipped, and the check is exact and case-sensitive.
          if ( ! alColumns.Contains(sColname) ) {
            alColumns.Add(sColname);
          }
        }
      }
      // The result is "Select tblBtbBerctTyp.ID_BrTyp, tblBtbBerctTyp.Index_Intern,
      // tblBtbBerctTyp.Bezeichnung from tblBtbBerctTyp ".
      sRetVal = "Select tblBtbBerctTyp." + String.Join(", tblBtbBerctTyp.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbBerctTyp ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    /// <summary>
    /// Identical to fktGetSqlQuery in its steps and its result.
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
      sRetVal = "Select tblBtbBerctTyp." + String.Join(", tblBtbBerctTyp.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbBerctTyp ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    // Class for changeable referenced tables and column
    //

    public static List <string> eeListReferenceTables = new List<string> {""};
    /// <summary>
    /// Public, static and mutable like the other ee fields, so a value set by one caller is seen by
    /// all.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static System.Data.DataSet fktGetTableDef() {
      // Each call starts from a new zClassDsEmptyTableDef and fills its Tab and Col tables by
      // name.
      System.Data.DataSet dsRetVal = new zClassDsEmptyTableDef();
      System.Data.DataRow drTab = dsRetVal.Tables["Tab"].NewRow();
      // Provide some table description
      drTab["TableName"] = "tblBtbBerctTyp";
      dsRetVal.Tables["Tab"].Rows.Add(drTab);
      // Primary key field
      System.Data.DataRow drCol = dsRetVal.Tables["Col"].NewRow();
      /// Description ID_BrTyp
      drCol["ColumnName"] = "ID_BrTyp";
      drCol["isPK"] = "True";
      // chk_tblBtbBerct refers to this key column, ID_BrTyp, through its BrTyp_ID reference.
      drCol["PKname"] = "PK_tblBtbBerctTyp";
      drCol["ColumnType"] = "UNIQUEIDENTIFIER";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 0;
      drCol["isNullable"] = "False";
      drCol["DefaultValue"] = "(newid())";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Index_Intern
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Index_Intern";
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      // Index_Intern is a non-nullable INT with length 10, the same length recorded for every INT
      // column in these definitions.
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Bezeichnung
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Bezeichnung";
      drCol["ColumnType"] = "VARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 50;
      drCol["isNullable"] = "True";
      dsRetVal.Tables["Col"].Rows.Add(drCol);

      // No Ref rows are added for this table.
      return dsRetVal;
    }
  }
}
