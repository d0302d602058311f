/*
 * Describes the tblPdfKa table (a key, a Description text and an AufGw_ID reference to
 * tblAuftrGwerk) as rows in a table-definition DataSet, and derives SELECT text from that
 * description. Both query builders call fktGetTableDef first and take their column list from its
 * "Col" rows, so a column added there shows up in both queries with no further edits.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblPdfKa
    {
        /// <summary>
        /// Names the tables that the "Ref" rows of fktGetTableDef point to; keep it in step when a
        /// reference is added or removed.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk"};
        /// <summary>
        /// Goes into the where clause as literal text, so whoever runs the query must supply a
        /// value for this parameter name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null; //"Prüfung";
		public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			string strTemp = "";
			DataSet dsTemp = fktGetTableDef();
            List<string> lstColumns = new List<string>() { "*" };
            // Only if the DataSet has no "Col" table does the list stay "*", which gives "Select
            // tblPdfKa.* from tblPdfKa".
            if (dsTemp.Tables.Contains("Col")) {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
                    string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name that appears twice is added once, and first-seen order is kept.
                    if (lstColumns.Contains(strWork) == false)
                        lstColumns.Add(strWork);
                }
            }

			strTemp = "Select tblPd"+"fKa.";
			strTemp += string.Join(", tblPdfKa.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
			strTemp += "";

			strTemp += " from tblPdfKa ";

			if (addAufGwWhere) strTemp += " where AufGw_ID = " + eeAufGwPlaceholder;
				return strTemp;
        }
		/// <summary>
		/// Uses the same column list as fktGetSqlQuery, but the text has no where clause, so it
		/// selects every row of tblPdfKa.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
			string strTemp = "";
			DataSet dsTemp = fktGetTableDef();
			List<string> lstColumns = new List<string>() { "*" };
			if (dsTemp.Tables.Contains("Col")) {
				lstColumns = new List<string>();
				for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++) {
					string strWork = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (lstColumns.Contains(strWork) == false)
						lstColumns.Add(strWork);
				}
			}

			strTemp = "Select tblPdfKa."; //Punkt ist wichtig, bei tblPkteBlgFlächenlayer sonst macht es aus PkteBlgFlächenlayer.PkteBlgFlächenlayer_ID (also der Tabellenname wird auch in den Selects verwendet)
			strTemp += string.Join(", tblPdfKa.", lstColumns); //Achtung! Kein gesplittetes lstColumn sondern das Ganze!
			strTemp += "";

			strTemp += " from tblPdfKa ";

			return strTemp;
		}

		public static DataSet fktGetTableDef() {
			DataSet dsTemp = new zClassDsEmptyTableDef();

			//Tabelle anlegen
			DataRow drTemp = dsTemp.Tables["Tab"].NewRow();
			drTemp["TableName"] = "tblPdfKa";
			dsTemp.Tables["Tab"].Rows.Add(drTemp);

            //   Spalten hinzufügen
            //    Spalte Pdf_ID
            DataRow drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_PdfKa";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblPdfKa";
            drCol["ColumnType"] = "INT";
            // Links this column row to the table row by copying the ID_Tables value of the "Tab"
            // row added above.
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 985000000;
            drCol["AutoInc"] = 1;
            dsTemp.Tables["Col"].Rows.Add(drCol);

            //  Description
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Description";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "False";
            dsTemp.Tables["Col"].Rows.Add(drCol);

            // AufGw_ID
            drCol = dsTemp.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";                
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTemp["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTemp.Tables["Col"].Rows.Add(drCol);


            //  Referenz etc.
            DataRow drRef = dsTemp.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTemp["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPdfKa_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsTemp.Tables["Ref"].Rows.Add(drRef);            


			return dsTemp;
		}
	}
}
