/*
 * Describes the tblReprtTable table and builds a select statement that adds the name of each row's
 * type. fktGetTableDef builds a new definition with five columns and two foreign keys on every
 * call. Both query builders read the column names from it and join tblReprtTblTy. When
 * addAufGwWhere is set, they restrict the result to the order in the @AufGwID placeholder.
 * eeListReferenceTables names the same two tables that the Ref rows point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
  public static class chk_tblReprtTable
  { 
    /// <summary>
    /// Matches the RefTableName values of the two Ref rows added in fktGetTableDef.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<String> { "tblReprtTblTy", "tblAuftrGwerk" };
    ///<summary>
    ///Wird an die jeweilge Alliasdefinition angehängt um die Abfrage dann Auftrag spezifisch zu machen 
    ///</summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// anwenderverständliche Beschreibung der DB-Tabelle
    /// </summary>
    public static string eeTableNameUserDescription = "Reporttabelle";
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
       
      // The "*" fallback applies only if the definition has no Col table.
      List<String> columnNameList = new List<String> { "*" };
      if (dsTableDef.Tables.Contains("Col"))
      {
        columnNameList = new List<String>();
        for (int iColRow = 0; iColRow < dsTableDef.Tables["Col"].Rows.Count; iColRow++)
        {//each column 
          string strColName = dsTableDef.Tables["Col"].Rows[iColRow]["ColumnName"].ToString();
          // Duplicate names are dropped, so each column appears once in the select list.
          if (!columnNameList.Contains(strColName)) columnNameList.Add(strColName);
        }//each column 
      }
      #endregion columnNameList
      // For the five defined columns this gives "Select tblReprtTable.ID_RpTbl,
      // tblReprtTable.RpTbT_ID, tblReprtTable.AufGw_ID, tblReprtTable.Name,
      // tblReprtTable.Bezeichnung".
      strout = "Select tblReprtTable." + string.Join(", tblReprtTable.", columnNameList); //select whole table all columns
      #region select_addon for references


 // The type's name is exposed under the alias Typ and is null when RpTbT_ID finds no row in
 // tblReprtTblTy.
 strout += " ,tblReprtTblTy.Name as Typ "; 
      #endregion select_addon for references

      strout += " from tblReprtTable ";
      #region joins for references
 // ID_RpTbT is the key of tblReprtTblTy and RpTbT_ID the foreign key column defined below. The
 // left join keeps every table row, whether or not its type exists.
 strout += " left outer join tblReprtTblTy on ID_RpTbT = RpTbT_ID "; 
      #endregion joins for references
      // Qualified with the table name because tblReprtTblTy also has an AufGw_ID column. The
      // caller must supply @AufGwID when addAufGwWhere is true; otherwise rows of all orders are returned.
      if (addAufGwWhere) strout += " where tblReprtTable.AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    /// <summary>
    /// Produces the same text as fktGetSqlQuery for the same arguments.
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
      strout = "Select tblReprtTable." + string.Join(", tblReprtTable.", columnNameList); //select whole table all columns
      #region select_addon for references


 strout += " ,tblReprtTblTy.Name as Typ "; 
      #endregion select_addon for references

      strout += " from tblReprtTable ";
      #region joins for references
 strout += " left outer join tblReprtTblTy on ID_RpTbT = RpTbT_ID "; 
      #endregion joins for references
      if (addAufGwWhere) strout += " where tblReprtTable.AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    public static System.Data.DataSet fktGetTableDef()
    {
      // The Tab, Col and Ref tables of the new set are filled below. The set is new on each call,
      // so changes by a caller do not leak into later calls.
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      System.Data.DataRow drTable = ds.Tables["Tab"].NewRow();

      #region table properties
      drTable["TableName"] = "tblReprtTable"; ds.Tables["Tab"].Rows.Add(drTable);
      #endregion table properties
      #region Columns
      // Each column row carries the Tab row's ID_Tables, which ties it to this table's definition.
      System.Data.DataRow drCol = ds.Tables["Col"].NewRow();
      //Spaltenname	Datentyp	CharMaxLen	IsPk				
      drCol["ColumnName"] = "ID_RpTbl"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblReprtTable"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; 
      // The key column stores a start value of 380000000 and a step of 1. The start value differs
      // from the ones stored for tblReprtTblTy and tblReprtTblCl.
      drCol["AutoIncStart"]= 380000000;
      drCol["AutoInc"] = 1; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      // RpTbT_ID and AufGw_ID are both declared not nullable, so every row names a type and an
      // order.
      drCol["ColumnName"] = "RpTbT_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Name"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 200; drCol["isNullable"] = "FALSE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Bezeichnung"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      // Bezeichnung is the only column here declared nullable.
      drCol["ColumnLength"] = -1; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);

      #endregion Columns

      #region Constraints

      // Each Ref row records one foreign key as the local column, the referenced table and that
      // table's key column, tagged with the Tab row's ID_Tables.
      System.Data.DataRow drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      drConstraint["ConstraintName"] = "FK_tblReprtTblTy_tblReprtTable"; drConstraint["ColumnName"] = "RpTbT_ID"; drConstraint["RefTableName"] = "tblReprtTblTy"; drConstraint["RefColumnName"] = "ID_RpTbT"; ds.Tables["Ref"].Rows.Add(drConstraint);
      drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      // AufGw_ID points to ID_AufGw in tblAuftrGwerk, the same column the placeholder filter
      // compares.
      drConstraint["ConstraintName"] = "FK_tblAuftrGwerk_tblReprtTable"; drConstraint["ColumnName"] = "AufGw_ID"; drConstraint["RefTableName"] = "tblAuftrGwerk"; drConstraint["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drConstraint);

      #endregion Constraints
      return ds;
    }
  }
}
