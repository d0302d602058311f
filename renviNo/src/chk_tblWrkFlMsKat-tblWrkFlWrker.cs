/*
 * Describes five database tables as in-memory schema definitions and builds a plain select
 * statement from each. Every class follows the same pattern. fktGetTableDef fills a fresh
 * zClassDsEmptyTableDef with one "Tab" row naming the table, one "Col" row per column and one
 * "Ref" row per foreign key. Both query methods rebuild that DataSet on every call and read the
 * column names back out of it. The definitions point at each other by name: tblWrkFlTiStp
 * references tblWrkFlSteps and tblWrkFlTickt, and tblWrkFlWrker references tblWrkFlSteps, each
 * through the primary key column declared in those classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
	/// <summary>
	/// Schema and select text for tblWrkFlMsKat, the one table in this file whose definition adds
	/// no Ref rows.
	/// </summary>
	public static class chk_tblWrkFlMsKat
	{
		/// <summary>
		/// Derives the select text from the column definition. With the three columns defined
		/// below, the result is "Select tblWrkFlMsKat.ID_WMsKa, tblWrkFlMsKat.Bezeichnung,
		/// tblWrkFlMsKat.IndexIntern from tblWrkFlMsKat ", which ends in a space so that text
		/// appended later stays separated from the table name.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			// The definition is built anew on each call, so the selected columns always match
			// fktGetTableDef; adding or removing a Col row there changes this query with no other
			// edit.
			DataSet dsRet = fktGetTableDef();
			
			// add know columns
			List<string> listColNames = new List<string>{"*"};
			// "*" is used only when the DataSet has no "Col" table. Otherwise the list is replaced
			// rather than extended, so "*" never appears next to named columns.
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					// Keeps the first occurrence of each name in definition order, so a column
					// defined twice is selected once.
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			// string.Join places the table prefix between names, and the literal prefix covers the
			// first one: with one column this gives "Select tblWrkFlMsKat.ID_WMsKa". A "Col" table
			// with no rows would leave just "Select tblWrkFlMsKat.".
			ret = "Select tblWrkFlMsKat." + string.Join(", tblWrkFlMsKat.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlMsKat ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Produces the same text as fktGetSqlQuery, built by the same steps.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			
			// add know columns
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlMsKat." + string.Join(", tblWrkFlMsKat.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlMsKat ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Returns a new DataSet on every call, so a caller can change its rows without affecting
		/// later calls. Every Col and Ref row copies the Tab row's ID_Tables into Tables_ID, which
		/// ties it to this table.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet dsRet = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsRet.Tables["Tab"].NewRow(); 
			drTab["TableName"] = "tblWrkFlMsKat";
			dsRet.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "ID_WMsKa";
			// isPK and PKname mark the primary key. Only this column gets AutoIncStart and
			// AutoInc, the start value and step of its generated IDs.
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWrkFlMsKat";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			drCol["AutoIncStart"] = 18000000;
			drCol["AutoInc"] = 1;
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Required text column of at most 50 characters.
			drCol["ColumnName"] = "Bezeichnung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Required TINYINT. Like the other fixed-size types in this file, it records
			// ColumnLength 0.
			drCol["ColumnName"] = "IndexIntern";
			drCol["ColumnType"] = "TINYINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			return dsRet;
		}
	  /// <summary>
	  /// Holds a single empty string rather than no entries, and fktGetTableDef adds no Ref row for
	  /// this table.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>{""};
		/// <summary>
		/// The same placeholder text is set in all five classes.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";
		/// <summary>
		/// Left null in every class of this file, as is eeColumnDefinition below.
		/// </summary>
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
	/// <summary>
	/// Schema and select text for tblWrkFlSteps, whose rows each name a tblWrkFl row through
	/// WrkFl_ID.
	/// </summary>
	public static class chk_tblWrkFlSteps
	{
		/// <summary>
		/// Same construction as chk_tblWrkFlMsKat.fktGetSqlQuery. The eight columns below are
		/// listed in definition order, from tblWrkFlSteps.ID_WfStp to tblWrkFlSteps.Timeout,
		/// followed by " from tblWrkFlSteps ".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			
			// add know columns
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlSteps." + string.Join(", tblWrkFlSteps.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlSteps ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			
			// add know columns
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlSteps." + string.Join(", tblWrkFlSteps.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlSteps ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Same layout as the other definitions: the Tab row, then eight Col rows, then one Ref row
		/// for the tblWrkFl foreign key.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet dsRet = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsRet.Tables["Tab"].NewRow(); 
			drTab["TableName"] = "tblWrkFlSteps";
			dsRet.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol = dsRet.Tables["Col"].NewRow(); 
			// ID_WfStp is the RefColumnName used by the Ref rows of chk_tblWrkFlTiStp and
			// chk_tblWrkFlWrker, so renaming it means changing those rows as well.
			drCol["ColumnName"] = "ID_WfStp";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWrkFlSteps";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			drCol["AutoIncStart"] = 22000000;
			drCol["AutoInc"] = 1;
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Not nullable, so every step row must carry a value for the tblWrkFl foreign key
			// defined at the end of this method.
			drCol["ColumnName"] = "WrkFl_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Required TINYINT.
			drCol["ColumnName"] = "Nr";
			drCol["ColumnType"] = "TINYINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Optional text of up to 500 characters; this and the following columns are the
			// nullable part of the table.
			drCol["ColumnName"] = "Beschreibung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "Endbedingung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "Aktion";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Nullable SMALLINT; chk_tblWrkFlWrker declares a column with the same name and type.
			drCol["ColumnName"] = "Timeout";
			drCol["ColumnType"] = "SMALLINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			// A Ref row holds the constraint name, the local column, and the referenced table and
			// column. It carries the same Tables_ID as the Col rows.
			DataRow drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlSteps_tblWrkFl";
			drRef["ColumnName"] = "WrkFl_ID";
			drRef["RefTableName"] = "tblWrkFl";
			drRef["RefColumnName"] = "ID_WrkFl";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			return dsRet;
		}
	  /// <summary>
	  /// Matches the RefTableName of the one Ref row added in fktGetTableDef. Keep the two in step
	  /// when foreign keys are added or removed.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>{"tblWrkFl"};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
	/// <summary>
	/// Schema and select text for tblWrkFlTickt, whose rows also hang off tblWrkFl through
	/// WrkFl_ID.
	/// </summary>
	public static class chk_tblWrkFlTickt
	{
		/// <summary>
		/// Yields "Select tblWrkFlTickt.ID_WfTic, tblWrkFlTickt.WrkFl_ID,
		/// tblWrkFlTickt.ZeitwertStart, tblWrkFlTickt.ZeitwertEnde, tblWrkFlTickt.Daten from
		/// tblWrkFlTickt ".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlTickt." + string.Join(", tblWrkFlTickt.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlTickt ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlTickt." + string.Join(", tblWrkFlTickt.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlTickt ";
			ret = ret ?? "" ;
			return ret;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet dsRet = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsRet.Tables["Tab"].NewRow(); 
			drTab["TableName"] = "tblWrkFlTickt";
			dsRet.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol = dsRet.Tables["Col"].NewRow(); 
			// Referenced by chk_tblWrkFlTiStp through its WfTic_ID column and the Ref row
			// FK_tblWrkFlTiStp_tblWrkFlTickt.
			drCol["ColumnName"] = "ID_WfTic";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWrkFlTickt";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			drCol["AutoIncStart"] = 25000000;
			drCol["AutoInc"] = 1;
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "WrkFl_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// ZeitwertStart is required, while ZeitwertEnde below is nullable; both are
			// SMALLDATETIME.
			drCol["ColumnName"] = "ZeitwertStart";
			drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "ZeitwertEnde";
			drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Required VARCHAR.
			drCol["ColumnName"] = "Daten";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			// The single foreign key, from WrkFl_ID to tblWrkFl.ID_WrkFl, uses the same target as
			// the one in chk_tblWrkFlSteps.
			DataRow drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlTickt_tblWrkFl";
			drRef["ColumnName"] = "WrkFl_ID";
			drRef["RefTableName"] = "tblWrkFl";
			drRef["RefColumnName"] = "ID_WrkFl";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			return dsRet;
		}
	  /// <summary>
	  /// Matches the single Ref row above.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>{"tblWrkFl"};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
	/// <summary>
	/// Schema and select text for tblWrkFlTiStp, the table here with the most foreign keys (three).
	/// </summary>
	public static class chk_tblWrkFlTiStp
	{
		/// <summary>
		/// Selects the eleven columns defined below, from tblWrkFlTiStp.ID_WfTSt to
		/// tblWrkFlTiStp.AktionInArbeit, followed by " from tblWrkFlTiStp ".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlTiStp." + string.Join(", tblWrkFlTiStp.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlTiStp ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlTiStp." + string.Join(", tblWrkFlTiStp.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlTiStp ";
			ret = ret ?? "" ;
			return ret;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet dsRet = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsRet.Tables["Tab"].NewRow(); 
			drTab["TableName"] = "tblWrkFlTiStp";
			dsRet.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol = dsRet.Tables["Col"].NewRow(); 
			// Single-column key with its own AutoIncStart, like the other tables that have one ID
			// column.
			drCol["ColumnName"] = "ID_WfTSt";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWrkFlTiStp";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			drCol["AutoIncStart"] = 31000000;
			drCol["AutoInc"] = 1;
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Both WfTic_ID and WfStp_ID are required, so each row names one tblWrkFlTickt row and
			// one tblWrkFlSteps row through the Ref rows at the end.
			drCol["ColumnName"] = "WfTic_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "WfStp_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Same start and end pair as in tblWrkFlTickt: start required, end nullable.
			drCol["ColumnName"] = "ZeitwertStart";
			drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "ZeitwertEnde";
			drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// The BIT flags keep DefaultValue as the SQL expression text "((0))", not as a number.
			drCol["ColumnName"] = "Erledigt";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "Weitergeleitet";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "Delegiert";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Unlike the other two foreign key columns, this one is nullable, yet it is still
			// bound to tblPerso by FK_tblWrkFlTiStp_tblPerso.
			drCol["ColumnName"] = "Perso_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "NichtBearb";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// The only nullable BIT in this table; it still carries the "((0))" default.
			drCol["ColumnName"] = "AktionInArbeit";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			drCol["DefaultValue"] = "((0))";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			// The three Ref rows are added in the order tblPerso, tblWrkFlSteps, tblWrkFlTickt,
			// the same order as eeListReferenceTables below.
			DataRow drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlTiStp_tblPerso";
			drRef["ColumnName"] = "Perso_ID";
			drRef["RefTableName"] = "tblPerso";
			drRef["RefColumnName"] = "ID_Perso";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlTiStp_tblWrkFlSteps";
			drRef["ColumnName"] = "WfStp_ID";
			drRef["RefTableName"] = "tblWrkFlSteps";
			drRef["RefColumnName"] = "ID_WfStp";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlTiStp_tblWrkFlTickt";
			drRef["ColumnName"] = "WfTic_ID";
			drRef["RefTableName"] = "tblWrkFlTickt";
			drRef["RefColumnName"] = "ID_WfTic";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			return dsRet;
		}
	  /// <summary>
	  /// One entry per Ref row in fktGetTableDef. Adding a foreign key there should add its table
	  /// here too.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>{"tblPerso", "tblWrkFlSteps", "tblWrkFlTickt"};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
	/// <summary>
	/// Schema and select text for tblWrkFlWrker, keyed by a step and a person together.
	/// </summary>
	public static class chk_tblWrkFlWrker
	{
		/// <summary>
		/// Yields "Select tblWrkFlWrker.WfStp_ID, tblWrkFlWrker.Perso_ID, tblWrkFlWrker.OrderNr,
		/// tblWrkFlWrker.Timeout from tblWrkFlWrker ".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			
			// add know columns
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlWrker." + string.Join(", tblWrkFlWrker.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlWrker ";
			ret = ret ?? "" ;
			return ret;
		}
		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string ret = "";
			DataSet dsRet = fktGetTableDef();
			
			// add know columns
			List<string> listColNames = new List<string>{"*"};
			if (dsRet.Tables.Contains("Col"))
			{
				listColNames = new List<string>();
				for (int i = 0; i < dsRet.Tables["Col"].Rows.Count; i++)
				{
					string colName = dsRet.Tables["Col"].Rows[i]["ColumnName"].ToString();;
					if(!listColNames.Contains(colName)) listColNames.Add(colName);
				}
			}
			
			ret = "Select tblWrkFlWrker." + string.Join(", tblWrkFlWrker.",listColNames);
			ret = ret ?? "" ;
			
			ret += " from tblWrkFlWrker ";
			ret = ret ?? "" ;
			return ret;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet dsRet = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsRet.Tables["Tab"].NewRow(); 
			drTab["TableName"] = "tblWrkFlWrker";
			dsRet.Tables["Tab"].Rows.Add(drTab);
			
			// The primary key spans two columns. WfStp_ID and Perso_ID both set isPK with the same
			// PKname, so the key is the pair. Neither column sets AutoIncStart, unlike the
			// single-column keys in the other classes.
			DataRow drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "WfStp_ID";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWrkFlWrker";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			drCol["ColumnName"] = "Perso_ID";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWrkFlWrker";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Required TINYINT stored beside the pair key.
			drCol["ColumnName"] = "OrderNr";
			drCol["ColumnType"] = "TINYINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsRet.Tables["Col"].NewRow(); 
			// Nullable SMALLINT, the same definition as tblWrkFlSteps.Timeout.
			drCol["ColumnName"] = "Timeout";
			drCol["ColumnType"] = "SMALLINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "True";
			dsRet.Tables["Col"].Rows.Add(drCol);
			
			// Both key columns are also foreign keys. Perso_ID points to tblPerso.ID_Perso and
			// WfStp_ID to tblWrkFlSteps.ID_WfStp.
			DataRow drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlWrker_tblPerso";
			drRef["ColumnName"] = "Perso_ID";
			drRef["RefTableName"] = "tblPerso";
			drRef["RefColumnName"] = "ID_Perso";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			drRef = dsRet.Tables["Ref"].NewRow(); 
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWrkFlWrker_tblWrkFlSteps";
			drRef["ColumnName"] = "WfStp_ID";
			drRef["RefTableName"] = "tblWrkFlSteps";
			drRef["RefColumnName"] = "ID_WfStp";
			dsRet.Tables["Ref"].Rows.Add(drRef);
			
			return dsRet;
		}
	  /// <summary>
	  /// Lists the targets of the two Ref rows above, in the order they are added.
	  /// </summary>
	  public static List<string> eeListReferenceTables = new List<string>{"tblPerso", "tblWrkFlSteps"};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
