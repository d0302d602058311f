/*
 * Describes tblGaebItem and builds the SELECT text used to read its rows, optionally limited to
 * one AufGw value. fktGetTableDef lists the table and its columns with type, length, nullability
 * and default. It also lists two references: one back to tblGaebItem itself through
 * GaebItem_ID_parent, and one to tblGaebBase. Both query methods call fktGetTableDef first and
 * take its Col rows, in order, as the item columns they select. fktGetSqlQuery returns a T-SQL
 * batch that fills a temporary table #tmpNrm with one norm-list link per item, selects the items
 * with a matched item from a related base and the norm entry, then drops the temporary table.
 * fktGetAlternateSqlQuery returns only the item columns joined to tblGaebBase.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
	public static class chk_tblGaebItem
	{
		/// <summary>
		/// Tables the Ref rows in fktGetTableDef point to: tblGaebItem itself through
		/// GaebItem_ID_parent, and tblGaebBase through GaebBase_ID.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblGaebItem", "tblGaebBase" };

		public static string eeAufGwPlaceholder = "@AufGwId";

		/// <summary>
		/// Display text for the table; the link class leaves its counterpart null.
		/// </summary>
		public static string eeTableNameUserDescription = "GAEB-Einträge";

		public static string eeColumnDefinition = null;

		/// <summary>
		/// Returns a T-SQL batch of four statements: drop #tmpNrm if present, fill #tmpNrm, run the
		/// main SELECT with its optional filter, and drop #tmpNrm again. #tmpNrm is a local
		/// temporary table that exists only in the session running the batch, so the whole string
		/// must be sent as one command for the SELECT to see it.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sqlStatement = "";
			//
			//-- only to be used when syncing to sql
			DataSet tmpTableDef = fktGetTableDef();
			//
			List<string> lstColumnNames = new List<string>() { "*" };
			// The loop keeps the Col row order, which fixes the order of the tblGaebItem columns
			// in the SELECT below.
			if (tmpTableDef.Tables.Contains("Col"))
			{
				lstColumnNames = new List<string>();
				for (int i = 0; i <= tmpTableDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string tmpColumnName = tmpTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (lstColumnNames.Contains(tmpColumnName) == false) lstColumnNames.Add(tmpColumnName);
				}
			}
			//
			sqlStatement = " IF OBJECT_ID(N'tempdb..#tmpNrm', N'U') IS NOT NULL drop table #tmpNrm; ";
			// Fills #tmpNrm with one row per item of the whole table, not only the filtered AufGw.
			// Each row holds the item key and the NrmLi_ID of one of the item's links whose list
			// entry and norm both exist; an item with no such link gets NULL. Because there is no
			// ORDER BY, TOP 1 takes an unspecified row, so an item linked to entries 7 and 9 may
			// get either.
			sqlStatement += " select ID_GaebItem as GaebItem_ID" + //
							" ,  (select top 1 NrmLi_ID " + //
							" from tblGaebItNLi " + //
							" join tblNormList on tblGaebItNLi.NrmLi_ID = ID_NrmLi " + //
							" join tblNorm on ID_Norm = tblNormList.Norm_ID " + //
							" where GaebItem_ID = ID_GaebItem)" + //
							" as NrmLi_ID " + //
							" into #tmpNrm " + //
							" from tblGaebItem ";
			//
			sqlStatement = sqlStatement + "Select tblGaebItem." + string.Join(", tblGaebItem.", lstColumnNames);
			// Columns prefixed ass come from the matched item ai and are NULL when there is none.
			// Norm here is the list entry's Kürzel, whereas the link query uses the alias Norm for
			// tblNorm.Nummer.
			sqlStatement = sqlStatement + " , ai.designation as assKb, ai.quantity as assMng, ai.unit as assUnit, ai.description as  assLt " +
							" ,#tmpNrm.NrmLi_ID, tblNormList.Kürzel as Norm ";
			sqlStatement = sqlStatement + " from tblGaebItem ";
			// tblGaebBase is the item's own base. asGB is the base that the own base's GaebBase_ID
			// points to, kept only when the own base has isBid 1 and that base has isBid 0. ai is
			// the item in asGB with the same non-empty oz. Example: an item with oz A in a base
			// with isBid 1, pointing to a base with isBid 0, gets the designation, quantity, unit
			// and description of that base's item A. Several matches repeat the row; no match
			// leaves the ass columns NULL. The last two joins add the norm link from #tmpNrm and
			// its list entry.
			sqlStatement = sqlStatement + " left outer join tblGaebBase on ID_GaebBase = tblGaebItem.GaebBase_ID" + //
				" left outer join tblGaebBase asGB on asGB.ID_GaebBase = tblGaebBase.GaebBase_ID and asGB.isBid = 0 and tblGaebBase.isBid = 1 " + //
				" left outer join tblGaebItem ai on (tblGaebItem.oz is not null and  tblGaebItem.oz <> '') and " + //
				" ai.oz = tblGaebItem.oz and ai.GaebBase_ID = asGB.ID_GaebBase " + //
				" left join #tmpNrm on #tmpNrm.GaebItem_ID = tblGaebItem.ID_GaebItem " + //
				" left join tblNormList on #tmpNrm.NrmLi_ID = ID_NrmLi ";
			// Appended before the closing drop so that it belongs to the SELECT. Filtering on a
			// tblGaebBase column removes items without a base row, so the left join keeps such
			// items only when addAufGwWhere is false.
			if (addAufGwWhere) sqlStatement += $" where tblGaebBase.AufGw_ID = {eeAufGwPlaceholder}";
			// Removes #tmpNrm once the SELECT has produced its rows, so the session carries no
			// temporary table into the next call.
			sqlStatement += " IF OBJECT_ID(N'tempdb..#tmpNrm', N'U') IS NOT NULL drop table #tmpNrm; ";
			//
			return sqlStatement;
		}


		/// <summary>
		/// Builds a single SELECT of the tblGaebItem columns from the definition, joined to
		/// tblGaebBase, without the temporary table, the matched item or the norm columns.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string sqlStatement = "";
			//
			//-- only to be used when syncing to sql
			DataSet tmpTableDef = fktGetTableDef();
			//
			List<string> lstColumnNames = new List<string>() { "*" };
			if (tmpTableDef.Tables.Contains("Col"))
			{
				lstColumnNames = new List<string>();
				for (int i = 0; i <= tmpTableDef.Tables["Col"].Rows.Count - 1; i++)
				{
					string tmpColumnName = tmpTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (lstColumnNames.Contains(tmpColumnName) == false) lstColumnNames.Add(tmpColumnName);
				}
			}
			//
			sqlStatement = "Select tblGaebItem." + string.Join(", tblGaebItem.", lstColumnNames);
			//
			sqlStatement = sqlStatement ?? "";
			sqlStatement += " from tblGaebItem ";
			//
			sqlStatement = sqlStatement + " left outer join tblGaebBase on ID_GaebBase = tblGaebItem.GaebBase_ID ";
			// The definition lists no AufGw_ID column for tblGaebItem, so this unqualified name is
			// meant to resolve to the column that fktGetSqlQuery reads as tblGaebBase.AufGw_ID.
			if (addAufGwWhere) sqlStatement += $" where AufGw_ID = {eeAufGwPlaceholder}";
			//
			return sqlStatement;
		}

		/// <summary>
		/// Import Definition for table
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			// Row order matters: both queries read Col in insertion order, so adding, removing or
			// moving a Col row here changes which columns they select and in what order. Every Col
			// and Ref row carries the Tab row's ID_Tables value in Tables_ID.
			DataSet output = new zClassDsEmptyTableDef();
			//
			DataRow datarow_tbl = output.Tables["Tab"].NewRow();
			datarow_tbl["TableName"] = "tblGaebItem";
			output.Tables["Tab"].Rows.Add(datarow_tbl);
			//
			DataRow datarow_col = output.Tables["Col"].NewRow();
			// Primary key and the only column here with AutoIncStart and AutoInc; it uses a start
			// of 802000000 where the link table's key uses 1. Both queries join other tables on
			// it.
			datarow_col["ColumnName"] = "ID_GaebItem";
			datarow_col["isPK"] = "True";
			datarow_col["PKname"] = "PK_tblGaebItem";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 10;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["AutoIncStart"] = 802000000;
			datarow_col["AutoInc"] = 1;
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// Non-nullable owner column; the Ref row at the end points it to tblGaebBase, and
			// fktGetSqlQuery joins on it to reach the base and its AufGw_ID.
			datarow_col["ColumnName"] = "GaebBase_ID";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 10;
			datarow_col["isNullable"] = "FALSE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// Nullable parent key. The self-reference at the end points it at ID_GaebItem, so
			// items can nest under other items, and NULL marks an item without a parent.
			datarow_col["ColumnName"] = "GaebItem_ID_parent";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 10;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// isLV, isInfo, isRegion and isPosition are NOT NULL BIT columns with the SQL default
			// text (0), so an insert that omits them stores 0.
			datarow_col["ColumnName"] = "isLV";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isInfo";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isRegion";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isPosition";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// The default is written as 0 without parentheses, unlike the (0) of the BIT and FLOAT
			// columns.
			datarow_col["ColumnName"] = "level";
			datarow_col["ColumnType"] = "INT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "0";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// NOT NULL with no default, so every inserted item must supply a value; idAss below is
			// the nullable counterpart.
			datarow_col["ColumnName"] = "id";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "FALSE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "idAss";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "number";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 100;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// oz is the value the ai join in fktGetSqlQuery matches on. NOT NULL does not exclude
			// an empty string, so that join tests for '' itself before comparing.
			datarow_col["ColumnName"] = "oz";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "FALSE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "trade";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// The designation of the matched item is returned by fktGetSqlQuery as assKb.
			datarow_col["ColumnName"] = "designation";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// description and the six descriptionEP columns use ColumnLength -1, while the other
			// VARCHAR columns use 100 or 200. The description of the matched item is returned as
			// assLt.
			datarow_col["ColumnName"] = "description";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "date";
			datarow_col["ColumnType"] = "DATETIME";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "descriptionEP1";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "descriptionEP2";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "descriptionEP3";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "descriptionEP4";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "descriptionEP5";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "descriptionEP6";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = -1;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// lvSum through grossSum are eight FLOAT columns, each NOT NULL with default (0), so
			// these totals never read as NULL.
			datarow_col["ColumnName"] = "lvSum";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "discountPerc";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "discountAbs";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "afterDiscSum";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "inclusivSum";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "netSum";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "tax";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "grossSum";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// Nullable with no default, so a row without a price holds NULL rather than 0.
			datarow_col["ColumnName"] = "unitPrice";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// The quantity of the matched item is returned by fktGetSqlQuery as assMng.
			datarow_col["ColumnName"] = "quantity";
			datarow_col["ColumnType"] = "FLOAT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// The unit of the matched item is returned by fktGetSqlQuery as assUnit.
			datarow_col["ColumnName"] = "unit";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 100;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "TlNo";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// notAppl, isRefBase and isRefPos follow the same NOT NULL BIT pattern with default
			// (0).
			datarow_col["ColumnName"] = "notAppl";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isRefBase";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isRefPos";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "FALSE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "refID";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 200;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			// From here on, the BIT flags are nullable but still carry default (0). The default
			// fills only omitted columns, so an insert that passes NULL explicitly stores NULL.
			datarow_col["ColumnName"] = "isProvisPos";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "provisToTotal";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isSubDescr";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);
			//
			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "isSplitMng";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);


			datarow_col = output.Tables["Col"].NewRow();
			datarow_col["ColumnName"] = "showSplitMng";
			datarow_col["ColumnType"] = "BIT";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			datarow_col["DefaultValue"] = "(0)";
			output.Tables["Col"].Rows.Add(datarow_col);


			datarow_col = output.Tables["Col"].NewRow();
			// The only VARCHAR column with ColumnLength 0; as the last Col row, it is the last
			// item column in both SELECT lists.
			datarow_col["ColumnName"] = "extendImportData";
			datarow_col["ColumnType"] = "VARCHAR";
			datarow_col["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_col["ColumnLength"] = 0;
			datarow_col["isNullable"] = "TRUE";
			output.Tables["Col"].Rows.Add(datarow_col);


			// The self-reference ties GaebItem_ID_parent to ID_GaebItem in this same table.
			DataRow datarow_ref = output.Tables["Ref"].NewRow();
			datarow_ref["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_ref["ConstraintName"] = "FK_tblGaebItem_tblGaebItem";
			datarow_ref["ColumnName"] = "GaebItem_ID_parent";
			datarow_ref["RefTableName"] = "tblGaebItem";
			datarow_ref["RefColumnName"] = "ID_GaebItem";
			output.Tables["Ref"].Rows.Add(datarow_ref);
			//
			datarow_ref = output.Tables["Ref"].NewRow();
			datarow_ref["Tables_ID"] = datarow_tbl["ID_Tables"];
			datarow_ref["ConstraintName"] = "FK_tblGaebBase_tblGaebItem";
			datarow_ref["ColumnName"] = "GaebBase_ID";
			datarow_ref["RefTableName"] = "tblGaebBase";
			datarow_ref["RefColumnName"] = "ID_GaebBase";
			output.Tables["Ref"].Rows.Add(datarow_ref);
			//
			return output;
		}
	}
}
