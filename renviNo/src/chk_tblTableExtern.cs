/*
 * Describes the table tblTableExtern, with thirteen columns and foreign keys to tblPerso and
 * tblAuftrGwerk, as rows of a DataSet built fresh by fktGetTableDef. Both query methods call that
 * method on each call, take the ColumnName of every Col row in row order and prefix each with the
 * table name. Unless addAufGwWhere is false, they end the statement with a where clause on
 * AufGw_ID that uses the placeholder field. Since the Col rows are the only source of the column
 * list, adding, removing or reordering a Col row changes the select list in the same way.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblTableExtern
    {
        /// <summary>
        /// Names the same tables as the RefTableName values of the two Ref rows in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblAuftrGwerk" }; //Check read from DB
        /// <summary>
        /// This name goes into the SQL text unchanged, so the caller supplies the value for it;
        /// reassigning the public field changes the where clause of later calls.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man Joins benoetigt dann tabAliasTab1TabX verwenden
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            // "*" stays only if there is no Col table. Otherwise the thirteen Col rows supply the
            // names, and a name seen twice is kept once, at its first place.
            List<string> lstColNames = new List<string>() { "*" };
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            // Gives "Select tblTableExtern.ID_TblEx, tblTableExtern.ListName, ..." up to
            // "tblTableExtern.TitelZeile", in the order the Col rows are added in fktGetTableDef.
            strSql = "Select tblTableExtern." + string.Join(", tblTableExtern.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblTableExtern ";
            strSql = strSql ?? "";
            // AufGw_ID is left unqualified here; the from clause names only tblTableExtern. With
            // addAufGwWhere false, rows of all AufGw_ID values are returned.
            if (addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSql;
        } //end of sqlQuery

        /// <summary>
        /// Builds the same text as fktGetSqlQuery for the same addAufGwWhere.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man eine andere query braucht, dann hier
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            List<string> lstColNames = new List<string>() { "*" };
            if (dsTdef.Tables.Contains("Col"))
            {
                lstColNames = new List<string>();
                for (int r = 0; r < dsTdef.Tables["Col"].Rows.Count; r++)
                {
                    string strColName = dsTdef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!lstColNames.Contains(strColName)) lstColNames.Add(strColName);
                }
            }

            strSql = "Select tblTableExtern." + string.Join(", tblTableExtern.", lstColNames);
            strSql = strSql ?? "";

            strSql += " from tblTableExtern ";
            strSql = strSql ?? "";
            if (addAufGwWhere) strSql += " where AufGw_ID = " + eeAufGwPlaceholder;
            return strSql;
        } //end of alternate sqlQuery

        public static DataSet fktGetTableDef()
        {
            //table defintion of sql server schema      ACHTUNG NICHT DBNULL.VALUE
            DataSet dsTables = new zClassDsEmptyTableDef();
            DataRow drTn = dsTables.Tables["Tab"].NewRow();
            // Every Col and Ref row below copies this row's ID_Tables into Tables_ID.
            drTn["TableName"] = "tblTableExtern";
            dsTables.Tables["Tab"].Rows.Add(drTn);


            //add Col
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_TblEx";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblTableExtern";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // AutoIncStart and AutoInc are set only on this key column.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ListName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RevKennung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ListID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            // ListID, ImportDate, aktiv, XmlDaten and Bemerkung carry ColumnLength 0, while the
            // INT columns carry 10 and the other VARCHAR columns 200 or 500.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ImportDate";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "aktiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            // The default is stored as the text "((0))"; TitelZeile below stores its default as
            // "0", and no other column sets one.
            drCol["DefaultValue"] = "((0))";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 0;
            // Bemerkung, aktiv and DatenTabelle are the only columns marked nullable; all the
            // others are "FALSE".
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DateiName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "XmlDaten";
            drCol["ColumnType"] = "XML";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DatenTabelle";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TitelZeile";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "0";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Ref
            DataRow drRef = dsTables.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTn["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblTableExtern";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTables.Tables["Ref"].Rows.Add(drRef);


            //add Ref
            drRef = dsTables.Tables["Ref"].NewRow();
            // The second key ties AufGw_ID, the column the where clause filters on, to
            // tblAuftrGwerk.ID_AufGw.
            drRef["Tables_ID"] = drTn["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblTableExtern";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsTables.Tables["Ref"].Rows.Add(drRef);


            return dsTables;
        } //end of Table defintion of sql server schema
    }
}
