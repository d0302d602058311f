/*
 * Describes the tblDvConPNHir link table in a table-definition DataSet and builds SELECT text over
 * the columns that definition lists. fktGetTableDef makes a new definition on each call, with two
 * key columns and a foreign key from each of them. Both query builders read its Col rows to name
 * the selected columns, and neither adds a join or a where clause.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblDvConPNHir {
        /// <summary>
        /// Returns 'Select tblDvConPNHir.DvCon_ID, tblDvConPNHir.PnHir_ID from tblDvConPNHir ',
        /// built from the two Col rows. Neither addAufGwWhere nor param changes the text.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();
            // '*' remains only if the definition has no Col table. Otherwise each distinct
            // ColumnName is taken once, in the order it was added.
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

            sql = "Select tblDvConPNHir." + string.Join(", tblDvConPNHir." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPNHir ";
         
            
            return sql;
        }
        /// <summary>
        /// Yields the same text as fktGetSqlQuery; appending the empty string changes nothing.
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

            sql = "Select tblDvConPNHir." + string.Join(", tblDvConPNHir." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPNHir ";
            sql = sql + @""; 

            return sql;
        }
        /// <summary>
        /// Each Col and Ref row copies ID_Tables from the Tab row, which ties it to this table.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet tabDef = new zClassDsEmptyTableDef();
            
            
            DataRow tab = tabDef.Tables["Tab"].NewRow();
            tab["TableName"] = "tblDvConPNHir";
            tabDef.Tables["Tab"].Rows.Add(tab);

            // DvCon_ID and PnHir_ID are both marked isPK under the one name
            // PK_tblDvConPNHir_tblDvCon, so the key is the pair. Neither column may be null.
            DataRow col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "DvCon_ID"; // ColumnName
            col["isPK"] = "TRUE"; // isPK
            col["PKname"] = "PK_tblDvConPNHir_tblDvCon"; // PKname
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "PnHir_ID"; // ColumnName
            col["isPK"] = "TRUE"; // isPK
            col["PKname"] = "PK_tblDvConPNHir_tblDvCon"; // PKname
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            // Each key column is also a foreign key, DvCon_ID to tblDvCon.ID_DvCon and PnHir_ID to
            // tblPNHir.ID_PNHir.
            DataRow refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPNHir_tblDvCon";  //ReferenceName
            refe["ColumnName"] = "DvCon_ID"; // ColumnName
            refe["RefTableName"] = "tblDvCon"; // RefTableName
            refe["RefColumnName"] = "ID_DvCon"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPNHir_tblPNHir";  //ReferenceName
            refe["ColumnName"] = "PnHir_ID"; // ColumnName
            refe["RefTableName"] = "tblPNHir"; // RefTableName
            refe["RefColumnName"] = "ID_PNHir"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            return tabDef;
        }
        /// <summary>
        /// Names the same two tables the Ref rows point to, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblPNHir" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
