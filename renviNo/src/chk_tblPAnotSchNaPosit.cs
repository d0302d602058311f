/*
 * Describes tblPAnotSchNaPosit, a table that pairs a PAnot_ID with an SNPos_ID, as rows in a
 * table-definition DataSet and builds SELECT text from it. fktGetTableDef adds one Tab row, three
 * Col rows and two Ref rows. Each query method rebuilds that definition and turns the Col rows, in
 * insertion order, into a qualified select list. The resulting query has no join and no where
 * clause.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo{
   
  public static class chk_tblPAnotSchNaPosit{
    #region mainFunctions
    /// <summary>
    /// Gives "Select tblPAnotSchNaPosit.ID_PAnSP, tblPAnotSchNaPosit.PAnot_ID,
    /// tblPAnotSchNaPosit.SNPos_ID from tblPAnotSchNaPosit ", identical to the text
    /// fktGetAlternateSqlQuery returns.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null){
      string retval = "";
      DataSet ds = fktGetTableDef();
      List<string> liAllColumns = new List<string>(){"*"};
      // If the definition has no Col table, the "*" default stays and the select becomes
      // tblPAnotSchNaPosit.*.
      if(ds.Tables.Contains("Col")){
        liAllColumns = new List<string>();
        for(int i = 0; i< ds.Tables["Col"].Rows.Count; i++){
          string isColumn = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // A name already in the list is not added again, so each column appears once.
          if(!liAllColumns.Contains(isColumn))liAllColumns.Add(isColumn);
        }
      }
      // The prefix literal qualifies the first name, and Join qualifies the rest.
      retval = "Select tblPAnotSchNaPosit." + string.Join(", tblPAnotSchNaPosit.", liAllColumns);
      #region chkStr
        retval =   retval ?? "";
      #endregion
      retval += " from tblPAnotSchNaPosit ";
      #region chkStr
        retval =   retval ?? "";
      #endregion


      return retval;
    }
    /// <summary>
    /// Rebuilds the definition and returns the same plain select of all defined columns from
    /// tblPAnotSchNaPosit.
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
      retval = "Select tblPAnotSchNaPosit." + string.Join(", tblPAnotSchNaPosit.", liAllColumns);
      #region chkStr
        retval =   retval ?? "";
      #endregion
      retval += " from tblPAnotSchNaPosit ";
      #region chkStr
        retval =   retval ?? "";
      #endregion


      return retval;
    }
    #endregion

    #region tableDefinition
    /// <summary>
    /// Returns a new DataSet on each call, so callers never share or alter one another's
    /// definition.
    /// </summary>
    public static DataSet fktGetTableDef() {
        DataSet ds = new zClassDsEmptyTableDef();
        #region tabDef
          DataRow drNewTab = ds.Tables["Tab"].NewRow();
          drNewTab["TableName"] = "tblPAnotSchNaPosit";
          // Adds the Tab row before reading its ID_Tables, so the Col and Ref rows copy the value
          // the row then holds.
          ds.Tables["Tab"].Rows.Add(drNewTab);
        #endregion

        #region colDef
          // ##################################################
          DataRow drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "ID_PAnSP";
          drNewCol["isPK"] = "True";
          drNewCol["PKname"] = "PK_tblPAnotSchNaPosit";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "False";
          // Sets the identity seed at 1140000000 with step 1, which leaves 1007483647 keys below
          // the INT maximum of 2147483647.
          drNewCol["AutoIncStart"] = 1140000000;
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
          drNewCol["ColumnName"] = "SNPos_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          // Both link columns are NOT NULL, so a row can only exist with both a tblPAnot key and a
          // tblSchNaPosit key.
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
        #endregion

        #region refDef
          // Adds one Ref row per foreign key: PAnot_ID to tblPAnot.ID_PAnot, and SNPos_ID to
          // tblSchNaPosit.ID_SNPos.
          DataRow drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnotSchNaPosit_tblPAnot";
          drNewRef["ColumnName"] = "PAnot_ID";
          drNewRef["RefTableName"] = "tblPAnot";
          drNewRef["RefColumnName"] = "ID_PAnot";
          ds.Tables["Ref"].Rows.Add(drNewRef);
          drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnotSchNaPosit_tblSchNaPosit";
          drNewRef["ColumnName"] = "SNPos_ID";
          drNewRef["RefTableName"] = "tblSchNaPosit";
          drNewRef["RefColumnName"] = "ID_SNPos";
          ds.Tables["Ref"].Rows.Add(drNewRef);
        #endregion
        return ds;
    }
    #endregion

    #region prcTabSpecificConstants
    /// <summary>
    /// Lists the two tables named as RefTableName in the Ref rows.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>(){"tblPAnot", "tblSchNaPosit"};
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
    #endregion
  }
}
