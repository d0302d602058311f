/*
 * Describes the tblVePerFunct table and builds a query returning its rows whose AufGw_ID equals
 * the @AufGwID parameter. fktGetTableDef supplies four columns and one foreign key to
 * tblAuftrGwerk. Both query builders read the Col names from it and produce identical text with no
 * join and no order by, so the database decides the row order.
 */
using System; 
using System.Collections.Generic; 
using System.Data; 
namespace renviNo 
{ 
    public static class chk_tblVePerFunct 
    { 
	public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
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
			// With the four Col rows the full text becomes "Select tblVePerFunct.ID_VePFu,
			// tblVePerFunct.AufGw_ID, tblVePerFunct.Funktion, tblVePerFunct.Sortierung from
			// tblVePerFunct  where AufGw_ID = @AufGwID".
			strReturn = "Select tblVePerFunct." + string.Join(", tblVePerFunct.", lstSelectColumns);
			strReturn = strReturn ?? "";
			strReturn = strReturn + " from tblVePerFunct ";
			// AufGw_ID is not nullable in this definition, so every row carries a value to compare
			// with the bound parameter.
			strReturn = strReturn + " where AufGw_ID = " + eeAufGwPlaceholder + "";
			return strReturn;
 
		} 
	/// <summary>
	/// Builds the same text as fktGetSqlQuery by duplicated steps; an edit to one is not reflected
	/// in the other.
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
			strReturn = "Select tblVePerFunct." + string.Join(", tblVePerFunct.", lstSelectColumns);
			strReturn = strReturn ?? "";
			strReturn = strReturn + " from tblVePerFunct ";
			strReturn = strReturn + " where AufGw_ID = " + eeAufGwPlaceholder + "";
			return strReturn;
 
		} 
	public static DataSet fktGetTableDef() 
		{ 
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow drTab;
			DataRow drCol;
			DataRow drRef;
			drTab = ds.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblVePerFunct";
			ds.Tables["Tab"].Rows.Add(drTab);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_VePFu";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblVePerFunct";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// Only the key column sets AutoIncStart and AutoInc; the other three columns leave
			// them unset.
			drCol["AutoIncStart"] = 115000000;
			drCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "AufGw_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Funktion";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			// Funktion has a declared length of 200 and, like AufGw_ID, is not nullable, whereas
			// Sortierung may be null.
			drCol["ColumnLength"] = 200;
			drCol["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Sortierung";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drCol);
			// The single Ref row matches the one name in eeListReferenceTables. That list is a
			// separate literal and does not follow changes made here.
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblVePerFunct_tblAuftrGwerk";
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";
			ds.Tables["Ref"].Rows.Add(drRef);
			return ds;
 
		} 
	
 	// Table Parameters
	public static List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblAuftrGwerk"};
	public static string eeAufGwPlaceholder = "@AufGwID";
	public static string eeTableNameUserDescription = "PersonenFunktionen zu VE";
	public static string eeColumnDefinition = null;
 
} } 
