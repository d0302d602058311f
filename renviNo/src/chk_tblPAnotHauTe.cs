/*
 * Describes tblPAnotHauTe, a table that links a PAnot_ID to a HauTe_ID, as rows in a
 * table-definition DataSet and builds SELECT text from it. fktGetTableDef builds the Tab, Col and
 * Ref rows. Both query methods call it on each call and join its Col rows into the select list, in
 * the order the rows were added. Neither query joins another table or adds a where clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo{
   
  public static class chk_tblPAnotHauTe{
    #region mainFunctions
    /// <summary>
    /// The three Col rows give "Select tblPAnotHauTe.ID_PAnHt, tblPAnotHauTe.PAnot_ID,
    /// tblPAnotHauTe.HauTe_ID from tblPAnotHauTe ", the same text fktGetAlternateSqlQuery returns.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null){
      string retval = "";
      DataSet ds = fktGetTableDef();
      List<string> liAllColumns = new List<string>(){"*"};
      // Without a Col table the list stays "*", and the select becomes tblPAnotHauTe.*.
      if(ds.Tables.Contains("Col")){
        liAllColumns = new List<string>();
        for(int i = 0; i< ds.Tables["Col"].Rows.Count; i++){
          string isColumn = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Contains keeps a repeated column name from appearing twice in the select list.
          if(!liAllColumns.Contains(isColumn))liAllColumns.Add(isColumn);
        }
      }
      // string.Join inserts the table prefix between names, and the literal supplies it for the
      // first name.
      retval = "Select tblPAnotHauTe." + string.Join(", tblPAnotHauTe.", liAllColumns);
      #region chkStr
        retval =   retval ?? "";
      #endregion
      retval += " from tblPAnotHauTe ";
      #region chkStr
        retval =   retval ?? "";
      #endregion


      return retval;
    }
    /// <summary>
    /// Builds the same column list and from clause as fktGetSqlQuery, from a freshly built
    /// definition.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null){
      string retval = "";
      DataSet ds = fktGetTableDef();
      List<string> liAllColumns = new List<string>(){"*"};
      if(ds.Tables.Contains("Col")){
        liAllColumns = new List<string>();
        for(int i = 0; i< ds.Tables["Col"].Rows.Count; i++){
          string isColumn = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if(!liAllColumns.Contains(isColumn))liAllColumns.Add(isColumn);
        }
      }
      retval = "Select tblPAnotHauTe." + string.Join(", tblPAnotHauTe.", liAllColumns);
      #region chkStr
        retval =   retval ?? "";
      #endregion
      retval += " from tblPAnotHauTe ";
      #region chkStr
        retval =   retval ?? "";
      #endregion


      return retval;
    }
    #endregion

    #region tableDefinition
    /// <summary>
    /// Builds a new DataSet on each call, with one Tab row, three Col rows and two Ref rows
    /// describing the foreign keys.
    /// </summary>
    public static DataSet fktGetTableDef() {
        DataSet ds = new zClassDsEmptyTableDef();
        #region tabDef
          DataRow drNewTab = ds.Tables["Tab"].NewRow();
          drNewTab["TableName"] = "tblPAnotHauTe";
          // The Tab row is added before its ID_Tables is read, so the Col and Ref rows below copy
          // the value this row then holds.
          ds.Tables["Tab"].Rows.Add(drNewTab);
        #endregion

        #region colDef
          // ##################################################
          DataRow drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "ID_PAnHt";
          drNewCol["isPK"] = "True";
          drNewCol["PKname"] = "PK_tblPAnotHauTe";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "False";
          // Sets the identity seed at 1110000000 with step 1. INT tops out at 2147483647, which
          // leaves 1037483647 further keys.
          drNewCol["AutoIncStart"] = 1110000000;
          drNewCol["AutoInc"] = 1;
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "PAnot_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "HauTe_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          // Both foreign-key columns are non-nullable, so every row must name one tblPAnot row and
          // one tblHauTe row.
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
        #endregion

        #region refDef
          // Adds one Ref row per foreign key, each naming the local column and the target table
          // and key column.
          DataRow drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnotHauTe_tblHauTe";
          drNewRef["ColumnName"] = "HauTe_ID";
          drNewRef["RefTableName"] = "tblHauTe";
          drNewRef["RefColumnName"] = "ID_HauTe";
          ds.Tables["Ref"].Rows.Add(drNewRef);
          drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnotHauTe_tblPAnot";
          drNewRef["ColumnName"] = "PAnot_ID";
          drNewRef["RefTableName"] = "tblPAnot";
          drNewRef["RefColumnName"] = "ID_PAnot";
          ds.Tables["Ref"].Rows.Add(drNewRef);
        #endregion
        return ds;
    }
    #endregion

    #region prcTabSpecificConstants
    /// <summary>
    /// Lists the two tables that the Ref rows point to.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>(){"tblHauTe", "tblPAnot"};
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
    #endregion
  }
}
