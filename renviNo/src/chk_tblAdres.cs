/*
 * Describes the tblAdres table in code and builds SELECT statements for it. Both query builders
 * call fktGetTableDef for the column list, prefix each column with tblAdres., and add the company
 * name through a left join on tblFirma. When addAufGwWhere is true, they also join tblFirmaAufGw
 * and filter on the eeAufGwPlaceholder parameter, whose value the caller must bind before running
 * the query. The schema DataSet is rebuilt on every call, so no state is shared between calls
 * apart from the static fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
 
namespace renviNo
{
	public static class chk_tblAdres
	{
		/// <summary>
		/// List of tables for which an ID column must be added in case the table is copied to temporary ids by clsObjZeroData.fktMapRowCopyToDatabase(ref intNewRec)
		/// If the dependent tables are copied, their listreferecetables must be updated, too.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblFirma" };

		/// <summary>
		/// With addAufGwWhere false the result is the select list, Firma, Adresse, then from
		/// tblAdres with only the tblFirma join. With true it also gets the AufGw_ID column, the
		/// tblFirmaAufGw join and the where clause.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)//23.11.18
		{
			string strSql = "";
			DataSet dsDef = fktGetTableDef();
			// The "*" default only survives when the definition has no "Col" table, giving "Select
			// tblAdres.*".
			List<string> colRef = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				// set for all just one empty place where the columns must be set...
				colRef = new List<string>();
				// Duplicate names are skipped and the first occurrence keeps its place. The 19
				// columns defined below are all distinct, so every one is selected in definition
				// order.
				for (int i = 0; i <= dsDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string strColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!(colRef.Contains(strColName)))
					{
						colRef.Add(strColName);
					}
				}
			}
			// add only needed columns for all cases...
			strSql = "Select tblAdres." + string.Join(", tblAdres.", colRef) ;
			// also add columns from references to get names for list views (unless only IDs are picked or unmatched columns)
			strSql = strSql +  " , tblFirma.Name as Firma " ;
			// ODBC concat takes two arguments, so the pieces are nested. For parts A, B, C and D
			// in Zweigstellenname, Strasse, PLZ and Ort, Adresse reads "A, B, C D". These columns
			// are unqualified, so they must resolve unambiguously across the joined tables.
			strSql = strSql + " , {fn concat( Zweigstellenname , {fn concat(', ' ,{fn concat( Strasse , {fn concat(', ' ,{fn concat( PLZ ,{fn concat( ' ' , Ort)})})})})})} as Adresse " ;
			// The three addAufGwWhere blocks must stay in step: AufGw_ID only exists once
			// tblFirmaAufGw is joined, and the where clause depends on both.
			if (addAufGwWhere)
			{
				// add only needed columns for all cases...
				strSql = strSql+ " ,AufGw_ID ";
			}
			// sEmpty needed for addiitonal criteria
			strSql = (strSql ?? "");
			// linked tabes
			strSql = strSql + " from tblAdres " ;
			// A left join keeps addresses whose Firma_ID has no tblFirma row; Firma is then null.
			strSql = strSql +  "  left outer join tblFirma on ID_Firma = tblAdres.Firma_ID " ;
			if (addAufGwWhere)
			{
				strSql = strSql +" left outer join tblFirmaAufGw on tblFirmaAufGw.Firma_ID = ID_Firma " ;
			}
			if (addAufGwWhere)
			{
				// Because the filter tests a column of a left-joined table, addresses without a
				// matching tblFirmaAufGw row get a null AufGw_ID and are dropped. The placeholder
				// is appended as text, not as a value.
				strSql = strSql + " where AufGw_ID = " + eeAufGwPlaceholder;
			}
			return strSql;
		}
		/// <summary>
		/// Builds the same statement as fktGetSqlQuery but without the computed Adresse column.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)//23.11.18
		{
			string strSql = "";
			DataSet dsDef = fktGetTableDef();
			List<string> colRef = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				// set for all just one empty place where the columns must be set...
				colRef = new List<string>();
				for (int i = 0; i <= dsDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string strColName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!(colRef.Contains(strColName)))
					{
						colRef.Add(strColName);
					}
				}
			}
			// add only needed columns for all cases...
			strSql = "Select tblAdres." + string.Join(", tblAdres.", colRef) ;
			// also add columns from references to get names for list views (unless only IDs are picked or unmatched columns)
			strSql = strSql +  " , tblFirma.Name as Firma " ;
			if (addAufGwWhere)
			{
				// add only needed columns for all cases...
				strSql = strSql+ " ,AufGw_ID ";
			}
			// sEmpty needed for addiitonal criteria
			strSql = (strSql ?? "");
			// linked tabes
			strSql = strSql + " from tblAdres " ;
			strSql = strSql +  "  left outer join tblFirma on ID_Firma = tblAdres.Firma_ID " ;
			if (addAufGwWhere)
			{
				strSql = strSql +" left outer join tblFirmaAufGw on tblFirmaAufGw.Firma_ID = ID_Firma " ;
			}
			if (addAufGwWhere)
			{
				strSql = strSql + " where AufGw_ID = " + eeAufGwPlaceholder;
			}
			return strSql;
		}
		/// <summary>
		/// Returns a new DataSet on every call, with one Tab row, 19 Col rows and one Ref row.
		/// Callers may change it without affecting later calls. Each Col and Ref row copies
		/// whatever ID_Tables value the new Tab row holds into Tables_ID.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow dr = ds.Tables["Tab"].NewRow();
			dr["TableName"] = "tblAdres";
			ds.Tables["Tab"].Rows.Add(dr);
			DataRow drNew;
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "ID_Adres";
			// Flags such as isPK and isNullable are stored as text, written here as
			// "True"/"False", unlike the "TRUE"/"FALSE" used by the other table definitions.
			drNew["isPK"] = "True";
			drNew["PKname"] = "PK_tblAdres";
			drNew["ColumnType"] = "INT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 10;
			drNew["isNullable"] = "False";
			// Starting at 40000000 with step 1, generated keys run 40000000, 40000001, and so on.
			drNew["AutoIncStart"] = 40000000;
			drNew["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Zweigstellenname";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 250;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Firma_ID";
			drNew["ColumnType"] = "INT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 10;
			drNew["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Hauptsitz";
			drNew["ColumnType"] = "BIT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 0;
			drNew["isNullable"] = "False";
			// Keeps the SQL Server default expression as text, so Hauptsitz defaults to 0 when no
			// value is given.
			drNew["DefaultValue"] = "((0))";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Strasse";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "PLZ";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 10;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Ort";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Postfach";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Land";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Telefon";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Telefax";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Email";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Internet";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Beschreibung";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 0;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Branche";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Latitude";
			drNew["ColumnType"] = "FLOAT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 0;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Longitude";
			drNew["ColumnType"] = "FLOAT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 0;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Color";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 50;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "Kontinent";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 30;
			drNew["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(drNew);
			DataRow drNewRef;
			// Records the foreign key Firma_ID to tblFirma.ID_Firma. This is the same link the
			// query builders join on and the one tblFirma entry in eeListReferenceTables refers
			// to.
			drNewRef = ds.Tables["Ref"].NewRow();
			drNewRef["Tables_ID"] = dr["ID_Tables"];
			drNewRef["ConstraintName"] = "FK_tblAdres_tblFirma";
			drNewRef["ColumnName"] = "Firma_ID";
			drNewRef["RefTableName"] = "tblFirma";
			drNewRef["RefColumnName"] = "ID_Firma";
			ds.Tables["Ref"].Rows.Add(drNewRef);
			return ds;
		}
		/// <summary>
		/// Both query builders append this text to the where clause, so changing it changes the
		/// parameter name every caller must bind.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;// userReadable Name of the table...
        public static string eeColumnDefinition = null;
    }
}
