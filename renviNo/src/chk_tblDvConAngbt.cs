using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
	/// <summary>
	/// Describes the link table between documents in tblDvCon and offers in tblAngbt; it has no
	/// project column, so no filter is added.
	/// </summary>
	public static class chk_tblDvConAngbt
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
			retVal = "Select tblDvConAngbt." + String.Join(", tblDvConAngbt.", lCols);
			retVal = retVal?? "";
			retVal += " from tblDvConAngbt ";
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
			retVal = "Select tblDvConAngbt." + String.Join(", tblDvConAngbt.", lCols);
			retVal = retVal ?? "";
			retVal += " from tblDvConAngbt ";
			retVal = retVal ?? "";
			return retVal;
		}


		/// <summary>
		/// Builds a fresh definition set on every call; the composite key mixes a UNIQUEIDENTIFIER
		/// with an INT.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet retVal = new zClassDsEmptyTableDef();
			DataRow nr = retVal.Tables["Tab"].NewRow();
			nr["TableName"] = "tblDvConAngbt";
			retVal.Tables["Tab"].Rows.Add(nr);

			DataRow nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "DvCon_ID";
			nrc["isPK"] = "TRUE";
			nrc["PKname"] = "PK_tblDvConAngbt";
			nrc["ColumnType"] = "UNIQUEIDENTIFIER";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "FALSE";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Angbt_ID";
			// Angbt_ID shares the primary key name with DvCon_ID, so each document and offer pair
			// may appear only once.
			nrc["isPK"] = "TRUE";
			nrc["PKname"] = "PK_tblDvConAngbt";
			nrc["ColumnType"] = "INT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 10;
			nrc["isNullable"] = "FALSE";
			retVal.Tables["Col"].Rows.Add(nrc);

			// Both key columns refer to their parent tables, so those rows must exist before a
			// link is stored.
			DataRow nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK__tblDvConA__Angbt__157F7348";
			nrRef["ColumnName"] = "Angbt_ID";
			nrRef["RefTableName"] = "tblAngbt";
			nrRef["RefColumnName"] = "ID_Angbt";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK__tblDvConA__DvCon__148B4F0F";
			nrRef["ColumnName"] = "DvCon_ID";
			nrRef["RefTableName"] = "tblDvCon";
			nrRef["RefColumnName"] = "ID_DvCon";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			return retVal;
		}

		/// <summary>
		/// Lists the same two parent tables that the "Ref" entries name.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string> { "tblAngbt", "tblDvCon"};
		public static string eeAufGwPlaceholder = "@AufGwID";

		//User defined
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
