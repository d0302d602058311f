using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Field definitions of a form template (003: DatabaseHandler GetDynFoTemplateItems, UpdateDynFoFieldItems).
	/// </summary>
	public static class chk_tblDynFoTemplDef 
	{ 
  		/// <summary>
  		/// Matches the single "Ref" row in fktGetTableDef.
  		/// </summary>
  		public static List<string> eeListReferenceTables = new List<string>() {"tblDynFoTempl" };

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
		
		// This yields "Select tblDynFoTemplDef.ID_DyFoDef, tblDynFoTemplDef.DyFoT_ID,
		// tblDynFoTemplDef.FieldName, tblDynFoTemplDef.Definition from tblDynFoTemplDef ". No
		// where clause is added, whatever addAufGwWhere says.
		query = "Select tblDynFoTemplDef." + string.Join(", tblDynFoTemplDef.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblDynFoTemplDef "; 
		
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
		
		// Builds the same statement as fktGetSqlQuery.
		query = "Select tblDynFoTemplDef." + string.Join(", tblDynFoTemplDef.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblDynFoTemplDef "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblDynFoTemplDef

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblDynFoTemplDef"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_DyFoDef"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblDynFoTemplDef"; 
			col["ColumnType"] = "UNIQUEIDENTIFIER"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "FALSE"; 
			// newsequentialid() lets the database generate the key when an insert leaves it out.
			col["DefaultValue"] = "(newsequentialid())"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "DyFoT_ID"; 
			col["ColumnType"] = "UNIQUEIDENTIFIER"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			// Required: each field definition belongs to exactly one template in tblDynFoTempl.
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "FieldName"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 100; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Definition"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblDynFoTemplDef_tblDynFoTempl"; 
			refr["ColumnName"] = "DyFoT_ID"; 
			refr["RefTableName"] = "tblDynFoTempl"; 
			refr["RefColumnName"] = "ID_DyFoT"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
