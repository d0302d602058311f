/*
 * Describes the tblAeMAnEvent table in code and builds a plain read query for it. fktGetTableDef
 * returns a DataSet with one Tab row, three Col rows and two Ref rows. Both query builders rebuild
 * it on each call and select its columns, prefixed with the table name, from tblAeMAnEvent alone,
 * with no joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renviNo;

namespace renviNo
{
    public static class chk_tblAeMAnEvent
    {
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The result is fixed by the definition: "Select tblAeMAnEvent.AeMAn_ID,
            // tblAeMAnEvent.Event_ID, tblAeMAnEvent.Kosten from tblAeMAnEvent ". The filter step
            // appends an empty string, so the text is the same whether addAufGwWhere is true or
            // false.
            string fktSqlQuery = "";        //$Start {"Auszufuellen":true}*

            var dsDef = fktGetTableDef();

            //$Start {"Header":true }*
            List<string> listCols = new List<string>() {"*"};

            if (dsDef.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    var colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are dropped here as in the tblAeMAn builder. The three names
                    // are distinct, so nothing is removed.
                    if(!listCols.Contains(colName)) listCols.Add(colName);
                }
            }

            fktSqlQuery = $"Select tblAeMAnEvent.{String.Join(", tblAeMAnEvent.", listCols)}";

            //$StartFM {"Joins":true , "RecFilter":false}*

            //$Start {"Start":true}*
            fktSqlQuery = fktSqlQuery + $" from tblAeMAnEvent ";

            //$EndFM

            if (addAufGwWhere) fktSqlQuery = fktSqlQuery + $"{""}";

            return fktSqlQuery;    //$End*
        }

        /// <summary>
        /// Lists exactly the two tables that the Ref rows below point to.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<string>() { "tblAeMAn", "tblEvent" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Repeats fktGetSqlQuery step for step and returns the same text, so a change to one needs
        /// the same change in the other.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktAlternateSqlQuery = "";        //$Start {"Auszufuellen":true}*

            var dsDef = fktGetTableDef();

            //$Start {"Header":true }*
            List<string> listCols = new List<string>() {"*"};

            if (dsDef.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    var colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if(!listCols.Contains(colName)) listCols.Add(colName);
                }
            }

            fktAlternateSqlQuery = $"Select tblAeMAnEvent.{String.Join(", tblAeMAnEvent.", listCols)}";

            //$StartFM {"Joins":true , "RecFilter":false}*

            //$Start {"Start":true}*
            fktAlternateSqlQuery = fktAlternateSqlQuery + $" from tblAeMAnEvent ";

            //$EndFM

            if (addAufGwWhere) fktAlternateSqlQuery = fktAlternateSqlQuery + $"{""}";

            return fktAlternateSqlQuery;    //$End*
        }

        ///<summary>
        ///Funktion: Table Definition
        ///</summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDef = new zClassDsEmptyTableDef();        //$Start {"Auszufuellen":true}*
            var rowTab = dsDef.Tables["Tab"].NewRow();        //$Start {"Header":true}*
            rowTab["TableName"] = "tblAeMAnEvent";
            dsDef.Tables["Tab"].Rows.Add(rowTab);

            //$Start {"Start":true}*
            var rowCol = dsDef.Tables["Col"].NewRow();
            // AeMAn_ID and Event_ID are both flagged isPK under the same PKname, so the primary
            // key in this definition spans both columns.
            rowCol["ColumnName"] = "AeMAn_ID";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblAeMAnEvent";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Event_ID";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblAeMAnEvent";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // Kosten is the only column outside the key and the only nullable one.
            rowCol["ColumnName"] = "Kosten";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);
//$Start {"Include":"Refs"}*
#region Refs
            var rowRef = dsDef.Tables["Ref"].NewRow();
            // Each key column also has a foreign key: AeMAn_ID points to tblAeMAn.ID_AeMAn and
            // Event_ID points to tblEvent.ID_Event.
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAeMAn_tblAeMAnEvent";
            rowRef["ColumnName"] = "AeMAn_ID";
            rowRef["RefTableName"] = "tblAeMAn";
            rowRef["RefColumnName"] = "ID_AeMAn";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblEvent_tblAeMAnEvent";
            rowRef["ColumnName"] = "Event_ID";
            rowRef["RefTableName"] = "tblEvent";
            rowRef["RefColumnName"] = "ID_Event";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
#endregion Refs
//$End

            return dsDef;    //$End*
        }
    }
}
