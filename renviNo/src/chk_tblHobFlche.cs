/*
 * Describes tblHobFlche and builds selects that join it up through tblHobEtage and tblHobBaAbs to
 * tblHobBaute. fktGetTableDef returns a new dataset with one "Tab" row, eight "Col" rows and two
 * "Ref" rows, to tblAuftrGwerk and tblHobEtage. Both query methods take the column names in
 * definition order, add zuord from tblHobEtage.Bez and filter on tblHobBaute.AufGw_ID rather than
 * on the table's own AufGw_ID column. The alternate query also returns tblHobBaute.AufGw_ID.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    /// <summary>
    /// All members are static; eeAufGwPlaceholder is read on each query build and shared by every
    /// caller.
    /// </summary>
    public static class chk_tblHobFlche
    {
        // List all table names which were used to generate the query
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblHobEtage" };

        // Defined Placeholders for switching of a definitive value in is()
        public static string eeAufGwPlaceholder = "@AufGwID";

        // Attribut, um Tabellenbezeichung in einem Benutzerfreundlichen Namen in eeColumnDefinition zu ändern
        public static string eeTableNameUserDescription = null;

        // ColumnDefinition Überschreibung für Datgaidview, ComboBox und List
        public static string eeColumnDefinition = null;




        /// <summary>
        /// Returns SQL text. With addAufGwWhere true (the default), the filter uses the placeholder
        /// text, and the caller must bind a parameter by that name.
        /// </summary>
        public static string fktGetSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobFlche.fktGetTableDef();
            // Always replaced, because the definition holds rows in "Col".
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                // Insertion order gives ID_HFlch, AufGw_ID, Bez, Barcode, Nr, Codetext, rowguid,
                // HEtag_ID, and this is the select order.
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated name is skipped, keeping its first position.
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            // Gives "Select tblHobFlche.ID_HFlch, tblHobFlche.AufGw_ID, tblHobFlche.Bez,
            // tblHobFlche.Barcode, tblHobFlche.Nr, tblHobFlche.Codetext, tblHobFlche.rowguid,
            // tblHobFlche.HEtag_ID".
            functionReturnValue = "Select " + "tblHobFlche." + string.Join(", tblHobFlche.", columnList);
            // zuord comes from tblHobEtage.Bez. It is null when HEtag_ID is null or matches no
            // tblHobEtage row. tblHobFlche.AufGw_ID follows it.
            functionReturnValue += " " + "," + "tblHobEtage.Bez as zuord" + " " + "," + " " + "tblHobFlche.AufGw_ID" + " ";
            functionReturnValue += " " + "from" + " " + "tblHobFlche" + " ";
            // Chain of left outer joins, each on a table joined just before: HEtag_ID to
            // tblHobEtage, then HBaAb_ID to tblHobBaAbs, then Hbaut_ID to tblHobBaute. The order
            // cannot change without breaking the on clauses.
            functionReturnValue += " " + "left outer join" + " " + "tblHobEtage" + " " + "on" + " " + "tblHobEtage.ID_HEtag" + " " + "=" + " " + "tblHobFlche.HEtag_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaAbs" + " " + "on" + " " + "tblHobBaAbs.ID_HBaAb" + " " + "=" + " " + "tblHobEtage.HBaAb_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaute" + " " + "on" + " " + "tblHobBaute.ID_Hbaut" + " " + "=" + " " + "tblHobBaAbs.Hbaut_ID" + " ";
            // The filter compares tblHobBaute.AufGw_ID, reached through the joins, not
            // tblHobFlche.AufGw_ID. A row with a null HEtag_ID, or a broken link further up, gets
            // null there and is excluded whenever the filter is on.
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "tblHobBaute." + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// Same joins and filter as fktGetSqlQuery. The only difference is the extra
        /// tblHobBaute.AufGw_ID column in the select.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobFlche.fktGetTableDef();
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

            functionReturnValue = "Select " + "tblHobFlche." + string.Join(", tblHobFlche.", columnList);
            // Also returns tblHobBaute.AufGw_ID, so callers see both the table's own nullable
            // AufGw_ID and the one reached through the join chain. Either of the two may be null.
            functionReturnValue += " " + "," + "tblHobBaute.AufGw_ID" + ", tblHobEtage.Bez as zuord" + " " + "," + " " + "tblHobFlche.AufGw_ID" + " ";
            functionReturnValue += " " + "from" + " " + "tblHobFlche" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobEtage" + " " + "on" + " " + "tblHobEtage.ID_HEtag" + " " + "=" + " " + "tblHobFlche.HEtag_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaAbs" + " " + "on" + " " + "tblHobBaAbs.ID_HBaAb" + " " + "=" + " " + "tblHobEtage.HBaAb_ID" + " ";
            functionReturnValue += " " + "left outer join" + " " + "tblHobBaute" + " " + "on" + " " + "tblHobBaute.ID_Hbaut" + " " + "=" + " " + "tblHobBaAbs.Hbaut_ID" + " ";
            // The filter uses the joined tblHobBaute.AufGw_ID, exactly as in fktGetSqlQuery.
            if ((addAufGwWhere))
                functionReturnValue = functionReturnValue + " " + "where" + " " + "tblHobBaute." + "AufGw_ID" + " " + "=" + " " + eeAufGwPlaceholder;
            return functionReturnValue;
        }
        /// <summary>
        /// A new dataset per call. The Tab row is added first so that each Col and Ref row can copy
        /// its ID_Tables value into Tables_ID.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow dr;
            System.Data.DataRow drcol;

            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblHobFlche";
            ds.Tables["Tab"].Rows.Add(dr);

            // Columns ##########################################
            drcol = ds.Tables["Col"].NewRow();
            // Sole primary key, and the only column with AutoIncStart and AutoInc set.
            drcol["ColumnName"] = "ID_HFlch";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobFlche";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            drcol["AutoIncStart"] = 123000000;
            drcol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            // Nullable here, and tied to tblAuftrGwerk by its own Ref row. It is a separate value
            // from the tblHobBaute.AufGw_ID the queries filter on.
            drcol["ColumnName"] = "AufGw_ID";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Bez";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 50;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Barcode";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 50;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Nr";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "Codetext";
            drcol["ColumnType"] = "VARCHAR";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 100;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "rowguid";
            drcol["ColumnType"] = "UNIQUEIDENTIFIER";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 0;
            drcol["isNullable"] = "False";
            // The default is stored as SQL expression text, parentheses included.
            drcol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            // Nullable. The first join of both queries goes through it, so a null here leaves
            // zuord and every joined column null.
            drcol["ColumnName"] = "HEtag_ID";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drcol);

            // Fremdschlüssel (Constraint ohne leere Zeichen) ##########################################

            // Command new row FK_tblHobFlche_tblAuftrGwerk
            {
                // Records AufGw_ID referencing tblAuftrGwerk.ID_AufGw. The braces only scope
                // withBlock.
                var withBlock = ds.Tables["Ref"].NewRow();
                withBlock["Tables_ID"] = dr["ID_Tables"];
                withBlock["ConstraintName"] = "FK_tblHobFlche_tblAuftrGwerk";
                withBlock["ColumnName"] = "AufGw_ID";
                withBlock["RefTableName"] = "tblAuftrGwerk";
                withBlock["RefColumnName"] = "ID_AufGw";
                ds.Tables["Ref"].Rows.Add(withBlock);
            }

            // Command new row FK_tblHobFlche_tblHobEtage
            {
                // The second Ref row, to tblHobEtage.ID_HEtag. Together with the first, it matches
                // the two names in eeListReferenceTables.
                var withBlock1 = ds.Tables["Ref"].NewRow();
                withBlock1["Tables_ID"] = dr["ID_Tables"];
                withBlock1["ConstraintName"] = "FK_tblHobFlche_tblHobEtage";
                withBlock1["ColumnName"] = "HEtag_ID";
                withBlock1["RefTableName"] = "tblHobEtage";
                withBlock1["RefColumnName"] = "ID_HEtag";
                ds.Tables["Ref"].Rows.Add(withBlock1);
            }

            return ds;
        }
    }
}
