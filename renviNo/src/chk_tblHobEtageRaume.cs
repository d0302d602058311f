/*
 * Describes tblHobEtageRaume, a table whose primary key is the pair HEtag_ID and HRaum_ID, each
 * also a foreign key, to tblHobEtage and tblHobRaume respectively. fktGetTableDef returns a new
 * dataset with one "Tab" row, three "Col" rows and two "Ref" rows. Both query methods select the
 * defined columns from tblHobEtageRaume and join through tblHobEtage and tblHobBaAbs to
 * tblHobBaute, so rows can be filtered by AufGw_ID. No zuord column is added to this select.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    /// <summary>
    /// Static only. The placeholder field is read each time a query is built, so reassigning it
    /// affects all later queries.
    /// </summary>
    public static class chk_tblHobEtageRaume
    {
        // List all table names which were used to generate the query
        public static List<string> eeListReferenceTables = new List<string>() { "tblHobEtage", "tblHobRaume" };

        // Defined Placeholders for switching of a definitive value in is()
        public static string eeAufGwPlaceholder = "@AufGwID";

        // Attribut, um Tabellenbezeichung in einem Benutzerfreundlichen Namen in eeColumnDefinition zu ändern
        public static string eeTableNameUserDescription = null;

        // ColumnDefinition Überschreibung für Datgaidview, ComboBox und List
        public static string eeColumnDefinition = null;




        /// <summary>
        /// Returns SQL text. addAufGwWhere true (the default) adds the AufGw_ID filter, which needs
        /// a parameter bound under the eeAufGwPlaceholder name.
        /// </summary>
        public static string fktGetSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobEtageRaume.fktGetTableDef();
            // Replaced below, since the definition always carries a "Col" table with rows.
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                // Insertion order gives the select list HEtag_ID, HRaum_ID, rowguid, each prefixed
                // with tblHobEtageRaume.
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated names are skipped, so the composite key columns appear once each.
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            // Gives "Select tblHobEtageRaume.HEtag_ID, tblHobEtageRaume.HRaum_ID,
            // tblHobEtageRaume.rowguid". The from clause follows directly, with no extra columns.
            functionReturnValue = "Select " + "tblHobEtageRaume." + string.Join(", tblHobEtageRaume.", columnList);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " " + "from" + " " + "tblHobEtageRaume" + " ";
            // Each of the three left outer joins uses a table joined in the step before:
            // tblHobEtage by HEtag_ID, then tblHobBaAbs by tblHobEtage.HBaAb_ID, then tblHobBaute
            // by tblHobBaAbs.Hbaut_ID. Reordering them breaks the references in the on clauses.
            functionReturnValue += " " + "left outer join" + " " + "tblHobEtage" + " " + "on" + " " + "tblHobEtage.ID_HEtag" + " " + "=" + " " + "tblHobEtageRaume.HEtag_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaAbs" + " " + "on" + " " + "tblHobBaAbs.ID_HBaAb" + " " + "=" + " " + "tblHobEtage.HBaAb_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaute" + " " + "on" + " " + "tblHobBaute.ID_Hbaut" + " " + "=" + " " + "tblHobBaAbs.Hbaut_ID" + " ";
            // tblHobRaume is never joined, so HRaum_ID plays no part in the filter. A row whose
            // chain does not reach tblHobBaute has a null AufGw_ID and drops out when the filter
            // is on.
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// Builds the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobEtageRaume.fktGetTableDef();
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            functionReturnValue = "Select " + "tblHobEtageRaume." + string.Join(", tblHobEtageRaume.", columnList);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " " + "from" + " " + "tblHobEtageRaume" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobEtage" + " " + "on" + " " + "tblHobEtage.ID_HEtag" + " " + "=" + " " + "tblHobEtageRaume.HEtag_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaAbs" + " " + "on" + " " + "tblHobBaAbs.ID_HBaAb" + " " + "=" + " " + "tblHobEtage.HBaAb_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaute" + " " + "on" + " " + "tblHobBaute.ID_Hbaut" + " " + "=" + " " + "tblHobBaAbs.Hbaut_ID" + " ";
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// A new dataset on every call. The Tab row comes first because its ID_Tables value is
        /// copied into each Col and Ref row.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow dr;
            System.Data.DataRow drcol;

            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblHobEtageRaume";
            ds.Tables["Tab"].Rows.Add(dr);

            // Columns ##########################################
            drcol = ds.Tables["Col"].NewRow();
            // HEtag_ID and HRaum_ID both carry isPK "True" with the same PKname, which is how the
            // two-column key is written here. Neither has AutoIncStart set.
            drcol["ColumnName"] = "HEtag_ID";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobEtageRaume";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "HRaum_ID";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobEtageRaume";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "rowguid";
            drcol["ColumnType"] = "UNIQUEIDENTIFIER";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 0;
            drcol["isNullable"] = "False";
            // The default is stored as SQL expression text.
            drcol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drcol);

            // Fremdschlüssel (Constraint ohne leere Zeichen) ##########################################

            // Command new row FK_tblHobEtageRaume_tblHobEtage
            {
                // Links HEtag_ID to tblHobEtage.ID_HEtag, the same pairing the first join of the
                // queries uses.
                var withBlock = ds.Tables["Ref"].NewRow();
                withBlock["Tables_ID"] = dr["ID_Tables"];
                withBlock["ConstraintName"] = "FK_tblHobEtageRaume_tblHobEtage";
                withBlock["ColumnName"] = "HEtag_ID";
                withBlock["RefTableName"] = "tblHobEtage";
                withBlock["RefColumnName"] = "ID_HEtag";
                ds.Tables["Ref"].Rows.Add(withBlock);
            }

            // Command new row FK_tblHobEtageRaume_tblHobRaume
            {
                // A separate block and variable name for the second Ref row. The two Ref rows
                // match the two names in eeListReferenceTables.
                var withBlock1 = ds.Tables["Ref"].NewRow();
                withBlock1["Tables_ID"] = dr["ID_Tables"];
                withBlock1["ConstraintName"] = "FK_tblHobEtageRaume_tblHobRaume";
                withBlock1["ColumnName"] = "HRaum_ID";
                withBlock1["RefTableName"] = "tblHobRaume";
                withBlock1["RefColumnName"] = "ID_HRaum";
                ds.Tables["Ref"].Rows.Add(withBlock1);
            }

            return ds;
        }
    }
}
