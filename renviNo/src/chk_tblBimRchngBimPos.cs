/*
 * Describes tblBimRchngBimPos as a schema DataSet and builds select text that joins each row to
 * its tblBimRchng parent and, where present, to its tblVerLs and tblKolli rows. fktGetTableDef
 * creates a new definition per call, holding the table row, the column rows and the foreign-key
 * rows. Both query builders call it and turn the Col names into the select list, then append fixed
 * package and delivery-note columns. The optional where clause filters on tblBimRchng.AufGw_ID
 * through the eeAufGwPlaceholder parameter name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using renviNo;

namespace renviNo
{
    public static class chk_tblBimRchngBimPos
    {
        // **************** used by GetSqlQuery **************************
        public static List<string> eeListReferenceTables = new List<string>() { "tblBimRchng", "tblEinTe", "tblBimAuBauTe", "tblBimAuBauTeBimPos" };
        /// <summary>
        /// Appended verbatim after the where condition. Every query from this class that includes
        /// the filter carries this name, and the caller must supply its value.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        // ********************** function GetSqlQuery **********************
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string retWert = "";
            // A fresh definition is read on every call, so the select order follows the order of
            // the AppendColumnDef calls in fktGetTableDef.
            System.Data.DataSet dstDef = fktGetTableDef();
            List<string> selectedColumn = new List<string>() { "*" };
            if (dstDef.Tables.Contains("Col"))
            {
                selectedColumn = new List<string>();
                for (int i = 0; i < dstDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dstDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already present is not added again, so a duplicated column definition
                    // still yields each column once.
                    if (!selectedColumn.Contains(colName))
                    {
                        selectedColumn.Add(colName);
                    }
                }
            }
            // With the columns defined below, the text starts "Select
            // tblBimRchngBimPos.ID_tblBimRchngBimPos, tblBimRchngBimPos.tblBimRchng_ID" and
            // continues in definition order.
            retWert = "Select tblBimRchngBimPos." + string.Join(", tblBimRchngBimPos.",
                selectedColumn); //#################################################### einzelne Angabe von gewünschten Feldern aus Tabelle
            // The leading " , " joins these columns onto the last table column. The package
            // columns are aliased, for example Länge as KolliLänge, so their names stay distinct
            // in the result.
            retWert += " , tblKolli.KolliNr, tblKolli.Länge as KolliLänge, tblKolli.Breite as KolliBreite, tblKolli.Höhe as KolliHöhe, tblKolli.Leergewicht as KolliGewicht  , tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, tblVerLs.Lkw_nr, tblVerLs.AnkunftLKW, tblVerLs.GeplaLiefTermin, tblVerLs.SollTonnage, tblVerLs.TonnageBrutto, tblVerLs.TonnageNetto";
            retWert += " from tblBimRchngBimPos ";
            // The inner join drops positions without a tblBimRchng parent. Both left outer joins
            // keep positions whose VerLs_ID or Kolli_ID is null or unmatched, and those rows
            // return nulls in the appended tblVerLs and tblKolli columns.
            retWert += "join tblBimRchng on ID_tblBimRchng = tblBimRchng_ID  left outer join tblVerLs on ID_VerLs = tblBimRchngBimPos.VerLs_ID  left outer join tblKolli on ID_Kolli = Kolli_ID ";

            // The column is qualified with tblBimRchng because the filter applies to the parent's
            // AufGw_ID. A position appears only if its parent's AufGw_ID equals the bound
            // parameter.
            if (addAufGwWhere) retWert = retWert + " where tblBimRchng.AufGw_ID = " + chk_tblBimRchngBimPos.eeAufGwPlaceholder;

            return retWert;
        }

        // ********************** function GetAlternateSqlQuery **********************
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Builds exactly the same text as fktGetSqlQuery, so any change to one has to be made
            // to the other to keep them matching.
            string retWert = "";
            System.Data.DataSet dstDef = fktGetTableDef();
            List<string> selectedColumn = new List<string>() { "*" };
            if (dstDef.Tables.Contains("Col"))
            {
                selectedColumn = new List<string>();
                for (int i = 0; i < dstDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dstDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!selectedColumn.Contains(colName))
                    {
                        selectedColumn.Add(colName);
                    }
                }
            }
            retWert = "Select tblBimRchngBimPos." + string.Join(", tblBimRchngBimPos.",
                selectedColumn); //#################################################### einzelne Angabe von gewünschten Feldern aus Tabelle
            retWert += " , tblKolli.KolliNr, tblKolli.Länge as KolliLänge, tblKolli.Breite as KolliBreite, tblKolli.Höhe as KolliHöhe, tblKolli.Leergewicht as KolliGewicht  , tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, tblVerLs.Lkw_nr, tblVerLs.AnkunftLKW, tblVerLs.GeplaLiefTermin, tblVerLs.SollTonnage, tblVerLs.TonnageBrutto, tblVerLs.TonnageNetto";
            retWert += " from tblBimRchngBimPos ";
            retWert += "join tblBimRchng on ID_tblBimRchng = tblBimRchng_ID  left outer join tblVerLs on ID_VerLs = tblBimRchngBimPos.VerLs_ID  left outer join tblKolli on ID_Kolli = Kolli_ID ";

            // Same parent-level filter as in fktGetSqlQuery: with addAufGwWhere false, positions
            // of every tblBimRchng row are returned.
            if (addAufGwWhere) retWert = retWert + " where tblBimRchng.AufGw_ID = " + chk_tblBimRchngBimPos.eeAufGwPlaceholder;

            return retWert;
        }

        // ********************** function fktGetTableDef **********************
        public static System.Data.DataSet fktGetTableDef()
        {
            // A new DataSet per call, which both query builders rely on to read a complete,
            // unmodified column list.
            System.Data.DataSet dstDef = new zClassDsEmptyTableDef();

            // table name
            System.Data.DataRow tabRow = dstDef.Tables["Tab"].NewRow();
            tabRow["TableName"] = "tblBimRchngBimPos";
            // The table row is added before any column or reference row, which then copy its
            // ID_Tables into Tables_ID.
            dstDef.Tables["Tab"].Rows.Add(tabRow);

            // columns
            AppendPrimaryKeyDef(dstDef, tabRow, "ID_tblBimRchngBimPos", "True", "PK_tblBimRchngBimPos", "INT", 10, "False", 941000000, 1);
            AppendColumnDef(dstDef, tabRow, "tblBimRchng_ID", "INT", 10, "False");
            // Some nullable columns carry the default text (NULL) and others none. Because
            // AppendColumnDef writes DefaultValue only for a non-null argument, the two cases stay
            // distinguishable in Col.
            AppendColumnDef(dstDef, tabRow, "tblBimPos_ID", "INT", 10, "True", "(NULL)");
            AppendColumnDef(dstDef, tabRow, "MengeAbgerechnet", "FLOAT", 0, "True", "(NULL)");
            AppendColumnDef(dstDef, tabRow, "MengeBrutto", "FLOAT", 0, "True");
            AppendColumnDef(dstDef, tabRow, "MengeNetto", "FLOAT", 0, "True");
            AppendColumnDef(dstDef, tabRow, "ProzentMenge", "INT", 10, "True", "(NULL)");
            AppendColumnDef(dstDef, tabRow, "Preis", "FLOAT", 0, "True", "(NULL)");
            AppendColumnDef(dstDef, tabRow, "Bemerkung", "VARCHAR", 500, "True", "(NULL)");
            AppendColumnDef(dstDef, tabRow, "tblBimAuBauTeBimPos_ID", "INT", 10, "True");
            AppendColumnDef(dstDef, tabRow, "LvMng_ID", "INT", 10, "True");
            AppendColumnDef(dstDef, tabRow, "EinTe_ID", "INT", 10, "True");
            AppendColumnDef(dstDef, tabRow, "tblBimAuBauTe_ID", "INT", 10, "True");
            AppendColumnDef(dstDef, tabRow, "LvPPo_ID", "INT", 10, "True");
            // The three UNIQUEIDENTIFIER columns are recorded with length 0, like the FLOAT
            // columns. Kolli_ID and VerLs_ID are the keys that the query's left joins use.
            AppendColumnDef(dstDef, tabRow, "Kolli_ID", "UNIQUEIDENTIFIER", 0, "True");
            AppendColumnDef(dstDef, tabRow, "VerLs_ID", "UNIQUEIDENTIFIER", 0, "True");
            AppendColumnDef(dstDef, tabRow, "DvCon_ID", "UNIQUEIDENTIFIER", 0, "True");

            // referenced tables
            AppendRefTabDef(dstDef, tabRow, "tblBimRchng_tblBimRchnungBimPos", "tblBimRchng_ID", "tblBimRchng", "ID_tblBimRchng");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblEinTe", "EinTe_ID", "tblEinTe", "ID_EinTe");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblBimAuBauTe", "tblBimAuBauTe_ID", "tblBimAuBauTe", "ID_tblBimAuBauTe");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblBimPos", "tblBimPos_ID", "tblBimPos", "ID_tblBimPos");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblBimAuBauTeBimPos", "tblBimAuBauTeBimPos_ID", "tblBimAuBauTeBimPos", "ID_tblBimAuBauTeBimPos");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblKolli", "Kolli_ID", "tblKolli", "ID_Kolli");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblVerLs", "VerLs_ID", "tblVerLs", "ID_VerLs");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblDvCon", "DvCon_ID", "tblDvCon", "ID_DvCon");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblLstVzPLPos", "LvPPo_ID", "tblLstVzPLPos", "ID_LvPPo");
            AppendRefTabDef(dstDef, tabRow, "FK_tblBimRchngBimPos_tblLstVzMenge", "LvMng_ID", "tblLstVzMenge", "ID_LvMng");

            return dstDef;
        }

        // ********************** function NewColumnRow **********************
        private static System.Data.DataRow NewColumnRow(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string columnType, int columnLength, string isNullable)
        {
            // Builds the fields common to every column row and returns it without adding it.
            // AppendPrimaryKeyDef and AppendColumnDef finish the row and insert it into Col.
            System.Data.DataRow colRow = dstDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = columnName;
            colRow["ColumnType"] = columnType;
            colRow["Tables_ID"] = tabRow["ID_Tables"];
            colRow["ColumnLength"] = columnLength;
            colRow["isNullable"] = isNullable;
            return colRow;
        }

        // ********************** function AppendPrimaryKeyDef **********************
        private static void AppendPrimaryKeyDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string isPK, string pkName, string columnType, int columnLength, string isNullable, int autoIncStart, int autoInc)
        {
            System.Data.DataRow colRow = NewColumnRow(dstDef, tabRow, columnName, columnType, columnLength, isNullable);
            // Only the key column gets isPK, PKname, AutoIncStart and AutoInc; on the other column
            // rows these fields keep the Col table's defaults.
            colRow["isPK"] = isPK;
            colRow["PKname"] = pkName;
            colRow["AutoIncStart"] = autoIncStart;
            colRow["AutoInc"] = autoInc;
            dstDef.Tables["Col"].Rows.Add(colRow);
        }

        // ********************** function AppendColumnDef **********************
        private static void AppendColumnDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string columnName, string columnType, int columnLength, string isNullable, string defaultValue = null)
        {
            System.Data.DataRow colRow = NewColumnRow(dstDef, tabRow, columnName, columnType, columnLength, isNullable);
            // A null defaultValue means no default text is written for this column.
            if (defaultValue != null)
            {
                colRow["DefaultValue"] = defaultValue;
            }
            dstDef.Tables["Col"].Rows.Add(colRow);
        }

        // ********************** function AppendRefTabDef **********************
        private static void AppendRefTabDef(System.Data.DataSet dstDef, System.Data.DataRow tabRow, string constraintName, string columnName, string refTableName, string refColumnName)
        {
            // Ref rows point back to the table row through Tables_ID in the same way as column
            // rows.
            System.Data.DataRow refRow = dstDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = tabRow["ID_Tables"];
            refRow["ConstraintName"] = constraintName;
            refRow["ColumnName"] = columnName;
            refRow["RefTableName"] = refTableName;
            refRow["RefColumnName"] = refColumnName;
            dstDef.Tables["Ref"].Rows.Add(refRow);
        }
    }
}
