/*
 * Describes tblWrkFlInfor, a six-column table keyed jointly by WfStp_ID and Perso_ID and carrying
 * four non-nullable BIT flags, as rows of a table-definition DataSet. fktGetTableDef builds one
 * Tab row, six Col rows and two Ref rows, with Perso_ID pointing at tblPerso and WfStp_ID at
 * tblWrkFlSteps. The two query methods each rebuild that definition and turn its Col rows into a
 * column-qualified SELECT with no join or filter. eeListReferenceTables mirrors the Ref rows'
 * target tables in the same order.
 */
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblWrkFlInfor // -------------------------------------------------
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
            // The "*" default only survives if the definition lacks a Col table. Because
            // fktGetTableDef always fills Col, the six explicit names are used.
            if (dsTableDef.Tables.Contains("Col"))
            {
                lListColumnName = new List<string>();
                for (int i1 = 0; i1 < dsTableDef.Tables["Col"].Rows.Count; i1++)
                {
                    string lsSpaltenname = dsTableDef.Tables["Col"].Rows[i1]["ColumnName"].ToString();
                    // Guards against a column name appearing twice in the select list. Each name
                    // enters once, in the order its Col row was added.
                    if (!lListColumnName.Contains(lsSpaltenname))
                        lListColumnName.Add(lsSpaltenname);
                }
            }
            // ---- Abfragestring zusammenstellen
            lsqlQuery = "Select tblWrkFlInfor." + string.Join(", tblWrkFlInfor.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFlInfor ";
            lsqlQuery = lsqlQuery ?? "";
            // The result starts "Select tblWrkFlInfor.WfStp_ID, tblWrkFlInfor.Perso_ID,
            // tblWrkFlInfor.InfoErfolg, ..." and ends "tblWrkFlInfor.ExtInfoFehler from
            // tblWrkFlInfor ", covering all six columns.
            return lsqlQuery;
        }
        // ---- fktGetAlternateSqlQuery ---------------------------------
        /// <summary>Get alternate query of Selects, Joins ...</summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Returns the same string as fktGetSqlQuery, built the same way from the same
            // definition.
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
            lsqlQuery = "Select tblWrkFlInfor." + string.Join(", tblWrkFlInfor.", lListColumnName);
            lsqlQuery = lsqlQuery ?? "";
            // ---- Join ----------------------
            lsqlQuery = lsqlQuery + " from tblWrkFlInfor ";
            lsqlQuery = lsqlQuery ?? "";
            return lsqlQuery;
        }
        // ---- fktGetTableDef ---------------------------------
        /// <summary>create a DataSet definition in the same foramt as the "zClassTableDesign"-functions</summary>
        public static DataSet fktGetTableDef()
        {
            // All three named tables, Tab, Col and Ref, are used below. A definition set missing
            // any of them would fail at its first NewRow call.
            DataSet dsTar = new zClassDsEmptyTableDef();
            DataRow drTar;

            // ---------------------- Table ------------------------------
            drTar = dsTar.Tables["Tab"].NewRow();
            drTar["TableName"] = "tblWrkFlInfor";
            // The Tab row is added before ID_Tables is read. Every Col and Ref row copies that
            // value into Tables_ID.
            dsTar.Tables["Tab"].Rows.Add(drTar);

            // ---------------------- Column ------------------------------          
            DataRow drCol;
            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WfStp_ID";
            // WfStp_ID and Perso_ID are both flagged isPK under the single name PK_tblWrkFlInfor,
            // so each step and person pair can occur once.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWrkFlInfor";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            // Keep this PKname equal to the one on WfStp_ID. The two rows describe one combined
            // key only while their names match.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblWrkFlInfor";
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
            // All four BIT columns share the same shape: non-nullable, ColumnLength 0 and the
            // default text "((0))". A new flag column would follow this pattern.
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "InfoFehler";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ExtInfoErfolg";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            drCol = dsTar.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ExtInfoFehler";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTar["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            dsTar.Tables["Col"].Rows.Add(drCol);

            // ---------------------- Foreign Key ------------------------------         
            DataRow drRef;
            // First Ref row: Perso_ID to tblPerso.ID_Perso, matching the first entry of
            // eeListReferenceTables.
            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlInfor_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTar.Tables["Ref"].Rows.Add(drRef);

            // Second Ref row: WfStp_ID to tblWrkFlSteps.ID_WfStp. tblWrkFlMsges references the
            // same target through a column of the same name.
            drRef = dsTar.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTar["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblWrkFlInfor_tblWrkFlSteps";
            drRef["ColumnName"] = "WfStp_ID";
            drRef["RefTableName"] = "tblWrkFlSteps";
            drRef["RefColumnName"] = "ID_WfStp";
            dsTar.Tables["Ref"].Rows.Add(drRef);


            // ----------------------------------------------------------------------------------------       

            return dsTar;
        }
        /// <summary>
        /// Same two tables as the Ref rows, in the same order: tblPerso first, then tblWrkFlSteps.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblWrkFlSteps" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Null until assigned. As a public static field, an assignment affects all users of this
        /// class at once.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    } // chk_ ------------------------
}
