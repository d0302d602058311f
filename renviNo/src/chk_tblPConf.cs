/*
 * Describes tblPConf as rows in a table-definition DataSet and builds SELECT text from that
 * definition. The table has an identity key, an isDefault bit, a description, many required text
 * settings, and nullable links to a category and to tblAuftrGwerk. fktGetTableDef fills the Tab,
 * Col and Ref tables. Both query methods rebuild it on each call and list the Col rows in
 * insertion order. fktGetSqlQuery adds the category description through an outer join and, by
 * default, restricts rows to one AufGw_ID bound through the placeholder in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo{
   
  public static class chk_tblPConf{
    #region mainFunctions
    /// <summary>
    /// Builds the main query from the 32 defined columns plus Kategorie from tblPdfKa. With the
    /// default flag it also filters on AufGw_ID and on the state of the category join.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null){
      string retval = "";
      DataSet ds = fktGetTableDef();
      // If the definition has no Col table, the select list falls back to tblPConf.*.
      List<string> liAllColumns = new List<string>(){"*"};
      if(ds.Tables.Contains("Col")){
        liAllColumns = new List<string>();
        for(int i = 0; i< ds.Tables["Col"].Rows.Count; i++){
          string isColumn = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Contains keeps a column name from being listed twice, even if fktGetTableDef adds it
          // twice.
          if(!liAllColumns.Contains(isColumn))liAllColumns.Add(isColumn);
        }
      }
      // Join inserts ", tblPConf." between names, so the list reads "Select tblPConf.ID_PConf,
      // tblPConf.isDefault, tblPConf.Description, ..." through tblPConf.AufGw_ID.
      retval = "Select tblPConf." + string.Join(", tblPConf.", liAllColumns);
      // The alias Kategorie keeps the category's Description apart from tblPConf.Description,
      // which is already selected.
      retval += " ,tblPdfKa.[Description] as Kategorie ";
      retval += " from tblPConf ";
      // This line ends in a space, which the where text below relies on because that text starts
      // without one. The unqualified ID_PdfKa and PdfKa_ID each resolve to one table.
      retval += "  left outer join tblPdfKa on ID_PdfKa = PdfKa_ID ";
      // Keeps rows of the bound AufGw_ID whose PdfKa_ID is null, or whose category row joined and
      // has a non-null AufGw_ID. For example, a row with PdfKa_ID 5 and no tblPdfKa row 5 joins to
      // nulls and is dropped. A row with PdfKa_ID null passes with Kategorie null.
      if(addAufGwWhere) retval += "where tblPConf.AufGw_ID = " + eeAufGwPlaceholder + " and (PdfKa_ID is null or tblPdfKa.AufGw_ID is not null ) ";

      return retval;
    }
    /// <summary>
    /// Builds a plain select of all defined tblPConf columns, with no join, no Kategorie and no
    /// where clause.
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
      retval = "Select tblPConf." + string.Join(", tblPConf.", liAllColumns);
      #region chkStr
        retval =   retval ?? "";
      #endregion
      retval += " from tblPConf ";
      #region chkStr
        retval =   retval ?? "";
      #endregion


      return retval;
    }
    #endregion

    #region tableDefinition
    /// <summary>
    /// Returns a new DataSet on each call, with one Tab row, 32 Col rows in select-list order and
    /// two Ref rows.
    /// </summary>
    public static DataSet fktGetTableDef() {
        DataSet ds = new zClassDsEmptyTableDef();
        #region tabDef
          DataRow drNewTab = ds.Tables["Tab"].NewRow();
          drNewTab["TableName"] = "tblPConf";
          // The Tab row is added before its ID_Tables is read, so every Col and Ref row copies the
          // value the row then holds.
          ds.Tables["Tab"].Rows.Add(drNewTab);
        #endregion

        #region colDef
          // ##################################################
          DataRow drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "ID_PConf";
          // ID_PConf is the only column marked isPK; PKname gives the constraint name.
          drNewCol["isPK"] = "True";
          drNewCol["PKname"] = "PK_tblPConf";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "False";
          // Sets the identity seed at 999000000 with step 1, so keys run 999000000, 999000001 and
          // so on, leaving 1148483647 keys below the INT maximum.
          drNewCol["AutoIncStart"] = 999000000;
          drNewCol["AutoInc"] = 1;
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "isDefault";
          drNewCol["ColumnType"] = "BIT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          // BIT is given length 0, while INT columns here use 10 and VARCHAR columns use their
          // character count.
          drNewCol["ColumnLength"] = 0;
          drNewCol["isNullable"] = "False";
          // The default is written in the double-parenthesised form SQL Server uses for default
          // expressions, so an insert that omits isDefault gets 0.
          drNewCol["DefaultValue"] = "((0))";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "Description";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          // This Description allows 100 characters, twice the length of every def column below.
          drNewCol["ColumnLength"] = 100;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          // Every def column is VARCHAR(50) and NOT NULL with no default, so an insert must supply
          // each of them. Only isDefault has a default value.
          drNewCol["ColumnName"] = "defPdfSub";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defEmptySub";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defDataSub";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defAllAnnotSub";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defDeliverySub";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defAllAnnotTyp";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defDeliveryTyp";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defStdTyp";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPlanSplitter";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          // From here the columns come in groups of three, named Part, Start and Length, for
          // Abteilung, Revision, Gebaeude, GebaeudeTeil, Praefix and Ptyp. All of them, Start and
          // Length included, are stored as VARCHAR(50) text.
          drNewCol["ColumnName"] = "defAbteilungPart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defAbteilungStart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defAbteilungLength";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defRevisionPart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defRevisionStart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defRevisionLength";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defGebaeudePart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defGebaeudeStart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defGebaeudeLength";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defGebaeudeTeilPart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defGebaeudeTeilStart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defGebaeudeTeilLength";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPraefixPart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPraefixStart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPraefixLength";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPtypPart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPtypStart";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          drNewCol["ColumnName"] = "defPtypLength";
          drNewCol["ColumnType"] = "VARCHAR";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 50;
          drNewCol["isNullable"] = "False";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          // Nullable, so a row may have no category. The where clause in fktGetSqlQuery lets such
          // rows through by its PdfKa_ID is null test.
          drNewCol["ColumnName"] = "PdfKa_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "True";
          ds.Tables["Col"].Rows.Add(drNewCol);
          // ##################################################
          drNewCol = ds.Tables["Col"].NewRow();
          // Nullable at the table level, but the default where clause returns only rows whose
          // AufGw_ID equals the bound parameter, so rows with a null AufGw_ID never match it.
          drNewCol["ColumnName"] = "AufGw_ID";
          drNewCol["ColumnType"] = "INT";
          drNewCol["Tables_ID"] = drNewTab["ID_Tables"];
          drNewCol["ColumnLength"] = 10;
          drNewCol["isNullable"] = "True";
          ds.Tables["Col"].Rows.Add(drNewCol);
        #endregion

        #region refDef
          // Each Ref row records one foreign key, the local column and the table and column it
          // points to, and is linked to the Tab row through Tables_ID.
          DataRow drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPConf_tblAuftrGwerk";
          drNewRef["ColumnName"] = "AufGw_ID";
          drNewRef["RefTableName"] = "tblAuftrGwerk";
          drNewRef["RefColumnName"] = "ID_AufGw";
          ds.Tables["Ref"].Rows.Add(drNewRef);
          // The second foreign key ties PdfKa_ID to tblPdfKa.ID_PdfKa, the same pair the query
          // joins on.
          drNewRef = ds.Tables["Ref"].NewRow();
          drNewRef["Tables_ID"] = drNewTab["ID_Tables"];
          drNewRef["ConstraintName"] = "FK_tblPConf_tblPdfKa";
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
    /// Lists the two tables the Ref rows point to, tblAuftrGwerk and tblPdfKa.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>(){"tblAuftrGwerk", "tblPdfKa"};
    /// <summary>
    /// This parameter name is concatenated into the default where clause, and the caller supplies
    /// the AufGw_ID value under it. Because the field is public and static, reassigning it changes
    /// every later query.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;
    #endregion
  }
}
