/*
 * Describes tblBimHauTeAnbTe, a table with only two nullable INT columns, each a foreign key to
 * the key column of tblBimHauTe or tblBimAnbTe, and builds a SELECT statement from that
 * definition. eeListReferenceTables names exactly those two referenced tables. No column sets isPK
 * or PKname. Both query builders call fktGetTableDef and return "Select
 * tblBimHauTeAnbTe.tblBimHauTe_ID, tblBimHauTeAnbTe.tblBimAnbTe_ID from tblBimHauTeAnbTe ".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimHauTeAnbTe
    {
        public static List<System.String> eeListReferenceTables = new List<System.String> { "tblBimAnbTe", "tblBimHauTe" };

        public static System.String eeAufGwPlaceholder = "@AufGwID";
        public static System.String eeTableNameUserDescription = null;
        public static System.String eeColumnDefinition = null;

  /// <summary>
  /// Columns appear in the order of the rows in "Col", and a duplicate name would be listed only
  /// once.
  /// </summary>
  public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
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
      sRetVal = "Select tblBimHauTeAnbTe." + string.Join(", tblBimHauTeAnbTe.", lstCols);
      sRetVal = (sRetVal + "");
      sRetVal = (sRetVal + " from tblBimHauTeAnbTe ");
      sRetVal = (sRetVal + "");    
      return sRetVal;
    }

    /// <summary>
    /// Returns the same text as fktGetSqlQuery.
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
      sRetVal = sRetVal + "Select tblBimHauTeAnbTe." + string.Join(", tblBimHauTeAnbTe.", lstCols);
      sRetVal = (sRetVal + "");
      sRetVal = (sRetVal + " from tblBimHauTeAnbTe ");
      sRetVal = (sRetVal + "");    
      return sRetVal;
    }
    
    public static System.Data.DataSet fktGetTableDef()
    {
DataSet retDs = new zClassDsEmptyTableDef();

DataRow retR;
retR = retDs.Tables["Tab"].NewRow();
retR["TableName"] = "tblBimHauTeAnbTe";
retDs.Tables["Tab"].Rows.Add(retR);

#region Columns

DataRow retCoR;
retCoR = retDs.Tables["Col"].NewRow();
// Both columns accept NULL and default to "(NULL)", so the definition permits a row in which
// either link is empty.
retCoR["ColumnName"] = "tblBimHauTe_ID";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "True";
retCoR["DefaultValue"] = "(NULL)";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "tblBimAnbTe_ID";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "True";
retCoR["DefaultValue"] = "(NULL)";
retDs.Tables["Col"].Rows.Add(retCoR);
#endregion
#region ForeignKeys

DataRow retRefR;
// The Ref rows are added in the reverse order of the columns, tblBimAnbTe_ID first and
// tblBimHauTe_ID second.
retRefR = retDs.Tables["Ref"].NewRow();
retRefR["Tables_ID"] = retR["ID_Tables"];
retRefR["ConstraintName"] = "FK_BimAnbTe_tblBimHauTeAnbTe";
retRefR["ColumnName"] = "tblBimAnbTe_ID";
retRefR["RefTableName"] = "tblBimAnbTe";
retRefR["RefColumnName"] = "ID_tblBimAnbTe";
retDs.Tables["Ref"].Rows.Add(retRefR);
retRefR = retDs.Tables["Ref"].NewRow();
retRefR["Tables_ID"] = retR["ID_Tables"];
retRefR["ConstraintName"] = "FK_BimHauTe_tblBimHauTeAnbTe";
// ID_tblBimHauTe is the column that chk_tblBimHauTe declares as its primary key.
retRefR["ColumnName"] = "tblBimHauTe_ID";
retRefR["RefTableName"] = "tblBimHauTe";
retRefR["RefColumnName"] = "ID_tblBimHauTe";
retDs.Tables["Ref"].Rows.Add(retRefR);
#endregion
return retDs;
}
  }
}
