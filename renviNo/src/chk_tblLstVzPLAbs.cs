/*
 * Describes one database table as a DataSet of table, column and foreign-key rows, and builds
 * SELECT statements from that description. fktGetTableDef fills an empty definition with one "Tab"
 * row, six "Col" rows and one "Ref" row. Both query builders call it and turn the "Col" rows into
 * a prefixed column list, so a column added to the definition appears in both queries. Each query
 * joins tblLstVzPrjLv through LvPLv_ID. Unless a Data_ID is given, each query may end in an
 * AufGw_ID filter whose placeholder the caller must supply.
 */
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblLstVzPLAbs
    {
        /// <summary>
        /// Names the one table that the single foreign key below points to, which is also the table
        /// both queries join.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzPrjLv"};
        /// <summary>
        /// Appended verbatim after "where AufGw_ID = ", so the query carries this parameter name
        /// rather than a value.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// A non-null param.Data_ID takes precedence and filters on ID_LvPLv, and addAufGwWhere is
        /// then ignored; otherwise addAufGwWhere alone decides whether the AufGw_ID filter is
        /// added.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object data_ID = null;
            string dataIdTyp = null;
            if (param != null)
            {
                data_ID = param.Data_ID;
                dataIdTyp = param.DataIdTyp;
            }
            //
            string queryString = "";

            System.Data.DataSet dsTableDef = chk_tblLstVzPLAbs.fktGetTableDef();
            // enlist the columns in a table definition string
            List<string> customTableDef = new List<string>() { "*" };
            // If the definition had no "Col" table, the list would stay "*" and the select would
            // read "Select tblLstVzPLAbs.*".
            if (dsTableDef.Tables.Contains("Col"))
            {
                customTableDef = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var ColNamesCrr = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is listed only once, so the select never names the
                    // same column twice.
                    if (!customTableDef.Contains(ColNamesCrr))
                        customTableDef.Add(ColNamesCrr);
                }
            }
            // string.Join puts the prefix only between items, so the literal supplies the first
            // one, giving e.g. "Select tblLstVzPLAbs.ID_LvPAb, tblLstVzPLAbs.LvPLv_ID, ...".
            queryString = "Select tblLstVzPLAbs." + string.Join(", tblLstVzPLAbs.", customTableDef);
            // fallback
            queryString = queryString ?? "";

            queryString += " from tblLstVzPLAbs ";
            queryString += " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID";
            if (data_ID != null)
                queryString += " where ID_LvPLv = '" + (data_ID?.ToString()?.Replace("'", "''")) + "' ";
            else if(addAufGwWhere)
                queryString += " where AufGw_ID = " + eeAufGwPlaceholder;

            return queryString;
        }
        /// <summary>
        /// Yields the same text as fktGetSqlQuery when no Data_ID is given.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string queryString = "";

            System.Data.DataSet dsTableDef = chk_tblLstVzPLAbs.fktGetTableDef();
            // enlist the columns in a table definition string
            List<string> customTableDef = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                customTableDef = new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var ColNamesCrr = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!customTableDef.Contains(ColNamesCrr))
                        customTableDef.Add(ColNamesCrr);
                }
            }
            queryString = "Select tblLstVzPLAbs." + string.Join(", tblLstVzPLAbs.", customTableDef);
            // fallback
            queryString = queryString ?? "";

            queryString += " from tblLstVzPLAbs ";
            queryString += " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID";
            if (addAufGwWhere)
                queryString += " where AufGw_ID = " + eeAufGwPlaceholder;

            return queryString;
        }
        /// <summary>
        /// The result of this function is a DataSet, containing a table Tab and thus the table definition
        /// of this file / Tab.
        /// </summary>
        /// <returns>Tabellendefinition</returns>
        public static System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables used below are expected to exist on this empty
            // definition set; rows are only added to them.
            System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();

            System.Data.DataRow drTable;
            drTable = dsTableDef.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblLstVzPLAbs";
            dsTableDef.Tables["Tab"].Rows.Add(drTable);

            System.Data.DataRow drColumn;
            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_LvPAb";
            // Flags such as isPK and isNullable are stored as the text TRUE or FALSE, not as
            // booleans.
            drColumn["isPK"] = "TRUE";
            drColumn["PKname"] = "PK_tblLstVzPLAbs";
            drColumn["ColumnType"] = "INT";
            // Each column and reference row is tied to the table row by copying its ID_Tables
            // value, read after that row was added.
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            drColumn["AutoIncStart"] = (int)1998000000;
            // The primary key is given an identity seed in AutoIncStart and a step of 1.
            drColumn["AutoInc"] = (int)1;
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LvPLv_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "FALSE";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bezeichnung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ProzentWert";
            drColumn["ColumnType"] = "FLOAT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            // FLOAT and BIT columns carry a length of 0, while INT uses 10 and VARCHAR 200.
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "TRUE";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "istAufschlag";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            // Defaults are kept as SQL expression text: istAufschlag defaults to 0 and aktiv to 1.
            drColumn["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);

            drColumn = dsTableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "aktiv";
            drColumn["ColumnType"] = "BIT";
            drColumn["Tables_ID"] = drTable["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "FALSE";
            drColumn["DefaultValue"] = "((1))";
            dsTableDef.Tables["Col"].Rows.Add(drColumn);


            System.Data.DataRow drRef;
            // The one foreign key, LvPLv_ID to tblLstVzPrjLv.ID_LvPLv, is the same column pair the
            // queries join on.
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblLstVzPrjLv_tblLstVzPLAbs";
            drRef["ColumnName"] = "LvPLv_ID";
            drRef["RefTableName"] = "tblLstVzPrjLv";
            drRef["RefColumnName"] = "ID_LvPLv";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

            return dsTableDef;
        }

    }
}
