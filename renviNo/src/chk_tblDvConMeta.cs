/*
 * Describes tblDvConMeta, a table keyed by DvCon_ID that holds twenty optional text fields, Meta00
 * to Meta19, and builds a SELECT over them. fktGetTableDef returns a fresh DataSet with one Tab
 * row, twenty-one Col rows and one Ref row that points back to tblDvCon. Both query builders read
 * the Col names from that DataSet and prefix each with tblDvConMeta. They then append the FROM
 * clause with no joins and no WHERE clause, so every row of the table is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace renviNo
{
  public static class chk_tblDvConMeta
  {
    /// <summary>
    /// The single entry matches the RefTableName of the one Ref row that fktGetTableDef adds.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>
    {        "tblDvCon" 
    };

    public static string eeAufGwPlaceholder = "@AufGwID";
    public static string eeTableNameUserDescription = null;
    public static string eeColumnDefinition = null;

    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlSelectResult = "";
      System.Data.DataSet ds = fktGetTableDef();

      // Replaced by the defined column names, because fktGetTableDef always creates the Col table
      // and then fills it.
      var listCols = new List<string> { "*" };

      if (ds.Tables.Contains("Col"))
      {
        listCols = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          var strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Duplicate names would be kept once. The names Meta00 to Meta19 are all distinct, so
          // all twenty-one columns appear.
          if (!listCols.Contains(strColName))
            listCols.Add(strColName);
        }
      }

      // Once the FROM is appended, this gives 'Select tblDvConMeta.DvCon_ID, tblDvConMeta.Meta00,
      // …, tblDvConMeta.Meta19 from tblDvConMeta ', with the columns in the order the Col rows
      // were added.
      sqlSelectResult = "Select tblDvConMeta." + string.Join(", tblDvConMeta.", listCols);

      sqlSelectResult = (sqlSelectResult ?? "") + " from tblDvConMeta ";

      return sqlSelectResult;
    }

    /// <summary>
    /// Builds the same text as fktGetSqlQuery, so a column added in fktGetTableDef changes both.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlSelectResult = "";
      System.Data.DataSet ds = fktGetTableDef();

      var listCols = new List<string> { "*" };

      if (ds.Tables.Contains("Col"))
      {
        listCols = new List<string>();
        for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
        {
          var strColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!listCols.Contains(strColName))
            listCols.Add(strColName);
        }
      }

      sqlSelectResult = "Select tblDvConMeta." + string.Join(", tblDvConMeta.", listCols);

      sqlSelectResult = (sqlSelectResult ?? "") + " from tblDvConMeta ";

      return sqlSelectResult;
    }


    /// <summary>
    /// Each call starts from a new zClassDsEmptyTableDef, so repeated calls do not add rows to an
    /// earlier DataSet.
    /// </summary>
    public static System.Data.DataSet fktGetTableDef()
    {
      System.Data.DataSet ds = new zClassDsEmptyTableDef();

      var rowTab = ds.Tables["Tab"].NewRow();
      rowTab["TableName"] = "tblDvConMeta";

      // The Tab row is added before the columns read rowTab["ID_Tables"], so every Col and Ref row
      // gets the Tables_ID value that the Tab row holds after insertion.
      ds.Tables["Tab"].Rows.Add(rowTab);

      // DvCon_ID is the only key column and also the foreign key to tblDvCon, so each tblDvCon row
      // has at most one row here.
      var rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "DvCon_ID";
      // The flag texts here are upper case, 'TRUE' and 'FALSE', while the other definitions in
      // these files write 'True' and 'False'. The values are stored as written.
      rowCol["isPK"] = "TRUE";
      rowCol["PKname"] = "PK_tblDvConMeta";
      rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      // ColumnLength is -1 on every column of this table, including the UNIQUEIDENTIFIER key,
      // whereas keys of that type elsewhere use 0.
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "FALSE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      // Meta00 through Meta19 all follow one pattern: a nullable VARCHAR of length -1 that is not
      // part of the key.
      rowCol["ColumnName"] = "Meta00";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta01";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta02";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta03";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta04";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta05";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta06";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta07";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta08";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta09";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta10";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta11";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta12";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta13";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta14";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta15";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta16";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta17";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta18";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      // Meta19 is the last column, so it closes the SELECT list. A column block added after it
      // would appear after Meta19 in both queries with no other changes.
      rowCol = ds.Tables["Col"].NewRow();
      rowCol["ColumnName"] = "Meta19";
      rowCol["ColumnType"] = "VARCHAR";
      rowCol["Tables_ID"] = rowTab["ID_Tables"];
      rowCol["ColumnLength"] = -1;
      rowCol["isNullable"] = "TRUE";

      ds.Tables["Col"].Rows.Add(rowCol);

      // The constraint name puts tblDvCon before tblDvConMeta, the reverse of the
      // FK_<table>_<referenced table> pattern in the other definitions. The row still links this
      // table's DvCon_ID to tblDvCon.ID_DvCon.
      var rowRef = ds.Tables["Ref"].NewRow();
      rowRef["Tables_ID"] = rowTab["ID_Tables"];
      rowRef["ConstraintName"] = "FK_tblDvCon_tblDvConMeta";
      rowRef["ColumnName"] = "DvCon_ID";
      rowRef["RefTableName"] = "tblDvCon";
      rowRef["RefColumnName"] = "ID_DvCon";

      ds.Tables["Ref"].Rows.Add(rowRef);

      // The returned DataSet holds the Tab row, twenty-one Col rows and one Ref row, all sharing
      // the same Tables_ID.
      return ds;
    }
    
  }
}
