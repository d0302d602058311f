/*
 * Describes the tblMngelTypen table as rows in a DataSet and builds SELECT text from that
 * description. fktGetTableDef fills one Tab row, one Col row per column and one Ref row per
 * foreign key. Both query builders call it on every call and take their column list from the Col
 * rows, so a column added there appears in both queries. The standard query also pulls lookup
 * columns from three left-joined tables. The alternate query reads only the table's own columns,
 * with no joins.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblMngelTypen
    {
        /// <summary>
        /// Returns query text only; nothing is executed here. The text has no WHERE clause, and
        /// neither argument changes it.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
			///gets the sql query for tblMngelTypen
			///Returns: (string) the sql query

            string s = "";
            DataSet ds = fktGetTableDef();
            // Falls back to a single "*" entry when the definition has no Col table, which gives
            // "Select tblMngelTypen.*".
            List<string> columnNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                // Collects column names in definition order and skips repeats, so a name listed
                // twice is selected once.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string columnName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(columnName))
                        columnNames.Add(columnName);
                }
            }
            // Each name gets the table prefix. For the definition below this yields "Select
            // tblMngelTypen.ID_MglTy, tblMngelTypen.Typ, ..." and ends with tblMngelTypen.rowguid.
            s = "Select tblMngelTypen." + string.Join(", tblMngelTypen.", columnNames);
			// The joined columns are aliased, so the result carries BarcodeDefinition, FolderTyp,
			// StatusKatTyp and FolderTypIdIntern next to the table's own columns.
			s += " ,tblBarPx.Beschreibung as BarcodeDefinition, tblFoldrTypen.Typ as FolderTyp, tblWebStatuKaTyp.Bezeichnung as StatusKatTyp, tblFoldrTypen.IdIntern as FolderTypIdIntern ";
            s += " from tblMngelTypen ";
			// Left joins keep a type row even when BcPxID, FldTy_ID or WSKTy_ID finds no match;
			// the looked-up columns are then NULL for that row.
			s += " left join tblBarPx on ID = BcPxID " +
" left join tblFoldrTypen on ID_FldTy = FldTy_ID " +
" left join tblWebStatuKaTyp on ID_WSKTy = WSKTy_ID ";

            return s;
        }



        /// <summary>
        /// Builds the same column list as fktGetSqlQuery but selects from tblMngelTypen alone,
        /// without the joined lookup columns.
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
            s = "Select tblMngelTypen." + string.Join(", tblMngelTypen.", columnNames);
			s = s ?? "";
            s += " from tblMngelTypen ";
			s = s ?? "";			
            return s;
		
		}


        public static DataSet fktGetTableDef()
        {
            // The empty definition set must already contain tables named Tab, Col and Ref, since
            // every step below indexes them by name.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow rowTab = ds.Tables["Tab"].NewRow();
            rowTab["TableName"]="tblMngelTypen";
            // The table row is added first. Its ID_Tables value is then copied into each Col and
            // Ref row as Tables_ID, which ties those rows to this table.
            ds.Tables["Tab"].Rows.Add(rowTab);

            // ID_MglTy is the primary key: INT, not nullable, auto-incremented from 1 in steps of
            // 1.
            DataRow newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="ID_MglTy";
            newRowCol["isPK"]="TRUE";
            newRowCol["PKname"]="PK_tblMngelTypen";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="FALSE";
            newRowCol["AutoIncStart"]=1;
            newRowCol["AutoInc"]=1;
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Typ";
            newRowCol["ColumnType"]="VARCHAR";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=50;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="BcPxID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="true";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="Kuerzel";
            newRowCol["ColumnType"]="VARCHAR";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=2;
            newRowCol["isNullable"]="TRUE";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="FldTy_ID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="True";
            ds.Tables["Col"].Rows.Add(newRowCol);
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="WSKTy_ID";
            newRowCol["ColumnType"]="INT";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=10;
            newRowCol["isNullable"]="True";
            ds.Tables["Col"].Rows.Add(newRowCol);
            // rowguid is not nullable and takes its value from the newsequentialid() default when
            // none is supplied.
            newRowCol = ds.Tables["Col"].NewRow();
            newRowCol["ColumnName"]="rowguid";
            newRowCol["ColumnType"]="UNIQUEIDENTIFIER";
            newRowCol["Tables_ID"]=rowTab["ID_Tables"];
            newRowCol["ColumnLength"]=0;
            newRowCol["isNullable"]="False";
            newRowCol["DefaultValue"]="(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newRowCol);

            // Each Ref row names a foreign key: the local column, the referenced table and its key
            // column, here FldTy_ID pointing to tblFoldrTypen.ID_FldTy.
            DataRow newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblMngelTypen_tblFoldrTypen";
            newRowRef["ColumnName"]="FldTy_ID";
            newRowRef["RefTableName"]="tblFoldrTypen";
            newRowRef["RefColumnName"]="ID_FldTy";
            ds.Tables["Ref"].Rows.Add(newRowRef);
            newRowRef = ds.Tables["Ref"].NewRow();
            newRowRef["Tables_ID"]=rowTab["ID_Tables"];
            newRowRef["ConstraintName"]="FK_tblMngelTypen_tblWebStatuKaTyp";
            newRowRef["ColumnName"]="WSKTy_ID";
            newRowRef["RefTableName"]="tblWebStatuKaTyp";
            newRowRef["RefColumnName"]="ID_WSKTy";
            ds.Tables["Ref"].Rows.Add(newRowRef);

            return ds;
        }

        /// <summary>
        /// Holds the same tables as the Ref rows above, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(){"tblFoldrTypen","tblWebStatuKaTyp",};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
