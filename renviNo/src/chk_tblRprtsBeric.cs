/*
 * Describes tblRprtsBeric and builds a select that adds a combined name column from tblPerso and
 * filters by the parameter @AufGwID. fktGetTableDef returns one Tab row, nine Col rows and three
 * Ref rows. Both query methods read the Col names from it and append the same join and where
 * clause. Any command that runs the text must therefore bind @AufGwID, whose name matches
 * eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblRprtsBeric
    {
        /// <summary>
        /// Names the three tables that the Ref rows in fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPerso", "tblAuftrGwerk", "tblRpBerKateg" };
        /// <summary>
        /// Holds the parameter name that the where clause of both queries uses literally; changing
        /// one without the other breaks the binding.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            // Rebuilt on each call; only the ColumnName values of the Col rows are used for the
            // select list.
            DataSet dsColDef = fktGetTableDef();

            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            // Gives "Select tblRprtsBeric.ID_RpBer, … tblRprtsBeric.DvCon_ID" for the nine Col
            // rows. The extra column below is appended after them.
            SQLabfrage = @"Select tblRprtsBeric." + string.Join(@", tblRprtsBeric.", colNames);
            // Ersteller is built by SQL string concatenation into "Name, Vorname".
            SQLabfrage += " ,Name + ', ' + Vorname as Ersteller ";
            SQLabfrage += @" from tblRprtsBeric ";
            // A left outer join keeps a report row even when Perso_ID is NULL or matches no
            // person. The joined columns, and so Ersteller, are then NULL under SQL's default null
            // concatenation.
            SQLabfrage += " left outer join tblPerso on ID_Perso = Perso_ID ";

            // The filter is always appended, so only rows whose AufGw_ID equals the bound @AufGwID
            // value are returned.
            SQLabfrage += @" where AufGw_ID = @AufGwID ";

            return SQLabfrage;
        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SQLabfrage = "";

            DataSet dsColDef = fktGetTableDef();

            List<string> colNames = new List<string> { @"*" };
            if (dsColDef.Tables.Contains(@"Col"))
            {
                colNames = new List<string>();
                for (int i = 0; i < dsColDef.Tables["Col"].Rows.Count; i++)
                {
                    string colname = dsColDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colname))
                        colNames.Add(colname);
                }
            }

            SQLabfrage = @"Select tblRprtsBeric." + string.Join(@", tblRprtsBeric.", colNames);
            SQLabfrage += " ,Name + ', ' + Vorname as Ersteller ";
            SQLabfrage += @" from tblRprtsBeric ";
            SQLabfrage += " left outer join tblPerso on ID_Perso = Perso_ID ";

            SQLabfrage += @" where AufGw_ID = @AufGwID ";

            return SQLabfrage;
        }


        public static DataSet fktGetTableDef()
        {
            DataSet dsCol = new zClassDsEmptyTableDef();

            DataRow drTab = dsCol.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblRprtsBeric";
            // Added before the Col and Ref rows copy its ID_Tables, so all of them share the value
            // it holds after Add.
            dsCol.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RpBer";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRprtsBeric";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // The primary key alone carries PKname and an auto-increment start and step; the other
            // Col rows leave these fields unset.
            drCol["AutoIncStart"] = 9000000;
            drCol["AutoInc"] = 1;
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // Bezeichnung and Beschreibung use length -1 and are nullable, unlike AufGw_ID and
            // Datum, which must be filled.
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Beschreibung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // Nullable, which is why the queries reach tblPerso through an outer join rather than
            // an inner one.
            drCol["isNullable"] = "TRUE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RBKat_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";
            drCol["ColumnType"] = "DATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isReadonly";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // The default is stored as SQL text "(0)", so isReadonly starts at 0 when no value is
            // given.
            drCol["DefaultValue"] = "(0)";
            dsCol.Tables["Col"].Rows.Add(drCol);
            drCol = dsCol.Tables["Col"].NewRow();
            // No Ref row refers to DvCon_ID, so this definition records no foreign key for it.
            drCol["ColumnName"] = "DvCon_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsCol.Tables["Col"].Rows.Add(drCol);

            // One Ref row per foreign key: AufGw_ID, Perso_ID and RBKat_ID, each pointing at the
            // ID_ column of its table.
            DataRow drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblRprtsBeric";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsCol.Tables["Ref"].Rows.Add(drRef);
            drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblRprtsBeric";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsCol.Tables["Ref"].Rows.Add(drRef);
            drRef = dsCol.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRpBerKateg_tblRprtsBeric";
            drRef["ColumnName"] = "RBKat_ID";
            drRef["RefTableName"] = "tblRpBerKateg";
            drRef["RefColumnName"] = "ID_RBKat";
            dsCol.Tables["Ref"].Rows.Add(drRef);

            return dsCol;
        }
    }
}
