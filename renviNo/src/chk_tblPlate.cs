/*
 * Describes the table tblPlate as rows in a table-definition DataSet: one Tab row, nineteen Col
 * rows and five Ref rows. Both query builders call fktGetTableDef and join the ColumnName values
 * into a SELECT over tblPlate alone. The SELECT has no joins and no WHERE clause, so the list
 * follows the order in which the Col rows are added. The Ref rows and eeListReferenceTables name
 * the same five referenced tables in the same order. Because the query text comes from the
 * definition, a column added or removed there changes the select list at the next call.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblPlate
    {
        /// <summary>
        /// Starts with a "*" list, replaces it with the nineteen column names, and prefixes each
        /// with "tblPlate.". The result begins "Select tblPlate.ID_Plate, tblPlate.Firma_ID,
        /// tblPlate.Scanr_ID" and ends with "tblPlate.LieferantLsNr from tblPlate ". The AufGw
        /// placeholder is never added here, even when addAufGwWhere is true.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktGetSqlQuery = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columns = new List<string>
            {
                "*"
            };
            // fktGetTableDef writes rows into Tables["Col"] before returning, so this branch is
            // taken and the "*" fallback is not used with the definition built in this class.
            if (tableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int k = 0; k < tableDef.Tables["Col"].Rows.Count; k++)
                {
                    string item = tableDef.Tables["Col"].Rows[k]["ColumnName"].ToString();
                    if (!columns.Contains(item)) columns.Add(item);
                }
            }
            fktGetSqlQuery = "Select tblPlate." + string.Join(", tblPlate.", columns);
            fktGetSqlQuery = fktGetSqlQuery ?? "";
            fktGetSqlQuery += " from tblPlate ";
            fktGetSqlQuery = fktGetSqlQuery ?? "";
            return fktGetSqlQuery;
        }

        /// <summary>
        /// Returns text equal to fktGetSqlQuery, built through the same steps, so a change to one
        /// has to be repeated in the other to keep them equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet tableDef = fktGetTableDef();
            List<string> columns = new List<string>
            {
                "*"
            };
            if (tableDef.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int k = 0; k < tableDef.Tables["Col"].Rows.Count; k++)
                {
                    string item = tableDef.Tables["Col"].Rows[k]["ColumnName"].ToString();
                    if (!columns.Contains(item)) columns.Add(item);
                }
            }
            sql = "Select tblPlate." + string.Join(", tblPlate.", columns);
            sql = sql ?? "";
            sql += " from tblPlate ";
            sql = sql ?? "";
            return sql;
        }

        /// <summary>
        /// Each call builds a new DataSet from zClassDsEmptyTableDef. That type must define every
        /// field name written below, such as DefaultValue, since the DataRow indexer throws on a
        /// name its table lacks.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet output = new zClassDsEmptyTableDef();
            DataRow dNewRow = output.Tables["Tab"].NewRow();
            dNewRow["TableName"] = "tblPlate";
            // The Tab row is added first, and every Col and Ref row later reads its ID_Tables
            // value as Tables_ID.
            output.Tables["Tab"].Rows.Add(dNewRow);
            // The key is a UNIQUEIDENTIFIER whose DefaultValue text, "(newid())", is the SQL
            // Server function that yields a new GUID for each inserted row. Unlike the INT keys in
            // the sibling classes, it has no AutoIncStart or AutoInc.
            DataRow cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "ID_Plate";
            cNewRow["isPK"] = "True";
            cNewRow["PKname"] = "PK_tblPlate";
            cNewRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            // ColumnLength is 0 for the FLOAT, TINYINT and UNIQUEIDENTIFIER columns here, 10 for
            // every INT column, and the character count for each VARCHAR, for example 50 for PLNr
            // and 200 for HNr.
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "False";
            cNewRow["DefaultValue"] = "(newid())";
            output.Tables["Col"].Rows.Add(cNewRow);
            // NewRow is called again before each column, because a row that already belongs to the
            // table cannot be added a second time.
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Firma_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Scanr_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Perso_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "FertigerID";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 50;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "PLNr";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 50;
            cNewRow["isNullable"] = "False";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "HNr";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 200;
            cNewRow["isNullable"] = "False";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Dicke";
            cNewRow["ColumnType"] = "FLOAT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Länge";
            cNewRow["ColumnType"] = "FLOAT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Breite";
            cNewRow["ColumnType"] = "FLOAT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Wksto_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Gewicht";
            cNewRow["ColumnType"] = "FLOAT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            // LfdNr is a non-nullable TINYINT, which in SQL Server holds whole numbers from 0 to
            // 255.
            cNewRow["ColumnName"] = "LfdNr";
            cNewRow["ColumnType"] = "TINYINT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "False";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Barcode";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 50;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            // rowguid is a second GUID column, separate from the key. Its default is
            // newsequentialid(), which SQL Server accepts only as a column default and which
            // yields GUIDs in rising order.
            cNewRow["ColumnName"] = "rowguid";
            cNewRow["ColumnType"] = "UNIQUEIDENTIFIER";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "False";
            cNewRow["DefaultValue"] = "(newsequentialid())";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Prdkt_ID";
            cNewRow["ColumnType"] = "INT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 10;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "Ausnutzung";
            cNewRow["ColumnType"] = "FLOAT";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 0;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "FertigerBestellNr";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 50;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            cNewRow = output.Tables["Col"].NewRow();
            cNewRow["ColumnName"] = "LieferantLsNr";
            cNewRow["ColumnType"] = "VARCHAR";
            cNewRow["Tables_ID"] = dNewRow["ID_Tables"];
            cNewRow["ColumnLength"] = 50;
            cNewRow["isNullable"] = "True";
            output.Tables["Col"].Rows.Add(cNewRow);
            // The five Ref rows are added in the order Firma, Prdkt, Perso, Scanr, Wksto. That
            // order differs from the order of the matching Col rows but matches
            // eeListReferenceTables.
            DataRow foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlate_tblFirma";
            foreignKeysRow["ColumnName"] = "Firma_ID";
            foreignKeysRow["RefTableName"] = "tblFirma";
            foreignKeysRow["RefColumnName"] = "ID_Firma";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlate_tblPrdkt";
            foreignKeysRow["ColumnName"] = "Prdkt_ID";
            foreignKeysRow["RefTableName"] = "tblPrdkt";
            foreignKeysRow["RefColumnName"] = "ID_Prdkt";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlate_tblPerso";
            foreignKeysRow["ColumnName"] = "Perso_ID";
            foreignKeysRow["RefTableName"] = "tblPerso";
            foreignKeysRow["RefColumnName"] = "ID_Perso";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlate_tblScanr";
            foreignKeysRow["ColumnName"] = "Scanr_ID";
            foreignKeysRow["RefTableName"] = "tblScanr";
            foreignKeysRow["RefColumnName"] = "ID_Scanr";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            foreignKeysRow = output.Tables["Ref"].NewRow();
            foreignKeysRow["Tables_ID"] = dNewRow["ID_Tables"];
            foreignKeysRow["ConstraintName"] = "FK_tblPlate_tblWksto";
            foreignKeysRow["ColumnName"] = "Wksto_ID";
            foreignKeysRow["RefTableName"] = "tblWksto";
            foreignKeysRow["RefColumnName"] = "ID_Wksto";
            output.Tables["Ref"].Rows.Add(foreignKeysRow);
            return output;
        }

        /// <summary>
        /// Holds the five RefTableName values of the Ref rows above, in the same order, so a new
        /// foreign key needs an entry both here and in fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        {
            "tblFirma",
            "tblPrdkt",
            "tblPerso",
            "tblScanr",
            "tblWksto"
        };

        /// <summary>
        /// Kept like the field in the other table classes, but neither query builder in this class
        /// appends it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
