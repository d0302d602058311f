/*
 * Describes tblWrkFlChief, a four-column link table whose key is made of two columns that both
 * point at other tables, and derives a plain SELECT from that description. fktGetTableDef adds one
 * Tab row, four Col rows and two Ref rows, the first for Perso_ID and the second for WrkFl_ID. The
 * query methods rebuild the definition on every call and read only the Col rows.
 * eeListReferenceTables repeats the two referenced table names in the same order as the Ref rows.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblWrkFlChief // -------------------------------------------------
    {
        // ---- fktGetSqlQuery ---------------------------------
        /// <summary>Get query of  Selects, Joins ...</summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string lsqlQuery = "";
            // ---- Tabellenstruktur ermitteln ---------------------------------
            DataSet dsTableDef = fktGetTableDef();
            // ---- Spalten der Tabelle zwischenspeichern
            List<string> lListColumnName = new List<string>() { "*" };
            // When Col is missing, the select list stays "*" and the query reads "Select
            // tblWrkFlChief.* from tblWrkFlChief ". This definition always has Col, so that branch
            // is not reached here.
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    // Drops repeated column names while keeping first-seen order. Perso_ID, for
                    // example, is listed once even though it is both a key and a foreign key.
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWrkFlChief." + string.Join(", tblWrkFlChief.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFlChief ";
            lsqlQuery = lsqlQuery ?? "";
            // Returns "Select tblWrkFlChief.WrkFl_ID, tblWrkFlChief.Perso_ID,
            // tblWrkFlChief.InfoErfolg, tblWrkFlChief.InfoExtern from tblWrkFlChief ", with the
            // key columns first because they are defined first.
            return lsqlQuery;
        }
        // ---- fktGetAlternateSqlQuery ---------------------------------
        /// <summary>Get alternate query of Selects, Joins ...</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Same steps and same output as fktGetSqlQuery. Both depend only on fktGetTableDef.
            string lsqlQuery = "";
            // ---- Tabellenstruktur ermitteln ---------------------------------
            DataSet dsTableDef = fktGetTableDef();
            // ---- Spalten der Tabelle zwischenspeichern
            List<string> lListColumnName = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWrkFlChief." + string.Join(", tblWrkFlChief.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFlChief ";
            lsqlQuery = lsqlQuery ?? "";
            return lsqlQuery;
        }
        // ---- fktGetTableDef ---------------------------------
        /// <summary>create a DataSet definition in the same foramt as the "zClassTableDesign"-functions</summary>
        public static DataSet fktGetTableDef()
        {
            // Tab, Col and Ref are all indexed by name below, so the empty definition set must
            // provide all three.
            DataSet dsTar = new zClassDsEmptyTableDef();
            DataRow drTar;

            // ---------------------- Table ------------------------------
            drTar = dsTar.Tables["Tab"].NewRow();
            drTar["TableName"] = "tblWrkFlChief";
            // ID_Tables is read after the add. Each Col and Ref row below carries that value as
            // Tables_ID.
            dsTar.Tables["Tab"].Rows.Add(drTar);

            // ---------------------- Column ------------------------------          
            DataRow drCol;
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WrkFl_ID";
            // Both this row and Perso_ID are flagged isPK with the same PKname, PK_tblWrkFlChief.
            // Together they form one two-column key, so one WrkFl_ID can pair with many Perso_ID
            // values but each pair only once.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWrkFlChief";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            // The PKname must stay identical to the one on WrkFl_ID. A different name would
            // describe two separate single-column keys instead of one combined key.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWrkFlChief";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "InfoErfolg";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Non-nullable BIT with the default given as the text "((0))". InfoExtern below is
            // defined the same way.
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "InfoExtern";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            // ---------------------- Foreign Key ------------------------------         
            DataRow drRef;
            // Points Perso_ID at tblPerso.ID_Perso. This is the first Ref row, so tblPerso is the
            // first entry of eeListReferenceTables.
            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlChief_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            // Points the key column WrkFl_ID at tblWrkFl.ID_WrkFl, which is the single-column INT
            // key defined in chk_tblWrkFl.
            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlChief_tblWrkFl";
            drRef["ColumnName"] = "WrkFl_ID";
            drRef["RefTableName"] = "tblWrkFl";
            drRef["RefColumnName"] = "ID_WrkFl";
            dsTar.Tables["Ref"].Rows.Add(drRef);


            // ----------------------------------------------------------------------------------------       

            return dsTar;
        }
        /// <summary>
        /// Must track the Ref rows above. Its order, tblPerso then tblWrkFl, matches the order in
        /// which those rows are added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblWrkFl" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } // chk_ ------------------------
}
