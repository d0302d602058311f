/*
 * Describes the tblReprtTasks table and builds a select statement for it. fktGetTableDef returns a
 * new definition on each call, with ten columns and three foreign keys. Both query builders turn
 * the column names into a select list over tblReprtTasks alone. When addAufGwWhere is set, they
 * append a filter on the @AufGwID placeholder, which the caller must bind. The three referenced
 * tables are listed in eeListReferenceTables and match the Ref rows of the definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
  public static class chk_tblReprtTasks
  { 
    /// <summary>
    /// Matches, in the same order, the RefTableName values of the three Ref rows in fktGetTableDef.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<String> { "tblAuftrGwerk", "tblKenZi", "tblReprtArten" };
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
       
      // The "*" fallback is kept only when the definition lacks a Col table.
      List<String> columnNameList = new List<String> { "*" };
      if (dsTableDef.Tables.Contains("Col"))
      {
        columnNameList = new List<String>();
        for (int iColRow = 0; iColRow < dsTableDef.Tables["Col"].Rows.Count; iColRow++)
        {//each column 
          string strColName = dsTableDef.Tables["Col"].Rows[iColRow]["ColumnName"].ToString();
          // Repeated names are skipped, so the select list holds each column once.
          if (!columnNameList.Contains(strColName)) columnNameList.Add(strColName);
        }//each column 
      }
      #endregion columnNameList
      // This yields "Select tblReprtTasks.ID_RptTa, tblReprtTasks.Name, tblReprtTasks.RptAr_ID, …,
      // tblReprtTasks.LetzteAusführung" with all ten columns, including the name with a non-ASCII
      // letter exactly as written.
      strout = "Select tblReprtTasks." + string.Join(", tblReprtTasks.", columnNameList); //select whole table all columns
      #region select_addon for references

      // No reference fields are selected, and strout keeps the text built so far because string
      // concatenation never yields null.
      strout = strout ?? "" ;
      #endregion select_addon for references

      // No join is added; with addAufGwWhere only the tasks of the order in the placeholder are
      // returned.
      strout += " from tblReprtTasks ";
      #region joins for references
 strout = strout ?? "" ;
 
      #endregion joins for references
      // The column is qualified with the table name and is declared not nullable below, so every
      // task row has an order that the comparison can test.
      if (addAufGwWhere) strout += " where tblReprtTasks.AufGw_ID = " + eeAufGwPlaceholder;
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
      strout = "Select tblReprtTasks." + string.Join(", tblReprtTasks.", columnNameList); //select whole table all columns
      #region select_addon for references

      strout = strout ?? "" ;
      #endregion select_addon for references

      strout += " from tblReprtTasks ";
      #region joins for references
 strout = strout ?? "" ;
 
      #endregion joins for references
      if (addAufGwWhere) strout += " where tblReprtTasks.AufGw_ID = " + eeAufGwPlaceholder;
      #region optionaler alternativer Zuschnitt 
      #endregion optionaler alternativer Zuschnitt 

      return strout;
    }

    public static System.Data.DataSet fktGetTableDef()
    {
      // A new set is created per call, so callers can alter it freely.
      System.Data.DataSet ds = new zClassDsEmptyTableDef();
      System.Data.DataRow drTable = ds.Tables["Tab"].NewRow();

      #region table properties
      drTable["TableName"] = "tblReprtTasks"; ds.Tables["Tab"].Rows.Add(drTable);
      #endregion table properties
      #region Columns
      // Every column row copies the Tab row's ID_Tables to link it to this table.
      System.Data.DataRow drCol = ds.Tables["Col"].NewRow();
      //Spaltenname	Datentyp	CharMaxLen	IsPk				
      drCol["ColumnName"] = "ID_RptTa"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblReprtTasks"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; 
      // The key column stores a start value of 15000000 and a step of 1.
      drCol["AutoIncStart"]= 15000000;
      drCol["AutoInc"] = 1; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Name"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 50; drCol["isNullable"] = "False"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      // RptAr_ID is nullable, so a task may have no report kind. Its foreign key below only
      // applies when a value is present.
      drCol["ColumnName"] = "RptAr_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      // KenZi_ID is a VARCHAR of length 10 and its foreign key points to ID_KenZi, so the key it
      // refers to is text, not a number.
      drCol["ColumnName"] = "KenZi_ID"; drCol["ColumnType"] = "VARCHAR"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Aktiv"; drCol["ColumnType"] = "BIT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      // The default is stored as the SQL expression text "((0))", and the column is not nullable.
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "False"; drCol["DefaultValue"] = "((0))"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Wochentag"; drCol["ColumnType"] = "TINYINT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Monatstag"; drCol["ColumnType"] = "TINYINT"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      drCol["ColumnName"] = "Startzeit"; drCol["ColumnType"] = "TIME"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);
      drCol = ds.Tables["Col"].NewRow();
      // The column name contains an umlaut, and both the select list and any generated schema use
      // it as written.
      drCol["ColumnName"] = "LetzteAusführung"; drCol["ColumnType"] = "SMALLDATETIME"; drCol["Tables_ID"] = drTable["ID_Tables"];
      drCol["ColumnLength"] = 0; drCol["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drCol);

      #endregion Columns

      #region Constraints

      // The three Ref rows below each record a local column, the referenced table and that table's
      // key. All of them carry this table's ID_Tables.
      System.Data.DataRow drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      drConstraint["ConstraintName"] = "FK_tblReprtTasks_tblAuftrGwerk"; drConstraint["ColumnName"] = "AufGw_ID"; drConstraint["RefTableName"] = "tblAuftrGwerk"; drConstraint["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drConstraint);
      drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      drConstraint["ConstraintName"] = "FK_tblReprtTasks_tblKenZi"; drConstraint["ColumnName"] = "KenZi_ID"; drConstraint["RefTableName"] = "tblKenZi"; drConstraint["RefColumnName"] = "ID_KenZi"; ds.Tables["Ref"].Rows.Add(drConstraint);
      drConstraint = ds.Tables["Ref"].NewRow();
      drConstraint["Tables_ID"] = drTable["ID_Tables"];
      drConstraint["ConstraintName"] = "FK_tblReprtTasks_tblReprtArten"; drConstraint["ColumnName"] = "RptAr_ID"; drConstraint["RefTableName"] = "tblReprtArten"; drConstraint["RefColumnName"] = "ID_RptAr"; ds.Tables["Ref"].Rows.Add(drConstraint);

      #endregion Constraints
      return ds;
    }
  }
}
