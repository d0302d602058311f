/*
 * Describes the database table tblBimBauTeST as an in-memory DataSet and builds a SELECT statement
 * from that description. fktGetTableDef creates a new definition on every call: one row in the Tab
 * table and fifteen rows in the Col table, made up of an auto-incrementing INT primary key and
 * fourteen nullable VARCHAR(50) columns. fktGetSqlQuery and fktGetAlternateSqlQuery each call
 * fktGetTableDef, read the ColumnName values in row order and join them into the same
 * table-qualified select list with a from clause. Neither query method reads its parameters, and
 * no method keeps state between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo {
    public static class chk_tblBimBauTeST {
        /// <summary>
        /// Erstellt den Query string als string zusammen.
        /// </summary>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true, // For compatibility
            sqlQueryParameter param = null // For compatibility	
		) {
			string strQuery = "";

             // The definition is rebuilt on each call, so the select list always matches the Col
             // rows in fktGetTableDef; adding, removing or reordering a column there changes the
             // query text.
             DataSet dstTableDef = fktGetTableDef();
             // Fallback used only when the definition has no Col table; the join below then gives
             // Select tblBimBauTeST.*.
             var astrColNames = new List<string>{"*"};
             if (dstTableDef.Tables.Contains("Col")) {
                 // Replaces the fallback so that * never appears next to named columns.
                 astrColNames = new List<string>();
                 for (int i = 0; i < dstTableDef.Tables["Col"].Rows.Count; i++) {
                     string strColName = dstTableDef.Tables["Col"].Rows[i]["ColumnName" ].ToString();
                     // Keeps the first occurrence of a repeated name, so a duplicated column row
                     // does not repeat the column in the select list; otherwise the order is the
                     // row order.
                     if (!astrColNames.Contains(strColName)) astrColNames.Add(strColName);
                 }
             }

            // The literal prefixes the first name and the join separator prefixes every later one,
            // e.g. names A and B give Select tblBimBauTeST.A, tblBimBauTeST.B; names are inserted
            // exactly as stored.
            strQuery = "Select " + "tblBimBauTeST." + string.Join(", " + "tblBimBauTeST.", astrColNames.ToArray());
            strQuery = strQuery ?? "";

            // The result ends with a space after the table name, e.g. ... from tblBimBauTeST
            // followed by one space, so anything appended starts right after that space.
            strQuery += " from " + "tblBimBauTeST" + " ";
            strQuery = strQuery ?? "";
            return strQuery;

        }

        /// <summary>
        /// Erstellt den Query string als string zusammen.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true, // For compatibility
            sqlQueryParameter param = null // For compatibility	
		) {

            string strQuery = "";

             // Same steps as fktGetSqlQuery with the same table and definition, so both methods
             // return an identical string.
             DataSet dstTableDef = fktGetTableDef();
             var astrColNames = new List<string>{"*"};
             if (dstTableDef.Tables.Contains("Col")) {
                 astrColNames = new List<string>();
                 for (int i = 0; i < dstTableDef.Tables["Col"].Rows.Count; i++) {
                     string strColName = dstTableDef.Tables["Col"].Rows[i]["ColumnName" ].ToString();
                     if (!astrColNames.Contains(strColName)) astrColNames.Add(strColName);
                 }
             }

            strQuery = "Select " + "tblBimBauTeST." + string.Join(", " + "tblBimBauTeST.", astrColNames.ToArray());
            strQuery = strQuery ?? "";

            // Ergaenzt die Query um ein from statement.
            strQuery += " from " + "tblBimBauTeST" + " ";
            strQuery = strQuery ?? "";
            return strQuery;
        }

        /// <summary>
        /// Gibt die Tabellen- und Spaltendefinition als DataSet Objekt zurück.
        /// </summary>
        public static DataSet fktGetTableDef() {
            // zClassDsEmptyTableDef must provide the Tab and Col tables and the columns indexed
            // below; a missing table name makes Tables[...] return null and the following call
            // throw, and a missing column name throws on assignment.
            DataSet datSet = new zClassDsEmptyTableDef();

            // The table row is added before any column row, and each column row then copies its
            // ID_Tables value into Tables_ID, which ties all columns to this single table.
            System.Data.DataRow myRow1 = datSet.Tables["Tab"].NewRow();
            myRow1["TableName"] = "tblBimBauTeST";
            datSet.Tables["Tab"].Rows.Add(myRow1);

            System.Data.DataRow myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "ID_tblBimBauTeST";
            myRow2["isPK"] = "True";
			myRow2["PKname"] = "PK_tblBimBauTeST";			myRow2["ColumnType"] = "INT";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 10;
            myRow2["isNullable"] = "False";
            // Key values start at 909000000 and step by 1; tblBimBauTeT starts at 910000000, a gap
            // of 1000000 values between the two starting points.
            myRow2["AutoIncStart"] = 909000000;
            myRow2["AutoInc"] = 1;
            datSet.Tables["Col"].Rows.Add(myRow2);

            // Each following block reuses myRow2 for a fresh row and sets the same pattern:
            // VARCHAR, length 50, nullable, and DefaultValue holding the text (NULL) rather than
            // DBNull.
            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "WUBeton";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Betongüteklasse";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Sichtbeton";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "AnzDübelleisten";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Bewehrungsgrad";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "BewehrungRundstahlTyp";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "BewehrungMattenstahlTyp";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "BewehrungRundstahl";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "BewehrungMattenstahl";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Schalung";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Dämmungstypaussen";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Dämmungstypinnen";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Dämmungstyplinks";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Dämmungstyprechts";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

			// A new DataSet is returned on every call, so a caller may change it without affecting
			// later calls or the query methods.
			return datSet;
        }

        /// <summary>
        /// List of tables which have parentID with foreign key defined (relations).
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "" };

        /// <summary>
        /// Variable in der der Name der AufGw Spalte hinterlegt wird       
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary> 
        /// The name of the table defines in database. This variable is used by the front end interface where one can define his own display name 
        /// for tables and columns.
        /// </summary>
        public static string eeTableNameUserDescription = null;

        /// <summary>
        /// The definition of each columns in semicolon separated form. 
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
