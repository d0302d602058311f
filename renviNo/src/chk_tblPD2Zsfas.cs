using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Summaries of ticket reports (003: DatabaseHandler InsertBerichtZusammenfassung, GetBerichte).
	/// </summary>
	public static class chk_tblPD2Zsfas 
	{ 
  		/// <summary>
  		/// Matches the two Ref rows below, which point to tblAuftrGwerk and tblDvCon.
  		/// </summary>
  		public static List<string> eeListReferenceTables = new List<string>() {"tblAuftrGwerk", "tblDvCon" };

		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Six columns in definition order: "Select tblPD2Zsfas.ID_Zsfas, tblPD2Zsfas.AufGw_ID,
		/// tblPD2Zsfas.DvCon_ID, tblPD2Zsfas.Bezeichnung, tblPD2Zsfas.Beschreibung, tblPD2Zsfas.Zsf
		/// from tblPD2Zsfas ".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string query = ""; 
			DataSet ds = fktGetTableDef(); 
			List<string> colm = new List<string>() { "*"}; 
			// "*" is used only if the Col table is missing.
			if (ds.Tables.Contains("Col")) 
			{ 
				colm = new List<string>(); 
				for (int r=0;r<ds.Tables["Col"].Rows.Count;r++) 
				{ 
				string cn = ds.Tables["Col"].Rows[r]["ColumnName"].ToString(); 
				if (!colm.Contains(cn)) colm.Add(cn); 
			} 
		} 
		
		query = "Select tblPD2Zsfas." + string.Join(", tblPD2Zsfas.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblPD2Zsfas "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		/// <summary>
  		/// Same text as fktGetSqlQuery.
  		/// </summary>
  		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string query = ""; 
			DataSet ds = fktGetTableDef(); 
			List<string> colm = new List<string>() { "*"}; 
			if (ds.Tables.Contains("Col")) 
			{ 
				colm = new List<string>(); 
				for (int r=0;r<ds.Tables["Col"].Rows.Count;r++) 
				{ 
				string cn = ds.Tables["Col"].Rows[r]["ColumnName"].ToString(); 
				if (!colm.Contains(cn)) colm.Add(cn); 
			} 
		} 
		
		query = "Select tblPD2Zsfas." + string.Join(", tblPD2Zsfas.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblPD2Zsfas "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblPD2Zsfas

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblPD2Zsfas"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_Zsfas"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblPD2Zsfas"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			// Identity key starting at 1, step 1.
			col["AutoIncStart"] = 1; 
			col["AutoInc"] = 1; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "AufGw_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			// Required link to tblAuftrGwerk. Every summary belongs to one such row.
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "DvCon_ID"; 
			// Nullable GUID reference, so a summary may exist without a tblDvCon row. The foreign
			// key is checked only when a value is set.
			col["ColumnType"] = "UNIQUEIDENTIFIER"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Bezeichnung"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 250; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Beschreibung"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Zsf"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			// Beschreibung and Zsf are VARCHAR with length 0, while Bezeichnung is limited to 250.
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblPD2Zsfas_tblAuftrGwerk"; 
			refr["ColumnName"] = "AufGw_ID"; 
			refr["RefTableName"] = "tblAuftrGwerk"; 
			refr["RefColumnName"] = "ID_AufGw"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			// Named FK_<table>_<referenced table> like every constraint here. The referenced
			// column is ID_DvCon.
			refr["ConstraintName"] = "FK_tblPD2Zsfas_tblDvCon"; 
			refr["ColumnName"] = "DvCon_ID"; 
			refr["RefTableName"] = "tblDvCon"; 
			refr["RefColumnName"] = "ID_DvCon"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
