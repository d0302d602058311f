/*
 * Describes the tblVrtrgAbs table and builds a select statement over it; its Vrtrg_ID column is a
 * foreign key to tblVrtrg. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, six
 * Col rows and one Ref row. Both query builders read the ColumnName values from that set in order
 * and list them qualified by tblVrtrgAbs, with no join and no where clause.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    /// <summary>
    /// Database Table Vertraege AG zu AN
    /// </summary>
    public static class chk_tblVrtrgAbs
    {
        /// <summary>
        /// Only tblVrtrg, the single table named in this class's Ref row.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() {"tblVrtrg"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// gets the sql-query necessary to query the table-data
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // Felder ermitteln.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // List for Fields
            System.Collections.Generic.List<string> listFields = new System.Collections.Generic.List<string>() {"*"};
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Fill List with Fields
                listFields = new System.Collections.Generic.List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++)
                {
                    string strFieldName = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!listFields.Contains(strFieldName))
                        listFields.Add(strFieldName);
                }
            }

            // The six columns give "Select tblVrtrgAbs.ID_VrtAb, tblVrtrgAbs.Vrtrg_ID, …,
            // tblVrtrgAbs.istAufschlag", followed by " from tblVrtrgAbs ".
            strSql = "Select tblVrtrgAbs." + string.Join(", tblVrtrgAbs.", listFields);

            strSql += " from tblVrtrgAbs ";
            return strSql;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, by the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            // Felder ermitteln.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // List for Fields
            System.Collections.Generic.List<string> listFields = new System.Collections.Generic.List<string>() {"*"};
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Fill List with Fields
                listFields = new System.Collections.Generic.List<string>();
                for (int ii = 0; ii < dsTableDef.Tables["Col"].Rows.Count; ii++)
                {
                    string strFieldName = dsTableDef.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!listFields.Contains(strFieldName))
                        listFields.Add(strFieldName);
                }
            }

            strSql = "Select tblVrtrgAbs." + string.Join(", tblVrtrgAbs.", listFields);

            strSql += " from tblVrtrgAbs ";
            return strSql;
        }


        /// <summary>
        /// returns an DataSet containing all necessary tabledefinition-informations
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Builds a new definition set on each call; nothing is cached between calls.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow zeile;


            zeile = ds.Tables["Tab"].NewRow();
            zeile["TableName"] = "tblVrtrgAbs";
            ds.Tables["Tab"].Rows.Add(zeile);


            System.Data.DataRow zeileCol;
            zeileCol = ds.Tables["Col"].NewRow();
            // Primary key with an auto-increment start and step of 1, like ID_Vrtrg in
            // chk_tblVrtrg.
            zeileCol["ColumnName"] = "ID_VrtAb";
            zeileCol["isPK"] = "TRUE";
            zeileCol["PKname"] = "PK_tblVrtrgAbs";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "FALSE";
            zeileCol["AutoIncStart"] = 1;
            zeileCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            // Vrtrg_ID is required, and the Ref row below ties it to tblVrtrg.ID_Vrtrg.
            zeileCol["ColumnName"] = "Vrtrg_ID";
            zeileCol["ColumnType"] = "INT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 10;
            zeileCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "Bezeichnung";
            zeileCol["ColumnType"] = "VARCHAR";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "WertNetto";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            zeileCol["ColumnName"] = "ProzentWert";
            zeileCol["ColumnType"] = "FLOAT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(zeileCol);

            zeileCol = ds.Tables["Col"].NewRow();
            // istAufschlag is this table's only BIT flag; it is non-nullable with the default
            // "((0))".
            zeileCol["ColumnName"] = "istAufschlag";
            zeileCol["ColumnType"] = "BIT";
            zeileCol["Tables_ID"] = zeile["ID_Tables"];
            zeileCol["ColumnLength"] = 0;
            zeileCol["isNullable"] = "FALSE";
            zeileCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(zeileCol);



            System.Data.DataRow zeileRef;

            // The single foreign key, from Vrtrg_ID to tblVrtrg.ID_Vrtrg, matches
            // eeListReferenceTables.
            zeileRef = ds.Tables["Ref"].NewRow();
            zeileRef["Tables_ID"] = zeile["ID_Tables"];
            zeileRef["ConstraintName"] = "FK__tblVrtrgA__Vrtrg__24C1B6D8";
            zeileRef["ColumnName"] = "Vrtrg_ID";
            zeileRef["RefTableName"] = "tblVrtrg";
            zeileRef["RefColumnName"] = "ID_Vrtrg";
            ds.Tables["Ref"].Rows.Add(zeileRef);



            return ds;
        }
    }
}
