using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
	/// <summary>
	/// Static description of tblDraftPrfil: column definitions plus the SELECT text that loads its
	/// rows. It has no references and no project column, so no filter is ever added.
	/// </summary>
	public static class chk_tblDraftPrfil
	{
		/// <summary>
		/// Both parameters are accepted only so this shares the signature of the other table
		/// classes; the result never has a WHERE clause.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// This is the standard function getting the SELECT clause. Has been defined once to be now available to other function.
			string retVal = "";
			DataSet ds = fktGetTableDef();
			// The "*" fallback is kept only when the definition set has no "Col" table; once it
			// exists, the list is rebuilt from its column names.
			List<string> lCols = new List<string> { "*" };
			if (ds.Tables.Contains("Col"))
			{
				lCols = new List<string>();
				for (int iRows = 0; iRows <= (ds.Tables["Col"].Rows.Count - 1) ; iRows++)
				{
					string tmpColName = ds.Tables["Col"].Rows[iRows]["ColumnName"].ToString();
					// A column name is listed once even if it is defined twice, so the SELECT
					// never names the same column twice.
					if (!lCols.Contains(tmpColName))
						lCols.Add(tmpColName);
				}
			}

			// Hold the selected column table names. 
			// Is initialized with a * for "select all". Maybe it's not a good idea, but should be no problem since * should be not in an attribute...
			retVal = "Select tblDraftPrfil." + String.Join(", tblDraftPrfil.", lCols);
			retVal = retVal?? "";
			retVal += " from tblDraftPrfil ";
			retVal = retVal ?? "";

			return retVal;
		}

		/// <summary>
		/// Produces the same text as fktGetSqlQuery for this table; neither parameter changes the
		/// result.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string retVal = "";
			DataSet ds = fktGetTableDef();
			List<string> lCols = new List<string> { "*" };
			if (ds.Tables.Contains("Col"))
			{
				lCols = new List<string>();
				for (int iRows = 0; iRows <= (ds.Tables["Col"].Rows.Count - 1); iRows++)
				{
					string tmpColName = ds.Tables["Col"].Rows[iRows]["ColumnName"].ToString();
					if (!lCols.Contains(tmpColName))
						lCols.Add(tmpColName);
				}
			}
			// Hold the selected column table names. 
			// Is initialized with a * for "select all". Maybe it's not a good idea, but should be no problem since * should be not in an attribute...
			retVal = "Select tblDraftPrfil." + String.Join(", tblDraftPrfil.", lCols);
			retVal = retVal ?? "";
			retVal += " from tblDraftPrfil ";
			retVal = retVal ?? "";
			return retVal;
		}

		/// <summary>
		/// Builds a fresh definition set on every call, so callers may change the returned DataSet
		/// without touching later calls.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet retVal = new zClassDsEmptyTableDef();
			DataRow nr = retVal.Tables["Tab"].NewRow();
			nr["TableName"] = "tblDraftPrfil";
			retVal.Tables["Tab"].Rows.Add(nr);

			DataRow nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "ID_DrfPr";
			nrc["isPK"] = "True";
			nrc["PKname"] = "PK_tblDraftPrfil";
			nrc["ColumnType"] = "INT";
			// Each column is tied to the table row through ID_Tables, so the "Tab" row must be
			// added before the columns are linked to it.
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 10;
			nrc["isNullable"] = "False";
			// Generated keys start at 99000000 and step by 1.
			nrc["AutoIncStart"] = 99000000;
			nrc["AutoInc"] = 1;
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Name";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 50;
			nrc["isNullable"] = "False";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Width";
			nrc["ColumnType"] = "FLOAT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Height";
			nrc["ColumnType"] = "FLOAT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);

			return retVal;
		}

		/// <summary>
		/// Holds one empty name rather than being empty, so a caller that walks this list sees one
		/// entry here.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "" };
		public static string eeAufGwPlaceholder = "@AufGwID";

		//User defined
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
