/*
 * Describes the lookup table tblDccA2, keyed by a two-character code, with German and English
 * descriptions, a Definition text and a flag, and builds a SELECT over it. The column list for
 * both query builders comes from fktGetTableDef. The definition has no "Ref" rows, and tables
 * tblDccA2AufGw and tblDccA3 reference its key.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
  public static class chk_tblDccA2
  {
    public static List<string> eeListReferenceTables = new List<string>{""};
    public static string eeAufGwPlaceholder = @"@AufGwID";
    public static string eeTableNameUserDescription=null; // used for being able to use another systematic name in SQL Queries error Descriptions
    public static string eeColumnDefinition=null;


    /// <summary>
    /// Joins the distinct defined column names with the "tblDccA2." prefix, or uses "*" if the
    /// "Col" table is missing. It returns an unfiltered SELECT.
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

      sqlQuery =  @"Select tblDccA2." + string.Join(", tblDccA2.", _Columns) + 
                  @" from tblDccA2 ";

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

      sqlQuery =  @"Select tblDccA2." + string.Join(", tblDccA2.", _Columns) + 
                  @" from tblDccA2 ";

      return sqlQuery;
    }


    /// <summary>
    /// Returns a new DataSet on each call, with every column row tied to the "Tab" row through
    /// Tables_ID.
    /// </summary>
    public static DataSet fktGetTableDef()  // table with Terziary doctype DccA2
    {
      DataSet ds = new zClassDsEmptyTableDef();
      string szTab = "tblDccA2";

      DataRow drT = ds.Tables["Tab"].NewRow();
      drT["TableName"] = szTab;
      ds.Tables["Tab"].Rows.Add(drT);

      DataRow drF = ds.Tables["Col"].NewRow();
      // The VARCHAR key has no auto-increment fields, so codes are supplied by the inserted rows.
      drF["ColumnName"] = "ID_DccA2";   drF["isPK"] = "True"; drF["PKname"] = "PK_" + szTab;
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      // Length 2 matches the DccA2_ID columns of tblDccA2AufGw and tblDccA3; keep all three equal.
      drF["ColumnLength"] = 2;          drF["isNullable"] = "False";    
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
      drF["ColumnName"] = "Definition";    
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = -1;         drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "istDIN";    
      drF["ColumnType"] = "BIT";    drF["Tables_ID"] = drT["ID_Tables"];
      // Not nullable, with a default for inserts that leave it out.
      drF["ColumnLength"] = 0;         drF["isNullable"] = "False";     drF["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(drF);

      return ds;
    }
  }
}
