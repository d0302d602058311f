/*
 * Describes table tblBimGwerk as an in-memory schema and builds a SELECT statement from it.
 * fktGetTableDef fills a zClassDsEmptyTableDef with one "Tab" row and four "Col" rows, and adds no
 * foreign-key rows. Both query builders call it again on every call and read back only the
 * ColumnName values, so the order in which the column rows are added sets the order of the
 * selected columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimGwerk
    {
        public static List<System.String> eeListReferenceTables = new List<System.String> { "" };

        public static System.String eeAufGwPlaceholder = "@AufGwID";
        public static System.String eeTableNameUserDescription = null;
        public static System.String eeColumnDefinition = null;

  /// <summary>
  /// Returns the defined columns, each prefixed with the table name, and depends only on
  /// fktGetTableDef; with the four columns below the result is "Select tblBimGwerk.ID_BGwrk,
  /// tblBimGwerk.Bezeichnung, tblBimGwerk.rowguid, tblBimGwerk.Kürzel from tblBimGwerk ", ending in
  /// a space.
  /// </summary>
  public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sRetVal = "";
      
      DataSet ds = fktGetTableDef();
      List<String> lstCols = new List<string>() { "*" };
      // If the definition set had no "Col" table, the list keeps its single "*" and the query
      // starts with "Select tblBimGwerk.*".
      if (ds.Tables.Contains("Col"))
      {
        lstCols = new List<string>();
        for (int i1 = 0; (i1 < ds.Tables["Col"].Rows.Count); i1 = (i1 + 1))
        {
          String reihung = ds.Tables["Col"].Rows[i1]["ColumnName"].ToString();
          // A repeated column name is kept only at its first position, so definition order is
          // preserved.
          if (!lstCols.Contains(reihung))
            lstCols.Add(reihung);
        }
      }
      sRetVal = "Select tblBimGwerk." + string.Join(", tblBimGwerk.", lstCols);
      sRetVal = (sRetVal + "");
      sRetVal = (sRetVal + " from tblBimGwerk ");
      sRetVal = (sRetVal + "");    
      return sRetVal;
    }

    /// <summary>
    /// Builds the same text as fktGetSqlQuery; since sRetVal starts empty, the leading
    /// concatenation adds nothing.
    /// </summary>
    public static System.String fktGetAlternateSqlQuery(Boolean addAufGwWhere = true,
      sqlQueryParameter param = null)
    {
      string sRetVal = "";
      
      DataSet ds = fktGetTableDef();
      List<String> lstCols = new List<string>() { "*" };
      if (ds.Tables.Contains("Col"))
      {
        lstCols = new List<string>();
        for (int i1 = 0; (i1 < ds.Tables["Col"].Rows.Count); i1 = (i1 + 1))
        {
          String reihung = ds.Tables["Col"].Rows[i1]["ColumnName"].ToString();
          if (!lstCols.Contains(reihung))
            lstCols.Add(reihung);
        }
      }
      sRetVal = sRetVal + "Select tblBimGwerk." + string.Join(", tblBimGwerk.", lstCols);
      sRetVal = (sRetVal + "");
      sRetVal = (sRetVal + " from tblBimGwerk ");
      sRetVal = (sRetVal + "");    
      return sRetVal;
    }
    
    public static System.Data.DataSet fktGetTableDef()
    {
DataSet retDs = new zClassDsEmptyTableDef();

DataRow retR;
retR = retDs.Tables["Tab"].NewRow();
retR["TableName"] = "tblBimGwerk";
retDs.Tables["Tab"].Rows.Add(retR);

#region Columns

DataRow retCoR;
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "ID_BGwrk";
retCoR["isPK"] = "True";
retCoR["PKname"] = "PK_tblBimGwerk";
retCoR["ColumnType"] = "INT";
// Tables_ID is copied from the table row after that row was added to "Tab", so every column row
// carries the value the table row holds at that point.
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "False";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "Bezeichnung";
retCoR["ColumnType"] = "VARCHAR";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 50;
retCoR["isNullable"] = "True";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "rowguid";
retCoR["ColumnType"] = "UNIQUEIDENTIFIER";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 0;
retCoR["isNullable"] = "False";
// The default is stored as SQL text with its parentheses, and ColumnLength is 0 for this type.
retCoR["DefaultValue"] = "(newsequentialid())";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "Kürzel";
retCoR["ColumnType"] = "VARCHAR";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 15;
retCoR["isNullable"] = "True";
retDs.Tables["Col"].Rows.Add(retCoR);
#endregion
return retDs;
}
  }
}
