/*
 * Generates, writes and reads per-table C# definition classes named chk_<table> in the renviNo
 * namespace, and builds SQL text from them. fktGetTableCheck turns a DataTable schema into a
 * definition DataSet of Tab, Col and Ref rows through fktFillTableDefFromDsTable. When needed,
 * fktCreateDefinitionFile renders that DataSet as C# source and writes it under ctlFiles beside
 * the application. Once such a class is compiled in, the reader methods find it by reflection and
 * call its fktGetTableDef or query methods, or read its static fields, each falling back to a
 * default when the type is absent. fktGetTerminTableSqlQuery combines these readers with fixed SQL
 * branches into one batch over tblTrmin, and fktGetDateTimeBetweenSelect builds a date range
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// This class creates and reads the generated chk_&lt;table&gt; classes in this namespace. All
    /// lookups go by the type name "renviNo.chk_" + table name.
    /// </summary>
    public static class renviNo
    {
        /// <summary>
        /// This builds the definition DataSet for dataTable. A definition file is written only when
        /// the table is not in tables or no chk_ type is compiled in. The DataSet is returned in
        /// either case.
        /// </summary>
        public static DataSet fktGetTableCheck(DataTable dataTable, List<string> tables, bool createFile = true) 
        {
            // The name becomes part of the class identifier chk_<name>, so it has to be valid
            // inside a C# identifier for the written file to compile.
            string tableName = dataTable.TableName;
            // Type.GetType needs the namespace-qualified name. fktCreateDefinitionFile uses the
            // bare chk_ name, because its header already places the class inside namespace
            // renviNo.
            string ctlName = "renviNo.chk_" + tableName;

            // Type.GetType with a plain namespace-qualified name searches only the calling
            // assembly and mscorlib. A generated file therefore counts only once it is compiled
            // into this assembly.
            Type TypeToCtl = Type.GetType(ctlName);
            // The DataSet is built before the check so that it can be returned whether or not
            // definition text is produced.
            DataSet tmpDataSet = fktFillTableDefFromDsTable(dataTable);

            // Example: a table listed in tables whose chk_ class is compiled in produces nothing.
            // A listed table without a compiled class, or any unlisted table, has its definition
            // text built, and that text is written only when createFile is true.
            if (!tables.Contains(tableName) || TypeToCtl == null)
            {
                // Only Col and Ref are passed on, because the generated code rebuilds the single
                // Tab row from tableName alone.
                fktCreateDefinitionFile(tmpDataSet.Tables["Col"], tmpDataSet.Tables["Ref"], tableName, createFile);
            }

            return tmpDataSet;
        }

        /// <summary>
        /// Renders the Col and Ref rows as the source of a static class chk_&lt;tableName&gt; and
        /// writes it to ctlFiles/chk_&lt;tableName&gt;.cs under the application base directory.
        /// With createFile false the text is still assembled, but nothing is written or returned.
        /// </summary>
        public static void fktCreateDefinitionFile(DataTable colTable, DataTable refTable, string tableName, bool createFile)
        {
            // The namespace prefix is left out because the header text opens namespace renviNo
            // around the class.
            string ctlName = "chk_" + tableName;

            string txtHeader = fktGetCtlTextHeader(ctlName);
            // Starts empty and receives each distinct referenced table name while the Ref rows are
            // rendered.
            List<string> addedRefTable = new List<string>();
            // This must run before fktGetCtlTextReferenceDef, because it fills addedRefTable with
            // the referenced table names.
            string txtDef = fktGetCtlTextTableDef(colTable, refTable, tableName, ref addedRefTable);
            // Besides eeListReferenceTables, this adds the eeAufGwPlaceholder,
            // eeTableNameUserDescription and eeColumnDefinition fields, which the reader methods
            // look up by name.
            string txtRef = fktGetCtlTextReferenceDef(addedRefTable);
            // The emitted query methods call fktGetTableDef, which appears later in the same
            // generated class. Member order inside a C# class does not matter for such calls.
            string sqlQuery = fktGetCtlTextQuery(tableName);
            
            
            // The file is assembled in this order: header, reference fields, query methods, table
            // definition, footer. The footer closes the braces opened by the header.
            txtHeader += txtRef;
            txtHeader += sqlQuery;
            txtHeader += txtDef;
            txtHeader += fktGetCtlTextFooter();

            if (createFile)
            {
                // The file name matches the class name, for example chk_tblTrmin.cs for table
                // tblTrmin.
                string ctlPath = ctlName + ".cs";

                // BaseDirectory ends with a separator, so GetDirectoryName returns that same
                // directory without the trailing separator.
                string dirPath = System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                // The ctlFiles subfolder is created on first use, so the first write for any table
                // also creates the folder.
                dirPath = System.IO.Path.Combine(dirPath, "ctlFiles");
                if (!System.IO.Directory.Exists(dirPath)) System.IO.Directory.CreateDirectory(dirPath);
                ctlPath = System.IO.Path.Combine(dirPath, ctlPath);
                // A file from an earlier call for the same table is removed, so the folder holds
                // only the latest text for each table.
                if (System.IO.File.Exists(ctlPath)) System.IO.File.Delete(ctlPath);
                // File.WriteAllText writes UTF-8 without a byte order mark. The generated text
                // already uses \r\n line ends throughout.
                System.IO.File.WriteAllText(ctlPath, txtHeader);
            }
        }

        /// <summary>
        /// This reads loosely typed flags. "1" or "TRUE" gives true; "", "0" or "FALSE" gives
        /// false, with case ignored. Anything else, or null, returns defaultReturn.
        /// </summary>
        public static bool fktGetBool(object Bool, bool defaultReturn) 
        {
            // defaultReturn stays the result for null and for any text not matched below, for
            // example "yes" or "2".
            bool res = defaultReturn;

            if (Bool != null)
            {
                // DBNull.ToString gives "", so a DBNull cell yields false here and not
                // defaultReturn. A boolean true gives "True", which becomes "TRUE" and so reads as
                // true.
                string boolStr = Bool.ToString().ToUpper();
                if (boolStr == "" || boolStr == "0") res = false;
                else if (boolStr == "1") res = true;
                else if (boolStr == "TRUE") res = true;
                else if (boolStr == "FALSE") res = false;
            }

            return res;
        }

        /// <summary>
        /// This maps a CLR type to the SQL type name used in definitions. Any type not listed, such
        /// as decimal or byte, falls back to VARCHAR, and Int16 is widened to INT.
        /// </summary>
        private static string fktConvertDatatype(Type dataType)
        {
            // VARCHAR is both the fallback and the result for string. Any unlisted type therefore
            // also goes through the VARCHAR length handling in fktFillTableDefFromDsTable.
            string res = "VARCHAR";

            // The first matching test sets the name. Example: typeof(long) gives BIGINT, and
            // typeof(float) matches nothing below and stays VARCHAR.
            if (dataType == typeof(int)) res = "INT";
            else if (dataType == typeof(Int32)) res = "INT";
            else if (dataType == typeof(Int64)) res = "BIGINT";
            else if (dataType == typeof(Int16)) res = "INT";
            else if (dataType == typeof(Boolean)) res = "BIT";
            else if (dataType == typeof(bool)) res = "BIT";
            else if (dataType == typeof(Double)) res = "FLOAT";
            else if (dataType == typeof(double)) res = "FLOAT";
            else if (dataType == typeof(Guid)) res = "UNIQUEIDENTIFIER";
            else if (dataType == typeof(DateTime)) res = "SMALLDATETIME";
            else if (dataType == typeof(string)) res = "VARCHAR";

            return res;
        }

        /// <summary>
        /// This converts the schema of dataTable into rows of the Tab, Col and Ref tables of an
        /// empty definition DataSet. Only the schema is read; data rows are ignored.
        /// </summary>
        private static DataSet fktFillTableDefFromDsTable(DataTable dataTable)
        {
            // The code below expects this DataSet to provide tables named Tab, Col and Ref, with
            // the columns it assigns by name.
            DataSet tables = new zClassDsEmptyTableDef();
            // The same name is written into the Tab row and is used to build PKname for key
            // columns.
            string TableName = dataTable.TableName;

            DataRow tr = tables.Tables["Tab"].NewRow();
            tr["TableName"] = TableName;
            tables.Tables["Tab"].Rows.Add(tr);

            // PrimaryKey gives an empty array when no key is set, and then the inner loop below
            // marks no column as key.
            DataColumn[] primaryKeys = dataTable.PrimaryKey;
            DataRelationCollection childs;

            // Col rows are added in the DataTable's column order, and this order later becomes the
            // column order of the generated select lists.
            for (int c = 0; c < dataTable.Columns.Count; c++)
            {
                // length stays 0 for types outside the VARCHAR and INT branches, such as BIT,
                // BIGINT, FLOAT and SMALLDATETIME.
                int length = 0;
                string colName = dataTable.Columns[c].ColumnName;
                string coltype = fktConvertDatatype(dataTable.Columns[c].DataType);
                // AllowDBNull is stored as it is. The generated file writes this value back as
                // "TRUE" or "FALSE".
                bool isNullable = dataTable.Columns[c].AllowDBNull;

                // DefaultValue is DBNull when no default is set. Its ToString is "", so the checks
                // below treat that as no default.
                object defaultValue = dataTable.Columns[c].DefaultValue;

                long AutoIncStart = dataTable.Columns[c].AutoIncrementSeed;
                long AutoInc = dataTable.Columns[c].AutoIncrementStep;
                // The seed and step are read for every column, but they are changed and stored
                // only when AutoIncrement is set.
                bool isAutoInc = dataTable.Columns[c].AutoIncrement;

                bool isPrimaryKey = false;


                // Decimal, byte, float and other unmapped types also land here, because
                // fktConvertDatatype returns VARCHAR for them.
                if (coltype == "VARCHAR")
                {
                    // DataColumn.MaxLength is -1 unless a limit is set, and non-string columns
                    // keep -1. Such columns therefore end up with length 0.
                    length = dataTable.Columns[c].MaxLength;
                    // MaxLength is -1 when there is no limit. That value, and anything above
                    // 100000, is stored as 0.
                    if (length < 0 || length > 100000) length = 0;
                }
                else if (coltype == "INT")
                {
                    // INT gets a fixed length of 10 whatever the CLR type, so Int16 columns, which
                    // also map to INT, get 10 as well.
                    length = 10;
                    //wenn ist Autoincrement auch setzen
                    if (isAutoInc)
                    {
                        // This normalizes the seed to at least 1 when it is negative and the step
                        // to at least 1. For example, seed -1 and step 0 become 1 and 1.
                        if (AutoIncStart < 0) AutoIncStart = 1;
                        if (AutoInc < 1) AutoInc = 1;
                    }
                }
                else if (coltype == "BIT")
                {
                    // A bool default of true gives "True", which matches the case-insensitive test
                    // below. Defaults such as "1" or "0" are kept unchanged.
                    if (defaultValue != null && defaultValue.ToString() != "")
                    {
                        // TRUE and FALSE defaults are rewritten as the SQL literals ((1)) and
                        // ((0)). Any other default is kept as it is.
                        if (string.Equals(defaultValue.ToString(),"TRUE", StringComparison.OrdinalIgnoreCase)) defaultValue = "((1))";
                        else if (string.Equals(defaultValue.ToString(), "FALSE", StringComparison.OrdinalIgnoreCase)) defaultValue = "((0))";
                    }
                }

                // The match compares column references, not names.
                for (int p = 0; p < primaryKeys.Length; p++)
                {
                    if (primaryKeys[p] == dataTable.Columns[c])
                    {
                        isPrimaryKey = true;
                        break;
                    }
                }

                DataRow col = tables.Tables["Col"].NewRow();
                col["ColumnName"] = colName;
                col["ColumnType"] = coltype;
                // Each column row points to the single Tab row through its ID_Tables value.
                col["Tables_ID"] = tr["ID_Tables"];
                col["ColumnLength"] = length;
                col["isNullable"] = isNullable;
                // Every key column gets the same name, PK_<table>. Example: a composite key on A
                // and B in table T marks both rows with PKname "PK_T".
                if (isPrimaryKey) {
                    col["isPK"] = true;
                    col["PKname"] = "PK_" + TableName;
                }
                // An empty default is not stored, so the column keeps its own default.
                if (defaultValue != null && defaultValue.ToString() != "") col["DefaultValue"] = defaultValue;
                // When AutoIncrement is off, AutoIncStart and AutoInc stay unset.
                // fktGetCtlTextTableDef reads that as no auto increment.
                if (isAutoInc)
                {
                    col["AutoIncStart"] = AutoIncStart;
                    col["AutoInc"] = AutoInc;
                }
                // Rows are added with Rows.Add right after they are filled, so each Col row is
                // complete before the next column is read.
                tables.Tables["Col"].Rows.Add(col);
            }

            // ParentRelations are the relations in which this table is the child, which gives one
            // Ref row per foreign key.
            childs = dataTable.ParentRelations;
            for (int c = 0; c < childs.Count; c++)
            {
                DataRelation ch = childs[c];

                string conName = ch.RelationName;
                // Only the first column of a relation is recorded, so a multi-column key appears
                // as a single column pair.
                string conCol = ch.ChildColumns[0].ColumnName;
                // Example: a relation from Orders.ID_Order to Items.Order_ID, read on table Items,
                // yields ColumnName Order_ID, RefTableName Orders and RefColumnName ID_Order.
                string refTable = ch.ParentTable.TableName;
                string refCol = ch.ParentColumns[0].ColumnName;

                DataRow refr = tables.Tables["Ref"].NewRow();
                refr["Tables_ID"] = tr["ID_Tables"];
                refr["ConstraintName"] = conName;
                refr["ColumnName"] = conCol;
                refr["RefTableName"] = refTable;
                refr["RefColumnName"] = refCol;
                tables.Tables["Ref"].Rows.Add(refr);
            }

            return tables;
        }

        /// <summary>
        /// Returns the using lines, the namespace line and the opening of a public static class.
        /// The braces left open here are closed only by fktGetCtlTextFooter, so the two must be
        /// used together.
        /// </summary>
        private static string fktGetCtlTextHeader(string ctlName)
        {
            string txtHeader = 
                "using System; \r\n" +
                "using System.Collections.Generic; \r\n" +
                "using System.Linq; \r\n" +
                "using System.Text; \r\n" +
                "using System.Threading.Tasks; \r\n" +
                "using System.Data; \r\n" +
                "\r\n" +
                "namespace renviNo \r\n" +
                "{ \r\n" +
                "\tpublic static class " + ctlName + " \r\n" +
                "\t{ \r\n  ";
            
            
            return txtHeader;
        }

        /// <summary>
        /// This emits C# source that rebuilds the Col and Ref rows at runtime. Names and values are
        /// pasted in between quotes, so a name containing a quote or backslash breaks the generated
        /// file.
        /// </summary>
        private static string fktGetCtlTextTableDef(DataTable columnsDataTable, DataTable referenceDataTable, string TableName, ref List<string> referenceTable)
        {
            // The generated fktGetTableDef is the method that fktGetCheckDataSet and
            // fktGetAllColumnForSelect call by reflection. Each call to it builds a new DataSet
            // holding the same rows this method reads now.
            string txtDef =
                "\t\tpublic static DataSet fktGetTableDef() \r\n" +
                "\t\t{ \r\n" +
                "\t\t\tDataSet tables = new zClassDsEmptyTableDef(); \r\n" +
                "\t\t\t\r\n";

            // The first emitted col and refr statements declare their variable, and later ones
            // reuse it. Without this, the generated code would declare the same local twice.
            bool isColDeclared = false;
            // The Ref loop keeps its own flag, because it emits a different local, refr.
            bool isRefDeclared = false;

            // The region wraps all Tab, Col and Ref statements and is closed after the Ref loop.
            string TxtLoop = "\t\t\t#region " + TableName + "\r\n\r\n";

            // tr is declared once. Each generated Col and Ref row copies tr["ID_Tables"] after the
            // Tab row has been added, in the same way as fktFillTableDefFromDsTable.
            TxtLoop += "\t\t\tDataRow";
            TxtLoop += " tr = tables.Tables[\"Tab\"].NewRow(); \r\n" +
                "\t\t\ttr[\"TableName\"] = \"" + TableName + "\"; \r\n" +
                "\t\t\ttables.Tables[\"Tab\"].Rows.Add(tr); \r\n";
            TxtLoop += "\t\t\t\r\n";

            txtDef += TxtLoop;

            // One block of statements is emitted per Col row, in row order, so the generated
            // DataSet keeps the same column order.
            for (int c = 0; c < columnsDataTable.Rows.Count; c++)
            {
                object colName = columnsDataTable.Rows[c]["ColumnName"];
                object colType = columnsDataTable.Rows[c]["ColumnType"];
                // A DBNull isNullable reads as false, because fktGetBool sees "" and never uses
                // the default of true.
                bool isNullable = fktGetBool(columnsDataTable.Rows[c]["isNullable"], true);
                // ColumnLength is pasted without quotes, so it needs to hold a number.
                // fktFillTableDefFromDsTable sets it for every column.
                object length = columnsDataTable.Rows[c]["ColumnLength"];
                object defaultValue = columnsDataTable.Rows[c]["DefaultValue"];

                object AutoIncStart = columnsDataTable.Rows[c]["AutoIncStart"];
                object AutoInc = columnsDataTable.Rows[c]["AutoInc"];
                // An empty AutoInc, which includes DBNull because its text is "", means the column
                // is not auto-incrementing.
                bool isAutoInc = AutoInc != null && AutoInc.ToString().Trim() != "";

                
                // isPK is set only on key columns, so DBNull on every other row reads as false.
                bool isPrimaryKey = fktGetBool(columnsDataTable.Rows[c]["isPK"], false);
                object PKname = columnsDataTable.Rows[c]["PKname"];

                string TxtCol = isColDeclared ? "\t\t\t" : "\t\t\tDataRow ";
                isColDeclared = true;
                TxtCol += "col = tables.Tables[\"Col\"].NewRow(); \r\n" +
                "\t\t\tcol[\"ColumnName\"] = \"" + colName + "\"; \r\n";
                if (isPrimaryKey)
                {
                    // isPK and isNullable are emitted as the quoted strings "TRUE" and "FALSE",
                    // not as C# bool literals.
                    TxtCol += "\t\t\tcol[\"isPK\"] = \"" + isPrimaryKey.ToString().ToUpper() + "\"; \r\n" +
                          "\t\t\tcol[\"PKname\"] = \"" + PKname + "\"; \r\n";
                }
                // Example for an INT key column ID in table T: the block sets ColumnName "ID",
                // isPK "TRUE", PKname "PK_T", ColumnType "INT" and ColumnLength 10.
                TxtCol += "\t\t\tcol[\"ColumnType\"] = \"" + colType + "\"; \r\n" +
                "\t\t\tcol[\"Tables_ID\"] = tr[\"ID_Tables\"]; \r\n" +
                "\t\t\tcol[\"ColumnLength\"] = " + length + "; \r\n" +
                "\t\t\tcol[\"isNullable\"] = \"" + isNullable.ToString().ToUpper() + "\"; \r\n";
                // A BIT default of ((1)) is written as the string "((1))", the same text that
                // fktFillTableDefFromDsTable stored.
                if (defaultValue != null && defaultValue.ToString() != "") TxtCol += "\t\t\tcol[\"DefaultValue\"] = \"" + defaultValue + "\"; \r\n";
                if (isAutoInc)
                {
                    // Seed and step are pasted without quotes, so they are stored as numbers. With
                    // seed 1 and step 1 the lines read col["AutoIncStart"] = 1; and col["AutoInc"]
                    // = 1;.
                    TxtCol += "\t\t\tcol[\"AutoIncStart\"] = " + AutoIncStart + "; \r\n" +
                    "\t\t\tcol[\"AutoInc\"] = " + AutoInc + "; \r\n";
                }
                // Each block ends with its Rows.Add, so the generated code adds rows in the same
                // order they are emitted.
                TxtCol += "\t\t\ttables.Tables[\"Col\"].Rows.Add(col); \r\n";
                TxtCol += "\t\t\t\r\n";
                txtDef += TxtCol;
            }

            for (int r = 0; r < referenceDataTable.Rows.Count; r++)
            {
                // ToString turns DBNull into "", so an unset field is written as an empty string
                // literal.
                string conName = referenceDataTable.Rows[r]["ConstraintName"].ToString();
                string conCol = referenceDataTable.Rows[r]["ColumnName"].ToString();
                string refTable = referenceDataTable.Rows[r]["RefTableName"].ToString();
                string refCol = referenceDataTable.Rows[r]["RefColumnName"].ToString();

                // This collects each referenced table only once, for eeListReferenceTables.
                if (!referenceTable.Contains(refTable)) referenceTable.Add(refTable);

                string TxtRefTable = isRefDeclared ? "\t\t\t" : "\t\t\tDataRow ";
                isRefDeclared = true;
                // Each Ref block uses the same tr["ID_Tables"] link as the Col blocks, since one
                // definition always describes one table.
                TxtRefTable += "refr = tables.Tables[\"Ref\"].NewRow(); \r\n" +
                    "\t\t\trefr[\"Tables_ID\"] = tr[\"ID_Tables\"]; \r\n" +
                    "\t\t\trefr[\"ConstraintName\"] = \"" + conName + "\"; \r\n" +
                    "\t\t\trefr[\"ColumnName\"] = \"" + conCol + "\"; \r\n" +
                    "\t\t\trefr[\"RefTableName\"] = \"" + refTable + "\"; \r\n" +
                    "\t\t\trefr[\"RefColumnName\"] = \"" + refCol + "\"; \r\n" +
                    "\t\t\ttables.Tables[\"Ref\"].Rows.Add(refr); \r\n";
                TxtRefTable += "\t\t\t\r\n";
                txtDef += TxtRefTable;
            }

            // The region closes after both loops, so the whole table body folds as one block in
            // the generated file.
            txtDef += "\t\t\t#endregion\r\n\r\n";

            // The trailing tab lines up the footer text that is appended after this part.
            txtDef += "\t\t\treturn tables; \r\n" +
                "\t\t} \r\n" +
                "\t\t";

            return txtDef;
        }

        /// <summary>
        /// Emits the static fields that the reader methods look up by name. Renaming any of them
        /// here breaks those reflection lookups.
        /// </summary>
        private static string fktGetCtlTextReferenceDef(List<string> referenceTable)
        {
            // References A and B give {"A", "B" }. With no references, joining gives "" and the
            // surrounding quotes remain, so the list holds one empty string. eeAufGwPlaceholder is
            // fixed to "@AufGwID", the same parameter the temp-table statement in
            // fktGetTerminTableSqlQuery uses. eeTableNameUserDescription starts as null, so
            // fktGetTableUserDescription falls back to the table name.
            string txtDef =
                "\t\tpublic static List<string> eeListReferenceTables = new List<string>() {\"" + string.Join("\", \"", referenceTable) + "\" };\r\n\r\n" +

                "\t\tpublic static string eeAufGwPlaceholder = \"@AufGwID\";\r\n" +
                "\t\tpublic static string eeTableNameUserDescription = null;\r\n" +
                "\t\tpublic static string eeColumnDefinition = null;\r\n" +
                "\r\n";
            
            return txtDef;
        }

        /// <summary>
        /// This emits fktGetSqlQuery and fktGetAlternateSqlQuery with the same body. For table T
        /// with columns A and B, the generated text evaluates to "Select T.A, T.B from T ".
        /// </summary>
        private static string fktGetCtlTextQuery(string TableName)
        {
            //fkt return query with Placeholders
            string txtDef =
                "\t\tpublic static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) \r\n" +
                "\t\t{ \r\n" +
                "\t\t\tstring query = \"\"; \r\n" +
                "\t\t\tDataSet ds = fktGetTableDef(); \r\n" +
                "\t\t\tList<string> colm = new List<string>() { \"*\"}; \r\n" +
                "\t\t\tif (ds.Tables.Contains(\"Col\")) \r\n" +
                "\t\t\t{ \r\n" +
                "\t\t\t\tcolm = new List<string>(); \r\n" +
                "\t\t\t\tfor (int r=0;r<ds.Tables[\"Col\"].Rows.Count;r++) \r\n" +
                "\t\t\t\t{ \r\n" +
                "\t\t\t\tstring cn = ds.Tables[\"Col\"].Rows[r][\"ColumnName\"].ToString(); \r\n" +
                "\t\t\t\tif (!colm.Contains(cn)) colm.Add(cn); \r\n" +
                "\t\t\t} \r\n" +
                "\t\t} \r\n" +
                "\t\t\r\n" +
                "\t\tquery = \"Select " + TableName + ".\" + string.Join(\", " + TableName + ".\", colm); \r\n" +
                "\t\t\r\n" +
                "\t\tquery += \"\"; //für zusätzliche Spalten \r\n" +
                "\t\t\r\n" +
                "\t\tquery += \" from " + TableName + " \"; \r\n" +
                "\t\t\r\n" +
                "\t\tquery += \"\"; //für Joins und/oder Where \r\n" +
                "\t\t\r\n" +
                "\t\t//if (addAufGwWhere) query += \" where AufGw_ID = \" + eeAufGwPlaceholder;\r\n" +
                "\t\t\r\n" +
                "\t\treturn query; \r\n" +
                "\t} \r\n\r\n  ";

            //Alternativ Query
            txtDef +=
                "\t\tpublic static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) \r\n" +
                "\t\t{ \r\n" +
                "\t\t\tstring query = \"\"; \r\n" +
                "\t\t\tDataSet ds = fktGetTableDef(); \r\n" +
                "\t\t\tList<string> colm = new List<string>() { \"*\"}; \r\n" +
                "\t\t\tif (ds.Tables.Contains(\"Col\")) \r\n" +
                "\t\t\t{ \r\n" +
                "\t\t\t\tcolm = new List<string>(); \r\n" +
                "\t\t\t\tfor (int r=0;r<ds.Tables[\"Col\"].Rows.Count;r++) \r\n" +
                "\t\t\t\t{ \r\n" +
                "\t\t\t\tstring cn = ds.Tables[\"Col\"].Rows[r][\"ColumnName\"].ToString(); \r\n" +
                "\t\t\t\tif (!colm.Contains(cn)) colm.Add(cn); \r\n" +
                "\t\t\t} \r\n" +
                "\t\t} \r\n" +
                "\t\t\r\n" +
                "\t\tquery = \"Select " + TableName + ".\" + string.Join(\", " + TableName + ".\", colm); \r\n" +
                "\t\t\r\n" +
                "\t\tquery += \"\"; //für zusätzliche Spalten \r\n" +
                "\t\t\r\n" +
                "\t\tquery += \" from " + TableName + " \"; \r\n" +
                "\t\t\r\n" +
                "\t\tquery += \"\"; //für Joins und/oder Where \r\n" +
                "\t\t\r\n" +
                "\t\t//if (addAufGwWhere) query += \" where AufGw_ID = \" + eeAufGwPlaceholder;\r\n" +
                "\t\t\r\n" +
                "\t\treturn query; \r\n" +
                "\t} \r\n\r\n  ";
            
            // Both generated methods read the column list from fktGetTableDef on each call, so
            // they follow the definition stored in the same class. They use * when the DataSet has
            // no Col table.
            return txtDef;
        }

        /// <summary>
        /// Closes the class brace and then the namespace brace opened in fktGetCtlTextHeader,
        /// leaving the file balanced.
        /// </summary>
        private static string fktGetCtlTextFooter()
        {
            string TxtFooter =
                "\t\t\r\n" + 
                "\t} \r\n" +
                "} ";

            return TxtFooter;
        }

        /// <summary>
        /// This returns the eeAufGwPlaceholder value of the generated class, or null when the type,
        /// the field or a string value is missing.
        /// </summary>
        public static string fktGetTableAufGwPlaceholder(string tableName)
        {
            string res = null;
            string ctlName = "renviNo.chk_" + tableName;

            // Type.GetType returns null for an unknown name instead of throwing, and that leads to
            // the null result.
            Type TypeToCtl = Type.GetType(ctlName);
            if (TypeToCtl != null)
            {
                // GetField without binding flags finds only public fields. The generated field is
                // public and static.
                System.Reflection.FieldInfo fi = TypeToCtl.GetField("eeAufGwPlaceholder");
                if (fi != null)
                {
                    // GetValue(null) works because the field is static. No instance is needed or
                    // available.
                    object var = fi.GetValue(null);
                    // as string yields null for a value of any other type, so the result then
                    // stays null.
                    var variable = var as string;

                    if (variable != null)
                    {
                        res = variable;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// This returns an empty DataSet when no chk_ type exists or the call yields something
        /// other than a DataSet.
        /// </summary>
        public static DataSet fktGetCheckDataSet(string tableName)
        {
            // The empty DataSet is the fallback, so this method never returns null.
            DataSet ds = new DataSet();
            string ctlName = "renviNo.chk_" + tableName;

            Type TypeToCtl = Type.GetType(ctlName);
            if (TypeToCtl != null)
            {
                // The flags limit the lookup to a public static fktGetTableDef, which is what the
                // generator writes. A chk_ type without it leaves mi null, and the Invoke call
                // then throws.
                System.Reflection.MethodInfo mi = TypeToCtl.GetMethod("fktGetTableDef", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                // Each call runs fktGetTableDef again and builds a fresh DataSet, so callers can
                // change the result without affecting later calls.
                object var = mi.Invoke(null, null);
                DataSet varDS = var as DataSet;

                // A non-DataSet result leaves the empty fallback in place.
                if (varDS != null) ds = varDS;
            }

            return ds;
        }

        /// <summary>
        /// This falls back to the table name when no user description is set.
        /// </summary>
        public static string fktGetTableUserDescription(string tableName)
        {
            string userDescription = tableName;

            string ctlName = "renviNo.chk_" + tableName;

            Type TypeToCtl = Type.GetType(ctlName);
            if (TypeToCtl != null)
            {
                // Generated classes set this field to null, so the table name is returned unless
                // the class assigns a text.
                System.Reflection.FieldInfo fi = TypeToCtl.GetField("eeTableNameUserDescription");
                if (fi != null)
                {
                    object var = fi.GetValue(null);
                    var variable = var as string;

                    if (variable != null)
                    {
                        userDescription = variable;
                    }
                }
            }

            return userDescription;
        }

        /// <summary>
        /// This lists the defined columns, each once and in definition order. It returns "*" when
        /// no chk_ type is found. Example for table T with columns A and B: "T.[A], T.[B]", or
        /// "T.`A`, T.`B`" with forMySql.
        /// </summary>
        public static string fktGetAllColumnForSelect(string tableName, bool forMySql = false, bool addTableName = true)
        {
            // "*" is returned unchanged when the type is missing or fktGetTableDef yields no
            // DataSet.
            string selectQuery = "*";

            string ctlName = "renviNo.chk_" + tableName;

            Type TypeToCtl = Type.GetType(ctlName);
            if (TypeToCtl != null)
            {
                System.Reflection.MethodInfo mi = TypeToCtl.GetMethod("fktGetTableDef", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                // The same fktGetTableDef call as in fktGetCheckDataSet; the column list comes
                // from the generated definition, not from the database.
                object var = mi.Invoke(null, null);
                DataSet varDS = var as DataSet;

                if (varDS != null)
                {
                    // "*" survives only when the DataSet has no Col table, and the quoting below
                    // then wraps it. Example: table T gives "T.[*]".
                    List<string> colm = new List<string>() { "*" };
                    if (varDS.Tables.Contains("Col"))
                    {
                        // An empty Col table leaves the list empty, and the join below then yields
                        // only the quotes, for example "T.[]".
                        colm = new List<string>();
                        for (int r = 0; r < varDS.Tables["Col"].Rows.Count; r++)
                        {
                            string cn = varDS.Tables["Col"].Rows[r]["ColumnName"].ToString();
                            // Duplicate names are kept once, at the position where they first
                            // appear.
                            if (!colm.Contains(cn)) colm.Add(cn);
                        }
                    }

                    if (forMySql)
                    {
                        //in MySql muss ` anstatt " oder [] verwendet werden
                        if (addTableName) selectQuery = tableName + ".`" + string.Join("`, " + tableName + ".`", colm) + "`";
                        else selectQuery = "`" + string.Join("`, `", colm) + "`";
                    }
                    else
                    {
                        // Example with addTableName false: columns A and B give "[A], [B]".
                        if (addTableName) selectQuery = tableName + ".[" + string.Join("], " + tableName + ".[", colm) + "]";
                        else selectQuery = "[" + string.Join("], [", colm) + "]";
                    }
                    
                }
            }

            return selectQuery;
        }

        /// <summary>
        /// Calls the generated fktGetSqlQuery of chk_&lt;tableName&gt; and returns its text. It
        /// returns "" when the type is missing.
        /// </summary>
        public static string fktGetTableSqlQuery(string tableName, bool addAufGwWhere = true, sqlQueryParameter queryParam = null)
        {
            string query = "";

            string ctlName = "renviNo.chk_" + tableName;

            Type TypeToCtl = Type.GetType(ctlName);
            if (TypeToCtl != null)
            {
                // A chk_ type without a public static fktGetSqlQuery leaves mi null, and Invoke
                // then throws.
                System.Reflection.MethodInfo mi = TypeToCtl.GetMethod("fktGetSqlQuery", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                // The call passes exactly two arguments, in the order addAufGwWhere, queryParam.
                // It returns "" unless the call yields a string.
                object var = mi.Invoke(null, new object[] { addAufGwWhere, queryParam });

                if (var != null && var is string) query = var.ToString();
            }

            return query;
        }

        /// <summary>
        /// Follows the same path as fktGetTableSqlQuery but calls fktGetAlternateSqlQuery.
        /// Generated classes give both methods the same body, so the two results match unless one
        /// of those methods is changed.
        /// </summary>
        public static string fktGetTableAlternateSqlQuery(string tableName, bool addAufGwWhere = true, sqlQueryParameter queryParam = null)
        {
            string query = "";

            string ctlName = "renviNo.chk_" + tableName;

            Type TypeToCtl = Type.GetType(ctlName);
            if (TypeToCtl != null)
            {
                System.Reflection.MethodInfo mi = TypeToCtl.GetMethod("fktGetAlternateSqlQuery", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
                // MethodInfo.Invoke needs a value for every parameter, optional or not, so both
                // arguments are always passed.
                object var = mi.Invoke(null, new object[] { addAufGwWhere, queryParam });
                string varQuery = var as string;

                // A non-string result leaves the "" fallback in place.
                if (varQuery != null) query = varQuery;
            }

            return query;
        }

        /// <summary>
        /// Selects which union branches fktGetTerminTableSqlQuery builds. The method walks the
        /// members in declaration order, so inserting a member here moves where its branch lands in
        /// the union.
        /// </summary>
        public enum terminData
        {
            /// <summary>
            /// all selects every branch only when it is the sole entry. Anywhere in the list, it
            /// also triggers the temp tables.
            /// </summary>
            all,
            BauGr,
            Cuben,
            StkLs,
            HauTe,
            EinTe,
            BimAu_HobStruct,
            Hbaut,
            HBaAb,
            HEtag,
            HNutz,
            HRaum,
            HFlch,
            BimAuBauTeBimPos,
            BimAuBauTe,
            BimAu,
            HInSt,
            BGwrk,
            /// <summary>
            /// Empty builds the branch limited to tblTrminArten rows named 'Leer'.
            /// </summary>
            Empty,
            /// <summary>
            /// ProUp and ProUpMng share one set of six branches, and ProLi and ProLiMng share one
            /// branch. In each pair, the Mng variant changes how tblProUp or tblProLi is reached.
            /// </summary>
            ProUp, //Punkt
            ProLi, // offener Punkte
            ProUpMng,
            ProLiMng,
            Perso,
            Firma
        }

        /// <summary>
        /// This turns an id into a SQL integer literal, or NULL, for pasting into the batch.
        /// </summary>
        private static string fktGetSqlIntValue(object value)
        {
            long number;
            // Examples: 42 or "42" gives "42". "4.2", "abc", null or a number beyond the long
            // range gives "NULL". Only the digits ever reach the SQL text.
            if (value != null && long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);

            return "NULL";
        }

        public static string fktGetTerminTableSqlQuery(List<terminData> listTypes, object persoID, object firmaID, bool addAufGwWhere = true)
        {
            // Gives the tblTrmin.[col] form for branches that select from tblTrmin directly. It
            // falls back to "*" when chk_tblTrmin is not compiled in.
            string selectColumns = fktGetAllColumnForSelect("tblTrmin", false, true);

            // This is the placeholder text taken from the generated chk_tblTrmin class. It is null
            // when that type or field is not found.
            string AufGw = fktGetTableAufGwPlaceholder("tblTrmin");

            // Holds one select body per chosen branch, without the leading Select keyword, which
            // the final join adds. With an empty listTypes it stays empty, and the batch ends in a
            // bare Select.
            List<string> listTermin = new List<string>();

            // Branches are added in enum declaration order, which fixes the order of the union
            // parts.
            foreach (terminData tdata in Enum.GetValues(typeof(terminData)))
            {
                // "all" stands for every type only when it is the only entry. If it is combined
                // with other types, only those listed are built, but the temp tables are still
                // created.
                if (listTypes.Contains(tdata) || (listTypes.Count == 1 && listTypes.Contains(terminData.all)))
                {
                    if (tdata == terminData.BimAu_HobStruct)
                    {
                        // The trailing comma joins the tblTrmin columns to the six fixed columns
                        // that follow.
                        string qry = selectColumns + ", ";
                        // The CASE expressions test the structure ids in the fixed order Hbaut,
                        // HBaAb, HEtag, HNutz, HFlch, HRaum. A row linked at several levels is
                        // therefore described by the first non-null id.
                        qry += " 'Leistungsverzeichnis_Bauwerksstruktur' as TerminTyp, " +
                            " concat(tblBimAu.Bezeichnung,concat (' - ',(case " +
                            " when (ID_Hbaut is not null) then tblHobBaute.Bez " +
                            " when (ID_HBaAb is not null) then tblHobBaAbs.Bez " +
                            " when (ID_HEtag is not null) then tblHobEtage.Bez " +
                            " when (ID_HNutz is not null) then tblHobNutzE.Bez " +
                            " when (ID_HFlch is not null) then tblHobFlche.Bez " +
                            " when (ID_HRaum is not null) then tblHobRaume.Bez " +
                            " else '' end) )) as TypBezeichnung, " +
                            " (case " +
                            " when (ID_Hbaut is not null) then concat('Gebäude - ' ,tblHobBaute.Codetext) " +
                            " when (ID_HBaAb is not null) then concat('Bauabschnitt - ' ,tblHobBaAbs.Codetext) " +
                            " when (ID_HEtag is not null) then concat('Etage - ' ,tblHobEtage.Codetext) " +
                            " when (ID_HNutz is not null) then concat('Nutzungseinheit - ' ,tblHobNutzE.Codetext) " +
                            " when (ID_HFlch is not null) then concat('Fläche - ' ,tblHobFlche.Codetext) " +
                            " when (ID_HRaum is not null) then concat('Raum - ' ,tblHobRaume.Codetext) " +
                            " else '' end) as TypBeschreibung, " +
                            " null as TypNummer, " +
                            " null as TypZuordnung, " +
                            " (case " +
                            " when (ID_Hbaut is not null) then ID_Hbaut " +
                            " when (ID_HBaAb is not null) then ID_HBaAb " +
                            " when (ID_HEtag is not null) then ID_HEtag " +
                            " when (ID_HNutz is not null) then ID_HNutz  " +
                            " when (ID_HFlch is not null) then ID_HFlch " +
                            " when (ID_HRaum is not null) then ID_HRaum " +
                            " else 0 end) as TypID " +
                            " FROM tblTrmin " +
                            " left outer join tblBimAu on tblTrmin.tblBimAu_ID = ID_tblBimAu " +
                            " left outer join tblHobBaute on tblTrmin.Hbaut_ID = ID_Hbaut " +
                            " left outer join tblHobBaAbs on tblTrmin.HBaAb_ID = ID_HBaAb " +
                            " left outer join tblHobEtage on tblTrmin.HEtag_ID = ID_HEtag " +
                            " left outer join tblHobNutzE on tblTrmin.HNutz_ID = ID_HNutz " +
                            " left outer join tblHobFlche on tblTrmin.HFlch_ID = ID_HFlch " +
                            " left outer join tblHobRaume on tblTrmin.HRaum_ID = ID_HRaum " +
                            " where ";

                        // Without addAufGwWhere, the where clause starts directly with the
                        // tblBimAu_ID test, so the keyword is followed by a condition either way.
                        if (addAufGwWhere) qry += "tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += "tblTrmin.tblBimAu_ID is not null and " +
                            " (tblTrmin.Hbaut_ID is not null or tblTrmin.HBaAb_ID is not null or tblTrmin.HEtag_ID is not null " +
                            " or tblTrmin.HNutz_ID is not null or tblTrmin.HFlch_ID is not null or tblTrmin.HRaum_ID is not null) ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.BimAu)
                    {
                        string qry = selectColumns + ", ";
                        qry += " 'Leistungsverzeichnis' as TerminTyp, " +
                            " tblBimAu.Bezeichnung as TypBezeichnung, null as TypBeschreibung, null as TypNummer, null as TypZuordnung, ID_tblBimAu as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblBimAu on tblTrmin.tblBimAu_ID = ID_tblBimAu " +
                            " where ";

                        if (addAufGwWhere) qry += "tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        // This is the counterpart of BimAu_HobStruct: this branch keeps only
                        // appointments with no structure link, so the two never return the same
                        // appointment.
                        qry += "tblTrmin.Hbaut_ID is null and tblTrmin.HBaAb_ID is null and tblTrmin.HEtag_ID is null and tblTrmin.HNutz_ID is null " + 
                            " and tblTrmin.HFlch_ID is null and tblTrmin.HRaum_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.BimAuBauTe)
                    {
                        string qry = selectColumns + ", ";
                        // The left join keeps a tblBimAuBauTe row that has no tblBimAu, and
                        // TypZuordnung is then null.
                        qry += " 'Leistungsposition' as TerminTyp, " +
                            " tblBimAuBauTe.Bezeichnung as TypBezeichnung, tblBimAuBauTe.Kurztext_Ansatz as TypBeschreibung, " +
                            " Positionsnummer as TypNummer, tblBimAu.Bezeichnung as TypZuordnung, ID_tblBimAuBauTe as TypID  " +
                            " FROM tblTrmin " +
                            " inner join tblBimAuBauTe on tblTrmin.tblBimAuBauTe_ID = ID_tblBimAuBauTe " +
                            " left outer join tblBimAu on tblBimAuBauTe.tblBimAu_ID = ID_tblBimAu ";
                        // This branch has no other condition, so the where keyword is added only
                        // together with the AufGw filter.
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.BimAuBauTeBimPos)
                    {
                        string qry = selectColumns + ", ";
                        // TypBezeichnung and TypNummer come from tblBimPos and are null when the
                        // left join finds no position.
                        qry += " 'Bauteil_Leistungsposition' as TerminTyp, " +
                            " tblBimPos.Brieftext as TypBezeichnung, tblBimAuBauTe.Bezeichnung as TypBeschreibung, " +
                            " tblBimPos.Allright_BauteilID as TypNummer, null as TypZuordnung, ID_tblBimAuBauTeBimPos as TypID  " +
                            " FROM tblTrmin " +
                            " inner join tblBimAuBauTeBimPos on tblTrmin.tblBimAuBauTeBimPos_ID = ID_tblBimAuBauTeBimPos " +
                            " left outer join tblBimPos on tblBimAuBauTeBimPos.tblBimPos_ID = ID_tblBimPos " +
                            " left outer join tblBimAuBauTe on tblBimAuBauTeBimPos.tblBimAuBauTe_ID = ID_tblBimAuBauTe ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.Hbaut)
                    {
                        string qry = selectColumns + ", ";
                        // TypZuordnung stays null at this top level. The lower levels fill it with
                        // the Bez of their parent row.
                        qry += " 'Bauwerksstruktur_[Gebäude]' as TerminTyp, " +
                            " tblHobBaute.Bez as TypBezeichnung, tblHobBaute.Codetext as TypBeschreibung, null as TypNummer, " +
                            " null as TypZuordnung, ID_Hbaut as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHobBaute on Hbaut_ID = ID_Hbaut " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        // The structure branches require tblBimAu_ID to be null, so appointments
                        // that also carry a service list are left to BimAu_HobStruct.
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HBaAb)
                    {
                        string qry = selectColumns + ", ";
                        // tblHobBaute is inner joined, so a tblHobBaAbs row without a matching
                        // parent drops out of this branch.
                        qry += " 'Bauwerksstruktur_[Bauabschnitt]' as TerminTyp, tblHobBaAbs.Bez as TypBezeichnung, " +
                            " tblHobBaAbs.Codetext as TypBeschreibung, null as TypNummer, tblHobBaute.Bez as TypZuordnung, ID_HBaAb as TypID " +
                            " FROM tblTrmin" +
                            " inner join tblHobBaAbs on HBaAb_ID = ID_HBaAb " +
                            " inner join tblHobBaute on ID_Hbaut = tblHobBaAbs.Hbaut_ID " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HEtag)
                    {
                        string qry = selectColumns + ", ";
                        qry += " 'Bauwerksstruktur_[Etage]' as TerminTyp, " +
                            " tblHobEtage.Bez as TypBezeichnung, tblHobEtage.Codetext as TypBeschreibung, null as TypNummer, " +
                            " tblHobBaAbs.Bez as TypZuordnung, ID_HEtag as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHobEtage on HEtag_ID = ID_HEtag " +
                            " inner join tblHobBaAbs on ID_HBaAb = tblHobEtage.HBaAb_ID " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HNutz)
                    {
                        string qry = selectColumns + ", ";
                        qry += " 'Bauwerksstruktur_[Nutzungseinheit]' as TerminTyp, " +
                            " tblHobNutzE.Bez as TypBezeichnung, tblHobNutzE.Codetext as TypBeschreibung, null as TypNummer, " +
                            " tblHobEtage.Bez as TypZuordnung, ID_HNutz as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHobNutzE on HNutz_ID = ID_HNutz " +
                            " inner join tblHobEtage on ID_HEtag = tblHobNutzE.HEtag_ID " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HFlch)
                    {
                        string qry = selectColumns + ", ";
                        qry += " 'Bauwerksstruktur_[Fläche]' as TerminTyp, " +
                            " tblHobFlche.Bez as TypBezeichnung, tblHobFlche.Codetext as TypBeschreibung, null as TypNummer, " +
                            " tblHobEtage.Bez as TypZuordnung," +
                            "ID_HFlch as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHobFlche on HFlch_ID = ID_HFlch " +
                            " inner join tblHobEtage on ID_HEtag = tblHobFlche.HEtag_ID " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HRaum)
                    {
                        string qry = selectColumns + ", ";
                        // TypZuordnung is tblHobNutzE.Bez when the room has an HNutz_ID, and
                        // tblHobEtage.Bez otherwise. The inner join on tblHobEtage drops rooms
                        // with no tblHobEtageRaume row, and a room listed in several rows there
                        // appears once per row.
                        qry += " 'Bauwerksstruktur_[Raum]' as TerminTyp, " +
                            " tblHobRaume.Bez as TypBezeichnung, tblHobRaume.Codetext as TypBeschreibung, null as TypNummer, " +
                            " Case when (tblHobRaume.HNutz_ID IS NULL) then tblHobEtage.Bez else tblHobNutzE.Bez end as TypZuordnung," +
                            " ID_HRaum as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHobRaume on HRaum_ID = ID_HRaum " +
                            " left join tblHobNutzE on ID_HNutz = tblHobRaume.HNutz_ID " +
                            " left outer join tblHobEtageRaume on tblHobEtageRaume.HRaum_ID = ID_HRaum " +
                            " inner join tblHobEtage on ID_HEtag = tblHobEtageRaume.HEtag_ID " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.BauGr)
                    {
                        string qry = selectColumns + ", ";
                        // TypBezeichnung and TypBeschreibung both take tblBauGr.Bezeichnung.
                        qry += " 'Bauwerksstruktur_[Baugruppe]' as TerminTyp, " +
                            " tblBauGr.Bezeichnung as TypBezeichnung, tblBauGr.Bezeichnung as TypBeschreibung," +
                            "tblBauGr.Nr as TypNummer, null as TypZuordnung," +
                            "ID_BauGr as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblBauGr on tblTrmin.BauGr_ID = ID_BauGr ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.StkLs)
                    {
                        string qry = selectColumns + ", ";
                        // The + operator joins the text parts. With the usual null handling, a
                        // null StkLsNr or StkLsIndex makes TypBezeichnung null.
                        qry += " 'Stückliste' as TerminTyp, " +
                            " tblStkLs.StkLsNr+ '_'+ tblStkLs.StkLsIndex as TypBezeichnung, tblStkLs.Bezeichnung as TypBeschreibung, " +
                            " tblStkLs.StkLsNr as TypNummer, null as TypZuordnung, ID_StkLs as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblStkLs on tblTrmin.StkLs_ID = ID_StkLs ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.Cuben)
                    {
                        string qry = selectColumns + ", ";
                        qry +=  "'Cube' as TerminTyp, " +
                            " tblCuben.Bezeichnung as TypBezeichnung, tblCuben.Bezeichnung as TypBeschreibung,tblCuben.Nr as TypNummer, " +
                            " null as TypZuordnung, ID_Cuben as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblCuben on tblTrmin.Cuben_ID = ID_Cuben ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HInSt)
                    {
                        string qry = selectColumns + ", ";
                        // Rang is cast to varchar so that TypNummer stays text, as in the ProUp
                        // and BGwrk branches.
                        qry +=  "'Installationsstufe' as TerminTyp, " +
                            " tblHobInStu.Bez as TypBezeichnung, tblHobInStu.Bez as TypBeschreibung, cast(tblHobInStu.Rang as varchar) as TypNummer, " +
                            " null as TypZuordnung, ID_HInSt as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHobInStu on tblTrmin.HInSt_ID = ID_HInSt ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.HauTe)
                    {
                        string qry = selectColumns + ", ";
                        qry += "'Hauptteil' as TerminTyp, " +
                            " tblHauTe.Bezeichnung as TypBezeichnung, tblHauTe.Bezeichnung as TypBeschreibung,tblHauTe.TeileNr as TypNummer, " +
                            " null as TypZuordnung," +
                            "ID_HauTe as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblHauTe on tblTrmin.HauTe_ID = ID_HauTe ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.EinTe)
                    {
                        string qry = selectColumns + ", ";
                        qry += "'Einzelteil' as TerminTyp, " +
                            " tblEinTe.FertigerNr as TypBezeichnung, tblEinTe.FertigerNr as TypBeschreibung,tblEinTe.FertigerNr as TypNummer, " +
                            " null as TypZuordnung," +
                            "ID_EinTe as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblEinTe on tblTrmin.EinTe_ID = ID_EinTe ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.BGwrk)
                    {
                        string qry = selectColumns + ", ";
                        // The id is cast to varchar for TypNummer, while TypID keeps the number.
                        qry += "'BIMGewerk' as TerminTyp, " +
                            " tblBimGwerk.Bezeichnung as TypBezeichnung, tblBimGwerk.Bezeichnung as TypBeschreibung, " +
                            "cast(tblBimGwerk.ID_BGwrk as varchar) as TypNummer, null as TypZuordnung," +
                            " ID_BGwrk as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblBimGwerk on tblTrmin.BGwrk_ID = ID_BGwrk ";
                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);

                    }
                    else if (tdata == terminData.Empty)
                    {
                        string qry = selectColumns + ", ";
                        // Only appointments whose kind is named 'Leer' are included. Each matching
                        // history row can add its own result row.
                        qry += " 'Leer_' + '['+tblTrminArten.Bezeichnung+']' as TerminTyp, " +
                            " tblTrminZiele.Bemerkung as TypBezeichnung, tblTrminArten.Bezeichnung as TypBeschreibung, " +
                            " null as TypNummer, " +
                            " null as TypZuordnung, null as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblTrminArten on tblTrmin.TrArt_ID = ID_TrArt and tblTrminArten.Bezeichnung = 'Leer' " +
                            " left outer join tblTrminHstry on tblTrminHstry.Trmin_ID = ID_Trmin " +
                            " left outer join tblTrminZiele on tblTrminHstry.TrZie_ID = ID_TrZie " +
                            " where ";
                        if (addAufGwWhere) qry += " tblTrmin.AufGw_ID =  " + AufGw + " and ";
                        qry += " tblTrmin.tblBimAu_ID is null ";
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.ProUp || tdata == terminData.ProUpMng)
                    {
                        // These branches read the temp tables, which have no tblTrmin alias, so
                        // the column list switches to the unprefixed form. It is restored below so
                        // that later branches keep the prefixed form.
                        selectColumns = fktGetAllColumnForSelect("tblTrmin", false, false);
                        // Each of the six statements reads one temp table and tags it with its
                        // role in TerminTyp. With "distinct" put in front and "Select" added by
                        // the final join, each becomes "Select distinct ...". If both ProUp and
                        // ProUpMng are requested, the six statements are added twice, and union
                        // removes the repeated rows.
                        string qry = "distinct " + selectColumns + " , " +
                            " 'Protokollunterpunkt_[UP]' as TerminTyp, " +
                            " TypBezeichnung, TypBeschreibung,cast( TypNummer as varchar), TypZuordnung, TypID " +
                            " from #tempUPTermin ";
                        listTermin.Add(qry);

                        qry = "distinct " + selectColumns + " , " +
                            " 'Protokollunterpunkt_[UF]' as TerminTyp, " +
                            " TypBezeichnung, TypBeschreibung,cast( TypNummer as varchar), TypZuordnung, TypID " +
                            " from #tempUFTermin ";
                        listTermin.Add(qry);

                        qry = "distinct " + selectColumns + " , " +
                            " 'Protokollunterpunkt_[HP]' as TerminTyp, " +
                            " TypBezeichnung, TypBeschreibung,cast( TypNummer as varchar), TypZuordnung, TypID " +
                            " from #tempHPTermin ";
                        listTermin.Add(qry);

                        qry = "distinct " + selectColumns + " , " +
                            " 'Protokollunterpunkt_[HF]' as TerminTyp, " +
                            " TypBezeichnung, TypBeschreibung,cast( TypNummer as varchar), TypZuordnung, TypID " +
                            "  from #tempHFTermin ";
                        listTermin.Add(qry);

                        qry = "distinct " + selectColumns + " , " +
                            " 'Protokollunterpunkt_[PP]' as TerminTyp, " +
                            " TypBezeichnung, TypBeschreibung, cast( TypNummer as varchar), TypZuordnung, TypID " +
                            " from #tempPPTermin ";
                        listTermin.Add(qry);

                        qry = "distinct " + selectColumns + " , " +
                            " 'Protokollunterpunkt' as TerminTyp, " +
                            " TypBezeichnung, TypBeschreibung, cast( TypNummer as varchar), TypZuordnung, TypID " +
                            " from #tempNOTermin ";
                        listTermin.Add(qry);

                        // Restoring the prefix also matters for #tempTermin, which is built after
                        // this loop from the current selectColumns.
                        selectColumns = fktGetAllColumnForSelect("tblTrmin", false, true);
                    }
                    else if (tdata == terminData.ProLi || tdata == terminData.ProLiMng)
                    {
                        string qry = selectColumns + ", " +
                            " 'ProtokollunterpunktListe' as TerminTyp, " +
                            " tblProLi.Bezeichnung as TypBezeichnung, tblProLi.Bezeichnung as TypBeschreibung," +
                            "null as TypNummer, null as TypZuordnung," +
                            "ID_ProLi as TypID " +
                            " FROM tblTrmin ";
                        // ProLi links directly through ProLi_ID. ProLiMng reaches the lists
                        // through the defect referenced by Mngel_ID.
                        if (tdata == terminData.ProLi)
                            qry += " inner join tblProLi on ID_ProLi = tblTrmin.ProLi_ID ";
                        else
                        {
                            // A tblMngel row with several tblProLi rows gives one result row per
                            // list.
                            qry += " inner join tblMngel on ID_Mngel = tblTrmin.Mngel_ID " +
                                " inner join tblProLi on ID_Mngel = tblProLi.Mngel_ID ";
                        }

                        if (addAufGwWhere) qry += " where tblTrmin.AufGw_ID =  " + AufGw;
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.Perso)
                    {
                        string qry = selectColumns + ", ";
                        qry += "'Person_'+'['+tblPerso.Name+', '+tblPerso.Vorname+']' as TerminTyp, " +
                            " tblPerso.Name as TypBezeichnung, tblPerso.Vorname as TypBeschreibung,null as TypNummer, " +
                            "null as TypZuordnung,ID_Perso as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblPerso on ID_Perso = tblTrmin.Perso_ID ";
                        // The person filter is always applied; addAufGwWhere has no effect on this
                        // branch.
                        qry += " where tblTrmin.Perso_ID = @PersoID ";
                        
                        listTermin.Add(qry);
                    }
                    else if (tdata == terminData.Firma)
                    {
                        string qry = selectColumns + ", ";
                        qry += "'Firma_' + '['+tblFirma.Name+']' as TerminTyp, " +
                            " tblFirma.Name as TypBezeichnung, tblFirma.Name as TypBeschreibung,null as TypNummer, " +
                            "null as TypZuordnung,ID_Firma as TypID " +
                            " FROM tblTrmin " +
                            " inner join tblFirma on ID_Firma = tblTrmin.Firma_ID ";

                        // The company filter is always applied; addAufGwWhere has no effect on
                        // this branch.
                        qry += " where tblTrmin.Firma_ID =  @FirmaID ";
                        // This branch always carries a where clause, so it never depends on
                        // addAufGwWhere.
                        listTermin.Add(qry);
                    }
                }
            }

            // The batch is assembled in this order: variable declarations, optional temp-table
            // statements, the union, optional drops.
            string query = "";
            // Records whether the drop statements must be appended after the union.
            bool isTempUsed = false;
            
            //Sender oder Empfänger
            query += " DECLARE @PersoID int " +
                " SET @PersoID = " + fktGetSqlIntValue(persoID) + " " +
                " DECLARE @FirmaID int " +
                " SET @FirmaID = " + fktGetSqlIntValue(firmaID) + " ";

            // The temp tables are built whenever protocol data is requested, and the ProUp
            // branches select from them. This block must therefore sit before the final union, and
            // the drops must come after it.
            if (listTypes.Contains(terminData.all) ||
                listTypes.Contains(terminData.ProUp) || 
                listTypes.Contains(terminData.ProLi) || 
                listTypes.Contains(terminData.ProUpMng) || 
                listTypes.Contains(terminData.ProLiMng))
            {
                isTempUsed = true;

                // #tempTermin holds the distinct combinations of tblTrmin columns with the person
                // and company ids linked through tblPUPer, tblPHPer and tblPrPer, named UP, UF,
                // HP, HF and PP. selectColumns still has the tblTrmin. prefix at this point.
                string qryFrom = " select distinct * into #tempTermin " +
                    " from ( " +
                    " select " + selectColumns + " ," +
                    " tblPUPer.Firma_ID as UF ," +
                    "tblPUPer.Perso_ID as UP ," +

                    "tblPHPer.Firma_ID as HF ," +
                    "tblPHPer.Perso_ID as HP ," +

                    "tblPrPer.Perso_ID as PP ," +
                    " ID_ProUp ,ID_ProHp ,ID_Proto ," +
                    "tblProUp.Bezeichnung as TypBezeichnung, " +
                    " tblProUp.Nummer as TypBeschreibung,null as TypNummer, null as TypZuordnung, ID_ProUp as TypID " +
                    " FROM tblTrmin ";

                
                // The Mng variants reach the points through the defect referenced by the
                // appointment rather than through ProUp_ID.
                if (listTypes.Contains(terminData.ProUpMng) || listTypes.Contains(terminData.ProLiMng))
                    qryFrom += " inner join tblMngel on ID_Mngel = tblTrmin.Mngel_ID " +
                    " inner join tblProUp on ID_Mngel = tblProUp.Mngel_ID ";
                else
                    qryFrom += " inner join tblProUp on ID_ProUp = tblTrmin.ProUp_ID ";

                // The where test on tblProto.AufGw_ID keeps only rows that reach a tblProto with
                // that id, so rows without a protocol are not included even though tblProto is
                // left joined.
                qryFrom += " left outer join tblPUPer on ID_ProUp = tblPUPer.ProUp_ID "
                    + " left outer join tblProHp on ID_ProHp = tblProUp.ProHp_ID "
                    + " left outer join tblPHPer on ID_ProHp = tblPHPer.ProHp_ID "
                    + " left outer join tblProto on ID_Proto = tblProHp.Proto_ID "
                    + " left outer join tblPrPer on ID_Proto = tblPrPer.Proto_ID "
                    + " where tblProto.AufGw_ID = @AufGwID "
                    + " ) as tmpTermin ";
                query += qryFrom;

                // The columns of #tempTermin carry no table name, so from here on the tblTrmin
                // columns are listed without the "tblTrmin." prefix.
                selectColumns= fktGetAllColumnForSelect("tblTrmin", false, false);
                // The temp tables split the appointments by role, checked in this order: UP, UF,
                // HP, HF, PP. Each table leaves out ID_Trmin values already placed in an earlier
                // one, so an appointment lands only in its first matching role, and #tempNOTermin
                // takes what is left. If you reorder these statements, the exclusions refer to
                // tables that do not exist yet.
                query = query + "   select distinct * into #tempUPTermin" +
                    " from ( " +
                    " select distinct " + selectColumns + "  ,ID_ProUp ,ID_ProHp ,ID_Proto ,TypBezeichnung, TypBeschreibung,TypNummer, TypZuordnung,TypID " +
                    " FROM #tempTermin " +

                    " where UP = @PersoID " +
                    " ) as tmpUPTermin " +

                    "   select distinct * into #tempUFTermin" +
                    " from ( " +
                    " select distinct " + selectColumns + "  ,ID_ProUp ,ID_ProHp ,ID_Proto ,TypBezeichnung, TypBeschreibung,TypNummer, TypZuordnung,TypID " +
                    " FROM #tempTermin " +

                    " where UF = @FirmaID " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUPTermin)) " +
                    " ) as tmpUFTermin " +

                    "   select distinct * into #tempHPTermin" +
                    " from ( " +
                    " select distinct " + selectColumns + "  ,ID_ProUp ,ID_ProHp ,ID_Proto ,TypBezeichnung, TypBeschreibung,TypNummer, TypZuordnung,TypID " +
                    " FROM #tempTermin " +

                    " where HP = @PersoID " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUPTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUFTermin)) " +
                    " ) as tmpHPTermin " +

                    "   select distinct * into #tempHFTermin" +
                    " from ( " +
                    " select distinct " + selectColumns + "  ,ID_ProUp ,ID_ProHp ,ID_Proto ,TypBezeichnung, TypBeschreibung,TypNummer, TypZuordnung,TypID " +
                    " FROM #tempTermin " +

                    " where HF = @FirmaID " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUPTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUFTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempHPTermin)) " +
                    " ) as tmpHFTermin " +

                    "   select distinct * into #tempPPTermin" +
                    " from ( " +
                    " select distinct " + selectColumns + "  ,ID_ProUp ,ID_ProHp ,ID_Proto ,TypBezeichnung, TypBeschreibung,TypNummer, TypZuordnung,TypID " +
                    " FROM #tempTermin " +

                    " where PP = @PersoID " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUPTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUFTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempHPTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempHFTermin)) " +
                    " ) as tmpPPTermin " + 
                    
                    " select distinct * into #tempNOTermin" +
                    " from  ( "+
                    " select distinct " + selectColumns + "  ,ID_ProUp ,ID_ProHp ,ID_Proto ,TypBezeichnung, TypBeschreibung,TypNummer, TypZuordnung,TypID " +
                    " FROM #tempTermin " +
                    " where (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUPTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempUFTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempHPTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempHFTermin)) " +
                    " and (#tempTermin.ID_Trmin not in (select ID_Trmin from #tempPPTermin)) " +
                    " ) as tmpNOTermin ";
            }

            // Every branch is joined with "union", so each must yield the same columns in the same
            // order: the tblTrmin columns, then TerminTyp, TypBezeichnung, TypBeschreibung,
            // TypNummer, TypZuordnung, TypID. Union also drops rows that are identical across
            // branches.
            query += " Select " + string.Join(" union Select ", listTermin);

            if (isTempUsed)
            {
                // The temp tables are dropped in the same batch, after the final select has read
                // them.
                query += " drop Table #tempPPTermin " +
                    " drop Table #tempHFTermin " +
                    " drop Table #tempHPTermin " +
                    " drop Table #tempUFTermin " +
                    " drop Table #tempUPTermin  " +
                    " drop Table #tempNOTermin " +
                    " drop Table #tempTermin ";
            }

            return query;
        }

        /// <summary>
        /// This builds a range filter on dateTimeColumn from param. It returns "" when param is
        /// null or both bounds are unset.
        /// </summary>
        public static string fktGetDateTimeBetweenSelect(sqlQueryParameter param, string dateTimeColumn, string selectPrefix = "and")
        {
            // An empty result lets the caller append this text without checking it.
            string datetimeCheck = "";

            DateTime? startDateTime = null;
            DateTime? endDateTime = null;

            // With a null param both bounds stay unset, and the method returns "".
            if(param != null)
            {
                startDateTime = param.startDateTime;
                endDateTime = param.endDateTime;
            }

            List<string> addToQuery = new List<string>();

            if(startDateTime.HasValue)
            {
                // The date is written in the custom format "yyyy-dd-MM HH:mm:ss"; the bound is
                // inclusive.
                string startTime = startDateTime.Value.ToString("yyyy-dd-MM HH:mm:ss");
                // dateTimeColumn is pasted as given, so it can carry a table prefix such as T.col.
                // The value is quoted as text, and the database must read it in the same year,
                // day, month order for the bound to match.
                addToQuery.Add(dateTimeColumn + " >= '" + startTime + "'");
            }

            if (endDateTime.HasValue)
            {
                string endTime = endDateTime.Value.ToString("yyyy-dd-MM HH:mm:ss");
                // The format has no fractional seconds, so both bounds are cut to whole seconds.
                addToQuery.Add(dateTimeColumn + " <= '" + endTime + "'");
            }

            if (addToQuery.Count > 0)
            {
                // Example with both bounds: " and (col >= '...' and col <= '...')". With only one
                // bound, the parentheses hold that single test.
                datetimeCheck =  " " + selectPrefix + " ("+ String.Join(" and ", addToQuery)+")";
            }

            return datetimeCheck;
        }
    }
}
