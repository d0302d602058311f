/*
 * Describes the tblZusTe table as Tab, Col and Ref rows and builds SELECT text from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef; both query builders call it, read
 * the ColumnName of each Col row in order and join them into a list prefixed with tblZusTe.
 * Neither builder reads its parameter object: addAufGwWhere alone decides whether the AufGw filter
 * is appended, and both give the same text for the same flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data;
using System.Linq;
using System.ComponentModel;

using System.Data.SqlClient;

namespace renviNo
{
    using sReferenceStringList = System.Collections.Generic.List<string>;

    /// <summary>
    /// Keeps all state in public static fields, shared by every caller.
    /// </summary>
    public static class chk_tblZusTe
    {
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string returnSel = "";

            System.Data.DataSet ds = fktGetTableDef();

            // Spaltenliste zusammenstellen
            List<string> listTableNames = new List<string>() { "*" };
            // Without a Col table the list stays "*", giving "Select tblZusTe.*"; fktGetTableDef
            // writes into Col, so the explicit list is what ends up in the text.
            if (ds.Tables.Contains("Col"))
            {
                listTableNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string curName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Drops a repeated name so no column is selected twice; the first occurrence
                    // keeps its position.
                    if (!listTableNames.Contains(curName))
                        listTableNames.Add(curName);
                }
            }
            // The literal supplies the prefix of the first name and Join adds it before each
            // further one, e.g. "Select tblZusTe.ID_ZusTe, tblZusTe.HauTe_ID".
            returnSel = "Select " + "tblZusTe." + string.Join(", tblZusTe.", listTableNames);
            returnSel = returnSel ?? "";
            returnSel += " from tblZusTe ";


            returnSel = returnSel ?? "";

            // Zusätzliche where-Condition ?
            if (addAufGwWhere)
                returnSel = returnSel + " where " +
                                    "AufGw_ID = " + eeAufGwPlaceholder;
            // AufGw_ID is nullable in this table, and in SQL a NULL never equals a parameter, so
            // rows without an AufGw_ID are left out whenever the filter was added.
            return returnSel;
        }
        /// <summary>
        /// Parameter name placed after "AufGw_ID = "; the command running the query must bind a
        /// parameter with this exact name, and reassigning the field changes all later query text.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Lists each table named as RefTableName in the Ref rows below, once each; it is kept by
        /// hand and does not follow changes to those rows on its own.
        /// </summary>
        public static sReferenceStringList eeListReferenceTables = new sReferenceStringList { "tblPlate", "tblPerso", "tblScanr", "tblAuftrGwerk", "tblHauTe", "tblHauTeAnbTe" };

        /// <summary>
        /// Produces exactly the same text as fktGetSqlQuery for the same addAufGwWhere value; param
        /// is ignored here too.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string returnSel = "";

            System.Data.DataSet ds = fktGetTableDef();

            // Spaltenliste zusammenstellen
            List<string> listTableNames = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listTableNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string curName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listTableNames.Contains(curName))
                        listTableNames.Add(curName);
                }
            }
            returnSel = "Select " + "tblZusTe." + string.Join(", tblZusTe.", listTableNames);
            returnSel = returnSel ?? "";
            returnSel += " from tblZusTe ";


            returnSel = returnSel ?? "";

            // Zusätzliche where-Condition ?
            if (addAufGwWhere)
                returnSel = returnSel + " where " +
                                    "AufGw_ID = " + eeAufGwPlaceholder;
            return returnSel;
        }
        /// <summary>
        /// Returns a new set on each call. The Tab row goes in first so its ID_Tables can be copied
        /// into Tables_ID of the 13 Col rows and 6 Ref rows added after it.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet returnds = new zClassDsEmptyTableDef();

            System.Data.DataRow drCurrentTable = returnds.Tables["Tab"].NewRow();

            drCurrentTable["TableName"] = "tblZusTe";
            returnds.Tables["Tab"].Rows.Add(drCurrentTable);

            System.Data.DataRow drCurrentColumn;

            // The primary key is defined first, so it leads the select list; only this column
            // carries isPK, PKname, AutoIncStart and AutoInc.
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "ID_ZusTe";
            drCurrentColumn["isPK"] = "True";
            drCurrentColumn["PKname"] = "PK_tblZusTe";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "False";
            drCurrentColumn["AutoIncStart"] = 1020000000;
            drCurrentColumn["AutoInc"] = 1;
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "HauTe_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "HTATe_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            // LfdNr is declared non-nullable, one of only three such columns here together with
            // ID_ZusTe and rowguid.
            drCurrentColumn["ColumnName"] = "LfdNr";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "False";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Barcode";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 50;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            // Plate_ID is a UNIQUEIDENTIFIER, so the tblPlate.ID_Plate column its foreign key
            // points to must have the same type; like other types without a length it carries 0.
            drCurrentColumn["ColumnName"] = "Plate_ID";
            drCurrentColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Scanr_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Perso_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "Zeitwert";
            drCurrentColumn["ColumnType"] = "SMALLDATETIME";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "rowguid";
            drCurrentColumn["ColumnType"] = "UNIQUEIDENTIFIER";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "False";
            // rowguid is non-nullable with the SQL Server default newsequentialid(), so inserts
            // can leave its value to the server.
            drCurrentColumn["DefaultValue"] = "(newsequentialid())";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "AnzahlGedruckt";
            // TINYINT takes no length, so it carries 0 like the date and identifier columns.
            drCurrentColumn["ColumnType"] = "TINYINT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "AufGw_ID";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "KKS";
            drCurrentColumn["ColumnType"] = "VARCHAR";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 50;
            drCurrentColumn["isNullable"] = "True";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);

            // Each Ref row links one local column to the key column of another table; HauTe_ID and
            // HTATe_ID each get their own row.
            System.Data.DataRow drCurrentReferences;
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZusTe_tblPlate";
            drCurrentReferences["ColumnName"] = "Plate_ID";
            drCurrentReferences["RefTableName"] = "tblPlate";
            drCurrentReferences["RefColumnName"] = "ID_Plate";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZusTe_tblPerso";
            drCurrentReferences["ColumnName"] = "Perso_ID";
            drCurrentReferences["RefTableName"] = "tblPerso";
            drCurrentReferences["RefColumnName"] = "ID_Perso";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZusTe_tblScanr";
            drCurrentReferences["ColumnName"] = "Scanr_ID";
            drCurrentReferences["RefTableName"] = "tblScanr";
            drCurrentReferences["RefColumnName"] = "ID_Scanr";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZusTe_tblAuftrGwerk";
            drCurrentReferences["ColumnName"] = "AufGw_ID";
            drCurrentReferences["RefTableName"] = "tblAuftrGwerk";
            drCurrentReferences["RefColumnName"] = "ID_AufGw";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZusTe_tblHauTe";
            drCurrentReferences["ColumnName"] = "HauTe_ID";
            drCurrentReferences["RefTableName"] = "tblHauTe";
            drCurrentReferences["RefColumnName"] = "ID_HauTe";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_tblZusTe_tblHauTeAnbTe";
            drCurrentReferences["ColumnName"] = "HTATe_ID";
            drCurrentReferences["RefTableName"] = "tblHauTeAnbTe";
            drCurrentReferences["RefColumnName"] = "ID_HTATe";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);

            return returnds;
        }
    }
}
