/*
 * Holds the column and foreign-key description of tblAufGwMaCnf and derives a plain SELECT of its
 * columns from it. Both query methods call fktGetTableDef, collect the ColumnName of each Col row
 * in order, drop repeats and join them with the table prefix; no WHERE clause is added. The
 * definition links two INT columns to tblAuftrGwerk and tblMailConfig through Ref rows. The static
 * fields carry table settings that every caller shares.
 */
using System; 
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Net.Mail;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblAufGwMaCnf
    {
        /// <summary>
        /// With the six Col rows defined below, the result is "Select tblAufGwMaCnf.ID_AgMaC,
        /// tblAufGwMaCnf.AufGw_ID, ..., tblAufGwMaCnf.localDomain from tblAufGwMaCnf ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsT = fktGetTableDef();
            // "*" stays only if the definition has no Col table. Once a Col table exists, the list
            // is rebuilt from its rows, and zero rows leave it empty.
            List<string> cols = new List<string>() { "*" };
            if (dsT.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iRow = 0; iRow < dsT.Tables["Col"].Rows.Count; iRow++)
                {
                    string strCol = dsT.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (cols.Contains(strCol) == false) cols.Add(strCol);
                }
            }
            strSql = "Select " + "tblAufGwMaCnf." + String.Join(", tblAufGwMaCnf.", cols);
            strSql = strSql ?? "";
            strSql += " from tblAufGwMaCnf ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Builds its result exactly as fktGetSqlQuery does, so both return equal strings.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsT = fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (dsT.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iRow = 0; iRow < dsT.Tables["Col"].Rows.Count; iRow++)
                {
                    string strCol = dsT.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (cols.Contains(strCol) == false) cols.Add(strCol);
                }
            }
            strSql = "Select " + "tblAufGwMaCnf." + String.Join(", tblAufGwMaCnf.", cols);
            strSql = strSql ?? "";
            strSql += " from tblAufGwMaCnf ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Fills a DataSet created by zClassDsEmptyTableDef, which has to provide tables named Tab,
        /// Col and Ref. The Tables indexer returns null for a missing name, and NewRow would then
        /// throw.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow drNew = dsDef.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblAufGwMaCnf";
            dsDef.Tables["Tab"].Rows.Add(drNew);
            DataRow drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_AgMaC";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // The identity starts at 1 with step 1. This is the sole column flagged as primary
            // key, under the name PK_tblAufGwMaCnf.
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblAufGwMaCnf";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailConfig_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Nullable text of up to 10 characters; it and localDomain are the only columns that
            // allow null.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "indexIntern";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isLocal";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // BIT has no length, so it is recorded as 0. The default is kept as SQL Server writes
            // a default of 0, with its parentheses included.
            drCol["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // At 200 characters, this is the widest column in the definition.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "localDomain";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(drCol);



            DataRow drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblAufGwMaCnf";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsDef.Tables["Ref"].Rows.Add(drRef);


            // Each Ref row names the local column, the referenced table and that table's key
            // column. Together with the row above, every INT column other than the key points to
            // another table.
            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailConfig_tblAufGwMaCnf";
            drRef["ColumnName"] = "MailConfig_ID";
            drRef["RefTableName"] = "tblMailConfig";
            drRef["RefColumnName"] = "ID_MailConfig";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            

            return dsDef;
        }

        /// <summary>
        /// Lists the two referenced tables once each. The list is kept by hand in step with the Ref
        /// rows above.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblMailConfig" };
        /// <summary>
        /// A parameter-style name; nothing in the queries built here contains it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Left null here. Any code may assign these public fields, and the new value is then seen
        /// by every caller.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }

}
