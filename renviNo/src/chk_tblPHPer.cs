/*
 * Describes the tblPHPer table and builds its select statement. fktGetTableDef fills a
 * zClassDsEmptyTableDef DataSet with one Tab row, six Col rows and three Ref rows. fktGetSqlQuery
 * and fktGetAlternateSqlQuery each call it again, turn its Col rows into the select list and add
 * firm and person names through outer joins. The static fields give callers the referenced table
 * names, a readable label, and the parameter name that the optional where clause expects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
	public static class chk_tblPHPer
	{
		/// <summary>
		/// Names the same three tables as the RefTableName values of the Ref rows built in
		/// fktGetTableDef.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblProHp", "tblPerso", "tblFirma" } ;
		public static string eeTableNameUserDescription = "Personen zu ProtokollHauptpunkt"  ;
		/// <summary>
		/// Only this parameter name goes into the SQL text; the job ID value is never concatenated
		/// in, so the caller supplies it when running the command.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID" ;
		public static string eeColumnDefinition = null  ;
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSqlQuery = "" ;
			DataSet dstmp = fktGetTableDef() ;
			// Starts as * so the select has a column list even without a Col table. When Col is
			// present, the list is rebuilt from its ColumnName values in row order, with repeats
			// dropped.
			List<string>lstColumns = new List<string>(){"*"};
			if (dstmp.Tables.Contains("Col"))
			{
				lstColumns = new List<string>() ;
				for (int ii = 0; ii < dstmp.Tables["Col"].Rows.Count ; ii++)
				{
					string fieldname = dstmp.Tables["Col"].Rows[ii]["ColumnName"].ToString() ;
					if (!lstColumns.Contains(fieldname))
						lstColumns.Add(fieldname) ;
				}
			}
			// With the six Col rows this gives Select tblPHPer.ID_PHPer, tblPHPer.ProHp_ID,
			// tblPHPer.Firma_ID, tblPHPer.Perso_ID, tblPHPer.Beschreibung, tblPHPer.Datum.
			strSqlQuery = "Select tblPHPer." + string.Join(", tblPHPer.",lstColumns) ;
			// Firma and Person are added beside the table's own columns. Because the joins are
			// outer, a row without a matching firm or person still comes back, with NULL in that
			// column under the usual NULL concatenation setting.
			strSqlQuery += " ,tblFirma.Name as Firma ,tblPerso.Name + ', ' + tblPerso.Vorname as Person " ;
			strSqlQuery += " from tblPHPer " ;
			// The job filter is appended only when addAufGwWhere is set, and then callers must
			// bind @AufGwID; rows only reach a job through tblProHp and tblProto.
			strSqlQuery += " left outer join tblFirma on ID_Firma = Firma_ID left outer join tblPerso on ID_Perso = Perso_ID  left outer join tblProHp on ID_ProHp = ProHp_ID  left outer join tblProto on ID_Proto = Proto_ID " ;
			if (addAufGwWhere)
				strSqlQuery += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder ;
			return strSqlQuery ;
		}
		/// <summary>
		/// Builds the same statement as fktGetSqlQuery; both ignore param.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strSqlQuery = "" ;
			DataSet dstmp = fktGetTableDef() ;
			List<string>lstColumns = new List<string>(){"*"};
			if (dstmp.Tables.Contains("Col"))
			{
				lstColumns = new List<string>() ;
				for (int ii = 0; ii < dstmp.Tables["Col"].Rows.Count ; ii++)
				{
					string fieldname = dstmp.Tables["Col"].Rows[ii]["ColumnName"].ToString() ;
					if (!lstColumns.Contains(fieldname))
						lstColumns.Add(fieldname) ;
				}
			}
			strSqlQuery = "Select tblPHPer." + string.Join(", tblPHPer.",lstColumns) ;
			strSqlQuery += " ,tblFirma.Name as Firma ,tblPerso.Name + ', ' + tblPerso.Vorname as Person " ;
			strSqlQuery += " from tblPHPer " ;
			strSqlQuery += " left outer join tblFirma on ID_Firma = Firma_ID left outer join tblPerso on ID_Perso = Perso_ID  left outer join tblProHp on ID_ProHp = ProHp_ID  left outer join tblProto on ID_Proto = Proto_ID " ;
			if (addAufGwWhere)
				strSqlQuery += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder ;
			return strSqlQuery ;
		}
		public static DataSet fktGetTableDef()
		{
			// Every Col and Ref row copies the ID_Tables value of this Tab row, which is how they
			// are tied to tblPHPer inside the DataSet.
			DataSet ds = new zClassDsEmptyTableDef() ;
			DataRow dr = ds.Tables["Tab"].NewRow() ;
			dr["TableName"] = "tblPHPer" ;
			ds.Tables["Tab"].Rows.Add(dr) ;
			// ID_PHPer is the only column marked as primary key and auto-increment; the other Col
			// rows leave isPK, PKname and the AutoInc fields unset.
			DataRow dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ID_PHPer" ;
			dr1["isPK"] = "True" ;
			dr1["PKname"] = "PK_tblPHPer" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "False" ;
			dr1["AutoIncStart"] = 125000000 ;
			dr1["AutoInc"] = 1 ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "ProHp_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "False" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Firma_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "False" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Perso_ID" ;
			dr1["ColumnType"] = "INT" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 10 ;
			dr1["isNullable"] = "True" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Beschreibung" ;
			dr1["ColumnType"] = "VARCHAR" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "True" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			dr1 = ds.Tables["Col"].NewRow() ;
			dr1["ColumnName"] = "Datum" ;
			dr1["ColumnType"] = "SMALLDATETIME" ;
			dr1["Tables_ID"] = dr["ID_Tables"] ;
			dr1["ColumnLength"] = 0 ;
			dr1["isNullable"] = "False" ;
			ds.Tables["Col"].Rows.Add(dr1) ;
			// Each Ref row pairs a tblPHPer column with the key column of the table it points to,
			// here ProHp_ID to tblProHp.ID_ProHp. The queries join on these same column pairs.
			DataRow dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblPHPer_tblProHp" ;
			dr2["ColumnName"] = "ProHp_ID" ;
			dr2["RefTableName"] = "tblProHp" ;
			dr2["RefColumnName"] = "ID_ProHp" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblPHPer_tblPerso" ;
			dr2["ColumnName"] = "Perso_ID" ;
			dr2["RefTableName"] = "tblPerso" ;
			dr2["RefColumnName"] = "ID_Perso" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			dr2 = ds.Tables["Ref"].NewRow() ;
			dr2["Tables_ID"] = dr["ID_Tables"] ;
			dr2["ConstraintName"] = "FK_tblPHPer_tblFirma" ;
			dr2["ColumnName"] = "Firma_ID" ;
			dr2["RefTableName"] = "tblFirma" ;
			dr2["RefColumnName"] = "ID_Firma" ;
			ds.Tables["Ref"].Rows.Add(dr2) ;
			return ds ;
		}
	}
}
