/*
 * Describes tblBimHauTe as an in-memory schema of one table row, five column rows and three
 * foreign-key rows, and builds a SELECT statement from the column rows. The three names in
 * eeListReferenceTables are the tables that the "Ref" rows point to, so adding or removing a
 * foreign key means changing both places. Each query builder calls fktGetTableDef again and takes
 * the column names in the order they were added, giving "Select tblBimHauTe.ID_tblBimHauTe,
 * tblBimHauTe.tblBimPos_ID, …, tblBimHauTe.tblBimStkLsBimAuBtPos_ID from tblBimHauTe ".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace renviNo
{
    public static class chk_tblBimHauTe
    {
        public static List<System.String> eeListReferenceTables = new List<System.String> { "tblHauTe", "tblBimAuBauTeBimPos", "tblBimStkLsBimAuBtPos" };

        public static System.String eeAufGwPlaceholder = "@AufGwID";
        public static System.String eeTableNameUserDescription = null;
        public static System.String eeColumnDefinition = null;

  /// <summary>
  /// Joins the names with ", tblBimHauTe." and puts one more prefix in front, so five columns give
  /// five qualified names.
  /// </summary>
  public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sRetVal = "";
      
      DataSet ds = fktGetTableDef();
      List<String> lstCols = new List<string>() { "*" };
      // Without a "Col" table, the single "*" stays in the list and the select becomes
      // "tblBimHauTe.*".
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
      sRetVal = "Select tblBimHauTe." + string.Join(", tblBimHauTe.", lstCols);
      sRetVal = (sRetVal + "");
      sRetVal = (sRetVal + " from tblBimHauTe ");
      sRetVal = (sRetVal + "");    
      return sRetVal;
    }

    /// <summary>
    /// Produces the same string as fktGetSqlQuery.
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
      sRetVal = sRetVal + "Select tblBimHauTe." + string.Join(", tblBimHauTe.", lstCols);
      sRetVal = (sRetVal + "");
      sRetVal = (sRetVal + " from tblBimHauTe ");
      sRetVal = (sRetVal + "");    
      return sRetVal;
    }
    
    public static System.Data.DataSet fktGetTableDef()
    {
DataSet retDs = new zClassDsEmptyTableDef();

DataRow retR;
retR = retDs.Tables["Tab"].NewRow();
retR["TableName"] = "tblBimHauTe";
retDs.Tables["Tab"].Rows.Add(retR);

#region Columns

DataRow retCoR;
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "ID_tblBimHauTe";
retCoR["isPK"] = "True";
retCoR["PKname"] = "PK_tblBimHauTe";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "False";
// Stores a start value and step for this key: with 950000000 and 1 the sequence runs 950000000,
// 950000001 and so on. Of the five columns, only this one has these two fields set.
retCoR["AutoIncStart"] = 950000000;
retCoR["AutoInc"] = 1;
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
// Unlike the other three *_ID columns, tblBimPos_ID has no matching "Ref" row.
retCoR["ColumnName"] = "tblBimPos_ID";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "True";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "HauTe_ID";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "True";
// The column is nullable and has an explicit "(NULL)" default, stored as SQL text.
retCoR["DefaultValue"] = "(NULL)";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "tblBimAuBauTeBimPos_ID";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "True";
retDs.Tables["Col"].Rows.Add(retCoR);
retCoR = retDs.Tables["Col"].NewRow();
retCoR["ColumnName"] = "tblBimStkLsBimAuBtPos_ID";
retCoR["ColumnType"] = "INT";
retCoR["Tables_ID"] = retR["ID_Tables"];
retCoR["ColumnLength"] = 10;
retCoR["isNullable"] = "True";
retDs.Tables["Col"].Rows.Add(retCoR);
#endregion
#region ForeignKeys

DataRow retRefR;
retRefR = retDs.Tables["Ref"].NewRow();
// Each foreign-key row pairs a local ColumnName with RefTableName and RefColumnName, and Tables_ID
// ties it to the same table row as the columns.
retRefR["Tables_ID"] = retR["ID_Tables"];
retRefR["ConstraintName"] = "FK_HauTe_tblBimHauTe";
retRefR["ColumnName"] = "HauTe_ID";
retRefR["RefTableName"] = "tblHauTe";
retRefR["RefColumnName"] = "ID_HauTe";
retDs.Tables["Ref"].Rows.Add(retRefR);
retRefR = retDs.Tables["Ref"].NewRow();
retRefR["Tables_ID"] = retR["ID_Tables"];
retRefR["ConstraintName"] = "FK_tblBimHauTe_tblBimAuBauTeBimPos";
retRefR["ColumnName"] = "tblBimAuBauTeBimPos_ID";
retRefR["RefTableName"] = "tblBimAuBauTeBimPos";
retRefR["RefColumnName"] = "ID_tblBimAuBauTeBimPos";
retDs.Tables["Ref"].Rows.Add(retRefR);
retRefR = retDs.Tables["Ref"].NewRow();
retRefR["Tables_ID"] = retR["ID_Tables"];
retRefR["ConstraintName"] = "FK_tblBimHauTe_tblBimStkLsBimAuBtPos";
retRefR["ColumnName"] = "tblBimStkLsBimAuBtPos_ID";
retRefR["RefTableName"] = "tblBimStkLsBimAuBtPos";
retRefR["RefColumnName"] = "ID_tblBimStkLsBimAuBtPos";
retDs.Tables["Ref"].Rows.Add(retRefR);
#endregion
return retDs;
}
  }
}
