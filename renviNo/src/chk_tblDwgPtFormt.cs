/*
 * Describes the table tblDwgPtFormt as a DataSet (a table row, eleven column rows and four
 * foreign-key rows) and builds SELECT statements from that description. fktGetSqlQuery calls
 * fktGetTableDef to get the column names and prefixes each with the table name. It then adds two
 * columns from a LEFT JOIN on tblDcArt and a WHERE clause assembled from the AufGw placeholder and
 * an optional Trennzeichen filter taken from param. fktGetAlternateSqlQuery builds the same column
 * list without the join or any filter. Every call builds a new DataSet, and the only shared state
 * read is the static eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
    public static class chk_tblDwgPtFormt
    {
        /// <summary>
        /// hier wird eine Reihe von Tabellen beschrieben, die in Zusammenhang mit tblDwgPtFormt.....
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() {"tblDwgVo", "tblAuftrGwerk", "tblKenZi"};

        /// <summary>
        /// Inserted verbatim into the WHERE text as a parameter name, so callers must bind the
        /// AufGw value under exactly this name; changing it changes the generated SQL.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        
        /// <summary>
        /// hier kann eine Optionale Beschreibung der eigentlichen Tabelle reingeschrieben werden.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        
        /// <summary>
        /// dieser Schlüssel aus ColumnDefinitionHelper.cs, enthält eine Beschreibung für die Spalten. Diese ist dann im
        /// DataSetSpalte Extended Property "ColumnDescription"
        /// </summary>
        public static string eeColumnDefinition = null;

        
        /// <summary>
        /// beschreibt eine funktion, die für die Datenbankabfrage von der Tabelle tblDwgPtFormt verwendet werden soll.....
        /// </summary>
        /// <returns>string</returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Parameter für Where
            object Data_ID = null;
            // These stay null when param is null, which makes the Trennzeichen filter below skip
            // itself.
            string DataIdTyp = null;
            string dataSwitch = null;

            if(param != null)
            {
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
                dataSwitch = param.dataSwitch;
            }

            string lblSql = "";
            DataSet dsDefTable = fktGetTableDef();
            // The "*" fallback is used only if the definition has no "Col" table; fktGetTableDef
            // writes into "Col", so when it returns normally the list is rebuilt from its rows.
            List<string> listSqlCol = new List<string>() { "*" };
            if(dsDefTable.Tables.Contains("Col"))
            {
                listSqlCol = new List<string>();
                for (int intCol = 0; intCol < dsDefTable.Tables["Col"].Rows.Count; intCol++)
                {
                    string colName = dsDefTable.Tables["Col"].Rows[intCol]["ColumnName"].ToString();
                    // Duplicate names are skipped while first-seen order is kept, so the select
                    // list follows the row order in fktGetTableDef, from ID_DPtFo through aktiv.
                    if(!listSqlCol.Contains(colName))listSqlCol.Add(colName);
                }
            }
            
            // string.Join puts the prefix only between elements, so the literal supplies it for
            // the first name, e.g. "Select tblDwgPtFormt.ID_DPtFo, tblDwgPtFormt.AufGw_ID, ...".
            lblSql = "Select tblDwgPtFormt." + string.Join(", tblDwgPtFormt." , listSqlCol);
            lblSql += " , tblDcArt.Bezeichnung AS DcArt, tblDcArt.ID_DcArt AS DcArtID"; 
            lblSql += " from tblDwgPtFormt ";
            // LEFT JOIN keeps rows whose DcArt_ID is null or has no match in tblDcArt; DcArt and
            // DcArtID are then null in the result.
            lblSql += " LEFT JOIN tblDcArt ON tblDcArt.ID_DcArt = tblDwgPtFormt.DcArt_ID ";

            // Conditions are collected first and joined with " and ", so the WHERE keyword is
            // written at most once and only when a condition exists.
            List<string> globalPlausFilter = new List<string>();

            // Adds the placeholder text, not a value; the caller's command must supply @AufGwID.
            if(addAufGwWhere)
                globalPlausFilter.Add("tblDwgPtFormt.AufGw_ID = " + eeAufGwPlaceholder);
            
            // Both Data_ID and DataIdTyp must be non-blank. Any DataIdTyp other than "FmTZ"
            // (compared case-sensitively) adds no condition.
            if( Data_ID != null && Data_ID.ToString().Trim() != "" && DataIdTyp != null && DataIdTyp.Trim() != "" )
            {
                if( DataIdTyp == "FmTZ" )
                { 
                    // Single quotes are doubled before the value is placed in the literal, e.g.
                    // Data_ID a'b becomes 'a''b'.
                    globalPlausFilter.Add("tblDwgPtFormt.Trennzeichen = '" + Data_ID.ToString().Replace("'", "''") +"'");
                }
        
            }

            // With addAufGwWhere false and no FmTZ filter, no WHERE is written and all rows are
            // returned; with both, the tail reads "where tblDwgPtFormt.AufGw_ID = @AufGwID and
            // tblDwgPtFormt.Trennzeichen = ';'".
            if(globalPlausFilter.Count > 0)
            {
                lblSql += " where " + string.Join(" and ",globalPlausFilter);
            }

            return lblSql;
        }

        /// <summary>
        /// beschreibt eine alternative funktion, die für die Datenbankabbfrage von der Tabelle tblDwgPtFormt verwendet werden sollte.....
        /// </summary>
        /// <returns>string</returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Same column list as fktGetSqlQuery, but with no tblDcArt join and no WHERE;
            // addAufGwWhere and param are not read.
            string lblSql = "";
            DataSet dsDefTable = fktGetTableDef();
            List<string> listSqlCol = new List<string>() { "*" };
            if(dsDefTable.Tables.Contains("Col"))
            {
                listSqlCol = new List<string>();
                for (int intCol = 0; intCol < dsDefTable.Tables["Col"].Rows.Count; intCol++)
                {
                    string colName = dsDefTable.Tables["Col"].Rows[intCol]["ColumnName"].ToString();
                    if(!listSqlCol.Contains(colName))listSqlCol.Add(colName);
                }
            }
            
            lblSql = "Select tblDwgPtFormt." + string.Join(", tblDwgPtFormt." , listSqlCol);
            lblSql += " from tblDwgPtFormt ";


            return lblSql;
        }

        /// <summary>
        /// beschreibt das Dataset zur Tablle.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The code that follows indexes the tables "Tab", "Col" and "Ref" of this DataSet by
            // name and adds rows to them.
            DataSet ds = new zClassDsEmptyTableDef();
            
            // Every Col and Ref row below copies ID_Tables from this row, which links it to
            // tblDwgPtFormt.
            DataRow drTables = ds.Tables["Tab"].NewRow();
            drTables["TableName"] = "tblDwgPtFormt";
            ds.Tables["Tab"].Rows.Add(drTables);
            
            // hier alle Spaltendefinitionen
            
            DataRow drCols = ds.Tables["Col"].NewRow();
            // Primary-key column. AutoIncStart 1 and AutoInc 1 describe an identity that starts at
            // 1 and increases by 1.
            drCols["ColumnName"] = "ID_DPtFo";
            drCols["isPK"] = "True";
            drCols["PKname"] = "PK_tblDwgPtFormt";
            drCols["ColumnType"] = "INT";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "False";
			drCols["AutoIncStart"] = 1;
			drCols["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            // Column referenced by the AufGw_ID condition in fktGetSqlQuery and by the FK to
            // tblAuftrGwerk.
            drCols["ColumnName"] = "AufGw_ID";
            drCols["ColumnType"] = "INT";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "KenZi_ID";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            // Joined against tblDcArt.ID_DcArt in fktGetSqlQuery and described by the
            // FK_tblDwgPtFormt_tblDcArt row below.
            drCols["ColumnName"] = "DcArt_ID";
            drCols["ColumnType"] = "INT";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "Pattern";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 150;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "Definition";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 500;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            // fktGetSqlQuery filters on this column when DataIdTyp is "FmTZ".
            drCols["ColumnName"] = "Trennzeichen";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 50;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "DwgVo_ID";
            drCols["ColumnType"] = "INT";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 10;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "PNDef";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 200;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
            drCols = ds.Tables["Col"].NewRow();
            drCols["ColumnName"] = "PNVal";
            drCols["ColumnType"] = "VARCHAR";
            drCols["Tables_ID"] = drTables["ID_Tables"];
            drCols["ColumnLength"] = 200;
            drCols["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCols);
			drCols = ds.Tables["Col"].NewRow();
			// BIT column with ColumnLength 0; its default value "((1))" is stored as text.
			drCols["ColumnName"] = "aktiv";
			drCols["ColumnType"] = "BIT";
			drCols["Tables_ID"] = drTables["ID_Tables"];
			drCols["ColumnLength"] = 0;
			drCols["isNullable"] = "False";
			drCols["DefaultValue"] = "((1))";
			ds.Tables["Col"].Rows.Add(drCols);


			// Each Ref row records a foreign key as a constraint name, the local column, the
			// referenced table and the referenced key column. Three of the four target tables also
			// appear in eeListReferenceTables; tblDcArt does not.
			DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTables["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDwgPtFormt_tblDwgVo";
            drRef["ColumnName"] = "DwgVo_ID";
            drRef["RefTableName"] = "tblDwgVo";
            drRef["RefColumnName"] = "ID_DwgVo";
            ds.Tables["Ref"].Rows.Add(drRef);
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTables["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDwgPtFormt_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(drRef);
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTables["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDwgPtFormt_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            ds.Tables["Ref"].Rows.Add(drRef);
            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTables["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDwgPtFormt_tblDcArt";
            drRef["ColumnName"] = "DcArt_ID";
            drRef["RefTableName"] = "tblDcArt";
            drRef["RefColumnName"] = "ID_DcArt";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }
    }
}
