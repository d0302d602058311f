/*
 * Describes the tblMngelVerLs link table between tblMngel and tblVerLs and builds SELECT text for
 * it. fktGetSqlQuery reads Data_ID and DataIdTyp from the optional sqlQueryParameter. It uses them
 * to choose one WHERE clause and writes the data id into it as a quoted literal. When no known
 * type applies, it can fall back to an AufGw_ID filter that uses the @AufGwID placeholder. Both
 * builders take the own columns from fktGetTableDef and add tblVerLs, firm and address columns
 * from joined tables.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblMngelVerLs
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
			///gets the sql query for tblMngelVerLs
			///Returns: (string) the sql query
			object data_id = null;
			string dataIdTyp = null;
			// When no param is given, both values stay null, so only addAufGwWhere decides the
			// filter.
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
            // For the definition below this starts "Select tblMngelVerLs.Mngel_ID,
            // tblMngelVerLs.VerLs_ID, tblMngelVerLs.rowguid".
            s = "Select tblMngelVerLs." + string.Join(", tblMngelVerLs.", columnNames);
			// The firm and address columns are reached through tblVerLs.Adres_ID_Abs. Because
			// those joins are left outer, a row without an address still appears, with these
			// columns NULL.
			s += " ,tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, tblVerLs.GeplaLiefTermin, tblVerLs.AnkunftLKW, tblVerLs.SollTonnage,  tblVerLs.TonnageBrutto, tblVerLs.TonnageNetto "+
" ,tblFirma.[Name] as Firma, tblAdres.Hauptsitz as Adresse, tblAdres.Strasse, tblAdres.PLZ, tblAdres.Ort ";
			s += " from tblMngelVerLs ";
			// The tblBeghgMngel join is added whenever the type is BGB, even when Data_ID is null.
			// As an inner join, it keeps only Mngel rows that have a tblBeghgMngel entry.
			if (dataIdTyp== "BGB")
				s+= " join tblBeghgMngel on  tblBeghgMngel.Mngel_ID = tblMngelVerLs.Mngel_ID ";
			// This fragment starts without a leading space, so it relies on the previous fragment
			// ending in one. The inner joins drop link rows whose tblMngel or tblVerLs row does
			// not match.
			s+= "join tblMngel on ID_Mngel = tblMngelVerLs.Mngel_ID  join tblVerLs on ID_VerLs = tblMngelVerLs.VerLs_ID  left outer join tblAdres on ID_Adres = tblVerLs.Adres_ID_Abs  left outer join tblFirma on ID_Firma = tblAdres.Firma_ID";
			// The type picks the filter: MNGBR filters on Beric_ID, MNG on ID_Mngel and BGB on
			// Beghg_ID. Any other type adds the placeholder filter only when addAufGwWhere is
			// true; otherwise there is no WHERE clause.
			if (data_id !=null)
			{
				if (dataIdTyp == "MNGBR")
				{
					// Each quote in the id is doubled before it is written into the text, so an id
					// a'b appears as 'a''b'.
					s += " where tblMngel.Beric_ID = '"+data_id.ToString().Replace("'", "''")+"' ";
				}
				else if (dataIdTyp == "MNG")
				{
					s += " where tblMngel.ID_Mngel = '"+data_id.ToString().Replace("'", "''")+"' ";
				}
				else if(dataIdTyp == "BGB")
				{
					s += " where tblBeghgMngel.Beghg_ID = '"+data_id.ToString().Replace("'", "''")+"' ";
				}
				else if (addAufGwWhere)
					s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;
			}
            else if (addAufGwWhere)
                s += " where tblMngel.AufGw_ID = @AufGwID ";
            return s;
		}

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
			///Generiert eine alternative Abfrage zum Lesen der Daten, falls die Standardabfrage scheitert.
			/// Parameter: 
			// - addAufGwWhere (bool) wenn true, wird eine where-Bedingung Aufgw_ID eingefügt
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
            s = "Select tblMngelVerLs." + string.Join(", tblMngelVerLs.", columnNames);
			s += " ,tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, tblVerLs.GeplaLiefTermin, tblVerLs.AnkunftLKW, tblVerLs.SollTonnage,  tblVerLs.TonnageBrutto, tblVerLs.TonnageNetto "+
" ,tblFirma.[Name] as Firma, tblAdres.Hauptsitz as Adresse, tblAdres.Strasse, tblAdres.PLZ, tblAdres.Ort ";
			s += " from tblMngelVerLs ";
s += "join tblMngel on ID_Mngel = Mngel_ID  join tblVerLs on ID_VerLs = tblMngelVerLs.VerLs_ID  left outer join tblAdres on ID_Adres = tblVerLs.Adres_ID_Abs  left outer join tblFirma on ID_Firma = tblAdres.Firma_ID";
if (addAufGwWhere)
				s+= " where tblMngel.AufGw_ID = "+eeAufGwPlaceholder;
            return s;
		
		}


        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow rowTab = ds.Tables["Tab"].NewRow();
            rowTab["TableName"]="tblMngelVerLs";
            ds.Tables["Tab"].Rows.Add(rowTab);

            // Mngel_ID and VerLs_ID both carry isPK and the same PKname. Together they describe
            // one two-column key, so each Mngel and VerLs pair is unique.
            DataRow newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Mngel_ID";
            newRowCol["isPK"]="TRUE";
            newRowCol["PKname"]="PK_tblMngelVerLs";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="FALSE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="VerLs_ID";
            newRowCol["isPK"]="TRUE";
            newRowCol["PKname"]="PK_tblMngelVerLs";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="FALSE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="rowguid";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="FALSE";
            // rowguid is not nullable and takes its value from the newsequentialid() default when
            // none is supplied.
            newRowCol["DefaultValue"]="(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newRowCol);

            // Each key column of the pair is also a foreign key: Mngel_ID points to
            // tblMngel.ID_Mngel and VerLs_ID points to tblVerLs.ID_VerLs.
            DataRow newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblMngel_tblMngelVerLs";
            newRowRef["ColumnName"]="Mngel_ID";
            newRowRef["RefTableName"]="tblMngel";
            newRowRef["RefColumnName"]="ID_Mngel";
            ds.Tables["Ref"].Rows.Add(newRowRef);
            newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblVerLs_tblMngelVerLs";
            newRowRef["ColumnName"]="VerLs_ID";
            newRowRef["RefTableName"]="tblVerLs";
            newRowRef["RefColumnName"]="ID_VerLs";
            ds.Tables["Ref"].Rows.Add(newRowRef);

            return ds;
        }

        /// <summary>
        /// Holds the same tables as the Ref rows above, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblMngel","tblVerLs",};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
