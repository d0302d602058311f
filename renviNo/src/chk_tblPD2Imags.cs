using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Images of the report templates' image elements, as Base64 (003: ImportPDFCreatorVorlage, UpdatePDFCreatorVorlage).
	/// </summary>
	public static class chk_tblPD2Imags 
	{ 
  		/// <summary>
  		/// This table has no Ref rows in fktGetTableDef, so it depends on no other table.
  		/// tblPD2Eleme points to it through Imags_ID.
  		/// </summary>
  		public static List<string> eeListReferenceTables = new List<string>() {"" };

		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Selects ID_Imags, Name and B64, each prefixed "tblPD2Imags.". Without a Col table it
		/// falls back to "*".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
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
		
		query = "Select tblPD2Imags." + string.Join(", tblPD2Imags.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblPD2Imags "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		/// <summary>
  		/// Gives the same text as fktGetSqlQuery.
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
		
		query = "Select tblPD2Imags." + string.Join(", tblPD2Imags.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblPD2Imags "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblPD2Imags

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblPD2Imags"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_Imags"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblPD2Imags"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			// Identity key starting at 1, step 1.
			col["AutoIncStart"] = 1; 
			col["AutoInc"] = 1; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Name"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 250; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "B64"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			// The Base64 text is stored as VARCHAR with length 0 rather than a size like the 250
			// on Name.
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
