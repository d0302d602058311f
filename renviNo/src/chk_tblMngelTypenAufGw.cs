/*
 * Describes the tblMngelTypenAufGw table, which pairs a MngTy_ID with an AufGw_ID, and builds
 * SELECT text from that description. fktGetTableDef returns a DataSet with one Tab row, four Col
 * rows and two Ref rows. Both query builders call it and turn the Col rows into a prefixed column
 * list. The standard and alternate builders produce identical text: own columns only, with no
 * joins and no WHERE clause.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblMngelTypenAufGw
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
			///gets the sql query for tblMngelTypenAufGw
			///Returns: (string) the sql query

            string s = "";
            DataSet ds = fktGetTableDef();
            // Uses "*" only when the definition has no Col table; otherwise the explicit list
            // below replaces it.
            List<string> columnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                // Names are kept in definition order without repeats. This yields "Select
                // tblMngelTypenAufGw.ID_MTyAG, tblMngelTypenAufGw.MngTy_ID,
                // tblMngelTypenAufGw.AufGw_ID, tblMngelTypenAufGw.rowguid from tblMngelTypenAufGw
                // ".
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(columnName))
                        columnNames.Add(columnName);
                }
            }
            s = "Select tblMngelTypenAufGw." + string.Join(", tblMngelTypenAufGw.", columnNames);
			s = s ?? "";
            s += " from tblMngelTypenAufGw ";
			s = s ?? "";
            return s;
        }



        /// <summary>
        /// Returns the same text as fktGetSqlQuery. Neither argument changes the result, so both
        /// builders stay in step only as long as their bodies match.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
			///Generiert eine alternative Abfrage zum Lesen der Daten, falls die Standardabfrage scheitert.
			/// Parameter: 
			// - param sqlQueryParameter nicht verwendet

            string s = "";
            DataSet ds = fktGetTableDef();
            List<string> columnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(columnName))
                        columnNames.Add(columnName);
                }
            }
            s = "Select tblMngelTypenAufGw." + string.Join(", tblMngelTypenAufGw.", columnNames);
			s = s ?? "";
            s += " from tblMngelTypenAufGw ";
			s = s ?? "";			
            return s;
		
		}


        public static DataSet fktGetTableDef()
        {
            // Tab, Col and Ref must exist in the empty definition set. The Tab row is added first
            // so that its ID_Tables value can be copied into every Col and Ref row as Tables_ID.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow rowTab = ds.Tables["Tab"].NewRow();
            rowTab["TableName"]="tblMngelTypenAufGw";
            ds.Tables["Tab"].Rows.Add(rowTab);

            // ID_MTyAG is the INT primary key: not nullable, auto-incremented from 1 in steps of
            // 1.
            DataRow newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="ID_MTyAG";
            newRowCol["isPK"]="TRUE";
            newRowCol["PKname"]="PK_tblMngelTypenAufGw";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="FALSE";
            newRowCol["AutoIncStart"]=1;
            newRowCol["AutoInc"]=1;
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            // Both link columns are nullable, so a row may carry only one side of the pair.
            newRowCol["ColumnName"]="MngTy_ID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="AufGw_ID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="rowguid";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="False";
            newRowCol["DefaultValue"]="(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newRowCol);

            // AufGw_ID points to tblAuftrGwerk.ID_AufGw. MngTy_ID points to
            // tblMngelTypen.ID_MglTy, which is the primary key that chk_tblMngelTypen defines.
            DataRow newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblAuftrGwerk_tblMglTyAufGw";
            newRowRef["ColumnName"]="AufGw_ID";
            newRowRef["RefTableName"]="tblAuftrGwerk";
            newRowRef["RefColumnName"]="ID_AufGw";
            ds.Tables["Ref"].Rows.Add(newRowRef);
            newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblMngelTypen_tblMglTyAufGw";
            newRowRef["ColumnName"]="MngTy_ID";
            newRowRef["RefTableName"]="tblMngelTypen";
            newRowRef["RefColumnName"]="ID_MglTy";
            ds.Tables["Ref"].Rows.Add(newRowRef);

            return ds;
        }

        /// <summary>
        /// Holds the same tables as the two Ref rows above, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblAuftrGwerk","tblMngelTypen",};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
