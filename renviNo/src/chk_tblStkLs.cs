/*
 * Describes one database table in code and builds SELECT statements that add display columns from
 * joined tables. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, twenty Col
 * rows and five Ref rows. Both query methods read the Col names back in row order and prefix each
 * with tblStkLs. They left-join tblCuben and tblBauGr for composed labels and number columns, and
 * may filter by the AufGw_ID parameter. fktGetSqlQuery also joins tblDvConStkLs and returns
 * DvCon_ID; fktGetAlternateSqlQuery leaves that join out. Nothing is cached, so each call rebuilds
 * the definition.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// This class provides the SQL query and the field mapping of this table.
    /// for better mainainance use Table-Class instead of inline SQL query
    /// </summary>
    public static class chk_tblStkLs
    {
        /// <summary>
        /// Four table names, each of which also appears as a RefTableName in the Ref rows below.
        /// </summary>
        public static List<string> eeListReferenceTables =
            new List<string>() { "tblAuftrGwerk", "tblCuben", "tblWkstoAusfü", "tblBauGr" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Display text for this table.
        /// </summary>
        public static string eeTableNameUserDescription = "Stücklisten";
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Select list is the tblStkLs columns followed by Cube, Baugruppe, BGNr, CuNr and
        /// DvCon_ID; with addAufGwWhere true the rows are limited to one AufGw_ID value; param is
        /// not read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet tableDef = fktGetTableDef();
            // Replaced by the Col names below, since fktGetTableDef always creates Col rows.
            List<string> columnList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {

                    string colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(colName))
                        columnList.Add(colName);
                }
            }

            sqlString = "Select tblStkLs." + string.Join(", tblStkLs.", columnList);
            // ODBC escape CONCAT takes two arguments, so it is nested; Nr 'A1' and Bezeichnung
            // 'Motor' give 'A1 - Motor' as Cube, and tblBauGr values form Baugruppe the same way.
            sqlString += " ,{fn CONCAT( {fn CONCAT(tblCuben.Nr , ' - ')} , tblCuben.Bezeichnung)} AS Cube, {fn CONCAT( {fn CONCAT(tblBauGr.Nr , ' - ')} , tblBauGr.Bezeichnung)} AS Baugruppe";
            // BGNr and CuNr return the plain numbers next to the composed labels; DvCon_ID comes
            // unqualified from the tblDvConStkLs join.
            sqlString += " , tblBauGr.Nr as BGNr ,tblCuben.Nr as CuNr, DvCon_ID ";
            sqlString += " from tblStkLs ";
            // All three joins are left outer, so a parts-list row without a cube, group or
            // tblDvConStkLs match still appears with nulls there. A tblStkLs row matched by
            // several tblDvConStkLs rows appears once per match.
            sqlString += " LEFT OUTER JOIN tblCuben ON ID_Cuben = Cuben_ID  LEFT OUTER JOIN tblBauGr ON ID_BauGr = BauGr_ID  LEFT OUTER join tblDvConStkLs on ID_StkLs = tblDvConStkLs.StkLs_ID ";
            // The table prefix ties AufGw_ID to tblStkLs, whatever columns the joined tables have.
            if (addAufGwWhere)
                sqlString = sqlString + " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlString;
        }


        /// <summary>
        /// Same as fktGetSqlQuery but without the tblDvConStkLs join and the DvCon_ID column, so
        /// each tblStkLs row appears at most once per cube and group match.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlString = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columnList = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {

                    string colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(colName))
                        columnList.Add(colName);
                }
            }

            sqlString = "Select tblStkLs." + string.Join(", tblStkLs.", columnList);
            sqlString += " ,{fn CONCAT( {fn CONCAT(tblCuben.Nr , ' - ')} , tblCuben.Bezeichnung)} AS Cube, {fn CONCAT( {fn CONCAT(tblBauGr.Nr , ' - ')} , tblBauGr.Bezeichnung)} AS Baugruppe";
            // The trailing spaces keep " from" separated from CuNr when the next part is appended.
            sqlString += " , tblBauGr.Nr as BGNr ,tblCuben.Nr as CuNr  ";
            sqlString += " from tblStkLs ";
            sqlString += " LEFT OUTER JOIN tblCuben ON ID_Cuben = Cuben_ID  LEFT OUTER JOIN tblBauGr ON ID_BauGr = BauGr_ID ";
            if (addAufGwWhere)
                sqlString = sqlString + " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlString;
        }

        /// <summary>
        /// Returns a new DataSet each call; the twenty Col rows define the select-list order for
        /// both query methods.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();

            DataRow dr = tableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblStkLs";
            tableDef.Tables["Tab"].Rows.Add(dr);

            // ID_StkLs is the only column with isPK set.
            DataRow drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_StkLs";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblStkLs";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // Identity seed 1000000000 with step 1: the first generated ID is 1000000000, the next
            // 1000000001.
            drColumn["AutoIncStart"] = 1000000000;
            drColumn["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "AufGw_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            // With ID_StkLs, AufGw_ID and rowguid, StkLsNr is one of the four columns recorded as
            // not nullable.
            drColumn["ColumnName"] = "StkLsNr";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "StkLsIndex";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bezeichnung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 100;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZeichnungNr";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 500;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ZeichnungIndex";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Perso_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DatumErstellung";
            drColumn["ColumnType"] = "DATETIME";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "DatumLetzteAenderung";
            drColumn["ColumnType"] = "DATETIME";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Achse";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Priorität";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            // Cuben_ID and BauGr_ID are nullable, which is why the queries use left outer joins to
            // reach tblCuben and tblBauGr.
            drColumn["ColumnName"] = "Cuben_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "BauGr_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "PartnerIndex";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 5;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            // Stored as SQL default expression text; newsequentialid() is a SQL Server function
            // for the UNIQUEIDENTIFIER column.
            drColumn["ColumnName"] = "rowguid";
            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "False";
            drColumn["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Perso_ID_LastUpdate";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "KKS";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            // Ausfü_ID is referenced by FK_tblStkLs_tblWkstoAusfü below but is not joined by
            // either query.
            drColumn["ColumnName"] = "Ausfü_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);
            drColumn = tableDef.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "LvPPo_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = dr["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(drColumn);


            // Five foreign keys, each pairing a column of this table with the ID column of its
            // referenced table; they do not change the query text.
            DataRow drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStkLs_tblAuftrGwerk";
            drref["ColumnName"] = "AufGw_ID";
            drref["RefTableName"] = "tblAuftrGwerk";
            drref["RefColumnName"] = "ID_AufGw";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStkLs_tblCuben";
            drref["ColumnName"] = "Cuben_ID";
            drref["RefTableName"] = "tblCuben";
            drref["RefColumnName"] = "ID_Cuben";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStkLs_tblWkstoAusfü";
            drref["ColumnName"] = "Ausfü_ID";
            drref["RefTableName"] = "tblWkstoAusfü";
            drref["RefColumnName"] = "ID_Ausfü";
            tableDef.Tables["Ref"].Rows.Add(drref);
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStkLs_tblBauGr";
            drref["ColumnName"] = "BauGr_ID";
            drref["RefTableName"] = "tblBauGr";
            drref["RefColumnName"] = "ID_BauGr";
            tableDef.Tables["Ref"].Rows.Add(drref);
            // LvPPo_ID references tblLstVzPLPos.ID_LvPPo; neither query method joins this table.
            drref = tableDef.Tables["Ref"].NewRow();
            drref["Tables_ID"] = dr["ID_Tables"];
            drref["ConstraintName"] = "FK_tblStkLs_tblLstVzPLPos";
            drref["ColumnName"] = "LvPPo_ID";
            drref["RefTableName"] = "tblLstVzPLPos";
            drref["RefColumnName"] = "ID_LvPPo";
            tableDef.Tables["Ref"].Rows.Add(drref);


            return tableDef;
        }
    }
}
