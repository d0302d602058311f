/*
 * Describes the tblLogError table as an in-memory schema and builds a plain SELECT over it.
 * fktGetTableDef lists nine columns: the key ID_ErrLo, the defaulted Datum and Schweregrad, the
 * required ErKat_ID and Msg, and four nullable extras. It also adds one reference from ErKat_ID to
 * tblLogKateg. fktGetSqlQuery reads that definition on each call to build its column list, and
 * fktGetAlternateSqlQuery returns the identical text.
 */
using System.Collections.Generic;
using System.Data;
using System;

namespace renviNo
{
    public static class chk_tblLogError
    {
        // replace list of referenced tables for filtering of select OPTIONs in currentInputVars
        public static List<string> eeListReferenceTables = new List<string>() {"tblLogKateg"};

        // standard placeholder for @AufGwID
        public static string eeAufGwPlaceholder = "@AufGwID";

        // manual table name for user alert message
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;

        /// <summary>
        /// Produces "Select tblLogError.ID_ErrLo, tblLogError.Datum, ..., tblLogError.Zusatz from
        /// tblLogError " covering all nine columns in definition order; with no WHERE or ORDER BY,
        /// every log row comes back in whatever order the database chooses.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ss = "";

            DataSet ds = fktGetTableDef();
            List<string> lCol = new List<string>() { "*" };
            // Without a "Col" table the list stays {"*"}, giving "Select tblLogError.* from
            // tblLogError ".
            if (ds.Tables.Contains("Col"))
            {
                // filter
                lCol = new List<string>();
                for(int i=0;i<ds.Tables["Col"].Rows.Count;i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips names already collected, so each column appears once, at its first
                    // position.
                    if (!lCol.Contains(colName))
                        lCol.Add(colName);
                }
            }
            // The separator repeats the "tblLogError." prefix between names, and the literal
            // supplies it for the first.
            ss = "Select tblLogError." + string.Join(", tblLogError.", lCol);

            ss = ss ?? "";
            ss += " from tblLogError ";
            ss = ss ?? "";

            return ss;
         }
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            return fktGetSqlQuery(addAufGwWhere, param);
        }

        /// <summary>
        /// Builds a new DataSet per call; Tables_ID on each column and reference row is copied from
        /// the "Tab" row's ID_Tables after that row is added.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // tblLogError
            DataSet dsStru = new zClassDsEmptyTableDef();

            DataRow drT;
            drT = dsStru.Tables["Tab"].NewRow();
            drT["TableName"] = "tblLogError";
            dsStru.Tables["Tab"].Rows.Add(drT);


            DataRow drC;
            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "ID_ErrLo";
            drC["isPK"] = "True";
            drC["PKname"] = "PK_tblLogError";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            // The identity key starts at 1 with step 1.
            drC["AutoIncStart"] = 1;
            drC["AutoInc"] = 1;
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Datum";
            drC["ColumnType"] = "DATETIME";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "False";
            // "(getdate())" is SQL Server default-expression text, so an insert without Datum
            // still fills this non-nullable column with the current time.
            drC["DefaultValue"] = "(getdate())";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "ErKat_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Schweregrad";
            drC["ColumnType"] = "TINYINT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "False";
            // "((3))" is the default expression for Schweregrad, so a row inserted without a value
            // gets 3.
            drC["DefaultValue"] = "((3))";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Msg";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "False";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Funktion";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 200;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            // Perso_ID and Scanr_ID are nullable and have no reference row, so, unlike ErKat_ID,
            // this definition does not tie them to another table.
            drC["ColumnName"] = "Perso_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Scanr_ID";
            drC["ColumnType"] = "INT";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 10;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);

            drC = dsStru.Tables["Col"].NewRow();
            drC["ColumnName"] = "Zusatz";
            drC["ColumnType"] = "VARCHAR";
            drC["Tables_ID"] = drT["ID_Tables"];
            drC["ColumnLength"] = 0;
            drC["isNullable"] = "True";
            dsStru.Tables["Col"].Rows.Add(drC);


            DataRow drR;

            drR = dsStru.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];
            // Only ErKat_ID gets a foreign key, which matches the single entry in
            // eeListReferenceTables.
            drR["ConstraintName"] = "FK_tblLogError_tblLogKateg";
            drR["ColumnName"] = "ErKat_ID";
            drR["RefTableName"] = "tblLogKateg";
            drR["RefColumnName"] = "ID_ErKat";
            dsStru.Tables["Ref"].Rows.Add(drR);

            return dsStru;
        }

    }
}
