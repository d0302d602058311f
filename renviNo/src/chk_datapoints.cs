using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
 
namespace renviNo
{
	/// <summary>
	/// Static table descriptor for datapoints: builds select statements from the column list in
	/// fktGetTableDef, so a column added there appears in every query without further edits.
	/// </summary>
	public static class chk_datapoints
	{
		/// <summary>
		/// List of tables for which an ID column must be added in case the table is copied to temporary ids by clsObjZeroData.fktMapRowCopyToDatabase(ref intNewRec)
		/// If the dependent tables are copied, their listreferecetables must be updated, too.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "" };

		/// <summary>
		/// addAufGwWhere is not used here; datapoints is never filtered by user group. A null param
		/// or a null Data_ID returns all rows.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)//23.11.18
		{
			object ID = null;
			string strIdTyp = null;
			if (!(param == null))
			{
				ID = param.Data_ID;
				strIdTyp = param.DataIdTyp;
			}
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
			strSql = "Select distinct datapoints." + string.Join(", datapoints.", colRef) ;
			// Only the exact string "inSenso" switches to the tblSenso mapping; any other
			// DataIdTyp, including null, filters on datapoints.id.
			if (strIdTyp == "inSenso")
			{
				strSql += " , ID_Senso as Senso_ID ";
			}
			strSql += " from datapoints ";
			if (strIdTyp == "inSenso")
			{
				strSql += " join tblSenso on id = tblSenso.DtPnt_ID ";
			}
			if (!(ID == null))
			{
				// limit resulting records to specific ID
				if (strIdTyp == "inSenso")
				{
					// With "inSenso" the IDs in param are tblSenso IDs, not datapoint IDs, so the
					// join is needed to reach ID_Senso. A datapoint linked to several tblSenso
					// rows matching the list can appear more than once, which the distinct above
					// only collapses when the rows are identical.
					strSql += " where ID_Senso in (" + fktFormatIdList(ID) + ") ";
				}
				else
				{
					strSql += " where id in (" + fktFormatIdList(ID) + ") ";
				}
			}
			return strSql;
		}
		/// <summary>
		/// Every part is parsed as a whole number and rewritten in invariant form before it goes
		/// into the SQL text, so only digits and an optional sign reach the in list. Example: " 5,
		/// 12 ,7" gives "5, 12, 7". An empty part, such as a trailing comma or an empty string,
		/// fails the parse and throws instead of producing "in ()".
		/// </summary>
		private static string fktFormatIdList(object ID)
		{
			List<string> ids = new List<string>();
			foreach (string strPart in Convert.ToString(ID, CultureInfo.InvariantCulture).Split(','))
			{
				long lngId;
				if (!long.TryParse(strPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lngId))
				{
					throw new ArgumentException("Invalid record ID list.", "param");
				}
				ids.Add(lngId.ToString(CultureInfo.InvariantCulture));
			}
			return string.Join(", ", ids);
		}
		/// <summary>
		/// Same column list as fktGetSqlQuery but without distinct, without the tblSenso join and
		/// without any ID filter; both parameters are ignored.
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
			strSql = "Select datapoints." + string.Join(", datapoints.", colRef) ;
			// sEmpty needed for addiitonal criteria
			strSql = (strSql ?? "");
			strSql += " from datapoints ";
			strSql = (strSql ?? "");
			return strSql;
		}
		public static DataSet fktGetTableDef()
		{
			// The DataSet must come with "Tab", "Col" and "Ref" tables, because rows are created
			// from them by name.
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow dr = ds.Tables["Tab"].NewRow();
			dr["TableName"] = "datapoints";
			ds.Tables["Tab"].Rows.Add(dr);
			DataRow drNew;
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "id";
			drNew["isPK"] = "TRUE";
			drNew["PKname"] = "PK__datapoin__3213E83FC2B6A9E7";
			drNew["ColumnType"] = "INT";
			// Tables_ID copies whatever ID_Tables the new, unsaved Tab row holds, so column rows
			// stay tied to this one table row.
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 10;
			drNew["isNullable"] = "FALSE";
			drNew["AutoIncStart"] = 1;
			drNew["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drNew);
			
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "name";
			drNew["ColumnType"] = "VARCHAR";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 255;
			drNew["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drNew);
			
			drNew = ds.Tables["Col"].NewRow();
			drNew["ColumnName"] = "type";
			drNew["ColumnType"] = "INT";
			drNew["Tables_ID"] = dr["ID_Tables"];
			drNew["ColumnLength"] = 10;
			drNew["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drNew);
			
			return ds;
		}
		public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;// userReadable Name of the table...
        public static string eeColumnDefinition = null;
    }
}
