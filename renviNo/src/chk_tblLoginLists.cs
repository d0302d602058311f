using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Send lists of logins in a contract trade (003: DatabaseHandler CreateNewLoginList, GetLoginLists*).
	/// </summary>
	public static class chk_tblLoginLists 
	{ 
  		public static List<string> eeListReferenceTables = new List<string>() {"tblFirma", "tblAuftrGwerk" };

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
		
		// The result is "Select tblLoginLists.ID_LoLst, tblLoginLists.Name,
		// tblLoginLists.Firma_ID_Ersteller, tblLoginLists.AufGw_ID from tblLoginLists ".
		query = "Select tblLoginLists." + string.Join(", tblLoginLists.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblLoginLists "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		/// <summary>
  		/// Builds the same text as fktGetSqlQuery; addAufGwWhere has no effect.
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
		
		query = "Select tblLoginLists." + string.Join(", tblLoginLists.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblLoginLists "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblLoginLists

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblLoginLists"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_LoLst"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblLoginLists"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			// Identity starting at 1 with step 1; inserts leave ID_LoLst out.
			col["AutoIncStart"] = 1; 
			col["AutoInc"] = 1; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Name"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			// Name is optional, holds at most 100 characters and has no unique key, so two lists
			// can share a name.
			col["ColumnLength"] = 100; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			// Optional creating company; its foreign key applies only when a value is set, and the
			// column name differs from the referenced ID_Firma.
			col["ColumnName"] = "Firma_ID_Ersteller"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "AufGw_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			// AufGw_ID is required, so every list belongs to exactly one contract trade.
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLoginLists_tblFirma"; 
			refr["ColumnName"] = "Firma_ID_Ersteller"; 
			refr["RefTableName"] = "tblFirma"; 
			refr["RefColumnName"] = "ID_Firma"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLoginLists_tblAuftrGwerk"; 
			refr["ColumnName"] = "AufGw_ID"; 
			refr["RefTableName"] = "tblAuftrGwerk"; 
			refr["RefColumnName"] = "ID_AufGw"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
