/*
 * Describes tblDccA3, whose rows hang under a tblDccA2 code, each with a one-character DccA3
 * value, descriptions, a Definition text and a flag, and builds a SELECT over it. fktGetTableDef
 * defines the columns and one foreign key to tblDccA2. Both query builders read their column list
 * from that definition and select every row.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
  public static class chk_tblDccA3
  {
    /// <summary>
    /// Names the table that the single "Ref" row in fktGetTableDef references.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>{"tblDccA2"};
    public static string eeAufGwPlaceholder = @"@AufGwID";
    public static string eeTableNameUserDescription=null; // used for being able to use another systematic name in SQL Queries error Descriptions
    public static string eeColumnDefinition=null;


    /// <summary>
    /// Uses the distinct column names in definition order, e.g. "Select tblDccA3.ID_DccA3,
    /// tblDccA3.DccA2_ID, tblDccA3.DccA3, ..." It falls back to "tblDccA3.*" if there is no "Col"
    /// table, and never adds a where clause.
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

      sqlQuery =  @"Select tblDccA3." + string.Join(", tblDccA3.", _Columns) + 
                  @" from tblDccA3 ";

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

      sqlQuery =  @"Select tblDccA3." + string.Join(", tblDccA3.", _Columns) + 
                  @" from tblDccA3 ";

      return sqlQuery;
    }


    /// <summary>
    /// Returns a new DataSet on each call, with Tables_ID on every column and reference row set
    /// from the "Tab" row.
    /// </summary>
    public static DataSet fktGetTableDef()  // table for ReportIDs dependency for DccA pages
    {
      DataSet ds = new zClassDsEmptyTableDef();
      string szTab = "tblDccA3";

      DataRow drT = ds.Tables["Tab"].NewRow();
      drT["TableName"] = szTab;
      ds.Tables["Tab"].Rows.Add(drT);

      DataRow drF = ds.Tables["Col"].NewRow();
      // A generated INT key from 1, so several rows may share one DccA2_ID.
      drF["ColumnName"] = "ID_DccA3";   drF["isPK"] = "TRUE"; drF["PKname"] = "PK_" + szTab;
      drF["ColumnType"] = "INT";        drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 10;         drF["isNullable"] = "False";    
      drF["AutoIncStart"] = 1;          drF["AutoInc"] = 1;
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      // VARCHAR(2) and not nullable, matching tblDccA2.ID_DccA2, so every row must belong to an
      // existing tblDccA2 code.
      drF["ColumnName"] = "DccA2_ID";  
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 2;          drF["isNullable"] = "FALSE";    
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      // A one-character, non-nullable value stored next to its parent DccA2_ID. No uniqueness over
      // the pair is declared here.
      drF["ColumnName"] = "DccA3";  
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 1;          drF["isNullable"] = "FALSE";    
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "BeschDe";    
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 255;         drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);

      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "BeschEn";    
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = 255;         drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);
      
      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "Definition";    
      drF["ColumnType"] = "VARCHAR";    drF["Tables_ID"] = drT["ID_Tables"];
      drF["ColumnLength"] = -1 ;        drF["isNullable"] = "TRUE";
      ds.Tables["Col"].Rows.Add(drF);
      
      drF = ds.Tables["Col"].NewRow();
      drF["ColumnName"] = "istDIN";    
      drF["ColumnType"] = "BIT";    drF["Tables_ID"] = drT["ID_Tables"];
      // Not nullable; the default fills it when an insert omits it.
      drF["ColumnLength"] = 0;         drF["isNullable"] = "False";     drF["DefaultValue"] = "((0))";
      ds.Tables["Col"].Rows.Add(drF);

      // The only foreign key: DccA2_ID to tblDccA2.ID_DccA2, named "FK_tblDccA2_tblDccA3".
      DataRow drcr = ds.Tables["Ref"].NewRow();
      drcr["Tables_ID"] = drT["ID_Tables"];
      drcr["ConstraintName"] = @"FK_tblDccA2_tblDccA3";
      drcr["ColumnName"] = "DccA2_ID";
      drcr["RefTableName"] = "tblDccA2";
      drcr["RefColumnName"] = "ID_DccA2";
      ds.Tables["Ref"].Rows.Add(drcr);

      return ds;
    }
  }
}
