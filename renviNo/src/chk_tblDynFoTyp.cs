using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Types of form templates (003: DatabaseHandler GetAllDynFoTemplateTypes).
	/// </summary>
	public static class chk_tblDynFoTyp 
	{ 
  		public static List<string> eeListReferenceTables = new List<string>() {"" };

		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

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
		
		// This yields "Select tblDynFoTyp.ID_DyFoTyp, tblDynFoTyp.Bezeichnung from tblDynFoTyp "
		// with no where clause.
		query = "Select tblDynFoTyp." + string.Join(", tblDynFoTyp.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblDynFoTyp "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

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
		
		query = "Select tblDynFoTyp." + string.Join(", tblDynFoTyp.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblDynFoTyp "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblDynFoTyp

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblDynFoTyp"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_DyFoTyp"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblDynFoTyp"; 
			col["ColumnType"] = "UNIQUEIDENTIFIER"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "FALSE"; 
			// No DefaultValue is set here, unlike the key of tblDynFoTemplDef, so this definition
			// gives ID_DyFoTyp no generated value.
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Bezeichnung"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			// Bezeichnung holds up to 100 characters and may be null.
			col["ColumnLength"] = 100; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			#endregion

			// No "Ref" rows are added, so this definition declares no foreign keys.
			return tables; 
		} 
				
	} 
} 
