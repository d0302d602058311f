/*
 * Describes the tblReprtTblTy table and builds a select statement over it alone. fktGetTableDef
 * returns a new definition with three columns and one foreign key on each call. Both query
 * builders use it for the select list and always append the @AufGwID filter, whatever
 * addAufGwWhere holds. They produce the same text as each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
  public static class chk_tblReprtTblTy
  { 
    /// <summary>
    /// Matches the RefTableName of the single Ref row in fktGetTableDef.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<String> { "tblAuftrGwerk" };
    ///<summary>
    ///Wird an die jeweilge Alliasdefinition angehängt um die Abfrage dann Auftrag spezifisch zu machen 
    ///</summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// anwenderverständliche Beschreibung der DB-Tabelle
    /// </summary>
    public static string eeTableNameUserDescription = "Typ einer Reporttabelle";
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
       
      // The "*" fallback is used only when the definition has no Col table.
      List<String> columnNameList = new List<String> { "*" };
      if (dsTableDef.Tables.Contains("Col"))
      {
        columnNameList = new List<String>();
        for (int iColRow = 0; iColRow < dsTableDef.Tables["Col"].Rows.Count; iColRow++)
        {//each column 
          string strColName = dsTableDef.Tables["Col"].Rows[iColRow]["ColumnName"].ToString();
          // Each name is taken once, even if the definition repeats it.
          if (!columnNameList.Contains(strColName)) columnNameList.Add(strColName);
        }//each column 
      }
      #endregion columnNameList
      // This gives "Select tblReprtTblTy.ID_RpTbT, tblReprtTblTy.AufGw_ID, tblReprtTblTy.Name".
      strout = "Select tblReprtTblTy." + string.Join(", tblReprtTblTy.", columnNameList); //select whole table all columns
      #region select_addon for references

      // No reference fields are selected. strout is unchanged because a concatenated string is
      // never null.
      strout = strout ?? "" ;
      #endregion select_addon for references

      strout += " from tblReprtTblTy ";
      #region joins for references
 strout = strout ?? "" ;
 
      #endregion joins for references
      // There is no join, so the unqualified AufGw_ID is this table's own column. Because the
      // column is nullable, types with no order never match the equality and are not returned.
      strout += " where AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    /// <summary>
    /// Builds the same statement as fktGetSqlQuery for the same arguments.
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
      strout = "Select tblReprtTblTy." + string.Join(", tblReprtTblTy.", columnNameList); //select whole table all columns
      #region select_addon for references

      strout = strout ?? "" ;
      #endregion select_addon for references

      strout += " from tblReprtTblTy ";
      #region joins for references
 strout = strout ?? "" ;
 
      #endregion joins for references
      strout += " where AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    public static System.Data.DataSet fktGetTableDef()
    {
      // A new set per call, so callers may change the result without affecting later calls.
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      System.Data.DataRow drTable = ds.Tables["Tab"].NewRow();

      #region table properties
      drTable["TableName"] = "tblReprtTblTy"; ds.Tables["Tab"].Rows.Add(drTable);
      #endregion table properties
      #region Columns
      // Every column row copies the Tab row's ID_Tables to link it to this table.
      System.Data.DataRow drCol = ds.Tables["Col"].NewRow();
      //Spaltenname	Datentyp	CharMaxLen	IsPk				
      drCol["ColumnName"] = "ID_RpTbT"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblReprtTblTy"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; 
      // The key column stores a start value of 381000000 and a step of 1.
      drCol["AutoIncStart"]= 381000000;
      drCol["AutoInc"] = 1; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      // AufGw_ID is nullable here, unlike in tblReprtTable and tblReprtTasks.
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Name"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);

      #endregion Columns

      #region Constraints

      // The Ref row records that AufGw_ID refers to ID_AufGw in tblAuftrGwerk, the column the
      // placeholder filter compares.
      System.Data.DataRow drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      drConstraint["ConstraintName"] = "FK_tblAuftrGwerk_tblReprtTblTy"; drConstraint["ColumnName"] = "AufGw_ID"; drConstraint["RefTableName"] = "tblAuftrGwerk"; drConstraint["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drConstraint);

      #endregion Constraints
      return ds;
    }
  }
}
