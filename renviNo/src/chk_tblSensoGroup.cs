/*
 * Describes the tblSensoGroup table and builds the select queries used to read it. fktGetTableDef
 * creates a fresh definition DataSet with one Tab row, nine Col rows and seven Ref rows, one per
 * foreign key. Both query methods take their select list from its Col rows. fktGetSqlQuery also
 * adds Bez and Codetext columns from six left-joined tblHob tables and tblAuftr.Vorhaben, plus,
 * when asked, a where clause that filters either on ids from the sqlQueryParameter or on the AufGw
 * placeholder. fktGetAlternateSqlQuery returns only the table's own columns, without joins or
 * filter, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblSensoGroup
    {
        #region *** STATIC CODE REFERENCE   ---------------------------------------------------------------------------
        /// <summary>
        /// Lists the seven tables named as RefTableName in the Ref rows of fktGetTableDef, one
        /// entry per foreign key and in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> {
           "tblAuftrGwerk",
           "tblHobBaAbs",
           "tblHobBaute",
           "tblHobEtage",
           "tblHobFlche",
           "tblHobNutzE",
           "tblHobRaume",
            };



        /// <summary>
        /// This text is spliced literally into the AufGw filter of fktGetSqlQuery, so the query
        /// names this parameter, and whatever runs the query has to supply a value under the same
        /// name. As a public mutable field, a changed value affects every later query.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";



        #endregion   ----------------------------------------------------------- End STATIC CODE REFERENCE

        #region *** SqlQuery
        /// <summary>
        /// Builds the sensor group select from all defined columns plus aliased Bez and Codetext
        /// columns from the six tblHob tables and Vorhaben from tblAuftr. The where clause is
        /// chosen in a fixed order: ids from param first, then the AufGw placeholder if
        /// addAufGwWhere is true, otherwise no filter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // check for parameter for direct conditions
            object data_ID = null;
            string dataIdTyp = null; //since there is no enum parameter that can be casted to string (try catch needs to underbuilt)
            // Without param, both values stay null, which skips the id filter and leaves the
            // choice of filter to addAufGwWhere.
            if (param != null) { data_ID = param.Data_ID; dataIdTyp = param.DataIdTyp; }
            // compile a default sql-query in case the default query raw data din't exist (eg. not readed from sql.-db at application startup)
            string queryDefaultRaw = "";


            // get definition table
                DataSet tblDefinition = fktGetTableDef();

            // Falls back to "*" only when the definition has no Col table; with the nine Col rows
            // built below, it is replaced by explicit names.
            List<string> selColumns = new List<string>() { "*" };

            if (tblDefinition.Tables.Contains("Col"))
            {
                // concat column definitions to query
                selColumns = new List<string>();
                for (int i = 0; i < tblDefinition.Tables["Col"].Rows.Count; i++)
                {
                    var dbCol = tblDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are dropped, keeping the first position, so a column is
                    // never selected twice from tblSensoGroup.
                    if (!selColumns.Contains(dbCol))
                        selColumns.Add(dbCol);
                }
            }

            // With the nine Col rows, the list reads "Select tblSensoGroup.ID_SenGr,
            // tblSensoGroup.Gruppe, tblSensoGroup.AufGw_ID, tblSensoGroup.HBaut_ID", continuing
            // through tblSensoGroup.HFlch_ID, before the joined columns are appended.
            queryDefaultRaw = "Select tblSensoGroup." + string.Join(", tblSensoGroup.", selColumns);

            // Each tblHob table contributes its own Bez and Codetext columns, so the aliases keep
            // them apart; without them the result would hold six columns named Bez and six named
            // Codetext. The appended text starts with a comma, which relies on the select list
            // above being non-empty.
            queryDefaultRaw += " , tblAuftr.Vorhaben as Auftrag " +
                                   " , tblHobBaute.Bez as Gebaeude, tblHobBaute.Codetext as GebaeudeCode " +
                                   " , tblHobBaAbs.Bez as Bauabschnitt, tblHobBaAbs.Codetext as BauabschnittCode " +
                                   " , tblHobEtage.Bez as Etage, tblHobEtage.Codetext as EtageCode " +
                                   " , tblHobNutzE.Bez as Nutzungseinheit, tblHobNutzE.Codetext as NutzungseinheitCode " +
                                   " , tblHobRaume.Bez as Raum, tblHobRaume.Codetext as RaumCode " +
                                   " , tblHobFlche.Bez as Flaeche, tblHobFlche.Codetext as FlaecheCode ";


            // All joins are left joins, so a group row is returned even when its location columns
            // or order link are null, and the matching aliased columns then come back null. Only
            // HRaum_ID, HFlch_ID and AufGw_ID are qualified with tblSensoGroup; the other join
            // columns are unqualified, so each name has to exist in just one of the joined tables.
            // tblAuftr is joined last and is reached through an Auftr_ID column matched against
            // ID_Auftr.
            queryDefaultRaw += " from tblSensoGroup " +
                                   "left join tblHobBaute on ID_Hbaut = Hbaut_ID " +
                                   " left join tblHobBaAbs on ID_HBaAb = HBaAb_ID " +
                                   " left join tblHobEtage on ID_HEtag = HEtag_ID " +
                                   " left join tblHobNutzE on ID_HNutz = HNutz_ID " +
                                   " left join tblHobRaume on ID_HRaum = tblSensoGroup.HRaum_ID " +
                                   " left join tblHobFlche on ID_HFlch = tblSensoGroup.HFlch_ID " +
                                   " left join tblAuftrGwerk on ID_AufGw = tblSensoGroup.AufGw_ID " +
                                   " left join tblAuftr on ID_Auftr = Auftr_ID ";

            // An explicit id takes precedence: when Data_ID is set, the AufGw filter is not added,
            // whatever addAufGwWhere says.
            if (data_ID != null)
            {
                // accept numeric ids only
                List<string> idList = new List<string>();
                // Data_ID may hold one id or a comma-separated list. Each part is trimmed and
                // parsed as a long, and parts that do not parse are dropped. For "12, abc,007" the
                // clause becomes "where ID_SenGr in (12, 7)". A null ToString result becomes an
                // empty string, whose single empty part is rejected.
                foreach (var idPart in (data_ID.ToString() ?? "").Split(','))
                {
                    long idValue;
                    // Only the parsed number, written back out by ToString, is added to the list,
                    // so the raw Data_ID text itself is never concatenated into the SQL.
                    if (long.TryParse(idPart.Trim(), out idValue))
                        idList.Add(idValue.ToString());
                }
                queryDefaultRaw += " where ID_SenGr in (" + string.Join(", ", idList) + ")";
            }
            else if (addAufGwWhere)
                queryDefaultRaw += " where tblSensoGroup.AufGw_ID = " + eeAufGwPlaceholder;

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQuery

        #region *** SqlQueryAlternate
        /// <summary>
        /// Returns only the tblSensoGroup columns from tblSensoGroup, built the same way as the
        /// select list in fktGetSqlQuery but without joined columns, joins or where clause.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // compile a default sql-query in case the default query raw data din't exist (eg. not readed from sql.-db at application startup)
            string queryDefaultRaw = "";


            // get definition table
            DataSet tblDefinition = fktGetTableDef();

            List<string> selColumns = new List<string>() { "*" };

            if (tblDefinition.Tables.Contains("Col"))
            {
                // concat column definitions to query
                selColumns = new List<string>();
                for (int i = 0; i < tblDefinition.Tables["Col"].Rows.Count; i++)
                {
                    var dbCol = tblDefinition.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!selColumns.Contains(dbCol))
                        selColumns.Add(dbCol);
                }
            }

            queryDefaultRaw = "Select tblSensoGroup." + string.Join(", tblSensoGroup.", selColumns);
            queryDefaultRaw = queryDefaultRaw ?? "";

            queryDefaultRaw += " from tblSensoGroup ";
            queryDefaultRaw = queryDefaultRaw ?? "";

            return queryDefaultRaw;
        }
        #endregion   ----------------------------------------------------------- End SqlQueryAlternate

        #region *** TableDefinition
        /// <summary>
        /// Fills a fresh definition DataSet for tblSensoGroup: one Tab row, nine Col rows and seven
        /// Ref rows. Every Col and Ref row copies ID_Tables from the single Tab row. The row order
        /// of Col sets the column order of both query methods.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            /* mandatory columns of definition table (db.tbl_Tables):
               ColumnName         | ColumnType | ColumnLength | isNullable | AutoInc     | AutoIncStart   | PKName                            | *isPK | *Tables_ID | *ValueExpression | *DefaultValue
               name of the column |   e.g. INT | 0            | true/false | 0=no 1=yes  | int (5-digits) | PK_<tablename>                    | true  | guid       | sql-query        | default as used in sql-database
               name of the column |   e.g. INT | 0            | true/false | 0=no 1=yes  | int (5-digits) |                                   | false | guid       | sql-query        | default as used in sql-database
           */
            DataSet tblDefinition = new zClassDsEmptyTableDef();

            // create tableName
            DataRow tblRow = tblDefinition.Tables["Tab"].NewRow();
            tblRow["TableName"] = "tblSensoGroup";
            tblDefinition.Tables["Tab"].Rows.Add(tblRow);

            // required table of columns
            DataRow colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_SenGr";
            // ID_SenGr is the only isPK column and the only one with AutoInc set to 1, which marks
            // it as auto-increment according to the AutoInc note in the header comment;
            // AutoIncStart is set alongside it.
            colRow["isPK"] = "TRUE";
            colRow["PKname"] = "PK_tblSensoGroup";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "FALSE";
            colRow["AutoIncStart"] = 798000000;
            colRow["AutoInc"] = 1;
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Gruppe";
            colRow["ColumnType"] = "VARCHAR";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 50;
            colRow["isNullable"] = "FALSE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------

            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "AufGw_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "FALSE";
            // Gruppe and AufGw_ID are not nullable, so every group row has a name and one
            // AufGw_ID. The six tblHob columns below are nullable, which matches the left joins in
            // fktGetSqlQuery.
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            // optional table of columns
            colRow = tblDefinition.Tables["Col"].NewRow();
            // Each of these six nullable columns is the local side of one Ref row below and of one
            // left join in fktGetSqlQuery.
            colRow["ColumnName"] = "HBaut_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HBaAb_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HEtag_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HNutz_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HRaum_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------
            colRow = tblDefinition.Tables["Col"].NewRow();
            colRow["ColumnName"] = "HFlch_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = tblRow["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "TRUE";
            tblDefinition.Tables["Col"].Rows.Add(colRow);
            //----------------------------------------------------------------------

            // referential table
            var refRow = tblDefinition.Tables["Ref"].NewRow();
            // The Ref rows run in the same order as eeListReferenceTables, by referenced table
            // name, not in the column order of Col. This first one ties the non-nullable AufGw_ID
            // to tblAuftrGwerk.ID_AufGw, the same pair the AufGw join uses.
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblAuftrGwerk";
            refRow["ColumnName"] = "AufGw_ID";
            refRow["RefTableName"] = "tblAuftrGwerk";
            refRow["RefColumnName"] = "ID_AufGw";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblHobBaAbs";
            refRow["ColumnName"] = "HBaAb_ID";
            refRow["RefTableName"] = "tblHobBaAbs";
            refRow["RefColumnName"] = "ID_HBaAb";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblHobBaute";
            refRow["ColumnName"] = "HBaut_ID";
            refRow["RefTableName"] = "tblHobBaute";
            refRow["RefColumnName"] = "ID_Hbaut";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblHobEtage";
            refRow["ColumnName"] = "HEtag_ID";
            refRow["RefTableName"] = "tblHobEtage";
            refRow["RefColumnName"] = "ID_HEtag";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblHobFlche";
            refRow["ColumnName"] = "HFlch_ID";
            refRow["RefTableName"] = "tblHobFlche";
            refRow["RefColumnName"] = "ID_HFlch";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblHobNutzE";
            refRow["ColumnName"] = "HNutz_ID";
            refRow["RefTableName"] = "tblHobNutzE";
            refRow["RefColumnName"] = "ID_HNutz";
            tblDefinition.Tables["Ref"].Rows.Add(refRow);
            //___
            refRow = tblDefinition.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tblRow["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblSensoGroup_tblHobRaume";
            refRow["ColumnName"] = "HRaum_ID";
            refRow["RefTableName"] = "tblHobRaume";
            refRow["RefColumnName"] = "ID_HRaum";
            // The last Ref row links HRaum_ID to tblHobRaume.ID_HRaum, matching the qualified room
            // join in fktGetSqlQuery.
            tblDefinition.Tables["Ref"].Rows.Add(refRow);


            return tblDefinition;
        }

        #endregion   ----------------------------------------------------------- End TableDefinition

        #region *** Database Strings
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        #endregion   ------------------------------------------------------- End Database Strings

    }
}
