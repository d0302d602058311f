/*
 * Describes the tblVEPnHstry table and builds a query that lists its rows for one value of the
 * @AufGwID parameter, newest first. fktGetTableDef supplies the definition. Each query builder
 * takes the names of the Col rows, then adds AufGw_ID and a computed Person column. It joins
 * through tblVerEiPnkte and tblVerEi to filter, and through tblPerso and tblFirma to form the
 * person text. The parameter name is read from the writable static eeAufGwPlaceholder when the
 * query is built, so whatever executes the text has to bind a value under that same name.
 */
using System; 
using System.Collections.Generic; 
using System.Data; 
namespace renviNo 
{ 
    public static class chk_tblVEPnHstry 
    { 
	public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string strReturn = "";
			DataSet dsTableDef = fktGetTableDef();
			List<string> lstSelectColumns = new System.Collections.Generic.List<string>() { "*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				lstSelectColumns = new System.Collections.Generic.List<string>() { };
				for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
				{
					string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectColumns.Contains(strColName))
						lstSelectColumns.Add(strColName);
				}
			}
			// Column names come from the definition in order, e.g. "Select tblVEPnHstry.ID_VEPHs,
			// tblVEPnHstry.VerPn_ID, ..., tblVEPnHstry.enableBemerkung". The history table defines
			// no AufGw_ID, so the next line's unqualified AufGw_ID comes from a joined table.
			strReturn = "Select tblVEPnHstry." + string.Join(", tblVEPnHstry.", lstSelectColumns);
			// Person is built by string concatenation, e.g. name "A", first name "B" and company
			// "C" give "A, B [C]". Under SQL Server's default null handling, a missing person or
			// company makes the whole value null.
			strReturn += " ,AufGw_ID ,tblPerso.Name+', '+tblPerso.Vorname+' [' + tblFirma.Name+']' as Person ";
			strReturn += " from tblVEPnHstry ";
			// Left outer joins keep history rows whose point, entry, person or company is missing.
			// The where clause on tblVerEi.AufGw_ID then drops rows with no tblVerEi match,
			// because a null never equals the parameter.
			strReturn = strReturn + " left outer join tblVerEiPnkte on ID_VerPn = VerPn_ID " ;
			strReturn = strReturn + " left outer join tblVerEi on ID_VerEi = VerEi_ID " ;
			// Perso_ID is qualified with tblVEPnHstry so the person joined is the one referenced
			// by the history row itself.
			strReturn = strReturn + " left outer join tblPerso on ID_Perso = tblVEPnHstry.Perso_ID " ;
			strReturn = strReturn + " left outer join tblFirma on ID_Firma = Firma_ID " ;
			// The placeholder is concatenated as literal parameter text, so the actual value is
			// supplied when the statement is executed, not written into the SQL.
			strReturn += " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder;
			// Newest Datum comes first. Datum is nullable, and SQL Server sorts nulls lowest, so
			// rows without a date come last.
			strReturn += " order by tblVEPnHstry.Datum desc";
			return strReturn;
 
		} 
	/// <summary>
	/// Returns exactly the same statement as fktGetSqlQuery, built by duplicated steps; an edit to
	/// one is not reflected in the other.
	/// </summary>
	public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) 
		{ 
			string strReturn = "";
			DataSet dsTableDef = fktGetTableDef();
			List<string> lstSelectColumns = new System.Collections.Generic.List<string>() { "*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				lstSelectColumns = new System.Collections.Generic.List<string>() { };
				for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
				{
					string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!lstSelectColumns.Contains(strColName))
						lstSelectColumns.Add(strColName);
				}
			}
			strReturn = "Select tblVEPnHstry." + string.Join(", tblVEPnHstry.", lstSelectColumns);
			strReturn += " ,AufGw_ID ,tblPerso.Name+', '+tblPerso.Vorname+' [' + tblFirma.Name+']' as Person ";
			strReturn += " from tblVEPnHstry ";
			strReturn = strReturn + " left outer join tblVerEiPnkte on ID_VerPn = VerPn_ID " ;
			strReturn = strReturn + " left outer join tblVerEi on ID_VerEi = VerEi_ID " ;
			strReturn = strReturn + " left outer join tblPerso on ID_Perso = tblVEPnHstry.Perso_ID " ;
			strReturn = strReturn + " left outer join tblFirma on ID_Firma = Firma_ID " ;
			strReturn += " where tblVerEi.AufGw_ID = " + eeAufGwPlaceholder;
			strReturn += " order by tblVEPnHstry.Datum desc";
			return strReturn;
 
		} 
	public static DataSet fktGetTableDef() 
		{ 
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow drTab;
			DataRow drCol;
			DataRow drRef;
			drTab = ds.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblVEPnHstry";
			ds.Tables["Tab"].Rows.Add(drTab);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_VEPHs";
			// The text flags use mixed casing within this definition ("True"/"False" on the key
			// column, "TRUE"/"FALSE" on the others), and they are stored exactly as given.
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblVEPnHstry";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			// Only the key column sets AutoIncStart and AutoInc; the other columns leave both
			// unset.
			drCol["AutoIncStart"] = 2100000000;
			drCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "VerPn_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Text1";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			// Text1, Text2 and Bemerkung carry ColumnLength -1, unlike the 0 or 10 used for the
			// other types; the value is stored as given.
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Text2";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Bemerkung";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Perso_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Datum";
			drCol["ColumnType"] = "DATETIME";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "isLast";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			// The bit defaults are SQL expression text: isLast defaults to "(1)", and the check
			// and enable flags default to "(0)".
			drCol["DefaultValue"] = "(1)";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "chkJa";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "enableChkJa";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "chkNein";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "enableChkNein";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "enableText2";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "enableBemerkung";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "FALSE";
			drCol["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(drCol);
			// There are two foreign keys: VerPn_ID to tblVerEiPnkte.ID_VerPn and Perso_ID to
			// tblPerso.ID_Perso. The joins in the queries are written out by hand and are not
			// derived from these rows. eeListReferenceTables repeats the two table names as a
			// separate literal.
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblVerEiPnkte_tblVEPnHstry";
			drRef["ColumnName"] = "VerPn_ID";
			drRef["RefTableName"] = "tblVerEiPnkte";
			drRef["RefColumnName"] = "ID_VerPn";
			ds.Tables["Ref"].Rows.Add(drRef);
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblPerso_tblVEPnHstry";
			drRef["ColumnName"] = "Perso_ID";
			drRef["RefTableName"] = "tblPerso";
			drRef["RefColumnName"] = "ID_Perso";
			ds.Tables["Ref"].Rows.Add(drRef);
			return ds;
 
		} 
	
 	// Table Parameters
	public static List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblVerEiPnkte", "tblPerso"};
	/// <summary>
	/// Read each time a query is built, so assigning a new name changes the parameter in every
	/// later query from this class.
	/// </summary>
	public static string eeAufGwPlaceholder = "@AufGwID";
	public static string eeTableNameUserDescription = "Eintragshistorie der VE-Punkte";
	public static string eeColumnDefinition = null;
 
} } 
