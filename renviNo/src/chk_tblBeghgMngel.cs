/*
 * Describes the tblBeghgMngel link table, which ties a tblBeghg row to a tblMngel row, and builds
 * SELECT text over it. As in chk_tblBeghg, fktGetTableDef is rebuilt on each call, and its Col
 * rows give the columns for both query builders. fktGetSqlQuery enriches each link with the
 * parent's AufGw_ID plus tblMngel text and lookup values. fktGetAlternateSqlQuery adds only
 * AufGw_ID, which the filter needs because the link table itself defines no such column.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
	public static class chk_tblBeghgMngel
	{
		public static List<string> eeListReferenceTables = new List<string>()
        	 { 
             "tblBeghg",
             "tblMngel",
         };

		/// <summary>
		/// Returns SQL text without ORDER BY. When addAufGwWhere is true, the caller must bind the
		/// parameter named by eeAufGwPlaceholder.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string eeSqlStr = "";

			var eeTableDef = fktGetTableDef();
			var eeListColumnNames = new List<string>() { "*" };
			if (eeTableDef.Tables.Contains("Col"))
			{
				eeListColumnNames = new List<string>();

				for (int i = 0; i < eeTableDef.Tables["Col"].Rows.Count; i++)
				{
					var eeColumnName = eeTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!eeListColumnNames.Contains(eeColumnName))
						eeListColumnNames.Add(eeColumnName);
				}
			}

			// In Col-row order this yields Select tblBeghgMngel.ID_BegMn, tblBeghgMngel.Beghg_ID,
			// tblBeghgMngel.Mngel_ID, tblBeghgMngel.rowguid, tblBeghgMngel.Verfolgen.
			eeSqlStr = @"Select tblBeghgMngel." + string.Join(", tblBeghgMngel.", eeListColumnNames);
			// AufGw_ID comes from the joined tblBeghg row. Gewerk, Abarbeitungsstatus and
			// Mangeltyp are aliases for text taken from the lookup tables.
			eeSqlStr += @", tblBeghg.AufGw_ID " +
						 @" , tblBimGwerk.Bezeichnung as Gewerk " +
						 @" , tblMngel.MangelNr, tblMngel.MangelBez, tblMngel.MangelBeschr, tblMngel.lfdNr, tblMngel.Kennziffer " +
						 @" , tblWebStatu.[Text] as Abarbeitungsstatus, tblMngelTypen.Typ as Mangeltyp ";

			eeSqlStr += " from tblBeghgMngel ";
			// Inner joins drop any link whose Beghg_ID or Mngel_ID has no match. The left joins
			// keep rows and give NULL for a missing lookup. BGwrk_ID, WeSta_ID_Abarbeitung and
			// MglTy_ID are not defined for tblBeghgMngel or tblBeghg in these classes, so they
			// must resolve in another joined table.
			eeSqlStr += "  join tblBeghg on ID_Beghg = Beghg_ID " +
						" join tblMngel on ID_Mngel = Mngel_ID " +
						" left join tblBimGwerk on ID_BGwrk = BGwrk_ID " +
						" left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung " +
						" left join tblMngelTypen on ID_MglTy = MglTy_ID ";


			// Qualified with tblBeghg, the table that holds AufGw_ID in this query.
			if (addAufGwWhere)
				eeSqlStr += @" where tblBeghg.AufGw_ID = " + eeAufGwPlaceholder;

			return eeSqlStr;
		}

		/// <summary>
		/// Returns the same link rows and filter with only AufGw_ID added and no lookup joins. The
		/// unqualified AufGw_ID resolves to tblBeghg, the only joined table defining it.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string eeSqlStr = "";

			var eeTableDef = fktGetTableDef();
			var eeListColumnNames = new List<string>() { "*" };
			if (eeTableDef.Tables.Contains("Col"))
			{
				eeListColumnNames = new List<string>();

				for (int i = 0; i < eeTableDef.Tables["Col"].Rows.Count; i++)
				{
					var eeColumnName = eeTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!eeListColumnNames.Contains(eeColumnName))
						eeListColumnNames.Add(eeColumnName);
				}
			}

			eeSqlStr = @"Select tblBeghgMngel." + string.Join(", tblBeghgMngel.", eeListColumnNames);
			eeSqlStr += @", AufGw_ID " ;
			


			eeSqlStr += " from tblBeghgMngel ";
			eeSqlStr += "  join tblBeghg on ID_Beghg = Beghg_ID ";


			if (addAufGwWhere)
				eeSqlStr += @" where AufGw_ID = " + eeAufGwPlaceholder;
				
			return eeSqlStr;
		}

		/// <summary>
		/// Defines five columns, all non-nullable. The three identifiers are UNIQUEIDENTIFIER with
		/// length 0, and Verfolgen is a BIT with default ((0)).
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet eeTableDef = new zClassDsEmptyTableDef();
			DataRow eeRowTable;
			DataRow eeRowEntry;

			// --------------------------
			// tabellen liste
			// --------------------------
			eeRowTable = eeTableDef.Tables["Tab"].NewRow();
			eeRowTable["TableName"] = "tblBeghgMngel";
			eeTableDef.Tables["Tab"].Rows.Add(eeRowTable);

			// --------------------------
			// spalten liste
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ID_BegMn";
			eeRowEntry["isPK"] = "TRUE";
			eeRowEntry["PKname"] = "PK_tblBeghgMngel";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Beghg_ID";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Mngel_ID";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "rowguid";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "False";
			eeRowEntry["DefaultValue"] = "(newsequentialid())";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Verfolgen";
			eeRowEntry["ColumnType"] = "BIT";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeRowEntry["DefaultValue"] = "((0))";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			// --------------------------
			// referenzen
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			// Two references follow: Beghg_ID to tblBeghg.ID_Beghg and Mngel_ID to
			// tblMngel.ID_Mngel. These are the same keys the inner joins in fktGetSqlQuery use.
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghgMngel_tblBeghg";
			eeRowEntry["ColumnName"] = "Beghg_ID";
			eeRowEntry["RefTableName"] = "tblBeghg";
			eeRowEntry["RefColumnName"] = "ID_Beghg";
			eeTableDef.Tables["Ref"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghgMngel_tblMngel";
			eeRowEntry["ColumnName"] = "Mngel_ID";
			eeRowEntry["RefTableName"] = "tblMngel";
			eeRowEntry["RefColumnName"] = "ID_Mngel";
			eeTableDef.Tables["Ref"].Rows.Add(eeRowEntry);

			return eeTableDef;
		}

		//standard syntax Name des Platzhalters in der Abfrage
		public static string eeAufGwPlaceholder = "@AufGwID";

		//optional : eine alternate TABLE Name
		public static string eeTableNameUserDescription = null;

		public static string eeColumnDefinition = null;
	}
}
