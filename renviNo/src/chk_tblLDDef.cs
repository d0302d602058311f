/*
 * Describes the tblLDDef table as rows in a definition DataSet and builds SELECT text for it from
 * that description. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, nine Col
 * rows and eight Ref rows. Both query methods call it and turn the Col rows' ColumnName values
 * into a qualified column list, so the definition and the queries stay in step. fktGetSqlQuery
 * adds display labels from three looked-up tables and, when asked, a three-branch UNION filtered
 * by the AufGw placeholder. fktGetAlternateSqlQuery filters through one join path only, and the
 * placeholder stays in the text as a parameter name for whoever runs the query.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    //Klasse für SQL-Überprüfungen und Veränderungen der Tabelle tblLDDef
    public static class chk_tblLDDef
    {

        #region funktionen 


        /// <summary>
        /// die SQL-Query für diese Tabelle
        /// </summary>
        /// <param name="addAufGwWhere">Optionaler Filter</param>
        /// <param name="param">In der Query verwendete Parameter</param>
        /// <returns>SQL-Querystring</returns>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            DataSet dsTemp = fktGetTableDef();

            // The list starts with a single "*", so it would become tblLDDef.* if the definition
            // had no Col table. Once Col exists, the list is rebuilt from its rows.
            List<string> columns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Names are kept in the order of the Col rows, and a name entered twice is
                    // selected only once. The order in which fktGetTableDef adds Col rows is
                    // therefore the order of the SELECT list.
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }


            // With the nine defined columns this yields "Select tblLDDef.ID_LDDef,
            // tblLDDef.BauGr_ID, … tblLDDef.LvRPo_ID", followed by three display columns. BauGr
            // and Dokart join Nr and Bezeichnung, so Nr "12" and Bezeichnung "Wand" give "12 -
            // Wand". The left outer joins keep rows whose foreign keys match nothing and leave
            // those display columns NULL.
            string queryPart1 =
                " Select tblLDDef." + string.Join(", tblLDDef.", columns) + "" +
                " , tblPrdkt.Bezeichnung as Material,  tblBauGr.Nr + ' - ' + tblBauGr.Bezeichnung as BauGr,  tblDcArt.Nr + ' - ' + tblDcArt.Bezeichnung as Dokart " +
                " from tblLDDef " +
                " left outer join tblPrdkt on ID_Prdkt = Prdkt_ID " +
                " left outer join tblBauGr on ID_BauGr = BauGr_ID " +
                " left outer join tblDcArt on ID_DcArt = DcArt_ID ";

            eeTempQuery = queryPart1;
            // Without the filter the result is the plain base query over every tblLDDef row. With
            // it, the base query is repeated three times, once per join path that leads to an
            // AufGw_ID.
            if (addAufGwWhere)
            {
                // The first branch covers rows linked to a tblBimAu through tblBimAuBauTe_ID. Its
                // inner joins drop any row whose chain does not reach a tblBimAu with the given
                // AufGw_ID.
                eeTempQuery += " join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID " +
                " join tblBimAu on ID_tblBimAu = tblBimAu_ID " +
                " where tblBimAu.AufGw_ID = " + eeAufGwPlaceholder;
                // The second branch reaches tblLstVzPrjLv through the position in LvPPo_ID,
                // joining on tblLstVzPLPos.LvPLv_ID rather than tblLDDef's own LvPLv_ID. UNION
                // needs the same column list in every branch, which repeating queryPart1 provides,
                // and it removes rows returned by more than one branch.
                eeTempQuery += " union " + queryPart1 +
                " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID " +
                " where tblLstVzPrjLv.AufGw_ID = " + eeAufGwPlaceholder;

                // The third branch covers rows that point at tblLstVzPrjLv directly through
                // LvPLv_ID. The placeholder now appears three times under one name, so a single
                // parameter value serves all branches.
                eeTempQuery += " union " + queryPart1 +
                " join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
                " where tblLstVzPrjLv.AufGw_ID = " + eeAufGwPlaceholder;
            }

            // The placeholder is returned as text; nothing here binds a value to it.
            return eeTempQuery;
        }
        /// <summary>
        /// This variant makes every join left outer and filters only through tblBimAuBauTe and
        /// tblBimAu. Its labels carry Bezeichnung alone, without the Nr prefix used by
        /// fktGetSqlQuery, and its filter does not reach rows linked only through the Lv columns.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            //entire SQL query
            string eeTempQuery = "";

            //Get the column names
            DataSet dsTemp = fktGetTableDef();

            List<string> columns = new List<string>() { "*" };
            if (dsTemp.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < dsTemp.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsTemp.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(colName)) columns.Add(colName);
                }
            }
            string ee = "Select tblLDDef." + string.Join(", tblLDDef.", columns) + "" +
                 " , tblPrdkt.Bezeichnung as Material," +
                 " tblBauGr.Bezeichnung as BauGr," +
                 " tblDcArt.Bezeichnung as Dokart " +
                 " from tblLDDef " +
                 " left outer join tblBimAuBauTe on ID_tblBimAuBauTe = tblBimAuBauTe_ID " +
                 " left outer join tblBimAu on ID_tblBimAu = tblBimAu_ID " +
                 " left outer join tblPrdkt on ID_Prdkt = Prdkt_ID " +
                 " left outer join tblBauGr on ID_BauGr = BauGr_ID " +
                 " left outer join tblDcArt on ID_DcArt = DcArt_ID ";


            eeTempQuery = ee;
            // Filtering a left-joined column in WHERE drops rows whose join found no tblBimAu,
            // because NULL compared with the parameter is not true. When addAufGwWhere is false,
            // every tblLDDef row is returned.
            if (addAufGwWhere) eeTempQuery += " where tblBimAu.AufGw_ID = " + eeAufGwPlaceholder;

            return eeTempQuery;
        }

        /// <summary>
        /// Überschreibung der DefinitionsTabelle vom Datenmodell für diese spezielle Tabelle
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // A new definition DataSet is created on every call, so each query build works on its
            // own copy. Callers can change the returned set without affecting later calls.
            System.Data.DataSet dsDatenmodell = new zClassDsEmptyTableDef();

            //Ergänzung der Tabelle in der Tabellendefinition
            DataRow dr = dsDatenmodell.Tables["Tab"].NewRow();
            dr["TableName"] = "tblLDDef";
            // Every Col and Ref row below copies this row's ID_Tables into Tables_ID, which ties
            // them all to this single Tab row.
            dsDatenmodell.Tables["Tab"].Rows.Add(dr);

            //Ergänzung der Columns in der Tabellendefinition
            DataRow drC = dsDatenmodell.Tables["Col"].NewRow();
            {
                // Only the primary key row sets isPK, PKname, AutoIncStart and AutoInc. The other
                // columns set just name, type, length and nullability.
                drC["ColumnName"] = "ID_LDDef";
                drC["isPK"] = true;
                drC["PKname"] = "PK_tblLDDef";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = false;
                drC["AutoIncStart"] = 983000000;
                drC["AutoInc"] = 1;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                // drC is reused for each column. NewRow only creates a detached row with the Col
                // schema, and that row joins the table at Rows.Add, so each block must end with
                // Add before drC is reassigned.
                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "BauGr_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "DcArt_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);


                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "Prdkt_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "tblBimAuBauTe_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                // tblBimLv_ID and LvRPo_ID are part of the selected column list, but neither query
                // method joins on them.
                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "tblBimLv_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "LvPLv_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "LvPPo_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);

                drC = dsDatenmodell.Tables["Col"].NewRow();
                drC["ColumnName"] = "LvRPo_ID";
                drC["ColumnType"] = "INT";
                drC["Tables_ID"] = dr["ID_Tables"];
                drC["ColumnLength"] = 10;
                drC["isNullable"] = true;
                dsDatenmodell.Tables["Col"].Rows.Add(drC);


            }


            //Ergänzung der Referencen in der Tabellendefinition
            DataRow drRef = dsDatenmodell.Tables["Ref"].NewRow();
            {
                // Each Ref row maps a local ColumnName to RefTableName.RefColumnName under a
                // ConstraintName. All eight ColumnName values here are nullable INT columns
                // defined above.
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblBauGr";
                drRef["ColumnName"] = "BauGr_ID";
                drRef["RefTableName"] = "tblBauGr";
                drRef["RefColumnName"] = "ID_BauGr";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblDcArt";
                drRef["ColumnName"] = "DcArt_ID";
                drRef["RefTableName"] = "tblDcArt";
                drRef["RefColumnName"] = "ID_DcArt";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblPrdkt";
                drRef["ColumnName"] = "Prdkt_ID";
                drRef["RefTableName"] = "tblPrdkt";
                drRef["RefColumnName"] = "ID_Prdkt";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblBimAuBauTe";
                drRef["ColumnName"] = "tblBimAuBauTe_ID";
                drRef["RefTableName"] = "tblBimAuBauTe";
                drRef["RefColumnName"] = "ID_tblBimAuBauTe";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblBimLv";
                drRef["ColumnName"] = "tblBimLv_ID";
                drRef["RefTableName"] = "tblBimLv";
                drRef["RefColumnName"] = "ID_tblBimLv";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblLstVzPrjLv";
                drRef["ColumnName"] = "LvPLv_ID";
                drRef["RefTableName"] = "tblLstVzPrjLv";
                drRef["RefColumnName"] = "ID_LvPLv";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblLstVzPLPos";
                drRef["ColumnName"] = "LvPPo_ID";
                drRef["RefTableName"] = "tblLstVzPLPos";
                drRef["RefColumnName"] = "ID_LvPPo";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);

                drRef = dsDatenmodell.Tables["Ref"].NewRow();
                drRef["Tables_ID"] = dr["ID_Tables"];
                drRef["ConstraintName"] = "FK_tblLDDef_tblLstVzRLPos";
                drRef["ColumnName"] = "LvRPo_ID";
                drRef["RefTableName"] = "tblLstVzRLPos";
                drRef["RefColumnName"] = "ID_LvRPo";
                dsDatenmodell.Tables["Ref"].Rows.Add(drRef);


            }




            // The DataSet holds one Tab row, nine Col rows and eight Ref rows. Its RefTableName
            // values match eeListReferenceTables below in name and order.
            return dsDatenmodell;
        }
        #endregion
        /// <summary>
        /// Liste der zu referenzierenden Tabellen
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string> { "tblBauGr", "tblDcArt", "tblPrdkt", "tblBimAuBauTe", "tblBimLv", "tblLstVzPrjLv", "tblLstVzPLPos", "tblLstVzRLPos" };

        /// <summary>
        /// der verwendete Platzhalter 
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// die Benutzerdefinierten Änderungen der des Tabellen Namens
        /// </summary>
        public static string eeTableNameUserDescription = null;


        /// <summary>
        /// die Benutzerdefinierten Änderungen der der Colum Namen
        /// </summary>
        public static string eeColumnDefinition = null;

    }//end class


}//end ns
