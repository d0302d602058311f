/*
 * Describes the table tblBimAuBauTeAngeb in code and builds SELECT text for it. fktGetTableDef
 * fills a fresh zClassDsEmptyTableDef with a Tab row, six Col rows and two Ref rows, and links
 * them through the ID_Tables value of the Tab row. Both query builders call it each time and turn
 * the Col rows into a column list prefixed with the table name. They append only the FROM clause,
 * with no join and no filter. eeListReferenceTables names the two tables the Ref rows point at.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;



namespace renviNo
{
    public static class chk_tblBimAuBauTeAngeb
    {
        /// <summary>
        /// Holds the RefTableName of each Ref row built in fktGetTableDef, in the same order:
        /// tblBimAuBauTe for tblBimAuBauTe_ID and tblFirma for Firma_ID.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBimAuBauTe", "tblFirma" };

        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string returnValue = "";

            // collect the column names from the table definition
            DataSet ds = chk_tblBimAuBauTeAngeb.fktGetTableDef();
            // If the definition has no Col table the list stays as *, which gives Select
            // tblBimAuBauTeAngeb.*.
            List<String> columnList = new List<String>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnList = new List<String>();
                // Walks the Col rows in insertion order and skips a name already in the list, so a
                // repeated Col row adds no second column.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(ColName)) columnList.Add(ColName);

                }
            }

            // build querry
            returnValue = "Select tblBimAuBauTeAngeb." + string.Join(", tblBimAuBauTeAngeb.", columnList);

            returnValue = returnValue ?? "";
            // For the six Col rows the result is Select tblBimAuBauTeAngeb.ID_BAuBauTeAngeb,
            // tblBimAuBauTeAngeb.tblBimAuBauTe_ID, tblBimAuBauTeAngeb.Firma_ID,
            // tblBimAuBauTeAngeb.Preis, tblBimAuBauTeAngeb.Zeitwert, tblBimAuBauTeAngeb.Bemerkung
            // from tblBimAuBauTeAngeb followed by a space; with no WHERE clause it selects every
            // row.
            returnValue += " from tblBimAuBauTeAngeb ";
            returnValue = returnValue ?? "";

            return returnValue;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery from the same definition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string returnValue = "";

            // collect the column names from the table definition
            DataSet ds = chk_tblBimAuBauTeAngeb.fktGetTableDef();
            List<String> columnList = new List<String>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnList = new List<String>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(ColName)) columnList.Add(ColName);

                }
            }
            returnValue = "Select tblBimAuBauTeAngeb." + string.Join(", tblBimAuBauTeAngeb.", columnList);

            returnValue = returnValue ?? "";
            returnValue += " from tblBimAuBauTeAngeb ";
            returnValue = returnValue ?? "";

            return returnValue;
        }

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Builds a new definition DataSet on every call, and both query builders depend on its Col
        /// rows and their order.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabelDefinition_row;

            tabelDefinition_row = ds.Tables["Tab"].NewRow();
            tabelDefinition_row["TableName"] = "tblBimAuBauTeAngeb";
            ds.Tables["Tab"].Rows.Add(tabelDefinition_row);

            DataRow columnDefinition_row;

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "ID_BAuBauTeAngeb";
            // ID_BAuBauTeAngeb alone forms the primary key PK_tblBimAuBauTeAngeb, unlike
            // tblBimAuBauTeAbflg, whose key spans two columns.
            columnDefinition_row["isPK"] = "True";
            columnDefinition_row["PKname"] = "PK_tblBimAuBauTeAngeb";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "False";
            // Only this column sets AutoIncStart and AutoInc; the other Col rows leave both fields
            // unset.
            columnDefinition_row["AutoIncStart"] = 938000000;
            columnDefinition_row["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "tblBimAuBauTe_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            // tblBimAuBauTe_ID and Firma_ID are both non-nullable, and each is backed by one of
            // the Ref rows below.
            columnDefinition_row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Firma_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Preis";
            columnDefinition_row["ColumnType"] = "FLOAT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            // The FLOAT and SMALLDATETIME columns use ColumnLength 0, while the INT columns use 10
            // and Bemerkung uses 500.
            columnDefinition_row["ColumnLength"] = 0;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Zeitwert";
            columnDefinition_row["ColumnType"] = "SMALLDATETIME";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 0;
            // Zeitwert is non-nullable, whereas Preis and Bemerkung accept nulls.
            columnDefinition_row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Bemerkung";
            columnDefinition_row["ColumnType"] = "VARCHAR";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 500;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);


            DataRow foreinKeyAssignment_row;
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            // Each Ref row pairs a local column with the referenced table and column, and links to
            // this table through the ID_Tables value of the Tab row.
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeAngeb_tblBimAuBauTe";
            foreinKeyAssignment_row["ColumnName"] = "tblBimAuBauTe_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblBimAuBauTe";
            foreinKeyAssignment_row["RefColumnName"] = "ID_tblBimAuBauTe";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);

            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            // Firma_ID refers to ID_Firma in tblFirma, the second entry in eeListReferenceTables.
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeAngeb_tblFirma";
            foreinKeyAssignment_row["ColumnName"] = "Firma_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblFirma";
            foreinKeyAssignment_row["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);

            return ds;
        }
    }

}
