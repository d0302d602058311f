/*
 * Describes the link table tblWkstoAufGw as metadata rows and builds a plain SELECT over it.
 * fktGetTableDef returns one Tab row, two Col rows and two Ref rows. The Col rows are the INT
 * columns AufGw_ID and Wksto_ID, which together form the key PK_tblWkstoAufGw. The Ref rows tie
 * those columns to tblAuftrGwerk.ID_AufGw and tblWksto.ID_Wksto. Both query methods read only the
 * Col rows, so the Ref rows do not change the SQL text.
 */
using System.Collections.Generic;
using System.Data;


namespace renviNo
{


	public static class chk_tblWkstoAufGw
	{

		/// <summary>
		/// Joins each distinct ColumnName with a table prefix. The result is "Select
		/// tblWkstoAufGw.AufGw_ID, tblWkstoAufGw.Wksto_ID from tblWkstoAufGw ", which has no join
		/// to the referenced tables.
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
			
			strRet = "Select tblWkstoAufGw." + string.Join(", tblWkstoAufGw.", cols);
			strRet = strRet ?? "";
			strRet = strRet + " from tblWkstoAufGw ";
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
			
			strRet = "Select tblWkstoAufGw." + string.Join(", tblWkstoAufGw.", cols);
			strRet = strRet ?? "";
			strRet = strRet + " from tblWkstoAufGw ";
			strRet = strRet ?? "";
			
			return strRet;
		}
	
	
		/// <summary>
		/// Returns a new DataSet on each call. The Col rows are added before the Ref rows, and all
		/// of them copy the Tab row's ID_Tables value.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
		
	
			DataSet dsEmpty = new zClassDsEmptyTableDef();
			
			DataRow drTab = dsEmpty.Tables["Tab"].NewRow();
			
			
			drTab["TableName"] = "tblWkstoAufGw";
			
			dsEmpty.Tables["Tab"].Rows.Add(drTab);
			
			DataRow drCol;
			
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "AufGw_ID";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWkstoAufGw";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsEmpty.Tables["Col"].Rows.Add(drCol);
			
			drCol = dsEmpty.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Wksto_ID";
			// Both key rows carry the same PKname, so they describe one two-column key and not two
			// separate keys.
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblWkstoAufGw";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			dsEmpty.Tables["Col"].Rows.Add(drCol);
			
			
			DataRow drRef;
			
			drRef = dsEmpty.Tables["Ref"].NewRow();
			// Ties each reference row to this table's Tab row in the same way as the column rows.
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWkstoAufGw_tblAuftrGwerk";
			// ColumnName names the local column, and RefTableName with RefColumnName name the
			// target it points to.
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";
			dsEmpty.Tables["Ref"].Rows.Add(drRef);
			
			drRef = dsEmpty.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblWkstoAufGw_tblWksto";
			drRef["ColumnName"] = "Wksto_ID";
			drRef["RefTableName"] = "tblWksto";
			drRef["RefColumnName"] = "ID_Wksto";
			dsEmpty.Tables["Ref"].Rows.Add(drRef);

			
			return dsEmpty;

		}

		/// <summary>
		/// Names the same two tables as the RefTableName values of the Ref rows, so a new reference
		/// has to be added in both places.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>(new string[] {
			"tblAuftrGwerk",
			"tblWksto"
		});

		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		
		public static string eeColumnDefinition = null;
	}
	
	
	
	
	
}
