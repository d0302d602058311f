/*
 * Describes the tblWkstoAnfor table as metadata rows and builds a plain SELECT over it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and two Col rows: the key
 * ID_Anfor and the nullable Beschreibung. Both query methods call fktGetTableDef and turn its Col
 * rows into a table-qualified column list. The public static fields are shared, mutable values
 * that any caller can read or reassign.
 */
using System.Collections.Generic;
using System.Data;


namespace renviNo
{


	public static class chk_tblWkstoAnfor
	{

		/// <summary>
		/// Takes each distinct ColumnName in the order the rows were added. Here that gives "Select
		/// tblWkstoAnfor.ID_Anfor, tblWkstoAnfor.Beschreibung from tblWkstoAnfor ", whose trailing
		/// space keeps any clause appended directly to it separated.
		/// </summary>
		public static string fktGetSqlQuery (bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strRet = "";
			DataSet ds = fktGetTableDef();
			// Stays as * only when the definition has no Col table.
			List<string> cols = new List<string>(new string[] {"*"});
			if (ds.Tables.Contains("Col")) {
				cols = new List<string>();
				for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
					string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// A name already taken is skipped, so a repeated column row cannot list the
					// same column twice.
					if (!cols.Contains(colName)) {
						cols.Add(colName);
					}
				}
			}
			
			strRet = "Select tblWkstoAnfor." + string.Join(", tblWkstoAnfor.", cols);
			strRet = strRet ?? "";
			strRet = strRet + " from tblWkstoAnfor ";
			strRet = strRet ?? "";
			
			return strRet;
		}
		
		
		/// <summary>
		/// Runs the same steps as fktGetSqlQuery and yields the same string.
		/// </summary>
		public static string fktGetAlternateSqlQuery (bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strRet = "";
			DataSet ds = fktGetTableDef();
			List<string> cols = new List<string>(new string[] {"*"});
			if (ds.Tables.Contains("Col")) {
				cols = new List<string>();
				for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
					string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!cols.Contains(colName)) {
						cols.Add(colName);
					}
				}
			}
			
			strRet = "Select tblWkstoAnfor." + string.Join(", tblWkstoAnfor.", cols);
			strRet = strRet ?? "";
			strRet = strRet + " from tblWkstoAnfor ";
			strRet = strRet ?? "";
			
			return strRet;
		}
	
	
		/// <summary>
		/// Each call builds a new DataSet, so a caller can change its rows without touching what
		/// other callers receive.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
		
	
			DataSet dsEmpty = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsEmpty.Tables["Tab"].NewRow();
			
			
			drTab["TableName"] = "tblWkstoAnfor";
			
			dsEmpty.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol;
			
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_Anfor";
			// Flags are assigned as the strings True and False.
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWkstoAnfor";
			drCol["ColumnType"] = "VARCHAR";
			// Copies the ID_Tables value the new Tab row holds, which ties this column row to the
			// table row.
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsEmpty.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Beschreibung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "True";
			dsEmpty.Tables["Col"].Rows.Add(drCol);
			
			return dsEmpty;

		}

		public static List<string> eeListReferenceTables = new List<string>(new string[] {
			""
		});

		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		
		public static string eeColumnDefinition = null;
	}
	
	
	
	
	
}
