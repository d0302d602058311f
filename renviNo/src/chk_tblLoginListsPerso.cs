using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Logins on a send list and when their login was sent (003: DatabaseHandler SetNewPersoPassword, GetLoginPersosFromList; PersonHinzuf_gen).
	/// </summary>
	public static class chk_tblLoginListsPerso 
	{ 
  		public static List<string> eeListReferenceTables = new List<string>() {"tblLogin", "tblLoginLists", "tblPerso" };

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
		
		// The result is "Select tblLoginListsPerso.ID_LoLPe, tblLoginListsPerso.Login_ID,
		// tblLoginListsPerso.LoLst_ID, tblLoginListsPerso.DatumVersendet,
		// tblLoginListsPerso.Perso_ID_Versendet from tblLoginListsPerso ".
		query = "Select tblLoginListsPerso." + string.Join(", tblLoginListsPerso.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblLoginListsPerso "; 
		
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
		
		query = "Select tblLoginListsPerso." + string.Join(", tblLoginListsPerso.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblLoginListsPerso "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblLoginListsPerso

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblLoginListsPerso"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_LoLPe"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblLoginListsPerso"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			// Identity starting at 1 with step 1; inserts leave ID_LoLPe out.
			col["AutoIncStart"] = 1; 
			col["AutoInc"] = 1; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			// No key spans Login_ID and LoLst_ID, so one login can be entered on the same list
			// more than once.
			col["ColumnName"] = "Login_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "LoLst_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			// Required and bound to tblLoginLists, so every entry needs an existing list.
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			// DatumVersendet and Perso_ID_Versendet are both nullable, and nothing here makes one
			// require the other.
			col["ColumnName"] = "DatumVersendet"; 
			col["ColumnType"] = "SMALLDATETIME"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			// The only link to tblPerso runs through this optional column, whose name differs from
			// the referenced ID_Perso.
			col["ColumnName"] = "Perso_ID_Versendet"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLoginListsPerso_tblLogin"; 
			refr["ColumnName"] = "Login_ID"; 
			refr["RefTableName"] = "tblLogin"; 
			refr["RefColumnName"] = "ID_Login"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLoginListsPerso_tblLoginLists"; 
			refr["ColumnName"] = "LoLst_ID"; 
			refr["RefTableName"] = "tblLoginLists"; 
			refr["RefColumnName"] = "ID_LoLst"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			// This foreign key applies only when Perso_ID_Versendet is set.
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblLoginListsPerso_tblPerso"; 
			refr["ColumnName"] = "Perso_ID_Versendet"; 
			refr["RefTableName"] = "tblPerso"; 
			refr["RefColumnName"] = "ID_Perso"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
