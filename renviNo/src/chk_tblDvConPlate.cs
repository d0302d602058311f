/*
 * Describes the tblDvConPlate table as rows in a table-definition DataSet, and builds SELECT text
 * over its columns. Its foreign keys tie tblDvCon rows to tblPlate rows, with an optional
 * tblDvLnkStatu status. It has the same shape as the Perso variant: two key columns, one nullable
 * status column and three foreign keys. Both query builders call fktGetTableDef and list its Col
 * rows by name, without joins or filters.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblDvConPlate {
        /// <summary>
        /// For the three Col rows this gives 'Select tblDvConPlate.DvCon_ID,
        /// tblDvConPlate.Plate_ID, tblDvConPlate.LnSta_ID from tblDvConPlate '. Neither argument
        /// alters it.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();
            // '*' remains only if the definition has no Col table. Otherwise the loop replaces it
            // with each distinct ColumnName, in insertion order.
            List<string> usedCols = new List<string> { "*"};

            if (ds.Tables.Contains("Col"))
            {
            usedCols = new List<string> { };

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                if (!usedCols.Contains(colName)) usedCols.Add(colName);
                }

            }

            sql = "Select tblDvConPlate." + string.Join(", tblDvConPlate." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPlate ";
         
            
            return sql;
        }
        /// <summary>
        /// Returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();
            List<string> usedCols = new List<string> { "*"};

            if (ds.Tables.Contains("Col"))
            {
            usedCols = new List<string> { };

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                if (!usedCols.Contains(colName)) usedCols.Add(colName);
                }

            }

            sql = "Select tblDvConPlate." + string.Join(", tblDvConPlate." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPlate ";
            sql = sql + @""; 

            return sql;
        }
        /// <summary>
        /// A new DataSet is built on every call, so changes a caller makes to a returned definition
        /// do not carry into later queries. Each Col and Ref row copies ID_Tables from the Tab row.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet tabDef = new zClassDsEmptyTableDef();
            
            
            DataRow tab = tabDef.Tables["Tab"].NewRow();
            tab["TableName"] = "tblDvConPlate";
            tabDef.Tables["Tab"].Rows.Add(tab);

            // DvCon_ID and Plate_ID are both UNIQUEIDENTIFIER and non-nullable, and they share the
            // PKname PK_tblDvConPlate, so they form the key together.
            DataRow col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "DvCon_ID"; // ColumnName
            col["isPK"] = "True"; // isPK
            col["PKname"] = "PK_tblDvConPlate"; // PKname
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "False"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Plate_ID"; // ColumnName
            col["isPK"] = "True"; // isPK
            col["PKname"] = "PK_tblDvConPlate"; // PKname
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "False"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "LnSta_ID"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "True"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            // The foreign keys map DvCon_ID to tblDvCon.ID_DvCon, Plate_ID to tblPlate.ID_Plate,
            // and the nullable LnSta_ID to tblDvLnkStatu.ID_LnSta.
            DataRow refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPlate_tblDvCon";  //ReferenceName
            refe["ColumnName"] = "DvCon_ID"; // ColumnName
            refe["RefTableName"] = "tblDvCon"; // RefTableName
            refe["RefColumnName"] = "ID_DvCon"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPlate_tblPlate";  //ReferenceName
            refe["ColumnName"] = "Plate_ID"; // ColumnName
            refe["RefTableName"] = "tblPlate"; // RefTableName
            refe["RefColumnName"] = "ID_Plate"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPlate_tblDvLnkStatu";  //ReferenceName
            refe["ColumnName"] = "LnSta_ID"; // ColumnName
            refe["RefTableName"] = "tblDvLnkStatu"; // RefTableName
            refe["RefColumnName"] = "ID_LnSta"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            return tabDef;
        }
        /// <summary>
        /// Lists the three Ref targets in the order their rows are added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblPlate", "tblDvLnkStatu" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
