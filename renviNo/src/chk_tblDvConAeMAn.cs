using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
	/// <summary>
	/// Describes the link table between tblDvCon and tblAeMAn; it has no AufGw_ID column, so no
	/// project filter is ever added.
	/// </summary>
	public static class chk_tblDvConAeMAn
	{
		/// <summary>
		/// Both parameters are ignored; the result is always the plain SELECT of both key columns.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// This is the standard function getting the SELECT clause. Has been defined once to be now available to other function.
			string retVal = "";
			DataSet ds = fktGetTableDef();
			List<string> lCols = new List<string> { "*" };
			if (ds.Tables.Contains("Col"))
			{
				lCols = new List<string>();
				for (int iRows = 0; iRows <= (ds.Tables["Col"].Rows.Count - 1) ; iRows++)
				{
					string tmpColName = ds.Tables["Col"].Rows[iRows]["ColumnName"].ToString();
					if (!lCols.Contains(tmpColName))
						lCols.Add(tmpColName);
				}
			}

			// Hold the selected column table names. 
			// Is initialized with a * for "select all". Maybe it's not a good idea, but should be no problem since * should be not in an attribute...
			retVal = "Select tblDvConAeMAn." + String.Join(", tblDvConAeMAn.", lCols);
			retVal = retVal?? "";
			retVal += " from tblDvConAeMAn ";
			retVal = retVal ?? "";
			return retVal;
		}

		/// <summary>
		/// Returns the same text as fktGetSqlQuery for this table.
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
			retVal = "Select tblDvConAeMAn." + String.Join(", tblDvConAeMAn.", lCols);
			retVal = retVal ?? "";
			retVal += " from tblDvConAeMAn ";
			retVal = retVal ?? "";
			return retVal;
		}


		/// <summary>
		/// Builds a fresh definition set on every call; both key columns are defined below.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet retVal = new zClassDsEmptyTableDef();
			DataRow nr = retVal.Tables["Tab"].NewRow();
			nr["TableName"] = "tblDvConAeMAn";
			retVal.Tables["Tab"].Rows.Add(nr);

			DataRow nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "DvCon_ID";
			// DvCon_ID and AeMAn_ID share one primary key name, so together they form a composite
			// key and each pair may appear only once.
			nrc["isPK"] = "TRUE";
			nrc["PKname"] = "PK__tblDvCon__D7B9E478889E5375";
			nrc["ColumnType"] = "UNIQUEIDENTIFIER";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "FALSE";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "AeMAn_ID";
			nrc["isPK"] = "TRUE";
			nrc["PKname"] = "PK__tblDvCon__D7B9E478889E5375";
			nrc["ColumnType"] = "UNIQUEIDENTIFIER";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "FALSE";
			retVal.Tables["Col"].Rows.Add(nrc);

			// Each key column also refers to its parent table, so a link row needs an existing
			// document and an existing AeMAn row.
			DataRow nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK__tblDvConA__DvCon__00593C0F";
			nrRef["ColumnName"] = "DvCon_ID";
			nrRef["RefTableName"] = "tblDvCon";
			nrRef["RefColumnName"] = "ID_DvCon";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK__tblDvConA__AeMAn__014D6048";
			nrRef["ColumnName"] = "AeMAn_ID";
			nrRef["RefTableName"] = "tblAeMAn";
			nrRef["RefColumnName"] = "ID_AeMAn";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			return retVal;
		}

		/// <summary>
		/// Lists the same two parent tables that the "Ref" entries name.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string> { "tblDvCon", "tblAeMAn"};
		public static string eeAufGwPlaceholder = "@AufGwID";

		//User defined
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
