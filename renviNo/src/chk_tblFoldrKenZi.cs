/*
 * Describes the tblFoldrKenZi table, which pairs a folder with a KenZi_ID, and builds select text
 * over it. fktGetTableDef returns a new zClassDsEmptyTableDef holding two key columns and two
 * foreign-key rows. Both query builders call it each time and list its Col rows as columns. They
 * then join tblFoldr to bring in AufGw_ID, which the optional placeholder filter compares against.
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
	public static class chk_tblFoldrKenZi
	{
		/// <summary>
		/// With the columns Foldr_ID and KenZi_ID, the text reads "Select tblFoldrKenZi.Foldr_ID,
		/// tblFoldrKenZi.KenZi_ID , AufGw_ID  from tblFoldrKenZi  left join tblFoldr on ID_Foldr =
		/// Foldr_ID ". The where clause follows when it is requested.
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

			_SqlQuery = "Select tblFoldrKenZi." + string.Join(", tblFoldrKenZi.", listColumns);
			// AufGw_ID is left unqualified. tblFoldrKenZi defines no such column, so it comes from
			// tblFoldr, which the tblFoldrGroup query reads as tblFoldr.AufGw_ID.
			_SqlQuery = _SqlQuery + " , AufGw_ID ";
			_SqlQuery = _SqlQuery + " from tblFoldrKenZi ";
			_SqlQuery = _SqlQuery + " left join tblFoldr on ID_Foldr = Foldr_ID ";

			// A pair whose folder row is missing has a null AufGw_ID after the left join, so it is
			// excluded once the filter is added.
			if (addAufGwWhere)
			{
				_SqlQuery = _SqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;
			}

			return _SqlQuery;
		}

		/// <summary>
		/// Returns text identical to fktGetSqlQuery.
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

			_SqlQuery = "Select tblFoldrKenZi." + string.Join(", tblFoldrKenZi.", listColumns);
			_SqlQuery = _SqlQuery + " , AufGw_ID ";
			_SqlQuery = _SqlQuery + " from tblFoldrKenZi ";
			_SqlQuery = _SqlQuery + " left join tblFoldr on ID_Foldr = Foldr_ID ";

			if (addAufGwWhere)
			{
				_SqlQuery = _SqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;
			}

			return _SqlQuery;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();

			DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblFoldrKenZi";
			dsTableDef.Tables["Tab"].Rows.Add(drTab);

			DataRow drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Foldr_ID";
			// Foldr_ID and KenZi_ID are both marked as key columns under the one name
			// PK_tblFoldrKenZi. The key is therefore the pair: a folder may hold several KenZi
			// values, but each one only once.
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblFoldrKenZi";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "KenZi_ID";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblFoldrKenZi";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblKenZi_tblFoldrKenZi";
			drRef["ColumnName"] = "KenZi_ID";
			drRef["RefTableName"] = "tblKenZi";
			drRef["RefColumnName"] = "ID_KenZi";

			dsTableDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblFoldr_tblFoldrKenZi";
			drRef["ColumnName"] = "Foldr_ID";
			drRef["RefTableName"] = "tblFoldr";
			drRef["RefColumnName"] = "ID_Foldr";

			dsTableDef.Tables["Ref"].Rows.Add(drRef);

			return dsTableDef;
		}

		/// <summary>
		/// Lists tblKenZi and tblFoldr in the same order as the Ref rows.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblKenZi", "tblFoldr" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

	}
}
