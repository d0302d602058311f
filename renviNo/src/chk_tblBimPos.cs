/*
 * Describes the table tblBimPos, with 18 columns and three foreign keys, as DataSet rows and
 * builds from it a SELECT that also fetches a name from tblHobInStu. fktGetTableDef fills a fresh
 * DataSet with one "Tab" row, the "Col" rows and three "Ref" rows. The query methods call it,
 * qualify every ColumnName with tblBimPos and add the tblHobInStu join. By default they also
 * restrict the rows to one AufGw_ID through a placeholder. The caller must bind that placeholder's
 * value, since the SQL text holds only its name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblBimPos
    {
        /// <summary>
        /// Lists the same three tables that the three Ref rows in fktGetTableDef point to:
        /// tblHobInStu through HInSt_ID, tblAuftrGwerk through AufGw_ID and tblBimBauTe through
        /// tblBimBauTe_ID.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblHobInStu", "tblAuftrGwerk", "tblBimBauTe" };
        /// <summary>
        /// Appended at the end of the where clause as literal text. No value is put in its place
        /// here, so the command that runs the query must supply a parameter with this exact name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string stReturn = "";
            DataSet dsDef = fktGetTableDef();

            //Now get names of columns from table definition
            List<string> listQueryColumns = new List<string> { "*" };
            // A DataSet without a "Col" table would leave the "*" entry in place, and the select
            // list would start with tblBimPos.*.
            if (dsDef.Tables.Contains("Col")) //is alway true
            {
                listQueryColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string stColumnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A column name already in the list is not added again, so a repeated
                    // definition row cannot duplicate a select item.
                    if (!listQueryColumns.Contains(stColumnName)) listQueryColumns.Add(stColumnName);
                }
            }
            // The joined name is appended after the table's own columns but before " from",
            // because a select item placed after FROM is not valid SQL. It appears in results
            // under the alias InStuName.
            stReturn = "Select tblBimPos." + String.Join(", tblBimPos.", listQueryColumns);

            //->Join Table
            stReturn += "  ,tblHobInStu.Bez as InStuName";
            //<-Join Table
            stReturn += " from tblBimPos ";

            //->Join Table
            stReturn += "  left outer join tblHobInStu on ID_HInSt = HInSt_ID ";
            //<-Join Table
            if (addAufGwWhere) stReturn += " where tblBimPos.AufGw_ID = " + eeAufGwPlaceholder;
            // The left outer join keeps every tblBimPos row, so a row whose HInSt_ID is null or
            // has no match in tblHobInStu still comes back, with InStuName null. With
            // addAufGwWhere false the string ends after the join and returns rows of every
            // AufGw_ID.
            return stReturn;
        }

        /// <summary>
        /// Builds the same string as fktGetSqlQuery for the same arguments, including the join and
        /// the optional where clause.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string stReturn = "";
            DataSet dsDef = fktGetTableDef();

            //Now get names of columns from table definition
            List<string> listQueryColumns = new List<string> { "*" };
            if (dsDef.Tables.Contains("Col")) //is alway true
            {
                listQueryColumns = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    string stColumnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listQueryColumns.Contains(stColumnName)) listQueryColumns.Add(stColumnName);
                }
            }
            stReturn = "Select tblBimPos." + String.Join(", tblBimPos.", listQueryColumns);

            //->Join Table
            stReturn += "  ,tblHobInStu.Bez as InStuName";
            //<-Join Table
            stReturn += " from tblBimPos ";

            //->Join Table
            stReturn += "  left outer join tblHobInStu on ID_HInSt = HInSt_ID ";
            //<-Join Table
            if (addAufGwWhere) stReturn += " where tblBimPos.AufGw_ID = " + eeAufGwPlaceholder;
            return stReturn;
        }

        /// <summary>
        /// The definition lists 18 columns, in the order the select list uses them, and three
        /// references. The query builders read only ColumnName, so the types, lengths, nullability
        /// and defaults here change no SQL generated in this class.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The new zClassDsEmptyTableDef already holds the "Tab", "Col" and "Ref" tables
            // indexed below, since none of them is created here.
            DataSet dsBuildIn = new zClassDsEmptyTableDef();

            DataRow drNew = dsBuildIn.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblBimPos";
            dsBuildIn.Tables["Tab"].Rows.Add(drNew);

            DataRow drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "ID_tblBimPos";
            drColumn["isPK"] = "True";
            drColumn["PKname"] = "PK_tblBimPos";
            drColumn["ColumnType"] = "INT";
            // Tables_ID copies the table row's ID_Tables on every column and reference row, tying
            // them all to the one tblBimPos entry.
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            // The key column alone carries a start value and a step of 1 for generated keys, plus
            // the primary key name PK_tblBimPos.
            drColumn["AutoIncStart"] = 920000000;
            drColumn["AutoInc"] = 1;

            dsBuildIn.Tables["Col"].Rows.Add(drColumn);

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Codetext";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "True";
            // DefaultValue is stored as the text "(NULL)". Every nullable column below sets it
            // except HInSt_ID, which is nullable but has no default.
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 200 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Objectname";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Text1";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 500;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 500 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Unit";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Elementnumber";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Quantity";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Bezeichnung";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "RaumFunktion";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Schichtnummer";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: INT 10 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Allright_BauteilID";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            // Allright_BauteilID is one of three columns marked not nullable, with the key and
            // AufGw_ID. Unlike the nullable ones, it gets no DefaultValue.
            drColumn["isNullable"] = "False";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal(Nil)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Topology";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 200 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Unitprice";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 50;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 50 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Abmessungen";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            // Length 0 is kept as given; in every other respect Abmessungen matches the other
            // nullable VARCHAR columns.
            drColumn["ColumnLength"] = 0;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 0 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            drColumn["ColumnName"] = "Brieftext";
            drColumn["ColumnType"] = "VARCHAR";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 200;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: VARCHAR 200 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            // tblBimBauTe_ID is nullable and points to ID_tblBimBauTe in tblBimBauTe through the
            // BimBauTe_tblBimPos reference, although the query does not join that table.
            drColumn["ColumnName"] = "tblBimBauTe_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            drColumn["DefaultValue"] = "(NULL)";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: INT 10 , PK=False, NN=False, DefVal=(NULL)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            // AufGw_ID is the column the optional where clause compares with the placeholder, and
            // it references ID_AufGw in tblAuftrGwerk. It is not nullable.
            drColumn["ColumnName"] = "AufGw_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "False";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: INT 10 , PK=False, NN=False, DefVal(Nil)

            //add column definition
            drColumn = dsBuildIn.Tables["Col"].NewRow();
            // HInSt_ID is the column the left outer join matches against ID_HInSt. Because it is
            // nullable, a row can have no tblHobInStu entry at all.
            drColumn["ColumnName"] = "HInSt_ID";
            drColumn["ColumnType"] = "INT";
            drColumn["Tables_ID"] = drNew["ID_Tables"];
            drColumn["ColumnLength"] = 10;
            drColumn["isNullable"] = "True";
            dsBuildIn.Tables["Col"].Rows.Add(drColumn);
            //type: INT 10 , PK=False, NN=False, DefVal(Nil)

            //add reference FK_tblBimPos_tblHobInStu
            DataRow drRef = dsBuildIn.Tables["Ref"].NewRow();
            // This reference describes the same link the query's join uses, from HInSt_ID to
            // ID_HInSt in tblHobInStu.
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBimPos_tblHobInStu";
            drRef["ColumnName"] = "HInSt_ID";
            drRef["RefTableName"] = "tblHobInStu";
            drRef["RefColumnName"] = "ID_HInSt";
            dsBuildIn.Tables["Ref"].Rows.Add(drRef);

            //add reference AufGw_tblBimPos
            drRef = dsBuildIn.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            // Constraint names are stored exactly as written; this one and BimBauTe_tblBimPos do
            // not carry the FK_ prefix of the first.
            drRef["ConstraintName"] = "AufGw_tblBimPos";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsBuildIn.Tables["Ref"].Rows.Add(drRef);

            //add reference BimBauTe_tblBimPos
            drRef = dsBuildIn.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "BimBauTe_tblBimPos";
            drRef["ColumnName"] = "tblBimBauTe_ID";
            drRef["RefTableName"] = "tblBimBauTe";
            drRef["RefColumnName"] = "ID_tblBimBauTe";
            dsBuildIn.Tables["Ref"].Rows.Add(drRef);

            // The caller gets the filled DataSet. The query methods build a new one on each call
            // and keep no reference after reading the column names.
            return dsBuildIn;
        }

        //This are not required as the definition is build in
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
