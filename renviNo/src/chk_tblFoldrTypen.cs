/*
 * Describes the tblFoldrTypen table, with its identity key ID_FldTy, a Typ text and an IdIntern
 * number, and builds a plain select over it. fktGetTableDef returns a fresh definition set on each
 * call. Both query builders read its Col rows to name the selected columns. Neither query joins
 * another table or filters by AufGw_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;

namespace renviNo
{
	public static class chk_tblFoldrTypen
	{
		/// <summary>
		/// The result is "Select tblFoldrTypen.ID_FldTy, tblFoldrTypen.Typ, tblFoldrTypen.IdIntern
		/// from tblFoldrTypen ", which returns every row because there is no where clause.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string _SqlQuery = "";
			DataSet dsDef = fktGetTableDef();
			List<string> listColumns = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				listColumns = new List<string>();
				for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
				{
					string _columnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!listColumns.Contains(_columnName))
						listColumns.Add(_columnName);
				}
			}

			_SqlQuery = "Select tblFoldrTypen." + string.Join(", tblFoldrTypen.", listColumns);
			_SqlQuery = _SqlQuery ?? "";
			_SqlQuery = _SqlQuery + " from tblFoldrTypen ";
			_SqlQuery = _SqlQuery ?? "";

			return _SqlQuery;
		}

		/// <summary>
		/// Produces the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string _SqlQuery = "";
			DataSet dsDef = fktGetTableDef();
			List<string> listColumns = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				listColumns = new List<string>();
				for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
				{
					string _columnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!listColumns.Contains(_columnName))
						listColumns.Add(_columnName);
				}
			}

			_SqlQuery = "Select tblFoldrTypen." + string.Join(", tblFoldrTypen.", listColumns);
			_SqlQuery = _SqlQuery ?? "";
			_SqlQuery = _SqlQuery + " from tblFoldrTypen ";
			_SqlQuery = _SqlQuery ?? "";

			return _SqlQuery;
		}

		public static System.Data.DataSet fktGetTableDef()
		{
			System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();

			System.Data.DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblFoldrTypen";
			dsTableDef.Tables["Tab"].Rows.Add(drTab);

			// The key is the only column marked isPK, so one ID_FldTy identifies one row.
			System.Data.DataRow drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_FldTy";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblFoldrTypen";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";
			// Key values begin at 1 and grow by 1 for each inserted row.
			drCol["AutoIncStart"] = 1;
			drCol["AutoInc"] = 1;

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// Typ holds up to 50 characters and may not be null.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Typ";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 50;
			drCol["isNullable"] = "FALSE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			// IdIntern is a required INT kept separate from the identity key. It has no default,
			// so each insert must supply a value.
			drCol["ColumnName"] = "IdIntern";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			return dsTableDef;
		}

		public static List<string> eeListReferenceTables = new List<string>() { "" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

	}
}
