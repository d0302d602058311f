/*
 * Describes the tblWkstoAusfü table as metadata rows and builds a plain SELECT over it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and three Col rows: the INT
 * key ID_Ausfü, the required Klasse and the nullable Bezeichnung. Only the key row sets
 * AutoIncStart and AutoInc. Both query methods call fktGetTableDef and turn its Col rows into a
 * table-qualified column list.
 */
using System.Collections.Generic;
using System.Data;


namespace renviNo
{


	public static class chk_tblWkstoAusfü
	{

		/// <summary>
		/// Takes each distinct ColumnName in the order the rows were added. Here that gives "Select
		/// tblWkstoAusfü.ID_Ausfü, tblWkstoAusfü.Klasse, tblWkstoAusfü.Bezeichnung from
		/// tblWkstoAusfü ". The identifiers are not quoted, so the non-ASCII ü reaches the SQL as
		/// it stands.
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
					if (!cols.Contains(colName)) {
						cols.Add(colName);
					}
				}
			}
			
			strRet = "Select tblWkstoAusfü." + string.Join(", tblWkstoAusfü.", cols);
			strRet = strRet ?? "";
			strRet = strRet + " from tblWkstoAusfü ";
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
			
			strRet = "Select tblWkstoAusfü." + string.Join(", tblWkstoAusfü.", cols);
			strRet = strRet ?? "";
			strRet = strRet + " from tblWkstoAusfü ";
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
			
			
			drTab["TableName"] = "tblWkstoAusfü";
			
			dsEmpty.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol;
			
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_Ausfü";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWkstoAusfü";
			drCol["ColumnType"] = "INT";
			// Copies the ID_Tables value the new Tab row holds, which ties this column row to the
			// table row.
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// Records 154000000 as the start value and 1 as the step for this key column; the
			// other two column rows leave both fields unset.
			drCol["AutoIncStart"] = 154000000;
			drCol["AutoInc"] = 1;
			dsEmpty.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Klasse";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			// Klasse is marked as not nullable, while Bezeichnung below is marked as nullable.
			drCol["isNullable"] = "False";
			dsEmpty.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Bezeichnung";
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
