/*
 * Describes the table tblArchvFoldr as rows in a DataSet and turns that description into a SELECT
 * statement. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row for the table,
 * one Col row per column and one Ref row per foreign key. The two query methods call it on every
 * use and read back only the ColumnName values. The query is rebuilt from the Col rows, so adding,
 * removing or reordering a Col block below changes the selected column list with no other edit.
 * The static fields hold per-table settings as plain public values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblArchvFoldr
    {
        /// <summary>
        /// Lists every distinct ColumnName from the Col table, each prefixed with the table name,
        /// then appends the FROM clause. With the seven columns defined below the result is "Select
        /// tblArchvFoldr.ID_ArFld, tblArchvFoldr.AufGw_ID, ..., tblArchvFoldr.WeSta_ID from
        /// tblArchvFoldr ", ending in a space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            System.Data.DataSet ds = chk_tblArchvFoldr.fktGetTableDef();


            // This "*" is the fallback when the definition has no Col table, giving "Select
            // tblArchvFoldr.* from tblArchvFoldr ".
            List<string> lstCols = new List<string>() { "*" };

            // When Col exists the fallback is thrown away, so the list holds only names read from
            // its rows, in the order the rows were added.
            if (ds.Tables.Contains("Col"))
            {
                lstCols = new List<string>();

                for (int row = 0; row < ds.Tables["Col"].Rows.Count; row++)
                {
                    var curColumnName = ds.Tables["Col"].Rows[row]["ColumnName"].ToString();

                    // List.Contains uses case-sensitive ordinal equality. A repeated name keeps
                    // only its first position, while names that differ only in case both stay.
                    if (!lstCols.Contains(curColumnName))
                    {
                        lstCols.Add(curColumnName);
                    }
                }
            }


            // string.Join puts the prefix between names, and the literal supplies it before the
            // first one. Names are emitted without brackets or quoting.
            sqlQuery = "Select tblArchvFoldr." + string.Join(", tblArchvFoldr.", lstCols);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblArchvFoldr ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }


        /// <summary>
        /// Builds its text by the same steps and from the same definition as fktGetSqlQuery. A
        /// change meant for both methods has to be made in each.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";



            var ds = chk_tblArchvFoldr.fktGetTableDef();


            List<string> lstCols = new List<string>() { "*" };

            if (ds.Tables.Contains("Col"))
            {
                lstCols = new List<string>();

                for (int row = 0; row < ds.Tables["Col"].Rows.Count; row++)
                {
                    var curColumnName = ds.Tables["Col"].Rows[row]["ColumnName"].ToString();

                    if (!lstCols.Contains(curColumnName))
                    {
                        lstCols.Add(curColumnName);
                    }
                }
            }


            sqlQuery = "Select tblArchvFoldr." + string.Join(", tblArchvFoldr.", lstCols);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblArchvFoldr ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }



        /// <summary>
        /// Returns a new DataSet on each call, so a caller can change it without affecting later
        /// calls. Col and Ref rows link to the table through the ID_Tables value copied from the
        /// Tab row. This code never assigns that value, so it is whatever the new Tab row already
        /// holds.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables must exist here. The DataSet string indexer returns null
            // for a missing table, and the next member access then throws.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();



            System.Data.DataRow drTable;

            drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblArchvFoldr";



            // The Tab row is added before any Col or Ref row reads its ID_Tables.
            ds.Tables["Tab"].Rows.Add(drTable);

            System.Data.DataRow drColumn;
            System.Data.DataRow drRef;







            // Key column. isPK and isNullable are stored as the strings "True" and "False", and
            // PKname carries the key constraint name.
            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "ID_ArFld";

            drColumn["isPK"] = "True";

            drColumn["PKname"] = "PK_tblArchvFoldr";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "False";

            // AutoIncStart and AutoInc are set only on this key column. The other INT columns
            // leave them unset.
            drColumn["AutoIncStart"] = 2100000000;

            drColumn["AutoInc"] = 1;

            ds.Tables["Col"].Rows.Add(drColumn);

            // The remaining six columns are all INT with ColumnLength 10. Only WeSta_ID_Kateg is
            // marked nullable.
            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "AufGw_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "WeSta_ID_Typ";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "WeSta_ID_Kateg";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "True";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "Firma_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "Foldr_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();

            drColumn["ColumnName"] = "WeSta_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "False";

            ds.Tables["Col"].Rows.Add(drColumn);











            // Each Ref row ties a column of this table to a referenced table and column under a
            // constraint name.
            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblArchvFoldr_tblBTBuc";

            drRef["ColumnName"] = "AufGw_ID";

            drRef["RefTableName"] = "tblAuftrGwerk";

            drRef["RefColumnName"] = "ID_AufGw";

            ds.Tables["Ref"].Rows.Add(drRef);

            // Three Ref rows point at tblWebStatu.ID_WeSta, from WeSta_ID_Typ, WeSta_ID_Kateg and
            // WeSta_ID. They are told apart only by ColumnName and ConstraintName.
            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblArchvFoldr_tblWebStatu_Typ";

            drRef["ColumnName"] = "WeSta_ID_Typ";

            drRef["RefTableName"] = "tblWebStatu";

            drRef["RefColumnName"] = "ID_WeSta";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblArchvFoldr_tblWebStatu_Kateg";

            drRef["ColumnName"] = "WeSta_ID_Kateg";

            drRef["RefTableName"] = "tblWebStatu";

            drRef["RefColumnName"] = "ID_WeSta";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblArchvFoldr_tblFirma";

            drRef["ColumnName"] = "Firma_ID";

            drRef["RefTableName"] = "tblFirma";

            drRef["RefColumnName"] = "ID_Firma";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblArchvFoldr_tblFoldr";

            drRef["ColumnName"] = "Foldr_ID";

            drRef["RefTableName"] = "tblFoldr";

            drRef["RefColumnName"] = "ID_Foldr";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblArchvFoldr_tblWebStatu";

            drRef["ColumnName"] = "WeSta_ID";

            drRef["RefTableName"] = "tblWebStatu";

            drRef["RefColumnName"] = "ID_WeSta";

            ds.Tables["Ref"].Rows.Add(drRef);


            return ds;
        }


        /// <summary>
        /// Liste der indirekt abhängigen "übergeordneten" Tabellen.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBTBuc" };
        /// <summary>
        /// This is a parameter-style name beginning with @. It is public and not readonly, so any
        /// code can reassign it for every later reader.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// This field and the next start as null, so readers have to allow for null unless
        /// something assigns them first.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
