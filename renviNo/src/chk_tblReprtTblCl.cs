/*
 * Describes the tblReprtTblCl table and builds a select statement over it and its type table.
 * fktGetTableDef returns a new five-column definition with one foreign key on each call. Both
 * query builders take the column names from it, add AufGw_ID and join tblReprtTblTy. They always
 * filter on the @AufGwID placeholder, whatever addAufGwWhere holds, so the caller must always bind
 * that parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
  public static class chk_tblReprtTblCl
  { 
    /// <summary>
    /// Matches the RefTableName of the single Ref row in fktGetTableDef.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<String> { "tblReprtTblTy" };
    ///<summary>
    ///Wird an die jeweilge Alliasdefinition angehängt um die Abfrage dann Auftrag spezifisch zu machen 
    ///</summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// anwenderverständliche Beschreibung der DB-Tabelle
    /// </summary>
    public static string eeTableNameUserDescription = "Spalten eines ReporttabellenTyps";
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
       
      // The "*" fallback applies only when the definition has no Col table.
      List<String> columnNameList = new List<String> { "*" };
      if (dsTableDef.Tables.Contains("Col"))
      {
        columnNameList = new List<String>();
        for (int iColRow = 0; iColRow < dsTableDef.Tables["Col"].Rows.Count; iColRow++)
        {//each column 
          string strColName = dsTableDef.Tables["Col"].Rows[iColRow]["ColumnName"].ToString();
          // A name already in the list is not added again.
          if (!columnNameList.Contains(strColName)) columnNameList.Add(strColName);
        }//each column 
      }
      #endregion columnNameList
      // This gives "Select tblReprtTblCl.ID_RpTbC, tblReprtTblCl.RpTbT_ID,
      // tblReprtTblCl.ColumnName, tblReprtTblCl.Sort, tblReprtTblCl.Typ".
      strout = "Select tblReprtTblCl." + string.Join(", tblReprtTblCl.", columnNameList); //select whole table all columns
      #region select_addon for references


      // AufGw_ID is not among tblReprtTblCl's columns. The unqualified name is resolved on
      // tblReprtTblTy, whose definition has it, through the join below.
      strout += " ,AufGw_ID ";
      #endregion select_addon for references

      strout += " from tblReprtTblCl ";
      #region joins for references
 // Joins each column row to its type, so the type's order is available for the select and the
 // filter.
 strout += " left outer join tblReprtTblTy on ID_RpTbT = RpTbT_ID "; 
      #endregion joins for references
      // Added whatever addAufGwWhere holds. The equality is never true for a null AufGw_ID, so
      // column rows without a matching type, or whose type has no order, are not returned even
      // though the join is a left join.
      strout += " where AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    /// <summary>
    /// Produces the same text as fktGetSqlQuery and also ignores addAufGwWhere when adding the
    /// filter.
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
      strout = "Select tblReprtTblCl." + string.Join(", tblReprtTblCl.", columnNameList); //select whole table all columns
      #region select_addon for references


      strout += " ,AufGw_ID ";
      #endregion select_addon for references

      strout += " from tblReprtTblCl ";
      #region joins for references
 strout += " left outer join tblReprtTblTy on ID_RpTbT = RpTbT_ID "; 
      #endregion joins for references
      strout += " where AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    public static System.Data.DataSet fktGetTableDef()
    {
      // The set is new on each call, so a caller may change it without side effects on later
      // calls.
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      System.Data.DataRow drTable = ds.Tables["Tab"].NewRow();

      #region table properties
      drTable["TableName"] = "tblReprtTblCl"; ds.Tables["Tab"].Rows.Add(drTable);
      #endregion table properties
      #region Columns
      // Each column row takes the Tab row's ID_Tables so it belongs to this table's definition.
      System.Data.DataRow drCol = ds.Tables["Col"].NewRow();
      //Spaltenname	Datentyp	CharMaxLen	IsPk				
      drCol["ColumnName"] = "ID_RpTbC"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblReprtTblCl"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; 
      // The key column stores a start value of 382000000 and a step of 1.
      drCol["AutoIncStart"]= 382000000;
      drCol["AutoInc"] = 1; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      // RpTbT_ID is nullable here, unlike in tblReprtTable, so a column row may exist without a
      // type.
      drCol["ColumnName"] = "RpTbT_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      // The first ColumnName is the definition field. The second is the name of the SQL column
      // being described, which happens to be the same word.
      drCol["ColumnName"] = "ColumnName"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Sort"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Typ"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 200; drCol["isNullable"] = "TRUE"; 
      ds.Tables["Col"].Rows.Add(drCol);

      #endregion Columns

      #region Constraints

      // The one Ref row records that RpTbT_ID refers to ID_RpTbT in tblReprtTblTy.
      System.Data.DataRow drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      drConstraint["ConstraintName"] = "FK_tblReprtTblTy_tblReprtTblCl"; drConstraint["ColumnName"] = "RpTbT_ID"; drConstraint["RefTableName"] = "tblReprtTblTy"; drConstraint["RefColumnName"] = "ID_RpTbT"; ds.Tables["Ref"].Rows.Add(drConstraint);

      #endregion Constraints
      return ds;
    }
  }
}
