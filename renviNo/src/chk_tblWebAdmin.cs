/*
 * Describes table tblWebAdmin, which assigns a company, a person or a group to an AufGw_ID record.
 * fktGetTableDef defines five columns and four foreign keys. The two query methods add the
 * readable columns Firma, Person and Gruppe through outer joins. These are the only queries here
 * that honour addAufGwWhere.
 */
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    /// <summary>
    /// Firmen/Personenzuordnung zu WebStruktureinträgen eines Auftrags #27.
    ///  
    /// </summary>
    /// 
    public static class chk_tblWebAdmin
    {
        /// <summary>
        /// Lists the four tables named by the four Ref rows. tblAuftrGwerk is referenced but is not
        /// joined in the queries.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblFirma", "tblPerso", "tblAuftrGwerk", "tblGroup" };
        /// <summary>
        /// alias für SpracheHelper.eePlaceholderAuktIDGw, str10 ist an dieser stelle nicht möglich
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

    /// <summary>
    /// A plain label for the table, identical to the class summary.
    /// </summary>
    public static string eeTableNameUserDescription = "Firmen/Personenzuordnung zu WebStruktureinträgen eines Auftrags";

    public static string eeColumnDefinition = null;

        /// <summary>
        /// liefern den Sql für eine Tabellenabfrage
        /// </summary>
        /// <param name="addAufGwWhere">fügt die Nebenbedingung "AufgGw_ID" in der jeweiligen Abfrage hinzu</param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // With the default true, this returns "Select tblWebAdmin.ID_WebAd,
            // tblWebAdmin.Firma_ID, tblWebAdmin.Perso_ID, tblWebAdmin.AufGw_ID,
            // tblWebAdmin.Group_ID,tblFirma.Name as Firma …" followed by the three joins and the
            // placeholder filter. With false the where clause is left off entirely.
            string sql = "";

            DataSet dsTable = fktGetTableDef();
            // Falls back to "Select tblWebAdmin.*" when the definition has no Col table, keeping
            // the extra display columns.
            List<string> cols = new List<string> { "*" };
            if (dsTable.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }

            sql = "Select tblWebAdmin." + string.Join(", tblWebAdmin.", cols);
            // With SQL Server's default null handling, Person is NULL if no person is joined or if
            // either part of the name is NULL. Gruppe drops its suffix when Beschreibung is NULL:
            // group "A" with description "B" gives "A - B", and with no description just "A".
            sql += ",tblFirma.Name as Firma " +
                " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person" +
                " ,(tblGroup.Gruppe + ISNULL(' - ' +tblGroup.Beschreibung, '')) as Gruppe ";
            sql += " from tblWebAdmin ";
            sql += "left outer join tblFirma on ID_Firma = Firma_ID " +
                " left outer join tblPerso on ID_Perso = Perso_ID " +
                " left outer join tblGroup on ID_Group = Group_ID ";
            // AufGw_ID is a real column of tblWebAdmin, so the filter names it with its table.
            if (addAufGwWhere)
                sql+= " where tblWebAdmin.AufGw_ID = " + eeAufGwPlaceholder;


            return sql;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery apart from one extra space after the Person
        /// alias, and applies addAufGwWhere the same way.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dsTable = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (dsTable.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    string col = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }

            sql = "Select tblWebAdmin." + string.Join(", tblWebAdmin.", cols);
            sql += ",tblFirma.Name as Firma " +
                " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person " +
                " ,(tblGroup.Gruppe + ISNULL(' - ' +tblGroup.Beschreibung, '')) as Gruppe ";
            sql += " from tblWebAdmin ";
            sql += "left outer join tblFirma on ID_Firma = Firma_ID " +
                " left outer join tblPerso on ID_Perso = Perso_ID " +
                " left outer join tblGroup on ID_Group = Group_ID ";
            // When false, no where clause is added and every row of tblWebAdmin is returned.
            if (addAufGwWhere)
                sql+= " where tblWebAdmin.AufGw_ID = " + eeAufGwPlaceholder;


            return sql;
        }



        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblWebAdmin";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow drCol = ds.Tables["Col"].NewRow();
            // The primary-key row is the only one carrying isPK, PKname and the AutoInc fields.
            drCol["ColumnName"] = "ID_WebAd"; drCol["isPK"] = "True"; drCol["PKname"] = "PK_tblWebAdmin"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "False"; drCol["AutoIncStart"] = 270000000; drCol["AutoInc"] = 1; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            // AufGw_ID is a nullable column here, and the query filter tests it directly instead
            // of taking it from a join.
            drCol["ColumnName"] = "AufGw_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ds.Tables["Col"].Rows.Add(drCol);
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Group_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = dr["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "True"; ds.Tables["Col"].Rows.Add(drCol);

            DataRow drRef = ds.Tables["Ref"].NewRow();
            // One Ref row for each of Firma_ID, Perso_ID, AufGw_ID and Group_ID. The three joins
            // in the queries follow the same pairs, except for AufGw_ID.
            drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblWebAdmin_tblFirma"; drRef["ColumnName"] = "Firma_ID"; drRef["RefTableName"] = "tblFirma"; drRef["RefColumnName"] = "ID_Firma"; ds.Tables["Ref"].Rows.Add(drRef);
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblWebAdmin_tblPerso"; drRef["ColumnName"] = "Perso_ID"; drRef["RefTableName"] = "tblPerso"; drRef["RefColumnName"] = "ID_Perso"; ds.Tables["Ref"].Rows.Add(drRef);
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblWebAdmin_tblAuftrGwerk"; drRef["ColumnName"] = "AufGw_ID"; drRef["RefTableName"] = "tblAuftrGwerk"; drRef["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drRef);
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"]; drRef["ConstraintName"] = "FK_tblWebAdmin_tblGroup"; drRef["ColumnName"] = "Group_ID"; drRef["RefTableName"] = "tblGroup"; drRef["RefColumnName"] = "ID_Group"; ds.Tables["Ref"].Rows.Add(drRef);
            return ds;
        }


    }
}
