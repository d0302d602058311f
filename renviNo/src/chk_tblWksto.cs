/*
 * Describes the tblWksto table in memory, with eighteen columns and ten foreign keys, and builds a
 * plain SELECT of all its columns. fktGetTableDef creates a new schema DataSet on each call. It
 * adds one Tab row, then Col rows for the key, text, GUID and measurement columns, ten nullable
 * lookup columns and two required flags. It then adds Ref rows that link each lookup column to the
 * ID column of its own referenced table. Both query methods rebuild that definition and list the
 * column names under the tblWksto prefix, so they return identical text. eeListReferenceTables
 * carries the same ten table names as the Ref rows.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWksto
    {


        /// <summary>
        /// query for table definitions as Data Table
        /// </summary>
        /// <param name="param">
        /// optional additional sql parameter definition
        /// item1: whereClauseColumnName
        /// item2: parameter prefix, parameter maxLength, parameter value
        /// </param>
        /// <returns>sql query</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            DataSet table_Def = fktGetTableDef();
            // The "*" default survives only when the definition lacks a Col table.
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                // Keeps each name once, in definition order, so the select list starts with
                // ID_Wksto, Bezeichnung, rowguid and ends with UtPrüf, AsbPrüf.
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }
            // Gives "Select tblWksto.ID_Wksto, tblWksto.Bezeichnung, ..., tblWksto.AsbPrüf from
            // tblWksto ". Names are not quoted, including those containing Ü and ü, so they reach
            // the SQL text exactly as written in the definition.
            sqlQuery = @"Select tblWksto." + string.Join(@", tblWksto.", columnList);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWksto ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// query for table definitions as Data Table
        /// </summary>
        /// <param name="param">
        /// optional additional sql parameter definition
        /// item1: whereClauseColumnName
        /// item2: parameter prefix, parameter maxLength, parameter value
        /// </param>
        /// <returns>sql query</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Identical to fktGetSqlQuery, so the two have to be edited together to keep returning
            // the same statement.
            string sqlQuery = "";

            DataSet table_Def = fktGetTableDef();
            List<string> columnList = new List<string>(new string[] { "*" });

            if (table_Def.Tables.Contains("Col"))
            {
                columnList = new List<string>();
                for (int ii = 0; ii < table_Def.Tables["Col"].Rows.Count; ii++)
                {
                    string colName = table_Def.Tables["Col"].Rows[ii]["ColumnName"].ToString();
                    if (!columnList.Contains(colName)) { columnList.Add(colName); }
                }
            }

            sqlQuery = @"Select tblWksto." + string.Join(@", tblWksto.", columnList);
            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblWksto ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// method to return all table information
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // Each call returns a new DataSet, so callers may change it without altering what the
            // query methods see.
            DataSet zPublicTable_Def = new zClassDsEmptyTableDef();
            DataRow tblDef;


            //--- table definition [Tab] ---//
            {
                // The table row is added first so that ID_Tables can be copied into the Tables_ID
                // of all eighteen column rows and ten reference rows.
                DataRow zPublicTable_DefTableRow = zPublicTable_Def.Tables["Tab"].NewRow();
                zPublicTable_DefTableRow["TableName"] = "tblWksto";
                zPublicTable_Def.Tables["Tab"].Rows.Add(zPublicTable_DefTableRow);


                //--- table section [Col] ---//
                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // This is the single-column INT primary key PK_tblWksto. Its generated values
                // start at 150000000 and rise by 1.
                tblDef["ColumnName"] = "ID_Wksto";
                tblDef["isPK"] = "True";
                tblDef["PKname"] = "PK_tblWksto";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "False";
                tblDef["AutoIncStart"] = 150000000;
                tblDef["AutoInc"] = 1;
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // Bezeichnung is optional text of up to 50 characters with no default.
                tblDef["ColumnName"] = "Bezeichnung";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 50;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // rowguid is a required UNIQUEIDENTIFIER. Its default, newsequentialid(), is a SQL
                // Server function that supplies a GUID when an insert leaves the column out. Like
                // the other fixed-size types here, it records a length of 0.
                tblDef["ColumnName"] = "rowguid";
                tblDef["ColumnType"] = "UNIQUEIDENTIFIER";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 0;
                tblDef["isNullable"] = "False";
                tblDef["DefaultValue"] = "(newsequentialid())";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // This and the next row are optional FLOAT columns. FLOAT, like BIT and
                // UNIQUEIDENTIFIER, is recorded with length 0 in this definition.
                tblDef["ColumnName"] = "DinGewProDm3";
                tblDef["ColumnType"] = "FLOAT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 0;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "HandelGewProDm3";
                tblDef["ColumnType"] = "FLOAT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 0;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // From here through Bhndl_ID come ten lookup columns. All are nullable, so a row
                // may leave any reference empty, and each is matched by exactly one Ref row below.
                // Most are VARCHAR of length 5 or 10, and StrGz_ID is the only INT among them.
                tblDef["ColumnName"] = "Stahl_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // StrGz_ID links to tblWkstoStrGz.ID_StrGz through the FK_tblWksto_tblWkstoStrGz
                // row below.
                tblDef["ColumnName"] = "StrGz_ID";
                tblDef["ColumnType"] = "INT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "KerbW_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 5;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "KerbT_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 5;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // PhyEi_ID holds up to 10 characters, while PhyET_ID below holds up to 5. Each
                // refers to its own table, tblWkstoPhyEi and tblWkstoPhyET respectively.
                tblDef["ColumnName"] = "PhyEi_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "PhyET_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 5;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "Zustz_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 5;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // Anfor_ID holds up to 10 characters and refers to tblWkstoAnfor.ID_Anfor.
                tblDef["ColumnName"] = "Anfor_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // This column name contains Ü and has to match the ColumnName of the
                // FK_tblWksto_tblWkstoÜbzug Ref row character for character to refer to the same
                // column.
                tblDef["ColumnName"] = "Übzug_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "Bhndl_ID";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 10;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // Materialnummer is optional free text of up to 50 characters and has no reference
                // row.
                tblDef["ColumnName"] = "Materialnummer";
                tblDef["ColumnType"] = "VARCHAR";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 50;
                tblDef["isNullable"] = "True";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                // UtPrüf and AsbPrüf are required BIT flags defaulting to ((0)), so a row inserted
                // without them gets 0 for both.
                tblDef["ColumnName"] = "UtPrüf";
                tblDef["ColumnType"] = "BIT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 0;
                tblDef["isNullable"] = "False";
                tblDef["DefaultValue"] = "((0))";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Col"].NewRow();
                tblDef["ColumnName"] = "AsbPrüf";
                tblDef["ColumnType"] = "BIT";
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ColumnLength"] = 0;
                tblDef["isNullable"] = "False";
                tblDef["DefaultValue"] = "((0))";
                zPublicTable_Def.Tables["Col"].Rows.Add(tblDef);



                //--- table section [Ref] ---//
                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                // The Ref rows follow the same order as eeListReferenceTables, not the order of
                // the columns above. Each one maps a lookup column to the ID_ column of its
                // referenced table; here Anfor_ID points to tblWkstoAnfor.ID_Anfor.
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoAnfor";
                tblDef["ColumnName"] = "Anfor_ID";
                tblDef["RefTableName"] = "tblWkstoAnfor";
                tblDef["RefColumnName"] = "ID_Anfor";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                // Bhndl_ID, the last lookup column defined above, points to
                // tblWkstoBhndl.ID_Bhndl.
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoBhndl";
                tblDef["ColumnName"] = "Bhndl_ID";
                tblDef["RefTableName"] = "tblWkstoBhndl";
                tblDef["RefColumnName"] = "ID_Bhndl";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                // KerbT comes before KerbW in these rows, the reverse of their column order above.
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoKerbT";
                tblDef["ColumnName"] = "KerbT_ID";
                tblDef["RefTableName"] = "tblWkstoKerbT";
                tblDef["RefColumnName"] = "ID_KerbT";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoKerbW";
                tblDef["ColumnName"] = "KerbW_ID";
                tblDef["RefTableName"] = "tblWkstoKerbW";
                tblDef["RefColumnName"] = "ID_KerbW";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoPhyEi";
                tblDef["ColumnName"] = "PhyEi_ID";
                tblDef["RefTableName"] = "tblWkstoPhyEi";
                tblDef["RefColumnName"] = "ID_PhyEi";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoPhyET";
                tblDef["ColumnName"] = "PhyET_ID";
                tblDef["RefTableName"] = "tblWkstoPhyET";
                tblDef["RefColumnName"] = "ID_PhyET";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                // Stahl_ID, a VARCHAR of length 10, points to tblWkstoStahl.ID_Stahl.
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoStahl";
                tblDef["ColumnName"] = "Stahl_ID";
                tblDef["RefTableName"] = "tblWkstoStahl";
                tblDef["RefColumnName"] = "ID_Stahl";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoStrGz";
                tblDef["ColumnName"] = "StrGz_ID";
                tblDef["RefTableName"] = "tblWkstoStrGz";
                tblDef["RefColumnName"] = "ID_StrGz";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                // The constraint, column, referenced table and referenced column names all contain
                // Ü here.
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoÜbzug";
                tblDef["ColumnName"] = "Übzug_ID";
                tblDef["RefTableName"] = "tblWkstoÜbzug";
                tblDef["RefColumnName"] = "ID_Übzug";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);

                tblDef = zPublicTable_Def.Tables["Ref"].NewRow();
                tblDef["Tables_ID"] = zPublicTable_DefTableRow["ID_Tables"];
                // Zustz_ID is the last reference, to tblWkstoZustz.ID_Zustz. That brings the Ref
                // rows to ten, one for each lookup column.
                tblDef["ConstraintName"] = "FK_tblWksto_tblWkstoZustz";
                tblDef["ColumnName"] = "Zustz_ID";
                tblDef["RefTableName"] = "tblWkstoZustz";
                tblDef["RefColumnName"] = "ID_Zustz";
                zPublicTable_Def.Tables["Ref"].Rows.Add(tblDef);
            }
            return zPublicTable_Def;
        }

        /// <summary>
        /// Lists the ten referenced tables in the same order as the Ref rows, so both need updating
        /// when a reference is added or removed. These fields are public static, shared and
        /// reassignable, and the two null fields below have to be checked before use.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] {
            "tblWkstoAnfor", "tblWkstoBhndl", "tblWkstoKerbT", "tblWkstoKerbW", "tblWkstoPhyEi", "tblWkstoPhyET", "tblWkstoStahl", "tblWkstoStrGz", "tblWkstoÜbzug", "tblWkstoZustz"});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }
}
