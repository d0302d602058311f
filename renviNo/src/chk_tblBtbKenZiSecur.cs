/*
 * Describes tblBtbKenZiSecur, whose integer primary key counts up on its own and whose three other
 * columns each point to another table, and builds a select from that description. fktGetTableDef
 * produces four Col rows and three Ref rows in a new dataset. The two query methods call it,
 * collect the distinct column names in order and prefix each with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
namespace renviNo {
  // Class for sql query chk_tblBtbKenZiSecur
  //
  public static class chk_tblBtbKenZiSecur {

    ///<summary>
    /// Select query over all defined columns of the table
    ///</summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
      string sRetVal = "";
      // Create default Table Def
      System.Data.DataSet dsTemp = fktGetTableDef();
      // This is replaced as soon as the Col table is found. It is kept only for a dataset without
      // one, which gives "Select tblBtbKenZiSecur.* from tblBtbKenZiSecur ".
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
      // For the four columns below this yields "Select tblBtbKenZiSecur.ID_BtKSe,
      // tblBtbKenZiSecur.Firma_ID, tblBtbKenZiSecur.KenZi_ID, tblBtbKenZiSecur.WeSta_ID" before
      // the from clause.
      sRetVal = "Select tblBtbKenZiSecur." + String.Join(", tblBtbKenZiSecur.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbKenZiSecur ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    /// <summary>
    /// Repeats fktGetSqlQuery step for step and returns the same string.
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
      sRetVal = "Select tblBtbKenZiSecur." + String.Join(", tblBtbKenZiSecur.", alColumns);
      sRetVal = sRetVal ?? "";
      sRetVal += " from tblBtbKenZiSecur ";
      sRetVal = sRetVal ?? "";
      return sRetVal;
    }

    // Class for changeable referenced tables and column
    //

    public static List <string> eeListReferenceTables = new List<string> {"tblFirma","tblKenZi","tblWebStatu"};
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static System.Data.DataSet fktGetTableDef() {
      // Creates a fresh dataset per call, filled through its Tab, Col and Ref tables looked up by
      // name.
      System.Data.DataSet dsRetVal = new zClassDsEmptyTableDef();
      System.Data.DataRow drTab = dsRetVal.Tables["Tab"].NewRow();
      // Provide some table description
      drTab["TableName"] = "tblBtbKenZiSecur";
      dsRetVal.Tables["Tab"].Rows.Add(drTab);
      // Primary key field
      System.Data.DataRow drCol = dsRetVal.Tables["Col"].NewRow();
      /// Description ID_BtKSe
      drCol["ColumnName"] = "ID_BtKSe";
      drCol["isPK"] = "True";
      drCol["PKname"] = "PK_tblBtbKenZiSecur";
      // Unlike the GUID keys of the other tables in this group, this key is an INT with no
      // DefaultValue. AutoIncStart and AutoInc set a start value of 1 and a step of 1, so keys run
      // 1, 2, 3 and so on.
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      drCol["AutoIncStart"] = 1;
      drCol["AutoInc"] = 1;
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description Firma_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Firma_ID";
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description KenZi_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "KenZi_ID";
      // Stored as text of length 10, unlike the INT columns around it.
      drCol["ColumnType"] = "VARCHAR";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);
      /// Description WeSta_ID
      drCol = dsRetVal.Tables["Col"].NewRow();
      drCol["ColumnName"] = "WeSta_ID";
      drCol["ColumnType"] = "INT";
      drCol["Tables_ID"] = drTab["ID_Tables"];
      drCol["ColumnLength"] = 10;
      drCol["isNullable"] = "False";
      dsRetVal.Tables["Col"].Rows.Add(drCol);

      // Three Ref rows follow, one per non-key column: Firma_ID to tblFirma.ID_Firma, KenZi_ID to
      // tblKenZi.ID_KenZi and WeSta_ID to tblWebStatu.ID_WeSta. These are the same tables, in the
      // same order, as in eeListReferenceTables.
      System.Data.DataRow drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbKenZiSecur_tblFirma";
      drRef["ColumnName"] = "Firma_ID";
      drRef["RefTableName"] = "tblFirma";
      drRef["RefColumnName"] = "ID_Firma";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbKenZiSecur_tblKenZi";
      drRef["ColumnName"] = "KenZi_ID";
      drRef["RefTableName"] = "tblKenZi";
      drRef["RefColumnName"] = "ID_KenZi";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      drRef = dsRetVal.Tables["Ref"].NewRow();
      drRef["Tables_ID"] = drTab["ID_Tables"];
      drRef["ConstraintName"] = "FK_tblBtbKenZiSecur_tblWebStatu";
      drRef["ColumnName"] = "WeSta_ID";
      drRef["RefTableName"] = "tblWebStatu";
      drRef["RefColumnName"] = "ID_WeSta";
      dsRetVal.Tables["Ref"].Rows.Add(drRef);
      return dsRetVal;
    }
  }
}
