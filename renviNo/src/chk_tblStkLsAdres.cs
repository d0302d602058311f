/*
 * Describes the table tblStkLsAdres as rows in a DataSet: four Col rows and two Ref rows, which
 * record its foreign keys to tblAdres and tblStkLs. Both query methods rebuild that description on
 * each call and take its ColumnName values, in row order, as the table's own select columns. After
 * those columns they append the firm name, the Hauptsitz of the address and AufGw_ID, which come
 * from a chain of left outer joins. With addAufGwWhere set, the result is limited to the rows
 * whose firm is linked to the AufGw_ID given by the placeholder. The result is sorted by firm name
 * and then by Hauptsitz.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblStkLsAdres
    {
        /// <summary>
        /// Lists the same table names that the Ref rows of fktGetTableDef point to, tblAdres and
        /// tblStkLs.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAdres", "tblStkLs" }; //Check read from DB
        /// <summary>
        /// This text goes into the SQL as it stands, so the caller supplies the value for it.
        /// Because the field is public and writable, changing it changes the where clause of every
        /// later query.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //wenn man Joins benoetigt dann tabAliasTab1TabX verwenden
            string strSql = "";
            DataSet dsTdef = fktGetTableDef();

            // "*" survives only if the definition has no Col table. Otherwise the Col rows replace
            // it, with duplicate names skipped so each column is selected once.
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

            strSql = "Select tblStkLsAdres." + string.Join(", tblStkLsAdres.", lstColNames);
            // Follows the own columns, e.g. "...tblStkLsAdres.Typ,tblFirma.Name as Firma
            // ,tblAdres.Hauptsitz as AdressName  ,AufGw_ID". The aliases give the joined columns
            // their names in the result.
            strSql += ",tblFirma.Name as Firma" +
                "  " +
                ",tblAdres.Hauptsitz as AdressName" +
                "  " +
                ",AufGw_ID";
            // The joins run from tblStkLsAdres to tblAdres by the address id, and from there to
            // tblFirma and tblFirmaAufGw by the firm id. Outer joins keep a row that has no match.
            // A firm with two tblFirmaAufGw rows returns that address link twice, once per
            // AufGw_ID.
            strSql += " from tblStkLsAdres " +
                "left outer join tblAdres on ID_Adres = Adres_ID  " +
                "left outer join tblFirma on ID_Firma = Firma_ID  " +
                "left outer join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID";
            // The filter is on the outer-joined tblFirmaAufGw, so rows that found no link there
            // drop out: their AufGw_ID is NULL and never equals the parameter. With addAufGwWhere
            // false, such rows stay in the result with a NULL AufGw_ID.
            if (addAufGwWhere) strSql += " where tblFirmaAufGw.AufGw_ID = " + eeAufGwPlaceholder;
            // Appended last, so it follows the where clause when one is added.
            strSql += " order by tblFirma.Name, tblAdres.Hauptsitz ";
            return strSql;
        } //end of sqlQuery

        /// <summary>
        /// Builds the same text as fktGetSqlQuery for the same addAufGwWhere, including the joins,
        /// filter and sort.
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

            strSql = "Select tblStkLsAdres." + string.Join(", tblStkLsAdres.", lstColNames);
            strSql += ",tblFirma.Name as Firma" +
                "  " +
                ",tblAdres.Hauptsitz as AdressName" +
                "  " +
                ",AufGw_ID";
            strSql += " from tblStkLsAdres " +
                "left outer join tblAdres on ID_Adres = Adres_ID  " +
                "left outer join tblFirma on ID_Firma = Firma_ID  " +
                "left outer join tblFirmaAufGw on ID_Firma = tblFirmaAufGw.Firma_ID";
            if (addAufGwWhere) strSql += " where tblFirmaAufGw.AufGw_ID = " + eeAufGwPlaceholder;
            strSql += " order by tblFirma.Name, tblAdres.Hauptsitz ";
            return strSql;
        } //end of alternate sqlQuery

        public static DataSet fktGetTableDef()
        {
            //table defintion of sql server schema      ACHTUNG NICHT DBNULL.VALUE
            DataSet dsTables = new zClassDsEmptyTableDef();
            DataRow drTn = dsTables.Tables["Tab"].NewRow();
            drTn["TableName"] = "tblStkLsAdres";
            dsTables.Tables["Tab"].Rows.Add(drTn);


            //add Col
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_StkAd";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblStkLsAdres";
            drCol["ColumnType"] = "INT";
            // Tables_ID takes the Tab row's ID_Tables, linking this column to the table row added
            // above; every Col and Ref row below does the same.
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "StkLs_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Adres_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Col
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Typ";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTn["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);


            //add Ref
            DataRow drRef = dsTables.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTn["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAdres_tblStkLsAdres";
            drRef["ColumnName"] = "Adres_ID";
            drRef["RefTableName"] = "tblAdres";
            drRef["RefColumnName"] = "ID_Adres";
            dsTables.Tables["Ref"].Rows.Add(drRef);


            //add Ref
            drRef = dsTables.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTn["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStkLs_tblStkLsAdres";
            drRef["ColumnName"] = "StkLs_ID";
            drRef["RefTableName"] = "tblStkLs";
            drRef["RefColumnName"] = "ID_StkLs";
            dsTables.Tables["Ref"].Rows.Add(drRef);


            return dsTables;
        } //end of Table defintion of sql server schema
    }
}
