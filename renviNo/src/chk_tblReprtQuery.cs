/*
 * Describes the tblReprtQuery table and builds a select statement over it. fktGetTableDef
 * assembles a fresh in-memory definition with one Tab row and four Col rows. Both query builders
 * call it on every call, turn its column names into a qualified select list, add two fields from
 * tables reached over left joins, and optionally append a filter. The filter holds the literal
 * text @AufGwID, so the caller must bind a parameter of that name before the statement runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
  public static class chk_tblReprtQuery
  { 
    public static List<string> eeListReferenceTables = new List<String> { "" };
    ///<summary>
    ///Wird an die jeweilge Alliasdefinition angehängt um die Abfrage dann Auftrag spezifisch zu machen 
    ///</summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// anwenderverständliche Beschreibung der DB-Tabelle
    /// </summary>
    public static string eeTableNameUserDescription = null;
    /// <summary>
    /// Spaltenneudefinition (schreibgeschützt) 
    /// </summary>
    public static string eeColumnDefinition = null;

    /// <summary>
    /// generierte Abfrage für alle Spalten ohne speziellen Zuschnitt
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    { 
      string strout = "";

      #region columnNameList
      System.Data.DataSet dsTableDef = fktGetTableDef();
       
      // The "*" fallback survives only when the definition has no Col table, giving "Select
      // tblReprtQuery.*".
      List<String> columnNameList = new List<String> { "*" };
      if (dsTableDef.Tables.Contains("Col"))
      {
        columnNameList = new List<String>();
        for (int iColRow = 0; iColRow < dsTableDef.Tables["Col"].Rows.Count; iColRow++)
        {//each column 
          string strColName = dsTableDef.Tables["Col"].Rows[iColRow]["ColumnName"].ToString();
          // A name listed twice in the definition is taken once, so the select never repeats a
          // column.
          if (!columnNameList.Contains(strColName)) columnNameList.Add(strColName);
        }//each column 
      }
      #endregion columnNameList
      // With the four columns defined below this yields "Select tblReprtQuery.ID_RptQu,
      // tblReprtQuery.Name, tblReprtQuery.Abfrage, tblReprtQuery.KonfigXml".
      strout = "Select tblReprtQuery." + string.Join(", tblReprtQuery.", columnNameList); //select whole table all columns
      #region select_addon for references


      // Both fields come from tblReprtArten over the joins below and are null for a query row that
      // has no matching link.
      strout += " ,tblReprtArten.DvDok_ID_Tmpla, ID_RptAr ";
      #endregion select_addon for references

      strout += " from tblReprtQuery ";
      #region joins for references
 // Left joins keep every tblReprtQuery row even without a match, but a query row that matches
 // several tblReprtArQue rows is returned once per match.
 strout += " left outer join tblReprtArQue on ID_RptQu = RptQu_ID  left outer join tblReprtArten on ID_RptAr = RptAr_ID "; 
      #endregion joins for references
      // AufGw_ID is not one of the columns defined for tblReprtQuery, so the unqualified name is
      // looked up on a joined table. The is null branch keeps rows that have no value there,
      // including rows the left joins could not match, alongside the rows of the given order.
      if (addAufGwWhere) strout += " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null "; 
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    /// <summary>
    /// Builds the same statement as fktGetSqlQuery, step for step, and takes the same arguments.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    { 
      string strout = "";

      #region columnNameList
      System.Data.DataSet dsTableDef = fktGetTableDef();
       
      List<String> columnNameList = new List<String> { "*" };
      if (dsTableDef.Tables.Contains("Col"))
      {
        columnNameList = new List<String>();
        for (int iColRow = 0; iColRow < dsTableDef.Tables["Col"].Rows.Count; iColRow++)
        {//each column 
          string strColName = dsTableDef.Tables["Col"].Rows[iColRow]["ColumnName"].ToString();
          if (!columnNameList.Contains(strColName)) columnNameList.Add(strColName);
        }//each column 
      }
      #endregion columnNameList
      strout = "Select tblReprtQuery." + string.Join(", tblReprtQuery.", columnNameList); //select whole table all columns
      #region select_addon for references


      strout += " ,tblReprtArten.DvDok_ID_Tmpla, ID_RptAr ";
      #endregion select_addon for references

      strout += " from tblReprtQuery ";
      #region joins for references
 strout += " left outer join tblReprtArQue on ID_RptQu = RptQu_ID  left outer join tblReprtArten on ID_RptAr = RptAr_ID "; 
      #endregion joins for references
      if (addAufGwWhere) strout += " where AufGw_ID = " + eeAufGwPlaceholder + " or AufGw_ID is null "; 
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    public static System.Data.DataSet fktGetTableDef()
    {
      // A new set is created on each call, so a caller can change the returned definition without
      // affecting later calls or the query builders.
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      System.Data.DataRow drTable = ds.Tables["Tab"].NewRow();

      #region table properties
      drTable["TableName"] = "tblReprtQuery"; ds.Tables["Tab"].Rows.Add(drTable);
      #endregion table properties
      #region Columns
      // Each column row copies ID_Tables from the single Tab row, so the Col rows point back to
      // their table.
      System.Data.DataRow drCol = ds.Tables["Col"].NewRow();
      //Spaltenname	Datentyp	CharMaxLen	IsPk				
      drCol["ColumnName"] = "ID_RptQu"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblReprtQuery"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; 
      // For the key column the definition stores a start value of 19000000 and a step of 1. Flags
      // such as isPK and isNullable are kept as text, not booleans.
      drCol["AutoIncStart"]= 19000000;
      drCol["AutoInc"] = 1; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Name"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 50; drCol["isNullable"] = "False"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Abfrage"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "KonfigXml"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);

      #endregion Columns

      #region Constraints


      #endregion Constraints
      return ds;
    }
  }
}
