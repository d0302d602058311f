/*
 * Describes tblLstVzPreis as a table-definition DataSet and builds SELECT text that reaches from
 * each of its rows through three joined tables to an AufGw_ID. fktGetTableDef adds one Tab row,
 * seven Col rows and two Ref rows for the foreign keys to tblFirma and tblPerso. Both query
 * methods rebuild that DataSet and use its ColumnName values as the select list. When the where
 * clause is included, the caller must supply a value under the parameter name held in
 * eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblLstVzPreis
    {
        /// <summary>
        /// Gathers columns from the Col rows in order, drops duplicates, and uses * if there is no
        /// Col table. The table's own columns are qualified with its name, while the three extra
        /// columns from the joined tables are not.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQ = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }
            sqlQ = "Select tblLstVzPreis." + string.Join(", tblLstVzPreis.", colList); //Alle Spalten
            sqlQ = sqlQ + " , ID_LvPPo, ID_LvPLv, AufGw_ID " ;//Owner - oder referenzierende Spalten
            sqlQ = sqlQ + " from tblLstVzPreis " ;//Haupt-Tabelle
			// Inner joins chain ID_LvPrs = LvPrs_ID, ID_LvPPo = LvPPo_ID and ID_LvPLv = LvPLv_ID,
			// so a price row with no match at any step is left out of the result. The names are
			// unqualified, so each must exist in only one of the joined tables.
			sqlQ = sqlQ + " join tblLstVzPLPPr on ID_LvPrs = LvPrs_ID " 
			+ " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " 
			+ " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID ";
            // The placeholder is added as plain text, not bound here. With addAufGwWhere true the
            // query ends in "where AufGw_ID = @AufGwID" and the caller must add a parameter of
            // that name; with false it returns all joined rows.
            if (addAufGwWhere) sqlQ = sqlQ + " where AufGw_ID = " + eeAufGwPlaceholder; //AufGw_ID
            return sqlQ;
        }
        /// <summary>
        /// Builds the same text as fktGetSqlQuery, including the joins and the optional AufGw_ID
        /// filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQ = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(colName)) colList.Add(colName);
                }
            }

            sqlQ = "Select tblLstVzPreis." + string.Join(", tblLstVzPreis.", colList); //Alle Spalten
            sqlQ = sqlQ + " , ID_LvPPo, ID_LvPLv, AufGw_ID " ;//Owner - oder referenzierende Spalten
            sqlQ = sqlQ + " from tblLstVzPreis " ;//Haupt-Tabelle
			sqlQ = sqlQ + " join tblLstVzPLPPr on ID_LvPrs = LvPrs_ID " 
			+ " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " 
			+ " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID ";
            if (addAufGwWhere) sqlQ = sqlQ + " where AufGw_ID = " + eeAufGwPlaceholder; //AufGw_ID
            return sqlQ;
        }
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow rTab = ds.Tables["Tab"].NewRow();
            rTab["TableName"] = "tblLstVzPreis";
            ds.Tables["Tab"].Rows.Add(rTab);

            DataRow rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_LvPrs";
            rCol["isPK"] = "TRUE";
            rCol["PKname"] = "PK_tblLstVzPreis";
            rCol["ColumnType"] = "INT";
            // Each Col and Ref row takes the Tab row's ID_Tables value, which ties it to
            // tblLstVzPreis.
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "FALSE";
            rCol["AutoIncStart"] = 1997000000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Preis";
            rCol["ColumnType"] = "FLOAT";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            // Length 0 is used for the FLOAT, SMALLDATETIME and BIT columns, which have no size.
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Datum";
            rCol["ColumnType"] = "SMALLDATETIME";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Perso_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Firma_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Grund";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 200;
            rCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "aktiv";
            rCol["ColumnType"] = "BIT";
            rCol["Tables_ID"] = rTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "FALSE";
            // The default is stored as SQL expression text, in the double-parenthesis form SQL
            // Server reports for defaults.
            rCol["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(rCol);

            // Each Ref row records one foreign key: the local column, the referenced table and
            // that table's key column.
            DataRow rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblFirma_tblLstVzPreis";
            rRef["ColumnName"] = "Firma_ID";
            rRef["RefTableName"] = "tblFirma";
            rRef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblPerso_tblLstVzPreis";
            rRef["ColumnName"] = "Perso_ID";
            rRef["RefTableName"] = "tblPerso";
            rRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(rRef);

            return ds;
        }
        /// <summary>
        /// Names the same two tables as the Ref rows above, so a foreign key added or removed there
        /// calls for the same change in this list.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblFirma", "tblPerso" };

        //Statics
        public static string eeAufGwPlaceholder = "@AufGwID"; //Default für den Parameter '@AufGwID'

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null; 

    }//Class

}//Namespace
