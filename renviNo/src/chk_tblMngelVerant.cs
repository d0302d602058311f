/*
 * Describes the tblMngelVerant table, which links a firm, a person, a description and a date to a
 * tblMngel row, and builds SELECT text for it. fktGetSqlQuery reads Data_ID and DataIdTyp from the
 * optional sqlQueryParameter. For type PTK it builds a UNION of four SELECTs that reach the Mngel
 * through tblProUp, tblProLi and tblPUpPr in different ways. Each branch is filtered by the data
 * id and adds three id columns that show which path a row came from. For other types it returns
 * one SELECT, optionally filtered by the @AufGwID placeholder. The alternate query selects only
 * the own columns.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblMngelVerant
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
			///gets the sql query for tblMngelVerant
			///Returns: (string) the sql query

			object data_id = null;
			string dataIdTyp = null;
			// When no param is given, both values stay null, so the PTK columns, joins and union
			// branches are all left out.
			if (param!=null)
			{
				data_id = param.Data_ID;
				dataIdTyp=param.DataIdTyp;	
			}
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
            // For the definition below this starts "Select tblMngelVerant.ID_MglVa,
            // tblMngelVerant.Mngel_ID, ..." and ends with tblMngelVerant.Datum.
            s = "Select tblMngelVerant." + string.Join(", tblMngelVerant.", columnNames);
			// Person is built in SQL as Name, then a comma and a space, then Vorname; the firm and
			// person short codes follow.
			s += " ,tblFirma.Name as Firma,tblPerso.Name + ', ' + tblPerso.Vorname as Person "+
" ,tblFirma.FirmaKuerzel ,tblPerso.Kürzel as PersoKürzel ";
// The first PTK branch fills ProUp_ID and returns NULL for ProLi_ID and PUpPr_ID. This way all
// four union branches have the same number and order of columns.
if (dataIdTyp == "PTK")
			{
s += " ,tblProUp.ID_ProUp as ProUp_ID, null as ProLi_ID , null as PUpPr_ID ";
			}
			// Firma and Perso are left outer joins, so a row with neither set still appears, with
			// NULL Firma and Person.
			s += " from tblMngelVerant " +
" join tblMngel on ID_Mngel = Mngel_ID " +
" left outer join tblFirma on ID_Firma = tblMngelVerant.Firma_ID " +
" left outer join tblPerso on ID_Perso = tblMngelVerant.Perso_ID ";
if (dataIdTyp == "PTK")
			{
// Branch 1 reaches the Mngel directly through tblProUp.Mngel_ID, then reaches tblProHp through
// ProHp_ID.
s += " join tblProUp on ID_Mngel = tblProUp.Mngel_ID " +
" join tblProHp on ID_ProHp = ProHp_ID ";
			}            
			// A Data_ID that is blank or only whitespace counts as missing. With PTK and an id,
			// the filter is tblProHp.Proto_ID. With an id of another type, or with no id, the
			// @AufGwID filter is added only when addAufGwWhere is true.
			if (data_id !=null && data_id.ToString().Trim()!="")
			{
				if (dataIdTyp == "PTK")
					s += " where tblProHp.Proto_ID = '"+data_id.ToString().Replace("'", "''")+"' ";
				else if (addAufGwWhere)
					s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;

			}	
			else if (addAufGwWhere)
				s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;

            // Each further branch reuses the column list and the select text. UNION, unlike UNION
            // ALL, drops rows that are identical in every column.
            if (dataIdTyp== "PTK")
            {
				s += " union ";
s += " Select tblMngelVerant." + string.Join(", tblMngelVerant.", columnNames);
    s += " ,tblFirma.Name as Firma,tblPerso.Name + ', ' + tblPerso.Vorname as Person "+
" ,tblFirma.FirmaKuerzel ,tblPerso.Kürzel as PersoKürzel ";
// Branch 2 goes from the Mngel to tblProLi, then to its tblProUp and tblProHp, and fills only
// ProLi_ID.
s += "  ,null as ProUp_ID, tblProLi.ID_ProLi as ProLi_ID , null as PUpPr_ID ";
s += " from tblMngelVerant " +
" join tblMngel on ID_Mngel = Mngel_ID " +
" left outer join tblFirma on ID_Firma = tblMngelVerant.Firma_ID " +
" left outer join tblPerso on ID_Perso = tblMngelVerant.Perso_ID " +
" join tblProLi on ID_Mngel = tblProLi.Mngel_ID " +
" join tblProUp on ID_ProUp = tblProLi.ProUp_ID " +
" join tblProHp on ID_ProHp = ProHp_ID ";
// Branches 2 to 4 repeat the same choice: a Proto_ID filter when an id is given, otherwise the
// optional AufGw filter.
if (data_id !=null && data_id.ToString().Trim()!="")
					s += " where tblProHp.Proto_ID = '"+data_id.ToString().Replace("'", "''")+"' ";
				else if (addAufGwWhere)
					s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;
				s += " union ";
s += " Select tblMngelVerant." + string.Join(", tblMngelVerant.", columnNames);
   s += " ,tblFirma.Name as Firma,tblPerso.Name + ', ' + tblPerso.Vorname as Person "+
" ,tblFirma.FirmaKuerzel ,tblPerso.Kürzel as PersoKürzel ";
// Branch 3 joins tblPUpPr through the tblProUp that holds the Mngel. It filters on
// tblPUpPr.Proto_ID rather than tblProHp.
s += "  ,null as ProUp_ID, null as ProLi_ID , ID_PUpPr as PUpPr_ID";
s += " from tblMngelVerant " +
" join tblMngel on ID_Mngel = Mngel_ID " +
" left outer join tblFirma on ID_Firma = tblMngelVerant.Firma_ID " +
" left outer join tblPerso on ID_Perso = tblMngelVerant.Perso_ID " +
" join tblProUp on ID_Mngel = tblProUp.Mngel_ID " +
" join tblPUpPr on ID_ProUp = tblPUpPr.ProUp_ID ";
if (data_id !=null && data_id.ToString().Trim()!="")
					s += " where tblPUpPr.Proto_ID = '"+data_id.ToString().Replace("'", "''")+"' ";
				else if (addAufGwWhere)
					s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;
                s += " union ";
s += " Select tblMngelVerant." + string.Join(", tblMngelVerant.", columnNames);
   s += " ,tblFirma.Name as Firma,tblPerso.Name + ', ' + tblPerso.Vorname as Person "+
" ,tblFirma.FirmaKuerzel ,tblPerso.Kürzel as PersoKürzel ";
// Branch 4 reaches tblPUpPr through tblProLi and its tblProUp, and fills PUpPr_ID just as branch 3
// does. The line breaks and tabs inside its join text are plain whitespace to SQL.
s += "  ,null as ProUp_ID, null as ProLi_ID , ID_PUpPr as PUpPr_ID";
s += " from tblMngelVerant " +
" join tblMngel on ID_Mngel = Mngel_ID " +
" left outer join tblFirma on ID_Firma = tblMngelVerant.Firma_ID " +
" left outer join tblPerso on ID_Perso = tblMngelVerant.Perso_ID " +
"join tblProLi on ID_Mngel = tblProLi.Mngel_ID  \r\n\t\t\t\t\t\tjoin tblProUp on ID_ProUp = tblProLi.ProUp_ID\r\n\t\t\t\t\t\tjoin tblPUpPr on ID_ProUp = tblPUpPr.ProUp_ID ";
if (data_id !=null && data_id.ToString().Trim()!="")
					s += " where tblPUpPr.Proto_ID = '"+data_id.ToString().Replace("'", "''")+"' ";
				else if (addAufGwWhere)
					s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;
            }
            return s;
		}

        /// <summary>
        /// Selects only the own columns of tblMngelVerant, with no joins, no WHERE clause and no
        /// union.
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
            s = "Select tblMngelVerant." + string.Join(", tblMngelVerant.", columnNames);
			s = s ?? "";
            s += " from tblMngelVerant ";
			s = s ?? "";			
            return s;
		
		}


        public static DataSet fktGetTableDef()
        {
            // Tab, Col and Ref must exist in the empty definition set. The Tab row's ID_Tables
            // value is copied into each Col and Ref row as Tables_ID.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow rowTab = ds.Tables["Tab"].NewRow();
            rowTab["TableName"]="tblMngelVerant";
            ds.Tables["Tab"].Rows.Add(rowTab);

            // ID_MglVa is a UNIQUEIDENTIFIER primary key. This definition gives it no
            // auto-increment and no default.
            DataRow newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="ID_MglVa";
            newRowCol["isPK"]="TRUE";
            newRowCol["PKname"]="PK_tblMngelVerant";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="FALSE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            // Mngel_ID is not nullable, so every row belongs to a Mngel, while Firma_ID and
            // Perso_ID below may be NULL.
            newRowCol["ColumnName"]="Mngel_ID";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="FALSE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Firma_ID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Perso_ID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Beschreibung";
            newRowCol["ColumnType"]="VARCHAR";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Datum";
            newRowCol["ColumnType"]="SMALLDATETIME";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);

            // There are three Ref rows: Mngel_ID points to tblMngel.ID_Mngel, Firma_ID to
            // tblFirma.ID_Firma and Perso_ID to tblPerso.ID_Perso.
            DataRow newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblMngel_tblMngelVerant";
            newRowRef["ColumnName"]="Mngel_ID";
            newRowRef["RefTableName"]="tblMngel";
            newRowRef["RefColumnName"]="ID_Mngel";
            ds.Tables["Ref"].Rows.Add(newRowRef);
            newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblFirma_tblMngelVerant";
            newRowRef["ColumnName"]="Firma_ID";
            newRowRef["RefTableName"]="tblFirma";
            newRowRef["RefColumnName"]="ID_Firma";
            ds.Tables["Ref"].Rows.Add(newRowRef);
            newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblPerso_tblMngelVerant";
            newRowRef["ColumnName"]="Perso_ID";
            newRowRef["RefTableName"]="tblPerso";
            newRowRef["RefColumnName"]="ID_Perso";
            ds.Tables["Ref"].Rows.Add(newRowRef);

            return ds;
        }

        /// <summary>
        /// Holds the same tables as the three Ref rows above, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblMngel","tblFirma","tblPerso",};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
