using System; 
using System.Collections.Generic; 
using System.Linq; 
using System.Text; 
using System.Threading.Tasks; 
using System.Data; 

namespace renviNo 
{ 
	/// <summary>
	/// Elements of a report template (003: ImportPDFCreatorVorlage, UpdatePDFCreatorVorlage, GetPDFCreatorVorlage*).
	/// </summary>
	public static class chk_tblPD2Eleme 
	{ 
  		/// <summary>
  		/// Must match the RefTableName values of the two Ref rows below. Keep both in step when a
  		/// foreign key changes.
  		/// </summary>
  		public static List<string> eeListReferenceTables = new List<string>() {"tblPD2Vorla", "tblPD2Imags" };

		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// The select list follows the order of the column rows below: 21 names, each prefixed
		/// "tblPD2Eleme.". Moving a column row moves it in the query.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string query = ""; 
			DataSet ds = fktGetTableDef(); 
			List<string> colm = new List<string>() { "*"}; 
			// Without a Col table the query falls back to "Select tblPD2Eleme.*".
			if (ds.Tables.Contains("Col")) 
			{ 
				colm = new List<string>(); 
				for (int r=0;r<ds.Tables["Col"].Rows.Count;r++) 
				{ 
				string cn = ds.Tables["Col"].Rows[r]["ColumnName"].ToString(); 
				// A name listed twice in the definition is selected only once, at its first
				// position.
				if (!colm.Contains(cn)) colm.Add(cn); 
			} 
		} 
		
		query = "Select tblPD2Eleme." + string.Join(", tblPD2Eleme.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		// The leading space keeps the table name apart from the last column. The trailing space
		// leaves room for appended clauses.
		query += " from tblPD2Eleme "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		/// <summary>
  		/// Returns the same text as fktGetSqlQuery for this table.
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
		
		query = "Select tblPD2Eleme." + string.Join(", tblPD2Eleme.", colm); 
		
		query += ""; //für zusätzliche Spalten 
		
		query += " from tblPD2Eleme "; 
		
		query += ""; //für Joins und/oder Where 
		
		//if (addAufGwWhere) query += " where AufGw_ID = " + eeAufGwPlaceholder;
		
		return query; 
	} 

  		public static DataSet fktGetTableDef() 
		{ 
			// Built anew on every call, so changes to a returned DataSet do not reach later calls.
			DataSet tables = new zClassDsEmptyTableDef(); 
			
			#region tblPD2Eleme

			DataRow tr = tables.Tables["Tab"].NewRow(); 
			tr["TableName"] = "tblPD2Eleme"; 
			tables.Tables["Tab"].Rows.Add(tr); 
			
			DataRow col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "ID_Eleme"; 
			col["isPK"] = "TRUE"; 
			col["PKname"] = "PK_tblPD2Eleme"; 
			col["ColumnType"] = "INT"; 
			// Links the column to the table row. Every Col and Ref row below copies the same
			// ID_Tables.
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "FALSE"; 
			// Identity key starting at 1, step 1.
			col["AutoIncStart"] = 1; 
			col["AutoInc"] = 1; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Vorla_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			// Every element must belong to a template. Vorla_ID is the only required column
			// besides the key.
			col["isNullable"] = "FALSE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Sortierung"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Sperre"; 
			// BIT, FLOAT and GUID columns carry length 0. INT columns carry 10.
			col["ColumnType"] = "BIT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "SperreHoch"; 
			col["ColumnType"] = "BIT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "SperreBreit"; 
			col["ColumnType"] = "BIT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Underline"; 
			col["ColumnType"] = "BIT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Bold"; 
			col["ColumnType"] = "BIT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "FontSize"; 
			col["ColumnType"] = "FLOAT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Position"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 50; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Size"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 50; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Backgroundcolor"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 20; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "TextColor"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 20; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Text"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 0; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "TextAlign"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "EleType"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Rahmen"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 50; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Variable"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 100; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "VariableListenSumme"; 
			col["ColumnType"] = "VARCHAR"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 100; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Page"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			col = tables.Tables["Col"].NewRow(); 
			col["ColumnName"] = "Imags_ID"; 
			col["ColumnType"] = "INT"; 
			col["Tables_ID"] = tr["ID_Tables"]; 
			col["ColumnLength"] = 10; 
			// Nullable, so an element needs no image. The foreign key to tblPD2Imags applies only
			// when a value is set.
			col["isNullable"] = "TRUE"; 
			tables.Tables["Col"].Rows.Add(col); 
			
			DataRow refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			// Constraint names follow FK_<table>_<referenced table>. The referenced column is the
			// ID_ key of that table.
			refr["ConstraintName"] = "FK_tblPD2Eleme_tblPD2Vorla"; 
			refr["ColumnName"] = "Vorla_ID"; 
			refr["RefTableName"] = "tblPD2Vorla"; 
			refr["RefColumnName"] = "ID_Vorla"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			refr = tables.Tables["Ref"].NewRow(); 
			refr["Tables_ID"] = tr["ID_Tables"]; 
			refr["ConstraintName"] = "FK_tblPD2Eleme_tblPD2Imags"; 
			refr["ColumnName"] = "Imags_ID"; 
			refr["RefTableName"] = "tblPD2Imags"; 
			refr["RefColumnName"] = "ID_Imags"; 
			tables.Tables["Ref"].Rows.Add(refr); 
			
			#endregion

			return tables; 
		} 
				
	} 
} 
