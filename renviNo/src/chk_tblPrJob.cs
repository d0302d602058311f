/*
 * Describes the table tblPrJob as data and builds a select statement from that description.
 * fktGetTableDef fills a new definition DataSet with one Tab row, one Col row per column and one
 * Ref row per foreign key. Both query builders call it on every use and read only the ColumnName
 * values of the Col rows, in the order they were added. When the where clause is requested it
 * names the shared eeAufGwPlaceholder field, so the caller binds the AufGw_ID value under that
 * same parameter name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblPrJob
    {

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // addAufGwWhere adds the filter on AufGw_ID with the placeholder @AufGwID; param is not
            // read.
            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            // Starts as "*" so that a definition without a Col table would still give "Select
            // tblPrJob.* from tblPrJob ". Whenever fktGetTableDef returns, its Col table exists,
            // because that method adds rows to it, so this list is always replaced.
            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                // Names are taken in the order fktGetTableDef added the Col rows, and that fixes
                // the column order of the query. The literal "Select tblPrJob." covers the first
                // name and the separator ", tblPrJob." covers each later one, so
                // {"ID_PrJob","AufGw_ID"} gives "Select tblPrJob.ID_PrJob, tblPrJob.AufGw_ID".
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already collected is skipped and keeps its first position, so a
                    // column defined twice is selected once.
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            // This gives "Select tblPrJob.ID_PrJob, tblPrJob.AufGw_ID, …, tblPrJob.PrMed_ID from
            // tblPrJob ", with twelve columns, and the where clause when addAufGwWhere is set.
            sqlQuery_return =
                "Select tblPrJob."
                + string.Join(", tblPrJob.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            // The trailing space keeps the table name apart from an appended clause, which gives
            // "... from tblPrJob  where tblPrJob.AufGw_ID = @AufGwID".
            sqlQuery_return += "" + " from tblPrJob "
               ;
            // The placeholder is read from the static field at call time and inserted as text. The
            // AufGw_ID value itself is not in the string and has to be bound on the command.
            if (addAufGwWhere) sqlQuery_return += " where tblPrJob.AufGw_ID = " + eeAufGwPlaceholder;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }

        /// <summary>
        /// erstellt den Select-Teil einer SQL-Query.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // Produces the same string as fktGetSqlQuery by the same steps, including the optional
            // AufGw_ID filter. A change to the column handling in one method is not seen by the
            // other.
            string sqlQuery_return = "";
            DataSet dsDef = fktGetTableDef();

            List<string> lstAttributNames = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col"))
            {
                lstAttributNames = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAttributNames.Contains(colName)) lstAttributNames.Add(colName);
                }
            }

            sqlQuery_return =
                "Select tblPrJob."
                + string.Join(", tblPrJob.", lstAttributNames)
           ;

            sqlQuery_return = sqlQuery_return ?? "";
            sqlQuery_return += "" + " from tblPrJob "
               ;
            if (addAufGwWhere) sqlQuery_return += " where tblPrJob.AufGw_ID = " + eeAufGwPlaceholder;

            sqlQuery_return = sqlQuery_return ?? "";
            return sqlQuery_return;

        }


        /// <summary>
        /// Lists the five tables that the Ref rows below point to, in the same order. It is written
        /// out separately, so adding or removing a Ref row leaves this list unchanged.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblPerso", "tblPrJobLaArt", "tblPrJobVerLs", "tblPrMed"
        };

        /// <summary>
        /// gibt einen leeren DataSet mit der entsprechenden Tabellenstruktur zurück
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow tblTab = dsReturn.Tables["Tab"].NewRow();
            tblTab["TableName"] = "tblPrJob";
            // The Tab row is added before its ID_Tables value is copied into each Col and Ref row,
            // which links those rows to this table entry.
            dsReturn.Tables["Tab"].Rows.Add(tblTab);
            DataRow tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "ID_PrJob";
            // Key and nullability flags are stored as the strings "True" and "False", not as
            // booleans. Only ID_PrJob is marked as key, under the name PK_tblPrJob.
            tblCol["isPK"] = "True";
            tblCol["PKname"] = "PK_tblPrJob";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "False";
            // Only the key column sets AutoIncStart and AutoInc, here to 106000000 and 1. The
            // other columns leave both unset.
            tblCol["AutoIncStart"] = 106000000;
            tblCol["AutoInc"] = 1;
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "AufGw_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "False";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "PJVLs_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "PJLaA_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Plastik";
            tblCol["ColumnType"] = "BIT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "False";
            // Each non-nullable BIT column (Plastik, Blech, InArbeit) gets the DefaultValue
            // "((0))". No other column sets a default.
            tblCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Blech";
            tblCol["ColumnType"] = "BIT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "False";
            tblCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Perso_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Zeitwert";
            tblCol["ColumnType"] = "SMALLDATETIME";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "InArbeit";
            tblCol["ColumnType"] = "BIT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "False";
            tblCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "ZeitwertStorno";
            tblCol["ColumnType"] = "SMALLDATETIME";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 0;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "Perso_ID_Storno";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            tblCol = dsReturn.Tables["Col"].NewRow();
            tblCol["ColumnName"] = "PrMed_ID";
            tblCol["ColumnType"] = "INT";
            tblCol["Tables_ID"] = tblTab["ID_Tables"];
            tblCol["ColumnLength"] = 10;
            tblCol["isNullable"] = "True";
            dsReturn.Tables["Col"].Rows.Add(tblCol);
            // Each Ref row ties one local column to a column of another table under a fixed
            // constraint name, for example AufGw_ID to tblAuftrGwerk.ID_AufGw. The five rows cover
            // AufGw_ID, Perso_ID, PJLaA_ID, PJVLs_ID and PrMed_ID. Perso_ID_Storno has no Ref row.
            DataRow tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJob_tblAuftrGwerk";
            tblRef["ColumnName"] = "AufGw_ID";
            tblRef["RefTableName"] = "tblAuftrGwerk";
            tblRef["RefColumnName"] = "ID_AufGw";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJob_tblPerso";
            tblRef["ColumnName"] = "Perso_ID";
            tblRef["RefTableName"] = "tblPerso";
            tblRef["RefColumnName"] = "ID_Perso";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJob_tblPrJobLaArt";
            tblRef["ColumnName"] = "PJLaA_ID";
            tblRef["RefTableName"] = "tblPrJobLaArt";
            tblRef["RefColumnName"] = "ID_PJLaA";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJob_tblPrJobVerLs";
            tblRef["ColumnName"] = "PJVLs_ID";
            tblRef["RefTableName"] = "tblPrJobVerLs";
            tblRef["RefColumnName"] = "ID_PJVLs";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);
            tblRef = dsReturn.Tables["Ref"].NewRow();
            tblRef["Tables_ID"] = tblTab["ID_Tables"];
            tblRef["ConstraintName"] = "FK_tblPrJob_tblPrMed";
            tblRef["ColumnName"] = "PrMed_ID";
            tblRef["RefTableName"] = "tblPrMed";
            tblRef["RefColumnName"] = "ID_PrMed";
            dsReturn.Tables["Ref"].Rows.Add(tblRef);

            return dsReturn;
        }

        /// <summary>
        /// Public and mutable, so assigning it anywhere changes the where clause of every later
        /// query from both builders.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

}
