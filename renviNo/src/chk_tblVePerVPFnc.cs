/*
 * Describes the tblVePerVPFnc table and builds a query for its rows that belong to one @AufGwID
 * value, ordered by Sortierung. The table has no AufGw_ID or Sortierung column of its own. Both
 * query builders therefore join tblVePerFunct on VePFu_ID and filter and sort on that table's
 * columns. The two builders differ only in that fktGetAlternateSqlQuery also selects AufGw_ID.
 */
using System; 
using System.Collections.Generic; 
using System.Data; 
namespace renviNo 
{ 
    public static class chk_tblVePerVPFnc 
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
			// This gives "Select tblVePerVPFnc.ID_VPeFn, tblVePerVPFnc.VePFu_ID,
			// tblVePerVPFnc.VEPer_ID"; only this table's own columns are selected.
			strReturn = "Select tblVePerVPFnc." + string.Join(", tblVePerVPFnc.", lstSelectColumns);
			strReturn = strReturn ?? "";
			strReturn = strReturn + " from tblVePerVPFnc ";
			// This is a left outer join, but the where on AufGw_ID removes rows without a matching
			// tblVePerFunct row, since a null AufGw_ID never equals the parameter.
			strReturn = strReturn + " left outer join tblVePerFunct on ID_VePFu = VePFu_ID " ;
			// Unqualified AufGw_ID and Sortierung resolve to tblVePerFunct only while
			// tblVePerVPFnc has no column of the same name. Adding one there would make these
			// references ambiguous.
			strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
			strReturn += " order by Sortierung ";
			return strReturn;
 
		} 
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
			strReturn = "Select tblVePerVPFnc." + string.Join(", tblVePerVPFnc.", lstSelectColumns);
			// Adds the joined AufGw_ID to the result, so this variant returns four columns instead
			// of three.
			strReturn += " , AufGw_ID ";
			strReturn += " from tblVePerVPFnc ";
			strReturn = strReturn + " left outer join tblVePerFunct on ID_VePFu = VePFu_ID " ;
			strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
			strReturn += " order by Sortierung ";
			return strReturn;
 
		} 
	public static DataSet fktGetTableDef() 
		{ 
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow drTab;
			DataRow drCol;
			DataRow drRef;
			drTab = ds.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblVePerVPFnc";
			ds.Tables["Tab"].Rows.Add(drTab);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_VPeFn";
			drCol["isPK"] = "True";
			drCol["PKname"] = "PK_tblVePerVPFnc";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			drCol["AutoIncStart"] = 116000000;
			drCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "VePFu_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			// Both foreign key columns are required. VEPer_ID points to tblVerEiPerso.ID_VEPer, a
			// table that neither query joins.
			drCol["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drCol);
			drCol = ds.Tables["Col"].NewRow();
			drCol["ColumnName"] = "VEPer_ID";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(drCol);
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblVePerVPFnc_tblVePerFunct";
			drRef["ColumnName"] = "VePFu_ID";
			drRef["RefTableName"] = "tblVePerFunct";
			drRef["RefColumnName"] = "ID_VePFu";
			ds.Tables["Ref"].Rows.Add(drRef);
			drRef = ds.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTab["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblVePerVPFnc_tblVerEiPerso";
			drRef["ColumnName"] = "VEPer_ID";
			drRef["RefTableName"] = "tblVerEiPerso";
			drRef["RefColumnName"] = "ID_VEPer";
			ds.Tables["Ref"].Rows.Add(drRef);
			return ds;
 
		} 
	
 	// Table Parameters
	public static List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblVePerFunct", "tblVerEiPerso"};
	public static string eeAufGwPlaceholder = "@AufGwID";
	public static string eeTableNameUserDescription = "PersonenFunktionen Zuordnung zu VE";
	public static string eeColumnDefinition = null;
 
} } 
