/*
 * Describes the tblDvDok table for the check and import-export code and builds SELECT strings for
 * it. fktGetTableDef returns a fresh dataset with one table row, 28 column rows and 12 foreign-key
 * rows. Both query builders take their column list from that dataset, so a column added or removed
 * there changes both SELECT strings. fktGetSqlQuery joins the type table and picks its filter from
 * the optional parameter; fktGetAlternateSqlQuery returns a plain select. No SQL is run here: the
 * placeholders @AufGwID and @InDvConID stay in the text for the caller to bind.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace renviNo
{
	/// <summary>
	/// All members are static. The only shared state is the public fields after fktGetTableDef, and
	/// each query build reads those fields again, so a change to one of them affects every string
	/// built afterwards.
	/// </summary>
	public static class chk_tblDvDok
	 {
		/// <summary>
		/// Diese Methode liefert den Sql-Query zurück.
		/// </summary>
		/// <param name="addAufGwWhere">gibt an ob im Query die Einschränkung auf die eeAufGwPlaceholder-Variable angehängt werden soll. Default = true</param>
		/// <param name="param">Übergabe von Parametern für den Sql-Query (DataIdTyp wählt einen alternativen Join aus)</param>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// Only DataIdTyp decides the branch below. When param is null both locals stay null,
			// and the query takes the standard AufGw filter path.
			object param_Data_ID = null;
			string param_DataIdTyp = null;
			if (param != null)
			{
				param_Data_ID = param.Data_ID;
				param_DataIdTyp = param.DataIdTyp;
			};
			
			// contains all configurations that needs an alternative description for the "joins"
			List<string> joinParameterList = new List<string>() {
					"PdfAnot",
					"pastLoadCon"
				};
			
				            
			string fktGetSqlQuery = "";

            // The table definition is rebuilt on every call. Because the select list is read from
            // it, the query always names exactly the columns defined in fktGetTableDef.
            DataSet dstableDef = fktGetTableDef();

            // The "*" default is replaced only when a Col table exists. Without one, string.Join
            // on the single entry gives "Select tblDvDok.*".
            List<string> listDiffColumns = new List<string>() {"*"};
            if (dstableDef.Tables.Contains("Col"))
            {
                listDiffColumns = new List<string>();
                // Col rows are read in insertion order, so the select list keeps the order of
                // fktGetTableDef. A name that appears twice is added only once, which keeps
                // duplicate column names out of the SQL.
                for (int i = 0; i < dstableDef.Tables["Col"].Rows.Count; i++)
                {
                    string currentColumnName = dstableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listDiffColumns.Contains(currentColumnName))
                    {
                        listDiffColumns.Add(currentColumnName);
                    }
                }
            }
					
				
            // string.Join puts the table prefix between names and the literal supplies it before
            // the first name. For example, ["ID_DvDok","DvCon_ID"] becomes "Select
            // tblDvDok.ID_DvDok, tblDvDok.DvCon_ID".
            fktGetSqlQuery = "Select tblDvDok." + string.Join(", tblDvDok.", listDiffColumns);

            // Typ is the only selected column that does not come from tblDvDok. It is qualified
            // because the alias-free select would otherwise depend on which joined table owns the
            // name.
            fktGetSqlQuery += " ,tblDcTyp.Typ ";
					
				
			fktGetSqlQuery += " from tblDvDok ";

			// A left outer join is used because DcTyp_ID is declared nullable. Documents without a
			// type are still returned, with Typ as NULL.
			fktGetSqlQuery += " left outer join tblDcTyp on ID_DcTyp = DcTyp_ID ";

			// when an alternative where-parameter is given (behind join) then the specific case is executed
			if(param_DataIdTyp != null && joinParameterList.Contains(param_DataIdTyp))
			{
				// The switch is reached only for the values listed in joinParameterList. Any other
				// DataIdTyp, including null, falls to the else branch and behaves as if no
				// parameter had been passed.
				switch (param_DataIdTyp) {
					case "PdfAnot":
						// The inner join on tblZchng drops documents whose container has no
						// matching tblZchng row. Because this text already opens the WHERE clause
						// with AktivCont = 1, the AufGw filter below is attached with "and" rather
						// than "where".
						fktGetSqlQuery += " left outer join tblDvCon on ID_DvCon = DvCon_ID  inner join tblZchng on ID_DvCon = tblZchng.DvCon_ID  where AktivCont = 1 ";
						// only add standard Where when defined
						if(addAufGwWhere )
							fktGetSqlQuery = fktGetSqlQuery + " and tblDvDok.AufGw_ID = " + eeAufGwPlaceholder;
						// ORDER BY is appended after the optional AufGw condition because SQL
						// requires it to follow WHERE. With the filter, the branch ends "... where
						// AktivCont = 1  and tblDvDok.AufGw_ID = @AufGwID order by Dateiname,
						// tblDcTyp.Typ ".
						fktGetSqlQuery += " order by Dateiname, tblDcTyp.Typ ";
						break;
					case "pastLoadCon":
						// This branch never reads addAufGwWhere, so the result has no AufGw filter
						// and no ordering. The caller must bind @InDvConID to the list of
						// container IDs.
						fktGetSqlQuery += " where DvCon_ID in (@InDvConID) ";
						break;
				}
			}
			else
			{
				// only add standard Where when defined
				if(addAufGwWhere )
					fktGetSqlQuery = fktGetSqlQuery + " where tblDvDok.AufGw_ID = " + eeAufGwPlaceholder;
			}				
			// A call with no arguments returns "Select tblDvDok.ID_DvDok, ... ,tblDcTyp.Typ  from
			// tblDvDok  left outer join tblDcTyp on ID_DcTyp = DcTyp_ID  where tblDvDok.AufGw_ID =
			// @AufGwID". With addAufGwWhere set to false the string ends after the join.
			return fktGetSqlQuery;
		}
		
		/// <summary>
		/// Diese Methode liefert den alternativen Sql-Query zurück.
		/// </summary>
		/// <param name="addAufGwWhere">gibt an ob im Query die Einschränkung auf die eeAufGwPlaceholder-Variable angehängt werden soll. Default = true</param>
		/// <param name="param">Übergabe von Parametern für den Sql-Query (wird hier nicht ausgewertet)</param>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			// The column list is the same as in fktGetSqlQuery. This version has no tblDcTyp join
			// and no Typ column, and param is never read.
			string fktGetAlternateSqlQuery = "";
            
            DataSet dstableDef = fktGetTableDef();

            List<string> listDiffColumns = new List<string>() {"*"};
            if (dstableDef.Tables.Contains("Col"))
            {
                listDiffColumns = new List<string>();
                for (int i = 0; i < dstableDef.Tables["Col"].Rows.Count; i++)
                {
                    string currentColumnName = dstableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!listDiffColumns.Contains(currentColumnName))
                    {
                        listDiffColumns.Add(currentColumnName);
                    }
                }
            }

            // The same string.Join prefixing is applied here, so the two queries differ only in
            // the parts added after the select list.
            fktGetAlternateSqlQuery = "Select tblDvDok." + string.Join(", tblDvDok.", listDiffColumns);
        
            fktGetAlternateSqlQuery = fktGetAlternateSqlQuery ?? "";
					
				
			fktGetAlternateSqlQuery += " from tblDvDok ";

			fktGetAlternateSqlQuery = fktGetAlternateSqlQuery ?? "";
					
			// only add standard Where when defined
			if(addAufGwWhere )
				fktGetAlternateSqlQuery = fktGetAlternateSqlQuery + " where AufGw_ID = " + eeAufGwPlaceholder;
			// The filter here names AufGw_ID without a table prefix. That works because tblDvDok
			// is the only table in the FROM clause.
			return fktGetAlternateSqlQuery;
		}
		
		/// <summary>
		/// Diese Methode gibt ein Dataset mit allen Elementen der Tabellendefinition zurück, welche von den Check-Methoden benötigt werden
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			// Each call creates a new dataset. Callers may change the returned rows without
			// affecting later calls, and both query builders rebuild it every time.
			DataSet d = new zClassDsEmptyTableDef();
			
			// The table row is added first. Every Col and Ref row below copies its ID_Tables value
			// into Tables_ID, which ties all of them to this one table.
			DataRow dr = d.Tables["Tab"].NewRow();
			dr["TableName"] = "tblDvDok";
			d.Tables["Tab"].Rows.Add(dr);
			
			
			// Spaltenname ID_DvDok
			DataRow dr_ID_DvDok = d.Tables["Col"].NewRow();
			// This is the only column marked as primary key. The flag fields isPK and isNullable
			// are stored as the strings "True" and "False", not as booleans.
			dr_ID_DvDok["ColumnName"] = "ID_DvDok";
			dr_ID_DvDok["isPK"] = "True";
			dr_ID_DvDok["PKname"] = "PK_tblDvDok";
			dr_ID_DvDok["ColumnType"] = "UNIQUEIDENTIFIER";
			dr_ID_DvDok["Tables_ID"] = dr["ID_Tables"];
			// ColumnLength is 0 for types without a size, such as UNIQUEIDENTIFIER, SMALLDATETIME,
			// BIT and FLOAT. It is 10 for INT columns and the declared size for VARCHAR columns.
			dr_ID_DvDok["ColumnLength"] = 0;
			dr_ID_DvDok["isNullable"] = "False";
			d.Tables["Col"].Rows.Add(dr_ID_DvDok);

			// Spaltenname DvCon_ID
			DataRow dr_DvCon_ID = d.Tables["Col"].NewRow();
			// DvCon_ID is not nullable. It is both the join key in the PdfAnot query and the
			// column filtered by @InDvConID in the pastLoadCon query.
			dr_DvCon_ID["ColumnName"] = "DvCon_ID";
			dr_DvCon_ID["ColumnType"] = "UNIQUEIDENTIFIER";
			dr_DvCon_ID["Tables_ID"] = dr["ID_Tables"];
			dr_DvCon_ID["ColumnLength"] = 0;
			dr_DvCon_ID["isNullable"] = "False";
			d.Tables["Col"].Rows.Add(dr_DvCon_ID);

			// Spaltenname AufGw_ID
			DataRow dr_AufGw_ID = d.Tables["Col"].NewRow();
			// AufGw_ID is not nullable and is the column the standard @AufGwID filter compares
			// against.
			dr_AufGw_ID["ColumnName"] = "AufGw_ID";
			dr_AufGw_ID["ColumnType"] = "INT";
			dr_AufGw_ID["Tables_ID"] = dr["ID_Tables"];
			dr_AufGw_ID["ColumnLength"] = 10;
			dr_AufGw_ID["isNullable"] = "False";
			d.Tables["Col"].Rows.Add(dr_AufGw_ID);

			// Spaltenname DcTyp_ID
			DataRow dr_DcTyp_ID = d.Tables["Col"].NewRow();
			// DcTyp_ID is nullable, which is why fktGetSqlQuery reaches tblDcTyp through a left
			// outer join.
			dr_DcTyp_ID["ColumnName"] = "DcTyp_ID";
			dr_DcTyp_ID["ColumnType"] = "INT";
			dr_DcTyp_ID["Tables_ID"] = dr["ID_Tables"];
			dr_DcTyp_ID["ColumnLength"] = 10;
			dr_DcTyp_ID["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_DcTyp_ID);

			// Spaltenname Einstelldatum
			DataRow dr_Einstelldatum = d.Tables["Col"].NewRow();
			dr_Einstelldatum["ColumnName"] = "Einstelldatum";
			dr_Einstelldatum["ColumnType"] = "SMALLDATETIME";
			dr_Einstelldatum["Tables_ID"] = dr["ID_Tables"];
			dr_Einstelldatum["ColumnLength"] = 0;
			dr_Einstelldatum["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Einstelldatum);

			// Spaltenname Scanr_ID
			DataRow dr_Scanr_ID = d.Tables["Col"].NewRow();
			dr_Scanr_ID["ColumnName"] = "Scanr_ID";
			dr_Scanr_ID["ColumnType"] = "INT";
			dr_Scanr_ID["Tables_ID"] = dr["ID_Tables"];
			dr_Scanr_ID["ColumnLength"] = 10;
			dr_Scanr_ID["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Scanr_ID);

			// Spaltenname Perso_ID
			DataRow dr_Perso_ID = d.Tables["Col"].NewRow();
			dr_Perso_ID["ColumnName"] = "Perso_ID";
			dr_Perso_ID["ColumnType"] = "INT";
			dr_Perso_ID["Tables_ID"] = dr["ID_Tables"];
			dr_Perso_ID["ColumnLength"] = 10;
			dr_Perso_ID["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Perso_ID);

			// Spaltenname WeSta_ID_Dok
			DataRow dr_WeSta_ID_Dok = d.Tables["Col"].NewRow();
			dr_WeSta_ID_Dok["ColumnName"] = "WeSta_ID_Dok";
			dr_WeSta_ID_Dok["ColumnType"] = "INT";
			dr_WeSta_ID_Dok["Tables_ID"] = dr["ID_Tables"];
			dr_WeSta_ID_Dok["ColumnLength"] = 10;
			dr_WeSta_ID_Dok["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_WeSta_ID_Dok);

			// Spaltenname Barcode
			DataRow dr_Barcode = d.Tables["Col"].NewRow();
			dr_Barcode["ColumnName"] = "Barcode";
			// VARCHAR sizes vary per column. For example, Barcode is 50, Pfad is 2000 and
			// Dateiname is 1000.
			dr_Barcode["ColumnType"] = "VARCHAR";
			dr_Barcode["Tables_ID"] = dr["ID_Tables"];
			dr_Barcode["ColumnLength"] = 50;
			dr_Barcode["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Barcode);

			// Spaltenname Pfad
			DataRow dr_Pfad = d.Tables["Col"].NewRow();
			dr_Pfad["ColumnName"] = "Pfad";
			dr_Pfad["ColumnType"] = "VARCHAR";
			dr_Pfad["Tables_ID"] = dr["ID_Tables"];
			dr_Pfad["ColumnLength"] = 2000;
			dr_Pfad["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Pfad);

			// Spaltenname Dateiname
			DataRow dr_Dateiname = d.Tables["Col"].NewRow();
			// Dateiname is the first sort key of the PdfAnot query.
			dr_Dateiname["ColumnName"] = "Dateiname";
			dr_Dateiname["ColumnType"] = "VARCHAR";
			dr_Dateiname["Tables_ID"] = dr["ID_Tables"];
			dr_Dateiname["ColumnLength"] = 1000;
			dr_Dateiname["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Dateiname);

			// Spaltenname MD5
			DataRow dr_MD5 = d.Tables["Col"].NewRow();
			dr_MD5["ColumnName"] = "MD5";
			dr_MD5["ColumnType"] = "VARCHAR";
			dr_MD5["Tables_ID"] = dr["ID_Tables"];
			dr_MD5["ColumnLength"] = 50;
			dr_MD5["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_MD5);

			// Spaltenname VersionNr
			DataRow dr_VersionNr = d.Tables["Col"].NewRow();
			dr_VersionNr["ColumnName"] = "VersionNr";
			dr_VersionNr["ColumnType"] = "TINYINT";
			dr_VersionNr["Tables_ID"] = dr["ID_Tables"];
			dr_VersionNr["ColumnLength"] = 0;
			dr_VersionNr["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_VersionNr);

			// Spaltenname Firma_ID_Erstell
			DataRow dr_Firma_ID_Erstell = d.Tables["Col"].NewRow();
			dr_Firma_ID_Erstell["ColumnName"] = "Firma_ID_Erstell";
			dr_Firma_ID_Erstell["ColumnType"] = "INT";
			dr_Firma_ID_Erstell["Tables_ID"] = dr["ID_Tables"];
			dr_Firma_ID_Erstell["ColumnLength"] = 10;
			dr_Firma_ID_Erstell["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_Firma_ID_Erstell);

			// Spaltenname PersonErstell
			DataRow dr_PersonErstell = d.Tables["Col"].NewRow();
			dr_PersonErstell["ColumnName"] = "PersonErstell";
			dr_PersonErstell["ColumnType"] = "VARCHAR";
			dr_PersonErstell["Tables_ID"] = dr["ID_Tables"];
			dr_PersonErstell["ColumnLength"] = 100;
			dr_PersonErstell["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_PersonErstell);

			// Spaltenname DatumErstell
			DataRow dr_DatumErstell = d.Tables["Col"].NewRow();
			dr_DatumErstell["ColumnName"] = "DatumErstell";
			dr_DatumErstell["ColumnType"] = "SMALLDATETIME";
			dr_DatumErstell["Tables_ID"] = dr["ID_Tables"];
			dr_DatumErstell["ColumnLength"] = 0;
			dr_DatumErstell["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_DatumErstell);

			// Spaltenname DCC
			DataRow dr_DCC = d.Tables["Col"].NewRow();
			dr_DCC["ColumnName"] = "DCC";
			dr_DCC["ColumnType"] = "VARCHAR";
			dr_DCC["Tables_ID"] = dr["ID_Tables"];
			dr_DCC["ColumnLength"] = 500;
			dr_DCC["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_DCC);

			// Spaltenname KKS
			DataRow dr_KKS = d.Tables["Col"].NewRow();
			dr_KKS["ColumnName"] = "KKS";
			dr_KKS["ColumnType"] = "VARCHAR";
			dr_KKS["Tables_ID"] = dr["ID_Tables"];
			dr_KKS["ColumnLength"] = 500;
			dr_KKS["isNullable"] = "True";
			d.Tables["Col"].Rows.Add(dr_KKS);

            // Spaltenname MaxVersion
            DataRow dr_MaxVersion = d.Tables["Col"].NewRow();
            dr_MaxVersion["ColumnName"] = "MaxVersion";
            dr_MaxVersion["ColumnType"] = "BIT";
            dr_MaxVersion["Tables_ID"] = dr["ID_Tables"];
            dr_MaxVersion["ColumnLength"] = 0;
            dr_MaxVersion["isNullable"] = "False";
			// In this definition, DefaultValue is set only for MaxVersion and rowguid. Both values
			// are kept in SQL Server's parenthesized default-expression form.
			dr_MaxVersion["DefaultValue"] = "((1))";
			d.Tables["Col"].Rows.Add(dr_MaxVersion);

            // Spaltenname rowguid
            DataRow dr_rowguid = d.Tables["Col"].NewRow();
            dr_rowguid["ColumnName"] = "rowguid";
            dr_rowguid["ColumnType"] = "UNIQUEIDENTIFIER";
            dr_rowguid["Tables_ID"] = dr["ID_Tables"];
            dr_rowguid["ColumnLength"] = 0;
            dr_rowguid["isNullable"] = "False";
            // rowguid gets a database-generated sequential GUID by default, whereas the primary
            // key ID_DvDok has no default here.
            dr_rowguid["DefaultValue"] = "(newsequentialid())";
            d.Tables["Col"].Rows.Add(dr_rowguid);

            // Spaltenname DccA1_ID
            DataRow dr_DccA1_ID = d.Tables["Col"].NewRow();
            dr_DccA1_ID["ColumnName"] = "DccA1_ID";
            dr_DccA1_ID["ColumnType"] = "VARCHAR";
            dr_DccA1_ID["Tables_ID"] = dr["ID_Tables"];
            // DccA1_ID and DccA2_ID are VARCHAR columns of size 1 and 2, while DccA3_ID, DccN1_ID
            // and DccA4_ID are INT. Each of them has its own reference row below.
            dr_DccA1_ID["ColumnLength"] = 1;
            dr_DccA1_ID["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_DccA1_ID);

            // Spaltenname DccA2_ID
            DataRow dr_DccA2_ID = d.Tables["Col"].NewRow();
            dr_DccA2_ID["ColumnName"] = "DccA2_ID";
            dr_DccA2_ID["ColumnType"] = "VARCHAR";
            dr_DccA2_ID["Tables_ID"] = dr["ID_Tables"];
            dr_DccA2_ID["ColumnLength"] = 2;
            dr_DccA2_ID["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_DccA2_ID);

            // Spaltenname DccA3_ID
            DataRow dr_DccA3_ID = d.Tables["Col"].NewRow();
            dr_DccA3_ID["ColumnName"] = "DccA3_ID";
            dr_DccA3_ID["ColumnType"] = "INT";
            dr_DccA3_ID["Tables_ID"] = dr["ID_Tables"];
            dr_DccA3_ID["ColumnLength"] = 10;
            dr_DccA3_ID["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_DccA3_ID);

            // Spaltenname DccN1_ID
            DataRow dr_DccN1_ID = d.Tables["Col"].NewRow();
            dr_DccN1_ID["ColumnName"] = "DccN1_ID";
            dr_DccN1_ID["ColumnType"] = "INT";
            dr_DccN1_ID["Tables_ID"] = dr["ID_Tables"];
            dr_DccN1_ID["ColumnLength"] = 10;
            dr_DccN1_ID["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_DccN1_ID);

            // Spaltenname DccA4_ID
            DataRow dr_DccA4_ID = d.Tables["Col"].NewRow();
            dr_DccA4_ID["ColumnName"] = "DccA4_ID";
            dr_DccA4_ID["ColumnType"] = "INT";
            dr_DccA4_ID["Tables_ID"] = dr["ID_Tables"];
            dr_DccA4_ID["ColumnLength"] = 10;
            dr_DccA4_ID["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_DccA4_ID);

            // Spaltenname FileSize
            DataRow dr_FileSize = d.Tables["Col"].NewRow();
            dr_FileSize["ColumnName"] = "FileSize";
            dr_FileSize["ColumnType"] = "BIGINT";
            dr_FileSize["Tables_ID"] = dr["ID_Tables"];
            dr_FileSize["ColumnLength"] = 0;
            dr_FileSize["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_FileSize);

            // Spaltenname Width (picture size in pixels; NULL for videos, see Globals.SendToArchiv)
            DataRow dr_Width = d.Tables["Col"].NewRow();
            dr_Width["ColumnName"] = "Width";
            // Width and Height are FLOAT and nullable, with ColumnLength 0 like the other types
            // that have no size.
            dr_Width["ColumnType"] = "FLOAT";
            dr_Width["Tables_ID"] = dr["ID_Tables"];
            dr_Width["ColumnLength"] = 0;
            dr_Width["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_Width);

            // Spaltenname Height
            DataRow dr_Height = d.Tables["Col"].NewRow();
            dr_Height["ColumnName"] = "Height";
            dr_Height["ColumnType"] = "FLOAT";
            dr_Height["Tables_ID"] = dr["ID_Tables"];
            dr_Height["ColumnLength"] = 0;
            dr_Height["isNullable"] = "True";
            d.Tables["Col"].Rows.Add(dr_Height);


            // Add Reference FK_tblDvDok_tblAuftrGwerk
            DataRow dr_AufGw_IDtblAuftrGwerk = d.Tables["Ref"].NewRow();
			// Each Ref row links a ColumnName in tblDvDok to RefTableName.RefColumnName. Its
			// ConstraintName follows the pattern FK_tblDvDok_ plus the name of the target table.
			dr_AufGw_IDtblAuftrGwerk["Tables_ID"] = dr["ID_Tables"];
			dr_AufGw_IDtblAuftrGwerk["ConstraintName"] = "FK_tblDvDok_tblAuftrGwerk";
			dr_AufGw_IDtblAuftrGwerk["ColumnName"] = "AufGw_ID";
			dr_AufGw_IDtblAuftrGwerk["RefTableName"] = "tblAuftrGwerk";
			dr_AufGw_IDtblAuftrGwerk["RefColumnName"] = "ID_AufGw";
			d.Tables["Ref"].Rows.Add(dr_AufGw_IDtblAuftrGwerk);

			// Add Reference FK_tblDvDok_tblDcTyp
			DataRow dr_DcTyp_IDtblDcTyp = d.Tables["Ref"].NewRow();
			// This reference matches the join condition ID_DcTyp = DcTyp_ID used in
			// fktGetSqlQuery.
			dr_DcTyp_IDtblDcTyp["Tables_ID"] = dr["ID_Tables"];
			dr_DcTyp_IDtblDcTyp["ConstraintName"] = "FK_tblDvDok_tblDcTyp";
			dr_DcTyp_IDtblDcTyp["ColumnName"] = "DcTyp_ID";
			dr_DcTyp_IDtblDcTyp["RefTableName"] = "tblDcTyp";
			dr_DcTyp_IDtblDcTyp["RefColumnName"] = "ID_DcTyp";
			d.Tables["Ref"].Rows.Add(dr_DcTyp_IDtblDcTyp);

			// Add Reference FK_tblDvDok_tblDvCon
			DataRow dr_DvCon_IDtblDvCon = d.Tables["Ref"].NewRow();
			// This reference matches the tblDvCon join used in the PdfAnot branch of
			// fktGetSqlQuery.
			dr_DvCon_IDtblDvCon["Tables_ID"] = dr["ID_Tables"];
			dr_DvCon_IDtblDvCon["ConstraintName"] = "FK_tblDvDok_tblDvCon";
			dr_DvCon_IDtblDvCon["ColumnName"] = "DvCon_ID";
			dr_DvCon_IDtblDvCon["RefTableName"] = "tblDvCon";
			dr_DvCon_IDtblDvCon["RefColumnName"] = "ID_DvCon";
			d.Tables["Ref"].Rows.Add(dr_DvCon_IDtblDvCon);

			// Add Reference FK_tblDvDok_tblFirma
			DataRow dr_Firma_ID_ErstelltblFirma = d.Tables["Ref"].NewRow();
			dr_Firma_ID_ErstelltblFirma["Tables_ID"] = dr["ID_Tables"];
			dr_Firma_ID_ErstelltblFirma["ConstraintName"] = "FK_tblDvDok_tblFirma";
			dr_Firma_ID_ErstelltblFirma["ColumnName"] = "Firma_ID_Erstell";
			dr_Firma_ID_ErstelltblFirma["RefTableName"] = "tblFirma";
			dr_Firma_ID_ErstelltblFirma["RefColumnName"] = "ID_Firma";
			d.Tables["Ref"].Rows.Add(dr_Firma_ID_ErstelltblFirma);

			// Add Reference FK_tblDvDok_tblPerso
			DataRow dr_Perso_IDtblPerso = d.Tables["Ref"].NewRow();
			dr_Perso_IDtblPerso["Tables_ID"] = dr["ID_Tables"];
			dr_Perso_IDtblPerso["ConstraintName"] = "FK_tblDvDok_tblPerso";
			dr_Perso_IDtblPerso["ColumnName"] = "Perso_ID";
			dr_Perso_IDtblPerso["RefTableName"] = "tblPerso";
			dr_Perso_IDtblPerso["RefColumnName"] = "ID_Perso";
			d.Tables["Ref"].Rows.Add(dr_Perso_IDtblPerso);

			// Add Reference FK_tblDvDok_tblScanr
			DataRow dr_Scanr_IDtblScanr = d.Tables["Ref"].NewRow();
			dr_Scanr_IDtblScanr["Tables_ID"] = dr["ID_Tables"];
			dr_Scanr_IDtblScanr["ConstraintName"] = "FK_tblDvDok_tblScanr";
			dr_Scanr_IDtblScanr["ColumnName"] = "Scanr_ID";
			dr_Scanr_IDtblScanr["RefTableName"] = "tblScanr";
			dr_Scanr_IDtblScanr["RefColumnName"] = "ID_Scanr";
			d.Tables["Ref"].Rows.Add(dr_Scanr_IDtblScanr);

			// Add Reference FK_tblDvDok_tblWebStatu
			DataRow dr_WeSta_ID_DoktblWebStatu = d.Tables["Ref"].NewRow();
			dr_WeSta_ID_DoktblWebStatu["Tables_ID"] = dr["ID_Tables"];
			dr_WeSta_ID_DoktblWebStatu["ConstraintName"] = "FK_tblDvDok_tblWebStatu";
			dr_WeSta_ID_DoktblWebStatu["ColumnName"] = "WeSta_ID_Dok";
			dr_WeSta_ID_DoktblWebStatu["RefTableName"] = "tblWebStatu";
			dr_WeSta_ID_DoktblWebStatu["RefColumnName"] = "ID_WeSta";
			d.Tables["Ref"].Rows.Add(dr_WeSta_ID_DoktblWebStatu);

			// Add Reference FK_tblDvDok_tblDccA1
			DataRow dr_DccA1_IDtblDccA1 = d.Tables["Ref"].NewRow();
			dr_DccA1_IDtblDccA1["Tables_ID"] = dr["ID_Tables"];
			dr_DccA1_IDtblDccA1["ConstraintName"] = "FK_tblDvDok_tblDccA1";
			dr_DccA1_IDtblDccA1["ColumnName"] = "DccA1_ID";
			dr_DccA1_IDtblDccA1["RefTableName"] = "tblDccA1";
			dr_DccA1_IDtblDccA1["RefColumnName"] = "ID_DccA1";
			d.Tables["Ref"].Rows.Add(dr_DccA1_IDtblDccA1);

			// Add Reference FK_tblDvDok_tblDccA2
			DataRow dr_DccA2_IDtblDccA2 = d.Tables["Ref"].NewRow();
			dr_DccA2_IDtblDccA2["Tables_ID"] = dr["ID_Tables"];
			dr_DccA2_IDtblDccA2["ConstraintName"] = "FK_tblDvDok_tblDccA2";
			dr_DccA2_IDtblDccA2["ColumnName"] = "DccA2_ID";
			dr_DccA2_IDtblDccA2["RefTableName"] = "tblDccA2";
			dr_DccA2_IDtblDccA2["RefColumnName"] = "ID_DccA2";
			d.Tables["Ref"].Rows.Add(dr_DccA2_IDtblDccA2);

			// Add Reference FK_tblDvDok_tblDccA3
			DataRow dr_DccA3_IDtblDccA3 = d.Tables["Ref"].NewRow();
			dr_DccA3_IDtblDccA3["Tables_ID"] = dr["ID_Tables"];
			dr_DccA3_IDtblDccA3["ConstraintName"] = "FK_tblDvDok_tblDccA3";
			dr_DccA3_IDtblDccA3["ColumnName"] = "DccA3_ID";
			dr_DccA3_IDtblDccA3["RefTableName"] = "tblDccA3";
			dr_DccA3_IDtblDccA3["RefColumnName"] = "ID_DccA3";
			d.Tables["Ref"].Rows.Add(dr_DccA3_IDtblDccA3);

			// Add Reference FK_tblDvDok_tblDccN1
			DataRow dr_DccN1_IDtblDccN1 = d.Tables["Ref"].NewRow();
			dr_DccN1_IDtblDccN1["Tables_ID"] = dr["ID_Tables"];
			dr_DccN1_IDtblDccN1["ConstraintName"] = "FK_tblDvDok_tblDccN1";
			dr_DccN1_IDtblDccN1["ColumnName"] = "DccN1_ID";
			dr_DccN1_IDtblDccN1["RefTableName"] = "tblDccN1";
			dr_DccN1_IDtblDccN1["RefColumnName"] = "ID_DccN1";
			d.Tables["Ref"].Rows.Add(dr_DccN1_IDtblDccN1);

			// Add Reference FK_tblDvDok_tblDccA4
			DataRow dr_DccA4_IDtblDccA4 = d.Tables["Ref"].NewRow();
			dr_DccA4_IDtblDccA4["Tables_ID"] = dr["ID_Tables"];
			dr_DccA4_IDtblDccA4["ConstraintName"] = "FK_tblDvDok_tblDccA4";
			dr_DccA4_IDtblDccA4["ColumnName"] = "DccA4_ID";
			dr_DccA4_IDtblDccA4["RefTableName"] = "tblDccA4";
			dr_DccA4_IDtblDccA4["RefColumnName"] = "ID_DccA4";
			d.Tables["Ref"].Rows.Add(dr_DccA4_IDtblDccA4);


            // The dataset holds one Tab row, 28 Col rows and 12 Ref rows. The 12 RefTableName
            // values are the same names as in eeListReferenceTables, so a reference added here
            // also needs an entry in that list.
            return d;
		
		}
		
        /// <summary>
        /// List of reference tables to this table (needed for export/import)
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {
        "tblAuftrGwerk","tblDcTyp","tblDvCon","tblFirma","tblPerso","tblScanr","tblWebStatu",
        "tblDccA1","tblDccA2","tblDccA3","tblDccN1","tblDccA4"
        };


        /// <summary>
        /// gibt den Platzhalter in den diversen Sql-Strings an, welcher vor der Ausführung auf die aktuelle Auftrags_id gesetzt wird
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
		/// <summary>
		/// gibt die Beschreibung der Tabelle an, welche in der Einrichtung und Versionsübersicht angezeigt wird
		/// </summary>
		public static string eeTableNameUserDescription = null;
		/// <summary>
		/// Spaltendefinition der Tabelle, wird in Import-Export verwendet
		/// </summary>
		public static string eeColumnDefinition = null;
	}
}
