/*
 * Builds an in-memory description of the tblDwgVoEigen table and turns that description into a
 * SELECT statement. fktGetTableDef takes an empty DataSet from zClassDsEmptyTableDef and adds one
 * Tab row for the table, 115 Col rows for its columns and one Ref row for its link to tblDwgVo.
 * Both query builders call fktGetTableDef on every call and read back the ColumnName of each Col
 * row, in order, to form the column list. Each call builds a new DataSet, so the methods can be
 * called in any order and share no state. The only shared state is the public static fields at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
  /// <summary>
  /// Static holder for the tblDwgVoEigen schema, the SELECT text built from it, and a few
  /// table-level settings held in public static fields.
  /// </summary>
  public static class chk_tblDwgVoEigen
  {
    /// <summary>
    /// Returns "Select tblDwgVoEigen.&lt;col1&gt;, tblDwgVoEigen.&lt;col2&gt;, ... from
    /// tblDwgVoEigen ", with the columns in the order fktGetTableDef adds them. With the current
    /// definition the text starts "Select tblDwgVoEigen.ID_DVoEi, tblDwgVoEigen.DwgVo_ID,
    /// tblDwgVoEigen.datum" and names all 115 columns. The result never contains a WHERE clause.
    /// </summary>
    public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string SqlQ="";

      // Rebuilds the whole definition on every call, about 117 new DataRows, so the query text
      // always matches the current schema code.
      DataSet myDs = chk_tblDwgVoEigen.fktGetTableDef();
      // Starts with "*" so that, if the DataSet had no Col table, the query would read "Select
      // tblDwgVoEigen.*". This selects every column without naming any.
      List<string> sColumns = new List<string>() { "*"};

      //* special col handling from tbldef
      if (myDs.Tables.Contains("Col"))
      {
        // Replaces the "*" default so that only explicit column names are joined below.
        sColumns = new List<string>();
        // Walks the Col rows in insertion order. The order of the ds.Tables["Col"].Rows.Add calls
        // in fktGetTableDef therefore sets the order of the columns in the select list.
        for (int i=0; i < myDs.Tables["Col"].Rows.Count; i++)
        {
          // ToString turns a DBNull ColumnName into an empty string. Every Col row built in
          // fktGetTableDef sets ColumnName, so each entry here is a real name.
          string sColName = myDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
          // Keeps only the first row with a given name. The match is exact and case-sensitive,
          // because List<string>.Contains uses the default string equality, so "Datum" and "datum"
          // would both be listed. The linear search runs once per row, about 6,600 comparisons for
          // 115 names, which is negligible.
          if (! sColumns.Contains(sColName)) sColumns.Add(sColName);
        }
      }

      // string.Join puts the separator only between items, so the leading "tblDwgVoEigen." is
      // written here once for the first column. Example: for ["ID_DVoEi","DwgVo_ID"] the result is
      // "Select tblDwgVoEigen.ID_DVoEi, tblDwgVoEigen.DwgVo_ID". Names are inserted without quotes
      // or brackets, so each must be a valid bare SQL identifier.
      SqlQ = "Select tblDwgVoEigen." +string.Join(", tblDwgVoEigen.", sColumns);

      // Concatenating string literals in C# never yields null, so this coalescing returns SqlQ as
      // it is.
      SqlQ = SqlQ ?? "";
      // The leading space separates the last column name from "from". The trailing space means
      // text appended later, such as a WHERE clause, stays separate from the table name.
      SqlQ = SqlQ + " from tblDwgVoEigen " ;
      SqlQ = SqlQ ?? "";

      // The text is returned as a plain string. Nothing here runs it against a database.
      return SqlQ;
    }

    /// <summary>
    /// Builds, step for step, the same SELECT text as fktGetSqlQuery from the same definition, so
    /// both methods currently return identical strings for any arguments. A change to one column
    /// list reaches both methods, because both read fktGetTableDef.
    /// </summary>
    public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
    {
      string SqlQ="";

      // Takes a fresh copy of the definition, the same as fktGetSqlQuery does.
      DataSet myDs = chk_tblDwgVoEigen.fktGetTableDef();
      // Uses the same "*" fallback as fktGetSqlQuery, for a DataSet that lacks a Col table.
      List<string> sColumns = new List<string>() { "*" };

      // Each name is emitted once, with the first occurrence keeping its position, as in
      // fktGetSqlQuery.
      if (myDs.Tables.Contains("Col"))
      {
        sColumns = new List<string>();
        for (int i = 0; i < myDs.Tables["Col"].Rows.Count; i++)
        {
          // A row whose ColumnName is DBNull would be listed as an empty string. The rows built
          // here all set a name.
          string sColName = myDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
          if (!sColumns.Contains(sColName)) sColumns.Add(sColName);
        }
      }

      // Example of the result: "Select tblDwgVoEigen.ID_DVoEi, ...,
      // tblDwgVoEigen.htistznposindwg". Every name carries the table prefix.
      SqlQ = "Select tblDwgVoEigen." + string.Join(", tblDwgVoEigen.", sColumns);
      SqlQ = SqlQ ?? "";
      // The trailing space after the table name is kept here too, so both builders can be extended
      // the same way.
      SqlQ = SqlQ + " from tblDwgVoEigen ";
      SqlQ = SqlQ ?? "";
      // Like fktGetSqlQuery, this only returns text and touches no connection.
      return SqlQ;
    }

    /// <summary>
    /// Returns a new DataSet describing tblDwgVoEigen in three tables. Tab holds one row naming the
    /// table. Col holds 115 rows, one per column: ID_DVoEi as an INT primary key, DwgVo_ID as a
    /// non-null INT, and 113 nullable VARCHAR columns of length 50. Ref holds one row linking
    /// DwgVo_ID to tblDwgVo.ID_DwgVo. Callers may change the returned DataSet freely, because every
    /// call builds a new one.
    /// </summary>
    public static DataSet fktGetTableDef()
    {
      // The Tab, Col and Ref tables and their columns come from zClassDsEmptyTableDef. Each value
      // set below relies on the DataRow setter converting it to that column's DataType, and the
      // setter throws if a value cannot be converted.
      DataSet ds = new zClassDsEmptyTableDef();
      // Holds the single Tab row. Its ID_Tables value is copied into every Col row and into the
      // Ref row, which ties them to this table.
      DataRow drNew;
      // Reused for each Col row. Each block creates a new row with NewRow, fills it and adds it
      // before the next block reassigns the variable.
      DataRow drTabCol;
      //*** tab col
      drNew = ds.Tables["Tab"].NewRow();
      // This is the only Tab row, so any lookup by TableName in this DataSet finds exactly one
      // match.
      drNew["TableName"] = "tblDwgVoEigen";
      // The row is added before ID_Tables is read in the blocks below, so those reads see the
      // value the row has once it is in the Tab table.
      ds.Tables["Tab"].Rows.Add(drNew);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // First Col row, so it becomes the first entry in the generated select list.
      drTabCol["ColumnName"] = "ID_DVoEi";
      // Only this row sets isPK and PKname. The flags are written as the text "True" and "False",
      // not as bool values.
      drTabCol["isPK"] = "True";
      drTabCol["PKname"] = "PK_tblDwgVoEigen";
      drTabCol["ColumnType"] = "INT";
      // Copies the Tab row's ID_Tables. Every Col row below does the same, so all 115 columns
      // belong to the one table.
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      // Both INT columns are given length 10. Every VARCHAR column below is given length 50.
      drTabCol["ColumnLength"] = 10;
      drTabCol["isNullable"] = "False";
      // AutoIncStart and AutoInc are set only on this row. The other rows leave them at whatever
      // default the Col table supplies.
      drTabCol["AutoIncStart"] = 12000000;
      drTabCol["AutoInc"] = 1;
      // A row is not part of the Col table until Add runs. A block that stopped after NewRow would
      // leave its column out of the definition and out of the query.
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Second Col row. The Ref row at the end names this column as the source of the foreign key
      // to tblDwgVo.
      drTabCol["ColumnName"] = "DwgVo_ID";
      drTabCol["ColumnType"] = "INT";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 10;
      // One of only two columns marked "False" for isNullable. All 113 rows that follow are marked
      // "True".
      drTabCol["isNullable"] = "False";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Third Col row. From here to the end each block sets the same five values, ColumnType
      // VARCHAR, Tables_ID, length 50 and isNullable "True", and only ColumnName changes.
      drTabCol["ColumnName"] = "datum";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      // The value 50 is repeated in every VARCHAR block, so changing the width means editing each
      // block, or only the ones meant to differ.
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Fourth Col row. The query builders list the columns in this block order, so moving a block
      // moves its column in the SELECT text.
      drTabCol["ColumnName"] = "pfad";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Added after pfad, so "tblDwgVoEigen.okpfad" follows "tblDwgVoEigen.pfad" in the query.
      drTabCol["ColumnName"] = "okpfad";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "falschpfad";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The rows frx, fry, flx and fly differ only in the letters after "f", and each is a
      // nullable VARCHAR of length 50.
      drTabCol["ColumnName"] = "frx";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "fry";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "flx";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "fly";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Apart from the name, this row matches the VARCHAR blocks around it.
      drTabCol["ColumnName"] = "vergr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "masst";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four names beginning with "posrevtext" are separate columns. A new name with the same
      // prefix needs its own block and must not repeat an existing name exactly.
      drTabCol["ColumnName"] = "posrevtext";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "posrevtextkorr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "posrevtextship";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "posrevtext2";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // revposx and revposy form a pair of names ending in x and y. Both are defined the same way.
      drTabCol["ColumnName"] = "revposx";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "revposy";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "posa";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "revzln";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "posavario";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "poszurev";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 23. The 24 rows from here through feldrbem follow a fixed pattern of three names per
      // suffix: feldtxt, feldl and feldr plus the same ending, for the endings pos, bez, mat, anz,
      // lan, fla, gew and bem.
      drTabCol["ColumnName"] = "feldtxtpos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlpos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrpos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldtxtbez";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlbez";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrbez";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Starts the third group of the three-name pattern, for the ending mat.
      drTabCol["ColumnName"] = "feldtxtmat";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlmat";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrmat";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldtxtanz";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlanz";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldranz";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Starts the fifth group of the three-name pattern, for the ending lan.
      drTabCol["ColumnName"] = "feldtxtlan";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldllan";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrlan";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldtxtfla";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlfla";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrfla";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldtxtgew";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlgew";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrgew";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Last group of the three-name pattern. It ends with feldrbem at row 46.
      drTabCol["ColumnName"] = "feldtxtbem";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlbem";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrbem";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 47. This begins a four-name pattern, feldlx, feldly, feldrx and feldry followed by a
      // shared ending. The pattern continues here for pos and resumes after the rev rows for rev,
      // zn, fi, pr, be, bg, ku, st, ka, po and in.
      drTabCol["ColumnName"] = "feldlxpos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlypos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxpos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrypos";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The rows from reva through revtextyori break the four-name pattern. Each is still a
      // nullable VARCHAR of length 50.
      drTabCol["ColumnName"] = "reva";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "revbeg";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 53. Its name contains "rev" twice and is unique among the ColumnName values, so the
      // query builders keep it.
      drTabCol["ColumnName"] = "revrevtext";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "revtextx";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "revtexty";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // revtextxori and revtextyori repeat the x/y naming of revtextx and revtexty with "ori"
      // added. Each is a separate column.
      drTabCol["ColumnName"] = "revtextxori";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "revtextyori";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 58. This starts a pattern of name pairs, feldl and feldr, with the endings revnr,
      // revdat and revbez, six rows in all.
      drTabCol["ColumnName"] = "feldlrevnr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrrevnr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlrevdat";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrrevdat";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlrevbez";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrrevbez";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 64. The four-name pattern resumes here with the ending rev.
      drTabCol["ColumnName"] = "feldlxrev";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyrev";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxrev";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryrev";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 68. The four-name group with the ending zn.
      drTabCol["ColumnName"] = "feldlxzn";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyzn";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxzn";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryzn";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending fi.
      drTabCol["ColumnName"] = "feldlxfi";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyfi";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxfi";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryfi";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending pr.
      drTabCol["ColumnName"] = "feldlxpr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlypr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxpr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrypr";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending be.
      drTabCol["ColumnName"] = "feldlxbe";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlybe";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxbe";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrybe";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending bg.
      drTabCol["ColumnName"] = "feldlxbg";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlybg";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxbg";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrybg";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending ku.
      drTabCol["ColumnName"] = "feldlxku";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyku";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxku";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryku";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending st.
      drTabCol["ColumnName"] = "feldlxst";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyst";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxst";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryst";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // The four-name group with the ending ka.
      drTabCol["ColumnName"] = "feldlxka";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyka";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxka";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryka";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 100. The four-name group with the ending po.
      drTabCol["ColumnName"] = "feldlxpo";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlypo";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxpo";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrypo";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Last four-name group, with the ending in, which ends with feldryin at row 107.
      drTabCol["ColumnName"] = "feldlxin";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldlyin";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldrxin";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "feldryin";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 108. From here the names follow no shared pattern. Each row still uses the same
      // VARCHAR, length-50, nullable settings.
      drTabCol["ColumnName"] = "refkorrektur";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "reftext1";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "reftext2";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 111 and the longest name in the definition, at 21 characters. ColumnLength 50
      // describes the column's values, not the length of its name.
      drTabCol["ColumnName"] = "dwgslposeinzelgewicht";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 112. Added like the others, so it appears in the select list between
      // dwgslposeinzelgewicht and sogew.
      drTabCol["ColumnName"] = "wired";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      drTabCol["ColumnName"] = "sogew";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 114, placed next to last in the select list.
      drTabCol["ColumnName"] = "htlaenge";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      drTabCol = ds.Tables["Col"].NewRow();
      // Row 115 and the last Col row. Its name is the final item before " from tblDwgVoEigen " in
      // the generated query, and any new column added after this block would follow it.
      drTabCol["ColumnName"] = "htistznposindwg";
      drTabCol["ColumnType"] = "VARCHAR";
      drTabCol["Tables_ID"] = drNew["ID_Tables"];
      drTabCol["ColumnLength"] = 50;
      drTabCol["isNullable"] = "True";
      ds.Tables["Col"].Rows.Add(drTabCol);
      //***
      DataRow myrw = ds.Tables["Ref"].NewRow();
      // Links the Ref row to the same Tab row as every Col row, through the shared ID_Tables
      // value.
      myrw["Tables_ID"] = drNew["ID_Tables"];
      // Constraint name for the single foreign key defined here.
      myrw["ConstraintName"] = "FK_tblDwgVoEigen_tblDwgVo";
      // Must match the ColumnName of a Col row in this DataSet. DwgVo_ID is the second Col row and
      // the only INT besides the key.
      myrw["ColumnName"] = "DwgVo_ID";
      // Matches the single entry in eeListReferenceTables below. If a reference is added or
      // removed, both places need the same change.
      myrw["RefTableName"] = "tblDwgVo";
      // Names the column in tblDwgVo that DwgVo_ID refers to. That table's definition is not built
      // here.
      myrw["RefColumnName"] = "ID_DwgVo";
      // After this Add, the DataSet holds one Tab row, 115 Col rows and one Ref row.
      ds.Tables["Ref"].Rows.Add(myrw);

      // The caller receives a new DataSet that no other call holds.
      return ds;
    }

    /// <summary>
    /// Lists tblDwgVo, the one table named as RefTableName in fktGetTableDef. The field is public,
    /// static and mutable, so any code can change the shared list for all readers.
    /// </summary>
    public static List<string> eeListReferenceTables = new List<string>() { "tblDwgVo" };
    /// <summary>
    /// A named token starting with "@". Its value is a plain string that any code can reassign.
    /// </summary>
    public static string eeAufGwPlaceholder = "@AufGwID";
    /// <summary>
    /// Starts as null. Code reading it must handle null unless another part of the program assigns
    /// it first.
    /// </summary>
    public static string eeTableNameUserDescription = null;
    /// <summary>
    /// Also null at start. Being public and static, it holds one value shared by every reader in
    /// the process.
    /// </summary>
    public static string eeColumnDefinition = null;
  }
}
