/*
 * Describes the tblUrlParam table as an in-memory definition and turns that definition into a
 * SELECT statement. fktGetTableDef fills a fresh definition DataSet with one Tab row, nine Col
 * rows and two Ref rows. Both query builders call it and read only the ColumnName value of each
 * Col row to form a table-qualified column list. The resulting statement has no filter, so it
 * returns every row of the table. The static fields at the end hold per-table settings as public,
 * writable values.
 */
using System; 
using System.Collections.Generic; 
using System.Data; 
namespace renviNo 
{ 
    public static class chk_tblUrlParam 
    { 
	/// <summary>
	/// Builds the definition afresh on each call, so the column list follows fktGetTableDef in its
	/// row order.
	/// </summary>
	public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string strReturn = "";
			DataSet dsTableDef = fktGetTableDef();
			// Falls back to "*" when the definition has no Col table, which yields "Select
			// tblUrlParam.*".
			List<string> lstSelectColumns = new System.Collections.Generic.List<string>() { "*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				lstSelectColumns = new System.Collections.Generic.List<string>() { };
				for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
				{
					string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// Skips repeated names so each column appears once, in the order of its first
					// Col row.
					if (!lstSelectColumns.Contains(strColName))
						lstSelectColumns.Add(strColName);
				}
			}
			// With the nine Col rows this gives "Select tblUrlParam.ID_UrPar,
			// tblUrlParam.Parameter, ..., tblUrlParam.AufGw_ID". The prefix is written once here,
			// and Join inserts it before every later name.
			strReturn = "Select tblUrlParam." + string.Join(", tblUrlParam.", lstSelectColumns);
			strReturn = strReturn ?? "";
			// No where clause is appended, so the statement returns the whole table.
			strReturn = strReturn + " from tblUrlParam ";
			strReturn = strReturn ?? "";
			return strReturn;
 
		} 
	/// <summary>
	/// Produces the same statement text as fktGetSqlQuery by the same steps; an edit to one is not
	/// reflected in the other.
	/// </summary>
	public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string strReturn = "";
			DataSet dsTableDef = fktGetTableDef();
			List<string> lstSelectColumns = new System.Collections.Generic.List<string>() { "*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				lstSelectColumns = new System.Collections.Generic.List<string>() { };
				for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
				{
					string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectColumns.Contains(strColName))
						lstSelectColumns.Add(strColName);
				}
			}
			strReturn = "Select tblUrlParam." + string.Join(", tblUrlParam.", lstSelectColumns);
			strReturn = strReturn ?? "";
			strReturn = strReturn + " from tblUrlParam ";
			strReturn = strReturn ?? "";
			return strReturn;
 
		} 
	public static DataSet fktGetTableDef() 
		{ 
			// Starts from a new zClassDsEmptyTableDef, which must already contain Tab, Col and Ref
			// tables with the column names written below, or the indexers fail.
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow drTab;
			DataRow drCol;
			DataRow drRef;
			drTab = ds.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblUrlParam";
			// The Tab row is added first and its ID_Tables is then read. Each Col and Ref row
			// copies that ID_Tables value into Tables_ID to tie itself to this table row.
			ds.Tables["Tab"].Rows.Add(drTab);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_UrPar";
			// isPK and isNullable are stored as text, not booleans. Columns that are not keys
			// leave isPK and PKname unset.
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblUrlParam";
			drCol["ColumnType"] = "UNIQUEIDENTIFIER";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Parameter";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "aktiv";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			// DefaultValue holds the SQL default expression text as written, including its
			// parentheses.
			drCol["DefaultValue"] = "((1))";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Hinweis";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Perso_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Datum";
			drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(getdate())";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "DatumAblauf";
			drCol["ColumnType"] = "SMALLDATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "binaryHash";
			drCol["ColumnType"] = "BIGINT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "((0))";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "AufGw_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			// The Ref rows record the foreign keys: Perso_ID to tblPerso.ID_Perso and AufGw_ID to
			// tblAuftrGwerk.ID_AufGw.
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblUrlParam_tblPerso";
			drRef["ColumnName"] = "Perso_ID";
			drRef["RefTableName"] = "tblPerso";
			drRef["RefColumnName"] = "ID_Perso";
			ds.Tables["Ref"].Rows.Add(drRef);
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblUrlParam_tblAuftrGwerk";
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";
			ds.Tables["Ref"].Rows.Add(drRef);
			return ds;
 
		} 
	
 	// Table Parameters
	public static List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {""};
	public static string eeAufGwPlaceholder = "@AufGwID";
	public static string eeTableNameUserDescription = null;
	public static string eeColumnDefinition = null;
 
} } 
