/*
 * Describes the tblGaebAdress address table and builds select text over it that can be limited to
 * one AufGw_ID. fktGetTableDef fills a fresh zClassDsEmptyTableDef with an identity key, the
 * required AufGw_ID, optional text fields for names, street, city, postal code, country, contact
 * and banking data, and an optional Firma_ID. It also adds two Ref rows, to tblAuftrGwerk and
 * tblFirma. Both query builders rebuild that set on each call, list its Col rows, and apply the
 * filter directly to the table's own AufGw_ID, without a join.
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
	public static class chk_tblGaebAdress
	{
		/// <summary>
		/// Builds the select for tblGaebAdress. The where clause on AufGw_ID is added only when
		/// addAufGwWhere is set.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// The column list comes from fktGetTableDef, so a column added there appears in the
			// select without changes to this method.
			string _SqlQuery = "";
			DataSet dsDef = fktGetTableDef();
			List<string> listColumns = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				listColumns = new List<string>();
				for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
				{
					string _columnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// A duplicate ColumnName would be skipped here, so each column appears in the
					// select only once.
					if (!listColumns.Contains(_columnName))
						listColumns.Add(_columnName);
				}
			}

			// The Col order gives "Select tblGaebAdress.ID_GaebAdress, tblGaebAdress.AufGw_ID,
			// tblGaebAdress.ID" and continues through tblGaebAdress.Firma_ID.
			_SqlQuery = "Select tblGaebAdress." + string.Join(", tblGaebAdress.", listColumns);
			_SqlQuery = _SqlQuery ?? "";
			_SqlQuery = _SqlQuery + " from tblGaebAdress ";
			// With the default placeholder, the clause reads " where AufGw_ID =  @AufGw", with two
			// spaces because eeAufGwPlaceholder begins with one. The caller must therefore bind
			// @AufGw, not the @AufGwID used by the folder tables.
			if (addAufGwWhere) _SqlQuery = _SqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

			return _SqlQuery;
		}

		/// <summary>
		/// Returns the same text as fktGetSqlQuery, including the filter when it is requested.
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

			_SqlQuery = "Select tblGaebAdress." + string.Join(", tblGaebAdress.", listColumns);
			_SqlQuery = _SqlQuery ?? "";
			_SqlQuery = _SqlQuery + " from tblGaebAdress ";
			if (addAufGwWhere) _SqlQuery = _SqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;

			return _SqlQuery;
		}

		public static System.Data.DataSet fktGetTableDef()
		{
			// A new definition set is built on every call, so changes a caller makes to the
			// returned set do not carry over to later calls.
			System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();

			System.Data.DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblGaebAdress";
			dsTableDef.Tables["Tab"].Rows.Add(drTab);

			System.Data.DataRow drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_GaebAdress";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblGaebAdress";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";
			// This key's identity starts at 804000000 rather than 1 and still steps by 1. The
			// first inserted row gets 804000000 and the next gets 804000001.
			drCol["AutoIncStart"] = 804000000;
			drCol["AutoInc"] = 1;

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			// AufGw_ID is required and is the column the optional where clause filters on. The
			// first Ref row ties it to tblAuftrGwerk.ID_AufGw.
			drCol["ColumnName"] = "AufGw_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// ID is a nullable text column of length 100, separate from the integer key
			// ID_GaebAdress.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// Name1 to Name4 each allow 500 characters and may be null.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Name1";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Name2";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Name3";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Name4";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// Street, City and Country take 500 characters each, and PCode takes 100. All of them
			// are optional.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Street";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "City";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "PCode";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Country";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// Phone and Fax take 100 characters, Email and Bank take 300, and VATID takes 200. All
			// of them are nullable.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Phone";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Fax";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Email";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 300;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Bank";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 300;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "VATID";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 200;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// DvNo holds up to 100 characters, CntryName 500, and CntryType and AcctRecNo 200
			// each.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "DvNo";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "CntryName";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 500;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "CntryType";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 200;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "AcctRecNo";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 200;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			// Firma_ID is the only nullable INT, so an address row may exist without a linked
			// tblFirma row. The second Ref row points it at tblFirma.ID_Firma.
			drCol["ColumnName"] = "Firma_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// The Ref rows name the foreign keys that link this table to tblAuftrGwerk and
			// tblFirma, each through its ID column.
			DataRow drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblGaebAdress";
			drRef["ColumnName"] = "AufGw_ID";
			drRef["RefTableName"] = "tblAuftrGwerk";
			drRef["RefColumnName"] = "ID_AufGw";

			dsTableDef.Tables["Ref"].Rows.Add(drRef);

			drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblFirma_tblGaebAdress";
			drRef["ColumnName"] = "Firma_ID";
			drRef["RefTableName"] = "tblFirma";
			drRef["RefColumnName"] = "ID_Firma";

			dsTableDef.Tables["Ref"].Rows.Add(drRef);

			return dsTableDef;
		}

		/// <summary>
		/// Lists tblAuftrGwerk as this table's reference table.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
		public static string eeAufGwPlaceholder = " @AufGw";
		/// <summary>
		/// Unlike the other tables here, this one sets a description text, "GAEB-Adressen". The
		/// others leave it null.
		/// </summary>
		public static string eeTableNameUserDescription = "GAEB-Adressen";
		public static string eeColumnDefinition = null;

	}
}
