using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Whether a person may use a tab item in a contract trade (003: DatabaseHandler CheckDBForLicenses, SetLicenseForName).
	/// </summary>
	public static class chk_tblLicTabItPerso 
	{ 
  		/// <summary>
  		/// Same order as the three Ref rows added in fktGetTableDef.
  		/// </summary>
  		public static List<string> eeListReferenceTables = new List<string>() {"tblLicTabIt", "tblPerso", "tblAuftrGwerk" };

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
		
		// The result is "Select tblLicTabItPerso.ID_LiTPe, tblLicTabItPerso.LiTab_ID,
		// tblLicTabItPerso.Perso_ID, tblLicTabItPerso.AufGw_ID, tblLicTabItPerso.CanUse from
		// tblLicTabItPerso ", with rows from every contract trade even though AufGw_ID is
		// required.
		query = "Select tblLicTabItPerso." + string.Join(", tblLicTabItPerso.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblLicTabItPerso "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		/// <summary>
  		/// Builds the same text as fktGetSqlQuery.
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
		
		query = "Select tblLicTabItPerso." + string.Join(", tblLicTabItPerso.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblLicTabItPerso "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblLicTabItPerso

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblLicTabItPerso"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_LiTPe"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblLicTabItPerso"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			// Identity starting at 1 with step 1, so inserts leave ID_LiTPe to the server.
			col["AutoIncStart"] = 1; 
			col["AutoInc"] = 1; 
			tables.Tables["Col"].Rows.Add(col); 
			
			// No key spans LiTab_ID, Perso_ID and AufGw_ID, so the same tab item, person and trade
			// can appear in more than one row.
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "LiTab_ID"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			// Must match the length of ID_LiTab in tblLicTabIt.
			col["ColumnLength"] = 50; 
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Perso_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "AufGw_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "CanUse"; 
			col["ColumnType"] = "BIT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			// CanUse is a nullable BIT, so readers must handle null as well as true and false.
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLicTabItPerso_tblLicTabIt"; 
			refr["ColumnName"] = "LiTab_ID"; 
			refr["RefTableName"] = "tblLicTabIt"; 
			refr["RefColumnName"] = "ID_LiTab"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLicTabItPerso_tblPerso"; 
			refr["ColumnName"] = "Perso_ID"; 
			refr["RefTableName"] = "tblPerso"; 
			refr["RefColumnName"] = "ID_Perso"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLicTabItPerso_tblAuftrGwerk"; 
			refr["ColumnName"] = "AufGw_ID"; 
			refr["RefTableName"] = "tblAuftrGwerk"; 
			refr["RefColumnName"] = "ID_AufGw"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
