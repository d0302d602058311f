/*
 * Describes the tblBeghg table as metadata rows and builds SELECT text over it. fktGetTableDef
 * fills a new zClassDsEmptyTableDef on each call with one Tab row, a Col row per column and a Ref
 * row per foreign key. Both query builders call it and take their column list from the Col rows,
 * so a column added there appears in both SELECTs. fktGetSqlQuery adds the Ersteller text,
 * optional date parts, the AufGw filter and ordering, while fktGetAlternateSqlQuery selects the
 * bare columns. The public static fields are the only state shared between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
	public static class chk_tblBeghg
	{
		/// <summary>
		/// Every name here also appears as a RefTableName in the reference rows built by
		/// fktGetTableDef. The list is public, static and mutable, so a change by any caller is
		/// seen by all later readers.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>()
        	 { 
             "tblAdres",
             "tblAuftrGwerk",
             "tblPerso",
         };

		/// <summary>
		/// Returns SQL text only and executes nothing. With both defaults it selects all defined
		/// columns plus Ersteller, filtered by the AufGw placeholder and ordered by ZeitwertStart.
		/// The caller must bind a parameter under the name held in eeAufGwPlaceholder.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// Stays empty when no param is given, so the date-part columns are added only for a
			// param whose DataIdTyp is TM.
			var DataIdTyp = "";
			if(param != null)
            {
				DataIdTyp = param.DataIdTyp;
			}

			string eeSqlStr = "";

			var eeTableDef = fktGetTableDef();
			var eeListColumnNames = new List<string>() { "*" };
			// Uses the Col rows as the column list; the star entry remains only if the definition
			// has no Col table.
			if (eeTableDef.Tables.Contains("Col"))
			{
				eeListColumnNames = new List<string>();

				for (int i = 0; i < eeTableDef.Tables["Col"].Rows.Count; i++)
				{
					var eeColumnName = eeTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// Skips repeated names, so a column defined twice is selected once and
					// first-seen order is kept.
					if (!eeListColumnNames.Contains(eeColumnName))
						eeListColumnNames.Add(eeColumnName);
				}
			}

			// Join places the separator only between names, so the literal prefix supplies the
			// first qualifier. This yields Select tblBeghg.ID_Beghg, tblBeghg.Titel and so on
			// through tblBeghg.rowguid.
			eeSqlStr = @"Select tblBeghg."+string.Join(", tblBeghg.", eeListColumnNames);
			// Builds a display value of the form Name, Vorname [FirmaKuerzel]. With the left joins
			// below, a missing person or firm makes the whole concatenation NULL under SQL
			// Server's default null handling.
			eeSqlStr += @" ,tblPerso.[Name] + ', '+tblPerso.Vorname + ' ['+tblFirma.FirmaKuerzel+']' as Ersteller ";

			// Splits ZeitwertStart into Jahr, Monat, Tag and a Zeit value of type time(0), which
			// has no fractional seconds. A NULL ZeitwertStart gives NULL in all four.
			if (DataIdTyp != null && DataIdTyp == "TM")
			{
				eeSqlStr += @" ,YEAR(ZeitwertStart) as Jahr, MONTH(ZeitwertStart) as Monat, DAY(ZeitwertStart) as Tag , CONVERT(time(0),ZeitwertStart,0) as Zeit ";
			}

			eeSqlStr += " from tblBeghg ";
			// The join columns are unqualified, so each must exist in only one joined table, or
			// SQL Server rejects the query as ambiguous. Left joins keep every tblBeghg row, even
			// without a matching person or firm.
			eeSqlStr += " left join tblPerso on ID_Perso = Perso_ID "
					 + "  left join tblFirma on ID_Firma = Firma_ID";


			// Appends the placeholder name, not a value. When addAufGwWhere is false, all rows are
			// returned.
			if (addAufGwWhere)
				eeSqlStr += @" where AufGw_ID = " + eeAufGwPlaceholder;

			// Must stay after the optional where clause, because SQL requires ORDER BY to follow
			// WHERE.
			eeSqlStr += " order by ZeitwertStart ";

			return eeSqlStr;
		}

		/// <summary>
		/// Selects only the defined tblBeghg columns, with no joins, filter or ordering. Neither
		/// argument changes the text.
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

			eeSqlStr = @"Select tblBeghg." + string.Join(", tblBeghg.", eeListColumnNames);

			eeSqlStr += @" from tblBeghg ";
				
			return eeSqlStr;
		}

		/// <summary>
		/// Builds a new DataSet on every call, so callers may change the result freely. The order
		/// in which Col rows are added sets the column order in both SELECTs.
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
			eeRowTable["TableName"] = "tblBeghg";
			eeTableDef.Tables["Tab"].Rows.Add(eeRowTable);

			// --------------------------
			// spalten liste
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ID_Beghg";
			eeRowEntry["isPK"] = "TRUE";
			eeRowEntry["PKname"] = "PK_tblBeghg";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			// Links the column to the table row through that row's ID_Tables value, read after the
			// row was added to Tab. Every Col and Ref row below copies the same value.
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Titel";
			eeRowEntry["ColumnType"] = "VARCHAR";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 100;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ZeitwertStart";
			eeRowEntry["ColumnType"] = "SMALLDATETIME";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "TRUE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "ZeitwertEnde";
			eeRowEntry["ColumnType"] = "SMALLDATETIME";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "TRUE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Beschreibung";
			eeRowEntry["ColumnType"] = "VARCHAR";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 5000;
			eeRowEntry["isNullable"] = "TRUE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "AufGw_ID";
			eeRowEntry["ColumnType"] = "INT";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 10;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Adres_ID";
			eeRowEntry["ColumnType"] = "INT";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 10;
			eeRowEntry["isNullable"] = "TRUE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "Perso_ID";
			eeRowEntry["ColumnType"] = "INT";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 10;
			eeRowEntry["isNullable"] = "FALSE";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "WeSta_ID";
			eeRowEntry["ColumnType"] = "INT";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 10;
			eeRowEntry["isNullable"] = "True";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Col"].NewRow();
			eeRowEntry["ColumnName"] = "rowguid";
			eeRowEntry["ColumnType"] = "UNIQUEIDENTIFIER";
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ColumnLength"] = 0;
			eeRowEntry["isNullable"] = "False";
			// Stored as SQL expression text with its parentheses, not as a value.
			eeRowEntry["DefaultValue"] = "(newsequentialid())";
			eeTableDef.Tables["Col"].Rows.Add(eeRowEntry);

			// --------------------------
			// referenzen
			// --------------------------
			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			// Each Ref row ties a local column to a referenced table and column under a constraint
			// name; four are added here.
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghg_tblAdres";
			eeRowEntry["ColumnName"] = "Adres_ID";
			eeRowEntry["RefTableName"] = "tblAdres";
			eeRowEntry["RefColumnName"] = "ID_Adres";
			eeTableDef.Tables["Ref"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghg_tblAuftrGwerk";
			eeRowEntry["ColumnName"] = "AufGw_ID";
			eeRowEntry["RefTableName"] = "tblAuftrGwerk";
			eeRowEntry["RefColumnName"] = "ID_AufGw";
			eeTableDef.Tables["Ref"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghg_tblPerso";
			eeRowEntry["ColumnName"] = "Perso_ID";
			eeRowEntry["RefTableName"] = "tblPerso";
			eeRowEntry["RefColumnName"] = "ID_Perso";
			eeTableDef.Tables["Ref"].Rows.Add(eeRowEntry);

			eeRowEntry = eeTableDef.Tables["Ref"].NewRow();
			eeRowEntry["Tables_ID"] = eeRowTable["ID_Tables"];
			eeRowEntry["ConstraintName"] = "FK_tblBeghg_tblWebStatu";
			eeRowEntry["ColumnName"] = "WeSta_ID";
			eeRowEntry["RefTableName"] = "tblWebStatu";
			eeRowEntry["RefColumnName"] = "ID_WeSta";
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
