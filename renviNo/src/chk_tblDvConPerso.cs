/*
 * Describes the tblDvConPerso table as rows in a table-definition DataSet, and builds SELECT text
 * over its columns. Its foreign keys tie tblDvCon rows to tblPerso rows, with an optional status
 * from tblDvLnkStatu. fktGetTableDef builds a fresh definition per call. Both query builders read
 * its Col rows in order to form the column list, and neither adds joins or filters.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblDvConPerso {
        /// <summary>
        /// For the three Col rows this returns 'Select tblDvConPerso.DvCon_ID,
        /// tblDvConPerso.Perso_ID, tblDvConPerso.LnSta_ID from tblDvConPerso '. The arguments leave
        /// the text unchanged.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();
            // The '*' fallback stays only if the definition has no Col table. Otherwise each name
            // is taken once, in the order it was added.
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

            sql = "Select tblDvConPerso." + string.Join(", tblDvConPerso." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPerso ";
         
            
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

            sql = "Select tblDvConPerso." + string.Join(", tblDvConPerso." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPerso ";
            sql = sql + @""; 

            return sql;
        }
        /// <summary>
        /// Every Col and Ref row copies ID_Tables from the Tab row, which links it to this table.
        /// Each call builds a new DataSet, so a caller that edits the result does not affect later
        /// calls.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet tabDef = new zClassDsEmptyTableDef();
            
            
            DataRow tab = tabDef.Tables["Tab"].NewRow();
            tab["TableName"] = "tblDvConPerso";
            tabDef.Tables["Tab"].Rows.Add(tab);

            // DvCon_ID and Perso_ID share the PKname PK_tblDvConPerso and are both non-nullable,
            // so together they form the key. LnSta_ID is the only nullable column.
            DataRow col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "DvCon_ID"; // ColumnName
            col["isPK"] = "True"; // isPK
            col["PKname"] = "PK_tblDvConPerso"; // PKname
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "False"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Perso_ID"; // ColumnName
            col["isPK"] = "True"; // isPK
            col["PKname"] = "PK_tblDvConPerso"; // PKname
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "False"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "LnSta_ID"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "True"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            // There are three foreign keys: LnSta_ID to tblDvLnkStatu.ID_LnSta, DvCon_ID to
            // tblDvCon.ID_DvCon and Perso_ID to tblPerso.ID_Perso. Every column of this table
            // therefore points at another table.
            DataRow refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPerso_tblDvLnkStatu";  //ReferenceName
            refe["ColumnName"] = "LnSta_ID"; // ColumnName
            refe["RefTableName"] = "tblDvLnkStatu"; // RefTableName
            refe["RefColumnName"] = "ID_LnSta"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPerso_tblDvCon";  //ReferenceName
            refe["ColumnName"] = "DvCon_ID"; // ColumnName
            refe["RefTableName"] = "tblDvCon"; // RefTableName
            refe["RefColumnName"] = "ID_DvCon"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPerso_tblPerso";  //ReferenceName
            refe["ColumnName"] = "Perso_ID"; // ColumnName
            refe["RefTableName"] = "tblPerso"; // RefTableName
            refe["RefColumnName"] = "ID_Perso"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            return tabDef;
        }
        /// <summary>
        /// Lists the three Ref targets in the order the Ref rows are added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvLnkStatu", "tblDvCon", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
