/*
 * Describes the tblDvConPersoMaMsg table as rows in a table-definition DataSet, and builds SELECT
 * text over its columns. Unlike the link tables keyed on their foreign keys, it has its own
 * integer key with AutoIncStart and AutoInc set. Its other columns are DvCon_ID, Perso_ID and an
 * optional MaMsg_ID, and each of them references another table. fktGetTableDef creates a new
 * definition per call, and both query builders turn its Col rows into the column list, with no
 * join or filter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblDvConPersoMaMsg {
        /// <summary>
        /// With the four Col rows this returns 'Select tblDvConPersoMaMsg.ID_DcPMg,
        /// tblDvConPersoMaMsg.DvCon_ID, tblDvConPersoMaMsg.Perso_ID, tblDvConPersoMaMsg.MaMsg_ID
        /// from tblDvConPersoMaMsg '. The arguments do not change it.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();
            // A ColumnName that appeared twice among the Col rows would be selected only once, at
            // its first position. '*' survives only if there is no Col table.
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

            sql = "Select tblDvConPersoMaMsg." + string.Join(", tblDvConPersoMaMsg." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPersoMaMsg ";
         
            
            return sql;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery.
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

            sql = "Select tblDvConPersoMaMsg." + string.Join(", tblDvConPersoMaMsg." , usedCols);
            sql = (sql ?? "") + @" from tblDvConPersoMaMsg ";
            sql = sql + @""; 

            return sql;
        }
        /// <summary>
        /// Every Col and Ref row takes ID_Tables from the Tab row, which ties it to this table.
        /// Each call returns a freshly built DataSet.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet tabDef = new zClassDsEmptyTableDef();
            
            
            DataRow tab = tabDef.Tables["Tab"].NewRow();
            tab["TableName"] = "tblDvConPersoMaMsg";
            tabDef.Tables["Tab"].Rows.Add(tab);

            // ID_DcPMg is the only isPK column here and the only column with AutoIncStart and
            // AutoInc, both set to 1. Its PKname is kept exactly as given.
            DataRow col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "ID_DcPMg"; // ColumnName
            col["isPK"] = "True"; // isPK
            col["PKname"] = "PK__tblDvCon__998A91E8FD4B9DA6"; // PKname
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            col["AutoIncStart"] = 1; // AutoIncStart
            col["AutoInc"] = 1; // AutoInc
            tabDef.Tables["Col"].Rows.Add(col);

            // DvCon_ID and Perso_ID are required. MaMsg_ID, added after them, is nullable, so a
            // row may carry no tblMailMsges reference.
            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "DvCon_ID"; // ColumnName
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = -1; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Perso_ID"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = -1; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "MaMsg_ID"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = -1; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            // The Ref rows map MaMsg_ID to tblMailMsges.ID_MaMsg, Perso_ID to tblPerso.ID_Perso
            // and DvCon_ID to tblDvCon.ID_DvCon. The key column ID_DcPMg references nothing.
            DataRow refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPersoMaMsg_tblMailMsges";  //ReferenceName
            refe["ColumnName"] = "MaMsg_ID"; // ColumnName
            refe["RefTableName"] = "tblMailMsges"; // RefTableName
            refe["RefColumnName"] = "ID_MaMsg"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPersoMaMsg_tblPerso";  //ReferenceName
            refe["ColumnName"] = "Perso_ID"; // ColumnName
            refe["RefTableName"] = "tblPerso"; // RefTableName
            refe["RefColumnName"] = "ID_Perso"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvConPersoMaMsg_tblDvCon";  //ReferenceName
            refe["ColumnName"] = "DvCon_ID"; // ColumnName
            refe["RefTableName"] = "tblDvCon"; // RefTableName
            refe["RefColumnName"] = "ID_DvCon"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            return tabDef;
        }
        /// <summary>
        /// Holds the same three referenced tables as the Ref rows, but not in the order those rows
        /// are added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMailMsges", "tblDvCon", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
