/*
 * Describes tblMailAssign in memory and builds a filtered select that joins each assignment to its
 * message in tblMailMsges. Both builders unpack the optional sqlQueryParameter values and take
 * their column list from fktGetTableDef. They collect where conditions in a list joined with
 * "and", so any mix of person, AufGw and message filters still yields valid SQL. Numeric filter
 * values are rewritten through fktSqlInt and fktSqlIntList, which parse them as integers and throw
 * rather than let other text into the query. The two builders produce the same SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;

namespace renviNo
{
    public static class chk_tblMailAssign
    {

        /// <summary>
        /// When param is null, only the AufGw condition can apply.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // These stay null or empty when param is null, which switches off the person and
            // message filters below.
            object Perso_ID = null;
            object Data_ID = null;
            string DataIdTyp = "";
            if (param != null)
            {
                Perso_ID = param.Perso_ID;
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }

            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            sqlQuery = "Select tblMailAssign." + String.Join(", tblMailAssign.", columns);
            // Adds the owner and the AufGw of the joined message to every assignment row.
            sqlQuery += " ,tblMailMsges.Perso_ID_Besitz, tblMailMsges.AufGw_ID ";
            sqlQuery += " from tblMailAssign ";
            // This is an inner join, so an assignment with no matching message is not returned;
            // MaMsg_ID is nullable in the definition.
            sqlQuery += " join tblMailMsges on ID_MaMsg = tblMailAssign.MaMsg_ID " +
                "";
            // Conditions are gathered first so that the where keyword is written only when at
            // least one condition exists.
            List<string> myWhereClause = new List<string>();
            // Restricts rows to messages owned by this person. The value passes through fktSqlInt,
            // so a non-integer throws before any SQL is returned.
            if (Perso_ID != null) myWhereClause.Add("Perso_ID_Besitz = " + fktSqlInt(Perso_ID) + " ");
            // AufGw_ID exists in both tables, so it is qualified with the message table, whose
            // trade contract is the one filtered on.
            if (addAufGwWhere) myWhereClause.Add("tblMailMsges.AufGw_ID = " + eeAufGwPlaceholder);
            if (Data_ID != null)
            {
                // Data_ID is used only when DataIdTyp is "MsgAct"; with any other type it adds no
                // condition. A comma list such as "5,6" becomes MaMsg_ID in (5,6).
                if (DataIdTyp == "MsgAct") myWhereClause.Add("MaMsg_ID in (" + fktSqlIntList(Data_ID) + ")");
            }
            if (myWhereClause.Count > 0)
            {
                // For example, Perso_ID 12, addAufGwWhere true, DataIdTyp "MsgAct" and Data_ID "5,
                // 6" give "where Perso_ID_Besitz = 12  and tblMailMsges.AufGw_ID = @AufGwID and
                // MaMsg_ID in (5,6)".
                string myWhere = String.Join(" and ", myWhereClause);
                sqlQuery += " where " + myWhere;
            }

            return sqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery for the same arguments, including the person,
        /// AufGw and message filters.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object Perso_ID = null;
            object Data_ID = null;
            string DataIdTyp = "";
            if (param != null)
            {
                Perso_ID = param.Perso_ID;
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }

            string sqlQuery = "";

            DataSet ds = fktGetTableDef();
            List<string> columns = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {//falls die Columns in der Tabellendefinition vorhanden sind lade alle Columns  
                columns = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(col)) columns.Add(col);
                }
            }
            sqlQuery = "Select tblMailAssign." + String.Join(", tblMailAssign.", columns);
            sqlQuery += " ,tblMailMsges.Perso_ID_Besitz, tblMailMsges.AufGw_ID ";
            sqlQuery += " from tblMailAssign ";
            sqlQuery += " join tblMailMsges on ID_MaMsg = tblMailAssign.MaMsg_ID " +
                "";
            List<string> myWhereClause = new List<string>();
            if (Perso_ID != null) myWhereClause.Add("Perso_ID_Besitz = " + fktSqlInt(Perso_ID) + " ");
            if (addAufGwWhere) myWhereClause.Add("tblMailMsges.AufGw_ID = " + eeAufGwPlaceholder);
            if (Data_ID != null)
            {
                if (DataIdTyp == "MsgAct") myWhereClause.Add("MaMsg_ID in (" + fktSqlIntList(Data_ID) + ")");
            }
            if (myWhereClause.Count > 0)
            {
                string myWhere = String.Join(" and ", myWhereClause);
                sqlQuery += " where " + myWhere;
            }

            return sqlQuery;
        }

        /// <summary>
        /// Defines eleven columns and four foreign keys. Two of the keys, Perso_ID and
        /// Perso_ID_Set, both point at tblPerso.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newRow;
            DataRow newColRow;

            newRow = ds.Tables["Tab"].NewRow();
            newRow["TableName"] = "tblMailAssign";
            ds.Tables["Tab"].Rows.Add(newRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "ID_MaAss";
            newColRow["isPK"] = "TRUE"; //muessen all boolean Varibalen Col string vs String ;-)
            newColRow["PKname"] = "PK_tblMailAssign";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            // The identity starts at 1 here, unlike the large start values of the other tables in
            // this group.
            newColRow["AutoIncStart"] = 1;
            newColRow["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "MaMsg_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Data_ID";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 100;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Tabelle";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 100;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Kennung";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 100;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Datum";
            newColRow["ColumnType"] = "SMALLDATETIME";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Perso_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "AufGw_ID";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Bemerkung";
            newColRow["ColumnType"] = "VARCHAR";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 500;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "DatumSet";
            newColRow["ColumnType"] = "SMALLDATETIME";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 0;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            newColRow = ds.Tables["Col"].NewRow();
            newColRow["ColumnName"] = "Perso_ID_Set";
            newColRow["ColumnType"] = "INT";
            newColRow["Tables_ID"] = newRow["ID_Tables"];
            newColRow["ColumnLength"] = 10;
            newColRow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newColRow);

            DataRow newRefRow;

            // MaMsg_ID links to tblMailMsges, which is the same relation the queries join on.
            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblMailMsges_tblMaMsgAssign";
            newRefRow["ColumnName"] = "MaMsg_ID";
            newRefRow["RefTableName"] = "tblMailMsges";
            newRefRow["RefColumnName"] = "ID_MaMsg";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblPerso_tblMaMsgAssign";
            newRefRow["ColumnName"] = "Perso_ID";
            newRefRow["RefTableName"] = "tblPerso";
            newRefRow["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            newRefRow["ConstraintName"] = "FK_tblPersoSet_tblMaMsgAssign";
            newRefRow["ColumnName"] = "Perso_ID_Set";
            newRefRow["RefTableName"] = "tblPerso";
            newRefRow["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            newRefRow = ds.Tables["Ref"].NewRow();
            newRefRow["Tables_ID"] = newRow["ID_Tables"];
            // AufGw_ID of the assignment itself references tblAuftrGwerk; the queries filter on
            // the message's AufGw_ID instead.
            newRefRow["ConstraintName"] = "FK_tblAuftrGwerk_tblMaMsgAssign";
            newRefRow["ColumnName"] = "AufGw_ID";
            newRefRow["RefTableName"] = "tblAuftrGwerk";
            newRefRow["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(newRefRow);

            return ds;
        }

        /// <summary>
        /// Converts the value to invariant text and parses it as a long with NumberStyles.Integer,
        /// which allows surrounding whitespace and a leading sign. For example, " 42" becomes "42".
        /// "4.2" or an empty string throws FormatException, and a value beyond the long range
        /// throws OverflowException.
        /// </summary>
        private static string fktSqlInt(object value)
        {
            return long.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on commas and normalizes each piece, so "3, 7,9" becomes "3,7,9". An empty piece,
        /// as in "3,,9" or a trailing comma, throws FormatException.
        /// </summary>
        private static string fktSqlIntList(object value)
        {
            string[] parts = Convert.ToString(value, CultureInfo.InvariantCulture).Split(',');
            for (int i = 0; i < parts.Length; i++) parts[i] = fktSqlInt(parts[i]);
            return String.Join(",", parts);
        }

        /// <summary>
        /// Holds tblMailMsges, the table both queries join.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblMailMsges" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }


}
