/*
 * Describes the tblBeghgPerso table, which links a tblPerso row to a tblBeghg row, and builds
 * SELECT text over it. fktGetTableDef is rebuilt per call, and its Col rows give the selected
 * columns. Both query builders join tblBeghg to reach AufGw_ID for the filter and left join
 * tblBeghgPersoZeitn for optional time values. fktGetSqlQuery also adds a person display text, a
 * needTime flag and a constant label.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
	public static class chk_tblBeghgPerso
	{
		public static List<string> eeListReferenceTables = new List<string>()
        	 { 
             "tblBeghg",
             "tblPerso",
         };

		/// <summary>
		/// Returns SQL text without ORDER BY. Each tblBeghgPerso row appears once per matching
		/// tblBeghgPersoZeitn row, or once with NULL times when none matches.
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

			eeSqlStr = @"Select tblBeghgPerso." + string.Join(", tblBeghgPerso.", eeListColumnNames);
			// needTime is 1 when a time row was joined and 0 otherwise, and bisTxt holds the
			// constant text bis on every row. Person uses the same Name, Vorname [FirmaKuerzel]
			// form as Ersteller in chk_tblBeghg and becomes NULL if the person or firm is missing.
			eeSqlStr += @" , AufGw_ID, tblBeghgPersoZeitn.ZeitwertVon, tblBeghgPersoZeitn.ZeitwertBis " +
						@" ,tblPerso.[Name] + ', ' + tblPerso.Vorname + ' [' + tblFirma.FirmaKuerzel + ']' as Person " +
						@" ,(cast((case when ID_BePeZ IS null then 0 else 1 end) as bit)) as needTime, 'bis' as bisTxt ";

			eeSqlStr += " from tblBeghgPerso ";
			// Perso_ID is qualified because tblBeghg, as defined in chk_tblBeghg, also has a
			// Perso_ID column; unqualified, the name would be ambiguous.
			eeSqlStr += @" join tblBeghg on ID_Beghg = Beghg_ID " +
						" left join tblPerso on ID_Perso = tblBeghgPerso.Perso_ID " +
						" left join tblFirma on ID_Firma = Firma_ID " +
						" left join tblBeghgPersoZeitn on ID_BegPe = BegPe_ID ";


			// AufGw_ID resolves to tblBeghg, since tblBeghgPerso defines no such column.
			if (addAufGwWhere)
				eeSqlStr += @" where AufGw_ID = " + eeAufGwPlaceholder;

			return eeSqlStr;
		}

		/// <summary>
		/// Returns the same rows and filter without the person, firm and derived columns.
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

			eeSqlStr = @"Select tblBeghgPerso." + string.Join(", tblBeghgPerso.", eeListColumnNames);
			eeSqlStr += @" , AufGw_ID, tblBeghgPersoZeitn.ZeitwertVon, tblBeghgPersoZeitn.ZeitwertBis  " ;

			eeSqlStr += " from tblBeghgPerso ";
			eeSqlStr += @" join tblBeghg on ID_Beghg = Beghg_ID "+
						" left join tblBeghgPersoZeitn on ID_BegPe = BegPe_ID ";


			if (addAufGwWhere)
				eeSqlStr += @" where AufGw_ID = " + eeAufGwPlaceholder;
				
			return eeSqlStr;
		}

		/// <summary>
		/// Defines four columns. Perso_ID is an INT of length 10, while the other identifiers are
		/// UNIQUEIDENTIFIER.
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
			eeRowTable["TableName"] = "tblBeghgPerso";
			eeTableDef.Tables["Tab"].Rows.Add(eeRowTable);

			// --------------------------
			// spalten liste
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ID_BegPe";
			eeRowEntry["isPK"] = "TRUE";
			eeRowEntry["PKname"] = "PK_tblBeghgPerso";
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
			eeRowEntry["ColumnName"] = "Perso_ID";
			eeRowEntry["ColumnType"] = "INT";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 10;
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

			// --------------------------
			// referenzen
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			// Two references follow, to tblBeghg.ID_Beghg and tblPerso.ID_Perso, the same keys the
			// joins in fktGetSqlQuery use.
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghgPerso_tblBeghg";
			eeRowEntry["ColumnName"] = "Beghg_ID";
			eeRowEntry["RefTableName"] = "tblBeghg";
			eeRowEntry["RefColumnName"] = "ID_Beghg";
			eeTableDef.Tables["Ref"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghgPerso_tblPerso";
			eeRowEntry["ColumnName"] = "Perso_ID";
			eeRowEntry["RefTableName"] = "tblPerso";
			eeRowEntry["RefColumnName"] = "ID_Perso";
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
