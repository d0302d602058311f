/*
 * Builds SELECT statements for the tblDvCon table and describes that table's columns and foreign
 * keys as a table-definition DataSet. Both query methods call fktGetTableDef and read its Col
 * rows, so the column order in every generated SELECT follows the order in which columns are added
 * there. fktGetSqlQuery extends the select list, FROM part and WHERE part when param.DataIdTyp is
 * one of three special keys; otherwise it filters by AufGw_ID through the placeholder in
 * eeAufGwPlaceholder. The placeholder is written into the SQL text as is; no value is bound here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
	public static class chk_tblDvCon
	{
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// This is the standard function getting the SELECT clause. Has been defined once to be now available to other function.

			//list of all SQL queries, which does not fit to the normal, with the entity  as WhereClause-Parameter --> therefore you should create new list for other SQLs
			object xId = null;
			// Stays null when param is null, which skips every special branch below and leaves
			// only the optional AufGw_ID filter.
			string DefinedSQLSelect = null;
			if(param != null)
			{
				xId = param.Data_ID;
				DefinedSQLSelect = param.DataIdTyp;
			}
			// Only these three DataIdTyp values add columns, joins or filters; any other value,
			// including an empty string, gets the plain query.
			List<string> SpecialListSQL = new List<string>() { "BGB", "PdfAnot", "pastLoadCon"  };
		

			string retVal = "";
			DataSet ds = fktGetTableDef();
			List<string> lCols = new List<string> { "*" };
			if (ds.Tables.Contains("Col"))
			{
				lCols = new List<string>();
				for (int iRows = 0; iRows <= (ds.Tables["Col"].Rows.Count - 1) ; iRows++)
				{
					string tmpColName = ds.Tables["Col"].Rows[iRows]["ColumnName"].ToString();
					// Each column name goes in once even if the definition repeated it; the check
					// is an exact, case-sensitive match.
					if (!lCols.Contains(tmpColName))
						lCols.Add(tmpColName);
				}
			}

			// Hold the selected column table names. 
			// Is initialized with a * for "select all". Maybe it's not a good idea, but should be no problem since * should be not in an attribute...
			retVal = "Select tblDvCon." + String.Join(", tblDvCon.", lCols);

			//* special sql definitions... add the needed attributes for the SQL source */
			if(DefinedSQLSelect != null & SpecialListSQL.Contains(DefinedSQLSelect))
			{
				// Beghg_ID and inFormular are unqualified and resolve only through the
				// tblDvConBeghg join added after the FROM.
				if(DefinedSQLSelect == "BGB")
				{
					//morph BGB define spezial select..
					retVal += ", Beghg_ID, inFormular ";
				}
				else if(DefinedSQLSelect == "PdfAnot")
				{
					// These columns name tblZchng and tblDvConStkLs, which exist only through the
					// joins added at the PdfAnot branch further down. inStk is 'ja' when the left
					// join found a tblDvConStkLs row; xlsDok is 'ja' when Zusatztext contains XLS,
					// since CHARINDEX returns 0 when the text is not found.
					retVal += " ,tblZchng.BauGr_ID, tblZchng.Cuben_ID ,  (case when tblDvConStkLs.StkLs_ID is null then 'nein' else 'ja' end) as inStk,  (case when (CHARINDEX('XLS',Zusatztext)>0) then 'ja' else 'nein' end) as xlsDok ";
                }
                else if(DefinedSQLSelect == "pastLoadCon")
                {
                    // Returns KenZi_ID a second time under the alias oriKenZi, next to the normal
                    // tblDvCon.KenZi_ID column.
                    retVal += " , tblDvCon.KenZi_ID as oriKenZi " ;
                }
            }

			
			// The FROM is appended only after all select extras, so any extra column must be added
			// above this step.
			retVal += " from tblDvCon ";

			/* special sql restrictings... */
            /* add the needed attributes for the SQL source */
			if ((DefinedSQLSelect != null) && SpecialListSQL.Contains(DefinedSQLSelect))
			{
				// BGB joins on ID_DvCon = DvCon_ID. With a Data_ID the filter is Beghg_ID compared
				// as a quoted string with single quotes doubled, so a'b becomes where Beghg_ID =
				// 'a''b'; addAufGwWhere is then ignored. Without a Data_ID the AufGw_ID filter is
				// used if requested.
				if(DefinedSQLSelect == "BGB")
				{
					//morph BGB define spezial select..
					retVal += " join tblDvConBeghg on ID_DvCon = DvCon_ID " ;
                    //* spezial statement for BGB, if we have extra conditions */
                    if (xId != null)
						retVal = retVal + " where Beghg_ID = '" + ((xId != null) ? xId.ToString().Replace("'", "''") : null) + "' ";
					else if(addAufGwWhere)
						retVal = retVal + " where AufGw_ID = " + eeAufGwPlaceholder;
				}
				else if(DefinedSQLSelect == "PdfAnot")
				{
					// This WHERE is always present, so the AufGw_ID condition below is attached
					// with "and" and qualified with tblDvCon instead of starting its own WHERE.
					retVal += " inner join tblZchng on tblZchng.DvCon_ID = ID_DvCon  left outer join tblDvConStkLs on tblDvConStkLs.DvCon_ID = ID_DvCon  where  AktivCont = 1 ";
					if(addAufGwWhere)
						retVal = retVal + " and tblDvCon.AufGw_ID = " + eeAufGwPlaceholder;

					// The ORDER BY is appended last because it must follow every WHERE condition.
					retVal += " order by tblDvCon.Bezeichnung, tblDvCon.Revision ";
                }
                else if(DefinedSQLSelect == "pastLoadCon")
                {
                    // Ignores both Data_ID and addAufGwWhere; the list of IDs comes from an
                    // @InDvConID parameter placed inside IN (...).
                    retVal += " where ID_DvCon in (@InDvConID) " ;
                }
				else if(addAufGwWhere)
					retVal = retVal + " where AufGw_ID = " + eeAufGwPlaceholder;
            }
			else if(addAufGwWhere)
				retVal = retVal + " where AufGw_ID = " + eeAufGwPlaceholder;

			return retVal;
		}
		
		/// <summary>
		/// Uses the same column list as fktGetSqlQuery but never reads param, so no special joins
		/// apply; only the optional AufGw_ID filter is added.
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
			retVal = "Select tblDvCon." + String.Join(", tblDvCon.", lCols);
			retVal = retVal ?? "";
			retVal += " from tblDvCon ";
			retVal = retVal ?? "";
			if (addAufGwWhere)
				retVal = retVal + " where AufGw_ID = " + eeAufGwPlaceholder;
			return retVal;
		}

		/// <summary>
		/// Fills a zClassDsEmptyTableDef, read here through its Tab, Col and Ref tables, with one
		/// Tab row, one Col row per column and one Ref row per foreign key. Every Col and Ref row
		/// copies the Tab row's ID_Tables value into Tables_ID, which links them to that table row.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet retVal = new zClassDsEmptyTableDef();
			DataRow nr = retVal.Tables["Tab"].NewRow();
			nr["TableName"] = "tblDvCon";
			retVal.Tables["Tab"].Rows.Add(nr);

			// Flags such as isPK and isNullable are stored as the strings "True" and "False", and
			// ColumnLength is 0 for types without a length.
			DataRow nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "ID_DvCon";
			nrc["isPK"] = "True";
			nrc["PKname"] = "PK_tblDvCon";
			nrc["ColumnType"] = "UNIQUEIDENTIFIER";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "False";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Bezeichnung";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 500;
			nrc["isNullable"] = "False";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Revision";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 3;
			nrc["isNullable"] = "True";
			// DefaultValue holds SQL Server default expressions as text, in the parenthesised
			// form, such as ('00') here and ((0)) for AktivCont.
			nrc["DefaultValue"] = "('00')";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "RevText";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 500;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "AufGw_ID";
			nrc["ColumnType"] = "INT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 10;
			nrc["isNullable"] = "False";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "EloAr_ID";
			nrc["ColumnType"] = "INT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 10;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Bemerkung";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 5000;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Zusatztext";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 1000;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "AktivCont";
			nrc["ColumnType"] = "BIT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "False";
			nrc["DefaultValue"] = "((0))";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Perso_ID";
			nrc["ColumnType"] = "INT";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 10;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "Datum";
			nrc["ColumnType"] = "SMALLDATETIME";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "KenZi_ID";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 10;
			nrc["isNullable"] = "False";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "rowguid";
			nrc["ColumnType"] = "UNIQUEIDENTIFIER";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "False";
			// newsequentialid() lets the database fill rowguid, so the column is non-nullable
			// without the code supplying a value.
			nrc["DefaultValue"] = "(newsequentialid())";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "DCC";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 100;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "KKS";
			nrc["ColumnType"] = "VARCHAR";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 50;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);
			nrc = retVal.Tables["Col"].NewRow();
			nrc["ColumnName"] = "MessageDatum";
			nrc["ColumnType"] = "SMALLDATETIME";
			nrc["Tables_ID"] = nr["ID_Tables"];
			nrc["ColumnLength"] = 0;
			nrc["isNullable"] = "True";
			retVal.Tables["Col"].Rows.Add(nrc);

			// Each Ref row records one foreign key: the local ColumnName and the RefTableName and
			// RefColumnName it points to.
			DataRow nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK_tblDvCon_tblKenZi";
			nrRef["ColumnName"] = "KenZi_ID";
			nrRef["RefTableName"] = "tblKenZi";
			nrRef["RefColumnName"] = "ID_KenZi";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK_tblDvCon_tblAuftrGwerk";
			nrRef["ColumnName"] = "AufGw_ID";
			nrRef["RefTableName"] = "tblAuftrGwerk";
			nrRef["RefColumnName"] = "ID_AufGw";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK_tblDvCon_tblEloAr";
			nrRef["ColumnName"] = "EloAr_ID";
			nrRef["RefTableName"] = "tblEloAr";
			nrRef["RefColumnName"] = "ID_EloAr";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			nrRef = retVal.Tables["Ref"].NewRow();
			nrRef["Tables_ID"] = nr["ID_Tables"];
			nrRef["ConstraintName"] = "FK_tblDvCon_tblPerso";
			nrRef["ColumnName"] = "Perso_ID";
			nrRef["RefTableName"] = "tblPerso";
			nrRef["RefColumnName"] = "ID_Perso";
			retVal.Tables["Ref"].Rows.Add(nrRef);

			return retVal;
		}

		/// <summary>
		/// Names tblDcArt as well as the four tables that have Ref rows above.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string> { "tblKenZi", "tblAuftrGwerk", "tblEloAr", "tblPerso", "tblDcArt" };
		/// <summary>
		/// Both query methods insert this text directly into their WHERE clauses, so the parameter
		/// supplied with the query must use the same name.
		/// </summary>
		public static string eeAufGwPlaceholder = "@AufGwID";

		//User defined
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
