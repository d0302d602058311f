/*
 * Describes the tblFoldrGroup link table in memory and builds select text over it. fktGetTableDef
 * fills a fresh zClassDsEmptyTableDef with one Tab row, three Col rows and two Ref rows. Both
 * query builders call it on every use and read its Col rows back to spell out the selected
 * columns. They then join tblFoldr and tblGroup to add the folder name, the group name and
 * AufGw_ID. The public static fields are read each time a query is built, so changing
 * eeAufGwPlaceholder changes every query built afterwards.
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
	public static class chk_tblFoldrGroup
	{
		/// <summary>
		/// The Col rows ID_FldGr, Foldr_ID and Group_ID give "Select tblFoldrGroup.ID_FldGr,
		/// tblFoldrGroup.Foldr_ID, tblFoldrGroup.Group_ID". If the set had no Col table, the list
		/// would stay {"*"} and the select would read tblFoldrGroup.*.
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
					// A repeated column name is listed only once, so the select never names the
					// same column twice.
					if (!listColumns.Contains(_columnName))
						listColumns.Add(_columnName);
				}
			}

			_SqlQuery = "Select tblFoldrGroup." + string.Join(", tblFoldrGroup.", listColumns);
			_SqlQuery = _SqlQuery + " , tblFoldr.AufGw_ID, tblFoldr.Name Folder, tblGroup.Gruppe, tblGroup.FldTy_ID ";
			_SqlQuery = _SqlQuery + " from tblFoldrGroup ";
			// Left outer joins keep a link row even when its folder or group row is missing; the
			// joined columns are then null.
			_SqlQuery = _SqlQuery + " left outer join tblFoldr on ID_Foldr = Foldr_ID ";
			_SqlQuery = _SqlQuery + " left outer join tblGroup on ID_Group = Group_ID ";

			// With the filter on, link rows whose folder is missing drop out, because a null
			// tblFoldr.AufGw_ID never equals the parameter. The caller must bind a value to
			// @AufGwID.
			if (addAufGwWhere)
			{
				_SqlQuery = _SqlQuery + " where tblFoldr.AufGw_ID = " + eeAufGwPlaceholder;
			}

			return _SqlQuery;
		}

		/// <summary>
		/// Builds the same text as fktGetSqlQuery, except that tblGroup.FldTy_ID is not selected.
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

			_SqlQuery = "Select tblFoldrGroup." + string.Join(", tblFoldrGroup.", listColumns);
			_SqlQuery = _SqlQuery + " , tblFoldr.AufGw_ID, tblFoldr.Name Folder, tblGroup.Gruppe ";
			_SqlQuery = _SqlQuery + " from tblFoldrGroup ";
			_SqlQuery = _SqlQuery + " left outer join tblFoldr on ID_Foldr = Foldr_ID ";
			_SqlQuery = _SqlQuery + " left outer join tblGroup on ID_Group = Group_ID ";

			if (addAufGwWhere)
			{
				_SqlQuery = _SqlQuery + " where tblFoldr.AufGw_ID = " + eeAufGwPlaceholder;
			}

			return _SqlQuery;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();

			DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblFoldrGroup";
			dsTableDef.Tables["Tab"].Rows.Add(drTab);

			DataRow drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_FldGr";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblFoldrGroup";
			drCol["ColumnType"] = "INT";
			// Each Col and Ref row copies the ID_Tables value that the Tab row holds after it has
			// been added, which ties the row to this table entry.
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";
			drCol["AutoIncStart"] = 1;
			drCol["AutoInc"] = 1;

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Foldr_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Group_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);


			// The Ref rows record the foreign keys Foldr_ID to tblFoldr.ID_Foldr and Group_ID to
			// tblGroup.ID_Group. These are the same pairs the queries join on.
			DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblFoldr_tblFoldrGroup";
			drRef["ColumnName"] = "Foldr_ID";
			drRef["RefTableName"] = "tblFoldr";
			drRef["RefColumnName"] = "ID_Foldr";

			dsTableDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblGroup_tblFoldrGroup";
			drRef["ColumnName"] = "Group_ID";
			drRef["RefTableName"] = "tblGroup";
			drRef["RefColumnName"] = "ID_Group";

			dsTableDef.Tables["Ref"].Rows.Add(drRef);

			return dsTableDef;
		}

		/// <summary>
		/// Names the two tables the Ref rows point to, in the same order.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblFoldr", "tblGroup" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

	}
}
