/*
 * Describes the lookup table tblDccA1, whose key is a one-character code with German and English
 * descriptions and a flag, and builds a SELECT over its columns. Both query builders take their
 * column list from fktGetTableDef, so the definition and the queries stay aligned. The definition
 * has no "Ref" rows.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
  public static class chk_tblDccA1
  {
    public static List<string> eeListReferenceTables = new List<string>{""};
    public static string eeAufGwPlaceholder = @"@AufGwID";
    public static string eeTableNameUserDescription=null; // used for being able to use another systematic name in SQL Queries error Descriptions
    public static string eeColumnDefinition=null;


    /// <summary>
    /// Collects the distinct column names from the definition, falling back to "*" if there is no
    /// "Col" table. It prefixes each with "tblDccA1." and selects every row, because no where
    /// clause is built.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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

      sqlQuery =  @"Select tblDccA1." + string.Join(", tblDccA1.", _Columns) + 
                  @" from tblDccA1 ";

      return sqlQuery;
    }

    /// <summary>
    /// Builds the same text as fktGetSqlQuery.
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

      sqlQuery =  @"Select tblDccA1." + string.Join(", tblDccA1.", _Columns) + 
                  @" from tblDccA1 ";

      return sqlQuery;
    }


    /// <summary>
    /// Returns a new DataSet on every call. The single "Tab" row's ID_Tables is copied into each
    /// column row's Tables_ID.
    /// </summary>
    public static DataSet fktGetTableDef()  // table with Terziary doctype DccA1
    {
      DataSet ds = new zClassDsEmptyTableDef();
      string szTab = "tblDccA1";

      DataRow drT = ds.Tables["Tab"].NewRow();
      drT["TableName"] = szTab;
      ds.Tables["Tab"].Rows.Add(drT);

      DataRow drF = ds.Tables["Col"].NewRow();
      // The key is VARCHAR and has no AutoIncStart or AutoInc, so key values come with the
      // inserted rows rather than being generated.
      drF["ColumnName"] = "ID_DccA1";   drF["isPK"] = "True"; drF["PKname"] = "PK_" + szTab;
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      // Length 1 matches DccA1_ID in tblDccA1AufGw, which references this key; change both
      // together.
      drF["ColumnLength"] = 1;          drF["isNullable"] = "False";    
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "BeschDe";    
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 100;         drF["isNullable"] = "True"; 
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "BeschEn";    
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 100;         drF["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "istDIN";    
      drF["ColumnType"] = "BIT";    drF["Tables_ID"] = drT["ID_Tables"];
      // istDIN cannot be null, so the default supplies a value for inserts that omit it.
      drF["ColumnLength"] = 0;         drF["isNullable"] = "False";     drF["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(drF);

      return ds;
    }
  }
}
