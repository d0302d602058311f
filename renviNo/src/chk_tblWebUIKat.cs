/*
 * Describes tblWebUIKat, whose rows point to a parent row of the same table and to a folder, and
 * builds SELECT text for it. fktGetSqlQuery joins the parent to get its name and tblFoldr to get
 * its AufGw_ID. It derives two flags from Ebene and, by default, filters with the parameter named
 * in eeAufGwPlaceholder. fktGetAlternateSqlQuery reads the table alone and uses a narrower rule
 * for one flag. Both take their column list from fktGetTableDef, so a Col row added there appears
 * in both selects.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    static public class chk_tblWebUIKat
    {
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            
            // The Col table is filled by fktGetTableDef, so the thirteen defined names replace
            // "*", each prefixed with tblWebUIKat to avoid ambiguity with the self-joined alias
            // par.
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lCol.Contains(sc)) lCol.Add(sc);
                }
            }

            s = "Select tblWebUIKat." + string.Join(", tblWebUIKat.", lCol);
            // mngmt is 1 only when Ebene is 1. mngmtFo is 1 when Ebene is null or 2. Worked
            // through: Ebene 1 gives mngmt 1 and mngmtFo 0, Ebene 2 gives 0 and 1, null gives 0
            // and 1, and 3 gives 0 and 0.
            s += " , par.Name as ParentName, tblFoldr.AufGw_ID as FldAufGw_ID " +
                " ,case when (tblWebUIKat.Ebene = 1) then 1 else 0 end as mngmt " +
                " ,case when (tblWebUIKat.Ebene is null or tblWebUIKat.Ebene = 2) then 1 else 0 end as mngmtFo ";
            // The alias par lets the table join itself: a row's UIKat_ID finds its parent, and the
            // parent's Name becomes ParentName. A top-level row with a null UIKat_ID keeps
            // ParentName null because the join is a left join, and a row without a folder keeps
            // FldAufGw_ID null.
            s += " from tblWebUIKat " +
                " left join tblFoldr on ID_Foldr = Foldr_ID " +
                " left join tblWebUIKat par on par.ID_UIKat = tblWebUIKat.UIKat_ID ";
            // When addAufGwWhere is true, top-level rows are always returned, and other rows only
            // when AufGw_ID equals @AufGwID, which the caller then has to bind. tblWebUIKat
            // defines no AufGw_ID, so the unqualified name refers to the joined folder's column. A
            // child row without a folder has null there and is left out. Passing false drops the
            // clause and the need for the parameter.
            if (addAufGwWhere) s += " where tblWebUIKat.UIKat_ID is null or AufGw_ID = " + eeAufGwPlaceholder;


            return s;
        }

        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lCol.Contains(sc)) lCol.Add(sc);
                }
            }

            s = "Select tblWebUIKat." + string.Join(", tblWebUIKat.", lCol);

            // Unlike fktGetSqlQuery, mngmtFo is 1 only when Ebene is null, so a row with Ebene 2
            // gets 0 here but 1 there. The unqualified Ebene is unambiguous because no table is
            // joined.
            s += " ,case when (Ebene = 1) then 1 else 0 end as mngmt " +
                " ,case when (Ebene is null) then 1 else 0 end as mngmtFo ";

            // No joins and no where clause are added, so ParentName and FldAufGw_ID are absent and
            // addAufGwWhere has no effect on the text.
            s += " from tblWebUIKat " +
                "";

            return s;
        }
        public static DataSet fktGetTableDef()
        {
            var ds = new zClassDsEmptyTableDef();
            DataRow rListTab, rCol, rRef;

            rListTab = ds.Tables["Tab"].NewRow();
            rListTab["TableName"] = "tblWebUIKat";
            ds.Tables["Tab"].Rows.Add(rListTab);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_UIKat";
            rCol["isPK"] = "True";
            rCol["PKname"] = "PK_tblWebUIKat";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            rCol["AutoIncStart"] = 260001000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            // UIKat_ID holds the parent's ID_UIKat, as the first Ref row records. A null value
            // marks a top-level row, which the main query's where clause always keeps.
            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "UIKat_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Name";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 50;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Sortierung";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Aktiv";
            rCol["ColumnType"] = "BIT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(rCol);

            // Ebene drives the mngmt and mngmtFo flags computed in both query builders. It is
            // nullable, and a null value counts as mngmtFo.
            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Ebene";
            rCol["ColumnType"] = "SMALLINT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "UIKat_ID_sub";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Maske";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 50;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Kennziffer";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "UIKat_ID_folder";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Umleitung";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 50;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Dokument";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            // Foldr_ID is the join key to tblFoldr.ID_Foldr, and the folder's AufGw_ID is what the
            // default where clause compares.
            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Foldr_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            // Two of the three Ref rows point back to this table's own ID_UIKat, one from UIKat_ID
            // and one from UIKat_ID_sub. Only UIKat_ID is used for the parent join in
            // fktGetSqlQuery.
            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUIKat_tblWebUIKat";
            rRef["ColumnName"] = "UIKat_ID";
            rRef["RefTableName"] = "tblWebUIKat";
            rRef["RefColumnName"] = "ID_UIKat";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUIKat_tblWebUIKat1";
            rRef["ColumnName"] = "UIKat_ID_sub";
            rRef["RefTableName"] = "tblWebUIKat";
            rRef["RefColumnName"] = "ID_UIKat";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebUIKat_tblFoldr";
            rRef["ColumnName"] = "Foldr_ID";
            rRef["RefTableName"] = "tblFoldr";
            rRef["RefColumnName"] = "ID_Foldr";
            ds.Tables["Ref"].Rows.Add(rRef);
            return ds;
        }
        /// <summary>
        /// tblWebUIKat appears once here even though two Ref rows point to it; tblFoldr covers the
        /// third.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebUIKat", "tblFoldr" };
        /// <summary>
        /// This placeholder text is inserted directly into the where clause of fktGetSqlQuery, so
        /// changing it changes the parameter name the caller must bind.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
