/*
 * Describes the database table tblBimBauTeT as an in-memory DataSet and builds a SELECT statement
 * from that description. fktGetTableDef creates a new definition on every call: one row in the Tab
 * table and eighteen rows in the Col table, made up of an auto-incrementing INT primary key and
 * seventeen nullable VARCHAR(50) columns. fktGetSqlQuery and fktGetAlternateSqlQuery each call
 * fktGetTableDef, collect the ColumnName values in row order and produce the same table-qualified
 * select list followed by a from clause. Neither query method reads its parameters, and no method
 * keeps state between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo {
    public static class chk_tblBimBauTeT {
        /// <summary>
        /// Erstellt den Query string als string zusammen.
        /// </summary>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true, // For compatibility
            sqlQueryParameter param = null // For compatibility	
		) {
			string strQuery = "";

             // The definition is rebuilt here on each call, so the select list depends only on the
             // Col rows in fktGetTableDef and changes with them.
             DataSet dstTableDef = fktGetTableDef();
             // Used only if the definition lacks a Col table, in which case the query becomes
             // Select tblBimBauTeT.*.
             var astrColNames = new List<string>{"*"};
             if (dstTableDef.Tables.Contains("Col")) {
                 // The fallback is dropped once a Col table exists, so * is never combined with
                 // named columns; an empty Col table would leave the list empty and the select
                 // list would be just tblBimBauTeT. with no column name.
                 astrColNames = new List<string>();
                 for (int i = 0; i < dstTableDef.Tables["Col"].Rows.Count; i++) {
                     string strColName = dstTableDef.Tables["Col"].Rows[i]["ColumnName" ].ToString();
                     // A name already in the list is skipped, so only its first position counts;
                     // with no duplicates the order equals the row order.
                     if (!astrColNames.Contains(strColName)) astrColNames.Add(strColName);
                 }
             }

            // The literal gives the first name its table prefix and the separator gives it to
            // every later one, e.g. ID_tblBimBauTeT and Sturz give Select
            // tblBimBauTeT.ID_tblBimBauTeT, tblBimBauTeT.Sturz.
            strQuery = "Select " + "tblBimBauTeT." + string.Join(", " + "tblBimBauTeT.", astrColNames.ToArray());
            strQuery = strQuery ?? "";

            // The from clause ends with a space after the table name, so text appended to the
            // result begins after that space.
            strQuery += " from " + "tblBimBauTeT" + " ";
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

             // Repeats fktGetSqlQuery step for step with the same definition, so both methods
             // return the identical string for this table.
             DataSet dstTableDef = fktGetTableDef();
             var astrColNames = new List<string>{"*"};
             if (dstTableDef.Tables.Contains("Col")) {
                 astrColNames = new List<string>();
                 for (int i = 0; i < dstTableDef.Tables["Col"].Rows.Count; i++) {
                     string strColName = dstTableDef.Tables["Col"].Rows[i]["ColumnName" ].ToString();
                     if (!astrColNames.Contains(strColName)) astrColNames.Add(strColName);
                 }
             }

            // Column names are inserted exactly as stored, including their case and characters
            // such as ü and ö.
            strQuery = "Select " + "tblBimBauTeT." + string.Join(", " + "tblBimBauTeT.", astrColNames.ToArray());
            strQuery = strQuery ?? "";

            // Ergaenzt die Query um ein from statement.
            strQuery += " from " + "tblBimBauTeT" + " ";
            strQuery = strQuery ?? "";
            return strQuery;
        }

        /// <summary>
        /// Gibt die Tabellen- und Spaltendefinition als DataSet Objekt zurück.
        /// </summary>
        public static DataSet fktGetTableDef() {
            // zClassDsEmptyTableDef has to supply the Tab and Col tables and every column indexed
            // below; a missing table name makes the next call throw on a null reference, and a
            // missing column name throws on assignment.
            DataSet datSet = new zClassDsEmptyTableDef();

            // The single table row goes in first; every column row below copies its ID_Tables
            // value into Tables_ID to link it to this table.
            System.Data.DataRow myRow1 = datSet.Tables["Tab"].NewRow();
            myRow1["TableName"] = "tblBimBauTeT";
            datSet.Tables["Tab"].Rows.Add(myRow1);

            System.Data.DataRow myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "ID_tblBimBauTeT";
            myRow2["isPK"] = "True";
			myRow2["PKname"] = "PK_tblBimBauTeT";			myRow2["ColumnType"] = "INT";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 10;
            myRow2["isNullable"] = "False";
            // Key values start at 910000000 and increase by 1 per row; tblBimBauTeST starts at
            // 909000000, so the two starting points lie 1000000 apart.
            myRow2["AutoIncStart"] = 910000000;
            myRow2["AutoInc"] = 1;
            datSet.Tables["Col"].Rows.Add(myRow2);

            // From here on each block takes a fresh row from the Col table and sets VARCHAR,
            // length 50, nullable and a DefaultValue holding the text (NULL) instead of DBNull.
            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Sturz";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "BlattMaterial";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			// Stored in upper case as written; the query methods copy the name unchanged, so the
			// select list uses this spelling too.
			myRow2["ColumnName"] = "PREISKATEGORIE";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Schliesszylinder";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Türtyp";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Haustürdrückeraussen";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Haustürdrückerinnen";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "AnzReedkontakte";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "AnzRiegelkontakte";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Türblatthöhe";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Beschlag";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Oberlicht";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Bodenaufbauhöhe";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Feuerschutz";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Rauchschutz";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Zarge";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

            myRow2 = datSet.Tables["Col"].NewRow();
			myRow2["ColumnName"] = "Stahltürtyp";
                                     myRow2["ColumnType"] = "VARCHAR";
			myRow2["Tables_ID"] = myRow1["ID_Tables"];
            myRow2["ColumnLength"] = 50;
            myRow2["isNullable"] = "True";
            myRow2["DefaultValue"] = "(NULL)";
            datSet.Tables["Col"].Rows.Add(myRow2);

			// A new DataSet is built for every call, so changes a caller makes to it never reach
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
