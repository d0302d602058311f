using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Description templates of a ticket type in a contract trade (003: DatabaseHandler Get/Create/UpdateTicketVorlagenBeschreibung).
	/// </summary>
	public static class chk_tblMngelBesch 
	{ 
  		/// <summary>
  		/// Names the same tables as the RefTableName values of the two Ref rows in fktGetTableDef.
  		/// Keep both in step when a foreign key is added or removed.
  		/// </summary>
  		public static List<string> eeListReferenceTables = new List<string>() {"tblMngelTypen", "tblAuftrGwerk" };

		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Builds the select list from the column rows of fktGetTableDef, in their order, each
		/// prefixed with the table name. Example: "Select tblMngelBesch.ID_MglBe,
		/// tblMngelBesch.MglTy_ID, tblMngelBesch.AufGw_ID, tblMngelBesch.Beschreibung from
		/// tblMngelBesch ".
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string query = ""; 
			DataSet ds = fktGetTableDef(); 
			List<string> colm = new List<string>() { "*"}; 
			// Falls back to "*" only if the definition has no Col table. If the Col table has no
			// rows, the query keeps only the bare prefix, so at least one column row is needed.
			if (ds.Tables.Contains("Col")) 
			{ 
				colm = new List<string>(); 
				for (int r=0;r<ds.Tables["Col"].Rows.Count;r++) 
				{ 
				string cn = ds.Tables["Col"].Rows[r]["ColumnName"].ToString(); 
				// A repeated column name is selected only once.
				if (!colm.Contains(cn)) colm.Add(cn); 
			} 
		} 
		
		query = "Select tblMngelBesch." + string.Join(", tblMngelBesch.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		// The trailing space lets a join or where clause be appended directly.
		query += " from tblMngelBesch "; 
		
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
		
		query = "Select tblMngelBesch." + string.Join(", tblMngelBesch.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblMngelBesch "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			// Builds a fresh DataSet on each call, so every query build rebuilds the whole
			// definition.
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblMngelBesch

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblMngelBesch"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_MglBe"; 
			// Flags are stored as the strings "TRUE" and "FALSE", not as booleans.
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblMngelBesch"; 
			// This GUID key gets no AutoIncStart or AutoInc, unlike the INT keys of the other
			// definitions.
			col["ColumnType"] = "UNIQUEIDENTIFIER"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "MglTy_ID"; 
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
			col["ColumnName"] = "Beschreibung"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblMngelBesch_tblMngelTypen"; 
			refr["ColumnName"] = "MglTy_ID"; 
			refr["RefTableName"] = "tblMngelTypen"; 
			refr["RefColumnName"] = "ID_MglTy"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblMngelBesch_tblAuftrGwerk"; 
			refr["ColumnName"] = "AufGw_ID"; 
			refr["RefTableName"] = "tblAuftrGwerk"; 
			refr["RefColumnName"] = "ID_AufGw"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
