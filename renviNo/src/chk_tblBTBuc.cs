/*
 * Holds the definition of table tblBTBuc as DataSet rows and derives a SELECT statement from it.
 * fktGetTableDef creates a new zClassDsEmptyTableDef and adds a Tab row naming the table, eleven
 * Col rows and five Ref rows. The query methods rebuild that DataSet on each call and keep only
 * the ColumnName values, in insertion order. The key is a UNIQUEIDENTIFIER, and three columns
 * carry DefaultValue expressions. The class chk_tblBTBucData refers to this table's ID_BTBuc
 * through its BTBuc_ID column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using renviNo;

namespace renviNo
{
    public static class chk_tblBTBuc
    {
        /// <summary>
        /// Joins the distinct ColumnName values with ", tblBTBuc." and puts "tblBTBuc." before the
        /// first. For the eleven columns below this gives "Select tblBTBuc.ID_BTBuc,
        /// tblBTBuc.Bezeichnung, ..., tblBTBuc.rowguid from tblBTBuc ". Names go out unquoted,
        /// including Vorläufig with its non-ASCII letter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param=null)
        {
            string sqlQuery = "";

            System.Data.DataSet ds = chk_tblBTBuc.fktGetTableDef();


            // Used only if the DataSet has no Col table; the statement then selects tblBTBuc.*.
            List<string> lstCols = new List<string>() { "*" };

            if (ds.Tables.Contains("Col"))
            {
                lstCols = new List<string>();

                for (int row = 0; row < ds.Tables["Col"].Rows.Count; row++)
                {
                    var curColumnName = ds.Tables["Col"].Rows[row]["ColumnName"].ToString();

                    // Skips a name already listed, so a Col row added twice yields one select item
                    // at its first position.
                    if (!lstCols.Contains(curColumnName))
                    {
                        lstCols.Add(curColumnName);
                    }
                }
            }


            sqlQuery = "Select tblBTBuc." + string.Join(", tblBTBuc.", lstCols);
            sqlQuery = sqlQuery ?? "";

            // The FROM clause names the table with no alias and ends with a space.
            sqlQuery += " from tblBTBuc ";
            sqlQuery = sqlQuery ?? "";
           
            return sqlQuery;
        }


        /// <summary>
        /// Produces the same text by the same steps as fktGetSqlQuery. Editing one method does not
        /// change the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";



            var ds = chk_tblBTBuc.fktGetTableDef();


            List<string> lstCols = new List<string>() { "*" };

            if (ds.Tables.Contains("Col"))
            {
                lstCols = new List<string>();

                for (int row = 0; row < ds.Tables["Col"].Rows.Count; row++)
                {
                    var curColumnName = ds.Tables["Col"].Rows[row]["ColumnName"].ToString();

                    if (!lstCols.Contains(curColumnName))
                    {
                        lstCols.Add(curColumnName);
                    }
                }
            }


            sqlQuery = "Select tblBTBuc." + string.Join(", tblBTBuc.", lstCols);
            sqlQuery = sqlQuery ?? "";

            sqlQuery += " from tblBTBuc ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }



        /// <summary>
        /// Each call allocates and fills a new DataSet and nothing is cached, so both query methods
        /// pay this cost every time they run.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables must exist in this DataSet. A missing one comes back as
            // null from the indexer, and the following NewRow call throws.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            
            

            
            System.Data.DataRow drTable;
            
            drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblBTBuc";


            
            // The Tab row is added before the columns, so each later row copies ID_Tables from a
            // row already in the Tab table.
            ds.Tables["Tab"].Rows.Add(drTable);
            
            System.Data.DataRow drColumn;
            System.Data.DataRow drRef;
            
            
            
            
            
            

            
            // Key column, stored as a UNIQUEIDENTIFIER with ColumnLength 0. Its flags here are the
            // upper-case strings "TRUE" and "FALSE".
            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "ID_BTBuc";

            drColumn["isPK"] = "TRUE";

            drColumn["PKname"] = "PK_tblBTBuc";

            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            // In this table, types without a length (UNIQUEIDENTIFIER, DATE and BIT) record
            // ColumnLength 0, while INT columns record 10.
            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Bezeichnung";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 100;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            // Revision is a non-nullable VARCHAR of length 2. Its default "('00')" is kept as SQL
            // expression text, parentheses included.
            drColumn["ColumnName"] = "Revision";

            drColumn["ColumnType"] = "VARCHAR";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 2;

            drColumn["isNullable"] = "FALSE";

            drColumn["DefaultValue"] = "('00')";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "AufGw_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Adres_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "TRUE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Perso_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "DVCon_ID";

            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "TRUE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Datum";

            drColumn["ColumnType"] = "DATE";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            // Vorläufig is a non-nullable BIT whose default is the expression "((0))".
            drColumn["ColumnName"] = "Vorläufig";

            drColumn["ColumnType"] = "BIT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "FALSE";

            drColumn["DefaultValue"] = "((0))";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "Firma_ID";

            drColumn["ColumnType"] = "INT";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 10;

            drColumn["isNullable"] = "TRUE";

            ds.Tables["Col"].Rows.Add(drColumn);

            drColumn = ds.Tables["Col"].NewRow();
            
            drColumn["ColumnName"] = "rowguid";

            drColumn["ColumnType"] = "UNIQUEIDENTIFIER";

            drColumn["Tables_ID"] = drTable["ID_Tables"];

            drColumn["ColumnLength"] = 0;

            drColumn["isNullable"] = "False";

            // newsequentialid() is the SQL Server function that supplies a new GUID when a row is
            // inserted without one.
            drColumn["DefaultValue"] = "(newsequentialid())"; 

            ds.Tables["Col"].Rows.Add(drColumn);

             

            
             
            // There is one Ref row per foreign key: ColumnName is the local column, and
            // RefTableName and RefColumnName name the target key. Of the referencing columns,
            // DVCon_ID, Adres_ID and Firma_ID are marked nullable, while Perso_ID and AufGw_ID are
            // not.
            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblBTBuc_tblDvCon";

            drRef["ColumnName"] = "DVCon_ID";

            drRef["RefTableName"] = "tblDvCon";

            drRef["RefColumnName"] = "ID_DvCon";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblBTBuc_tblPerso";

            drRef["ColumnName"] = "Perso_ID";

            drRef["RefTableName"] = "tblPerso";

            drRef["RefColumnName"] = "ID_Perso";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblBTBuc_tblFirma";

            drRef["ColumnName"] = "Firma_ID";

            drRef["RefTableName"] = "tblFirma";

            drRef["RefColumnName"] = "ID_Firma";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            drRef["ConstraintName"] = "FK_tblBTBuc_tblAdres";

            drRef["ColumnName"] = "Adres_ID";

            drRef["RefTableName"] = "tblAdres";

            drRef["RefColumnName"] = "ID_Adres";

            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();

            drRef["Tables_ID"] = drTable["ID_Tables"];

            // AufGw_ID links to tblAuftrGwerk.ID_AufGw, the same target tblArchvFoldr uses for its
            // own AufGw_ID.
            drRef["ConstraintName"] = "FK_tblBTBuc_tblAuftrGwerk";

            drRef["ColumnName"] = "AufGw_ID";

            drRef["RefTableName"] = "tblAuftrGwerk";

            drRef["RefColumnName"] = "ID_AufGw";

            ds.Tables["Ref"].Rows.Add(drRef);




            return ds;
        }


        /// <summary>
        /// Liste der indirekt abhängigen "übergeordneten" Tabellen.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblPerso", "tblAdres", "tblAuftrGwerk" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// This field and the next start as null, so readers have to handle null unless something
        /// sets them first.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
