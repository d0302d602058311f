/*
 * Describes the table tblDcArt as rows in a table-definition DataSet and builds a SELECT statement
 * over the same columns. fktGetTableDef fills the DataSet's "Tab", "Col" and "Ref" tables, and
 * both query builders call it to get their column list, so a column added there also appears in
 * the queries. The queries add two computed columns and can append a where clause on AufGw_ID.
 * That clause contains only the placeholder text; nothing here supplies the value.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo  
{
  public static class chk_tblDcArt
  {
    /// <summary>
    /// Names the same table as the single "Ref" row built in fktGetTableDef; keep the two in step
    /// when a foreign key is added or removed.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>{"tblAuftrGwerk"};
    public static string eeAufGwPlaceholder = @"@AufGwId";
    public static string eeTableNameUserDescription = "Dokumentarten"; // used for being able to use another systematic name in SQL Queries error Descriptions
    public static string eeColumnDefinition=null;
    

    /// <summary>
    /// Reads the column names from fktGetTableDef and prefixes each with the table name. It adds
    /// the columns DcArt and isLvDcArt, then appends the AufGw filter when addAufGwWhere is true.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlQuery = "";
   
      DataSet dsDef = fktGetTableDef();
      // Used only if the definition has no "Col" table; string.Join over this single entry gives
      // "Select tblDcArt.*".
      List<string> _Columns = new List<string> {@"*"};
      if (dsDef.Tables.Contains("Col"))
      { _Columns = new List<string>();
        for (int iZ = 0; iZ < dsDef.Tables["Col"].Rows.Count; iZ++)
        { string _Col = dsDef.Tables["Col"].Rows[iZ]["ColumnName"].ToString();
          // Duplicate names are skipped, so a column defined twice is selected once, at its first
          // position.
          if (!_Columns.Contains(_Col))  _Columns.Add(_Col);
        }
      }

      // The join separator carries the prefix for every name after the first; e.g. ID_DcArt, Nr
      // gives "Select tblDcArt.ID_DcArt, tblDcArt.Nr".
      sqlQuery =  @"Select tblDcArt." + string.Join(", tblDcArt.", _Columns) + 
              @" ,concat( Concat(Nr,' - '),Bezeichnung) as DcArt " +
              @" ,case when AufGw_ID is null then 1 else 0 end as isLvDcArt " +
              @" from tblDcArt ";

      // The filter uses "=", so rows whose AufGw_ID is null are not returned when it is applied.
      if(addAufGwWhere)   sqlQuery = sqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

      return sqlQuery;
    }

    /// <summary>
    /// Builds the same text as fktGetSqlQuery for the same addAufGwWhere value.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string sqlQuery = "";
   
      DataSet dsDef = fktGetTableDef();
      List<string> _Columns = new List<string> {@"*"};
      if (dsDef.Tables.Contains("Col"))
      { _Columns = new List<string>();
        for (int iZ = 0; iZ < dsDef.Tables["Col"].Rows.Count; iZ++)
        { string _Col = dsDef.Tables["Col"].Rows[iZ]["ColumnName"].ToString();
          if (!_Columns.Contains(_Col))  _Columns.Add(_Col);
        }
      }

      sqlQuery =  @"Select tblDcArt." + string.Join(", tblDcArt.", _Columns) + 
              @" ,concat( Concat(Nr,' - '),Bezeichnung) as DcArt " +
              @" ,case when AufGw_ID is null then 1 else 0 end as isLvDcArt " +
              @" from tblDcArt ";

      if(addAufGwWhere)   sqlQuery = sqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

      return sqlQuery;
    }


    /// <summary>
    /// Returns a new DataSet on every call. Each "Col" and "Ref" row copies the "Tab" row's
    /// ID_Tables into Tables_ID, which ties it to that table.
    /// </summary>
    public static DataSet fktGetTableDef()  // table Dokumentart with Doctypes
    {
      DataSet ds = new zClassDsEmptyTableDef();
      string szTab = "tblDcArt";

      DataRow drT = ds.Tables["Tab"].NewRow();
      drT["TableName"] = szTab;
      ds.Tables["Tab"].Rows.Add(drT);

      DataRow drF = ds.Tables["Col"].NewRow();
      // The primary key name is derived from the table, giving "PK_tblDcArt".
      drF["ColumnName"] = "ID_DcArt";   drF["isPK"] = "True"; drF["PKname"] = "PK_" + szTab;
      drF["ColumnType"] = "INT";        drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 10;         drF["isNullable"] = "FALSE";  
      // The key's auto-increment starts at 311000000 and steps by 1.
      drF["AutoIncStart"] = 311000000;   drF["AutoInc"] = 1;
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "Nr";  
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 20;         drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "Bezeichnung";  
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 200;        drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "KurzBezeichnung";
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 50;         drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "Bemerkung";  
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 500;        drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "AufGw_ID";   
      drF["ColumnType"] = "INT";        drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 10;         drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "istPlan";   
      drF["ColumnType"] = "BIT";           drF["Tables_ID"] = drT["ID_Tables"];
      // The only non-nullable column besides the key, so it carries a default for inserts that
      // omit it.
      drF["ColumnLength"] = 0;             drF["isNullable"] = "False";     drF["DefaultValue"] = "(0)";
      ds.Tables["Col"].Rows.Add(drF);

      // Declares AufGw_ID as a foreign key to tblAuftrGwerk.ID_AufGw. The column is nullable here,
      // so rows without a link are allowed.
      DataRow drcr = ds.Tables["Ref"].NewRow();
      drcr["Tables_ID"] = drT["ID_Tables"];
      drcr["ConstraintName"] = @"FK_tblAuftrGwerk_tblDcArt";
      drcr["ColumnName"] = "AufGw_ID";
      drcr["RefTableName"] = "tblAuftrGwerk";
      drcr["RefColumnName"] = "ID_AufGw";
      ds.Tables["Ref"].Rows.Add(drcr);

      return ds;
    }
  }
}
