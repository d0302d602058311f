/*
 * Describes the tblPAnTp table as rows in a table-definition DataSet, and builds SELECT text from
 * that definition. fktGetTableDef fills the Tab, Col and Ref tables. Both query builders call it
 * again on every call and read back the Col rows, so the select list follows the column rows in
 * the order they are added. fktGetSqlQuery also joins the category table and can filter on the
 * placeholder in eeAufGwPlaceholder, which the caller must bind as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo{
   
  public static class chk_tblPAnTp{
    #region mainFunctions
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null){
      string retval = "";
      DataSet ds = fktGetTableDef();
      // If the definition has no Col table, the list stays "*" and the select list becomes
      // tblPAnTp.*.
      List<string> liAllColumns = new List<string>(){"*"};
      if(ds.Tables.Contains("Col")){
        liAllColumns = new List<string>();
        for(int i = 0; i< ds.Tables["Col"].Rows.Count; i++){
          string isColumn = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Contains skips a name that is already listed, so a column added twice in
          // fktGetTableDef appears only once in the select list.
          if(!liAllColumns.Contains(isColumn))liAllColumns.Add(isColumn);
        }
      }
      // Join puts the prefix between names and the literal supplies it for the first name. The
      // five columns here give "Select tblPAnTp.ID_PAnTp, tblPAnTp.PAnot_ID, tblPAnTp.Description,
      // tblPAnTp.PdfKa_ID, tblPAnTp.AufGw_ID".
      retval = "Select tblPAnTp." + string.Join(", tblPAnTp.", liAllColumns);
      // The alias Kategorie keeps this value apart from tblPAnTp's own Description column, which
      // is already in the select list.
      retval += " ,tblPdfKa.[Description] as Kategorie ";
      retval += " from tblPAnTp ";
      // The left outer join keeps rows whose PdfKa_ID is null or matches no category; in those
      // rows Kategorie comes back null.
      retval += " left outer join tblPdfKa on ID_PdfKa = PdfKa_ID ";
      // The column is qualified because tblPdfKa also has an AufGw_ID column, which the tblPConf
      // query filters on. Only the parameter name is concatenated, never a value.
      if(addAufGwWhere) retval += " where tblPAnTp.AufGw_ID = " + eeAufGwPlaceholder;

      return retval;
    }
    /// <summary>
    /// Builds a plain select of the defined columns from tblPAnTp alone, with no category join and
    /// no where clause.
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
      retval = "Select tblPAnTp." + string.Join(", tblPAnTp.", liAllColumns);
        #region chkStr
        retval =   retval ?? "";
      #endregion
      retval += " from tblPAnTp ";
      #region chkStr
        retval =   retval ?? "";
      #endregion


      return retval;
    }
    #endregion

    #region tableDefinition
    /// <summary>
    /// Returns a new DataSet on each call, with one Tab row for tblPAnTp, one Col row per column
    /// and one Ref row per foreign key. A caller that changes it does not affect later calls.
    /// </summary>
    public static DataSet fktGetTableDef() {
        DataSet ds = new zClassDsEmptyTableDef();
        #region tabDef
          DataRow drNewTab = ds.Tables["Tab"].NewRow();
          drNewTab["TableName"] = "tblPAnTp";
          // The Tab row is added before its ID_Tables is read below, and each Col and Ref row
          // copies whatever value the row then holds.
          ds.Tables["Tab"].Rows.Add(drNewTab);
        #endregion

        #region colDef
          // ##################################################
          DataRow drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "ID_PAnTp";
          // Flags such as isPK and isNullable are stored as the strings "True" and "False", not as
          // booleans.
          drNewCol["isPK"] = "True";
          drNewCol["PKname"] = "PK_tblPAnTp";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "False";
          // This sets the identity seed and step, so the first generated key is 700000000 and the
          // next is 700000001.
          drNewCol["AutoIncStart"] = 700000000;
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
          drNewCol["ColumnName"] = "Description";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "PdfKa_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          // PdfKa_ID is nullable, which fits the outer join in fktGetSqlQuery that still returns
          // rows without a category.
          drNewCol["isNullable"] = "True";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "AufGw_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "True";
          ds.Tables["Col"].Rows.Add(drNewCol);
        #endregion

        #region refDef
          // Each Ref row names one foreign key: the local column, plus the table and column it
          // points to.
          DataRow drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnTp_tblAuftrGwerk";
          drNewRef["ColumnName"] = "AufGw_ID";
          drNewRef["RefTableName"] = "tblAuftrGwerk";
          drNewRef["RefColumnName"] = "ID_AufGw";
          ds.Tables["Ref"].Rows.Add(drNewRef);
          drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnTp_tblPAnot";
          drNewRef["ColumnName"] = "PAnot_ID";
          drNewRef["RefTableName"] = "tblPAnot";
          drNewRef["RefColumnName"] = "ID_PAnot";
          ds.Tables["Ref"].Rows.Add(drNewRef);
          drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPAnTp_tblPdfKa";
          drNewRef["ColumnName"] = "PdfKa_ID";
          drNewRef["RefTableName"] = "tblPdfKa";
          drNewRef["RefColumnName"] = "ID_PdfKa";
          ds.Tables["Ref"].Rows.Add(drNewRef);
        #endregion
        return ds;
    }
    #endregion

    #region prcTabSpecificConstants
    /// <summary>
    /// Lists the same three tables that the RefTableName values of the Ref rows point to.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>(){"tblAuftrGwerk", "tblPAnot", "tblPdfKa"};
    /// <summary>
    /// This parameter name is pasted into the where clause, and the caller binds the actual
    /// AufGw_ID value under it. Because the field is public and static, changing it changes every
    /// query built afterwards.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
    #endregion
  }
}
