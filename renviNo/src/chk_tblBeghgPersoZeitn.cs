/*
 * Describes the tblBeghgPersoZeitn table of time values and builds SELECT text over it.
 * fktGetTableDef is rebuilt per call, and its Col rows give the selected columns. To filter by
 * AufGw_ID, both query builders inner join two levels up, through tblBeghgPerso to tblBeghg. The
 * two builders produce identical text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;


namespace renviNo
{
	public static class chk_tblBeghgPersoZeitn
	{
		public static List<string> eeListReferenceTables = new List<string>()
        	 { 
             "",
         };

		/// <summary>
		/// The inner joins drop rows whose BegPe_ID, or the parent's Beghg_ID, has no match. The
		/// join names are unqualified, so each must be defined by only one joined table. The
		/// definitions in these classes place ID_BegPe, BegPe_ID, ID_Beghg and Beghg_ID in distinct
		/// tables.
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

			// This yields Select tblBeghgPersoZeitn.ID_BePeZ, tblBeghgPersoZeitn.BegPe_ID and so
			// on through tblBeghgPersoZeitn.rowguid.
			eeSqlStr = @"Select tblBeghgPersoZeitn." + string.Join(", tblBeghgPersoZeitn.", eeListColumnNames);
			// AufGw_ID is taken from tblBeghg, two joins away, which lets each time row be
			// filtered by it.
			eeSqlStr += @" , AufGw_ID ";

			eeSqlStr += " from tblBeghgPersoZeitn ";
			eeSqlStr += " join tblBeghgPerso on ID_BegPe = BegPe_ID " +
						" join tblBeghg on ID_Beghg = Beghg_ID ";

			if (addAufGwWhere)
				eeSqlStr += @" where AufGw_ID = " + eeAufGwPlaceholder;

			return eeSqlStr;
		}

		/// <summary>
		/// Builds exactly the same text as fktGetSqlQuery for the same arguments.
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

			eeSqlStr = @"Select tblBeghgPersoZeitn." + string.Join(", tblBeghgPersoZeitn.", eeListColumnNames);
			eeSqlStr += @" , AufGw_ID ";

			eeSqlStr += " from tblBeghgPersoZeitn ";
			eeSqlStr += " join tblBeghgPerso on ID_BegPe = BegPe_ID " +
						" join tblBeghg on ID_Beghg = Beghg_ID ";

			if (addAufGwWhere)
				eeSqlStr += @" where AufGw_ID = " + eeAufGwPlaceholder;
				
			return eeSqlStr;
		}


		/// <summary>
		/// Defines five columns and adds no Ref rows. ZeitwertVon and ZeitwertBis are nullable
		/// SMALLDATETIME, and the tblBeghgPerso queries read them through their left join.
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
			eeRowTable["TableName"] = "tblBeghgPersoZeitn";
			eeTableDef.Tables["Tab"].Rows.Add(eeRowTable);

			// --------------------------
			// spalten liste
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ID_BePeZ";
			eeRowEntry["isPK"] = "TRUE";
			eeRowEntry["PKname"] = "PK__tblBeghg__45CA52287887F426";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "BegPe_ID";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ZeitwertVon";
			eeRowEntry["ColumnType"] = "SMALLDATETIME";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "TRUE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ZeitwertBis";
			eeRowEntry["ColumnType"] = "SMALLDATETIME";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "TRUE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "rowguid";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			return eeTableDef;
		}

		//standard syntax Name des Platzhalters in der Abfrage
		public static string eeAufGwPlaceholder = "@AufGwID";

		//optional : eine alternate TABLE Name
		public static string eeTableNameUserDescription = null;

		public static string eeColumnDefinition = null;
	}
}
