/*
 * Describes the tblEvent table as an in-memory DataSet and derives a SELECT statement from that
 * description. fktGetTableDef fills three tables by name: Tab with the single table row, Col with
 * nineteen column rows and Ref with eleven foreign-key rows, each tied to the Tab row through
 * Tables_ID. Both query methods call fktGetTableDef afresh, copy the ColumnName values in order
 * without repeats, and join them behind the tblEvent prefix. The returned text has no where
 * clause. The static fields beside the methods give callers the referenced tables and the
 * placeholder name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Drawing.Text;

namespace renviNo
{
    /// <summary>
    /// Every member is static, so the public fields are shared by all callers in the process. A
    /// change to one of them, such as adding to eeListReferenceTables, is seen everywhere.
    /// </summary>
    public static class chk_tblEvent
    {
        /// <summary>
        /// Returns a select list of every defined column, each qualified with tblEvent, followed by
        /// the from clause. No filter is appended, so running the text reads all rows of tblEvent.
        /// </summary>
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblEvent.fktGetTableDef();

            // The star is the fallback for a definition without a Col table; in that case the
            // result is "Select tblEvent.* from tblEvent ".
            List<string> liCol = new List<string>()   {  "*" };

            if (dsT.Tables.Contains("Col"))
            {
                // Once Col exists the star is dropped, so an empty Col table would produce "Select
                // tblEvent. from tblEvent " with no column name.
                liCol = new List<string>();

                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++)
                {
                    String col = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    // The Contains check keeps only the first occurrence of a repeated name and
                    // preserves definition order, so the select list follows the order of the Col
                    // rows.
                    if (!liCol.Contains(col)) liCol.Add(col);
                }
            }

            // The literal supplies the prefix for the first column and the separator supplies it
            // for each later one. With the rows below this gives "Select tblEvent.ID_Event,
            // tblEvent.AufGw_ID, ... , tblEvent.WeSta_ID_Ursache", nineteen columns in all.
            mySql = "Select tblEvent." + String.Join(", tblEvent.", liCol);
            mySql = mySql ?? "";
            
            // The spaces around the from clause keep it apart from the last column name and from
            // any text a caller appends.
            mySql += " from tblEvent ";
            
            mySql = mySql ?? "";
            


            return mySql;
        }

        /// <summary>
        /// Builds its text with the same steps as fktGetSqlQuery, so for tblEvent both methods
        /// return identical strings. A change to one has to be mirrored in the other to keep them
        /// alike.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String mySql = "";

            DataSet dsT = chk_tblEvent.fktGetTableDef();



            List<string> liCol = new List<string>()   {  "*" };


            if (dsT.Tables.Contains("Col"))
            {
                liCol = new List<string>();

                for (int i = 0; i < dsT.Tables["Col"].Rows.Count; i++)
                {
                    String col = dsT.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!liCol.Contains(col)) liCol.Add(col);
                }
            }

            mySql = "Select tblEvent." + String.Join(", tblEvent.", liCol);
            mySql = mySql ?? "";
            
            mySql += " from tblEvent ";
            
            mySql = mySql ?? "";
            return mySql;
        }


        /// <summary>
        /// Tables this one references; it matches the RefTableName values below.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<string>() { "tblPerso", "tblFirma", "tblBimGwerk", "tblWebStatu", "tblAuftrGwerk", "tblPNHir" };
        /// <summary>
        /// Name of the SQL parameter used by AufGw_ID filters; a caller running a query that
        /// contains it must bind a value under exactly this name.
        /// </summary>
        public static String eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both description fields start as null and nothing in this class assigns them.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Builds a new DataSet on every call, so callers may change the result without affecting
        /// later calls or the query methods. Nothing is read from a database; the content comes
        /// entirely from the assignments below.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // Every table and column below is reached by name, so this DataSet must already define
            // Tab, Col and Ref with those columns. A missing one makes the method throw at run
            // time.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow drT = ds.Tables["Tab"].NewRow();
            // The Tab row is added first, and its ID_Tables value is then copied into each Col and
            // Ref row; that is how those rows point back to this table.
            drT["TableName"] = "tblEvent"; ds.Tables["Tab"].Rows.Add(drT);



            DataRow drC = ds.Tables["Col"].NewRow();
            // ID_Event is the only column with isPK and PKname set, so the key is this one column.
            // Flags are stored as text such as TRUE and FALSE, and fields a row leaves unset keep
            // the Col table's defaults.
            drC["ColumnName"] = "ID_Event"; drC["isPK"] = "TRUE";         drC["PKname"] = "PK_tblEvent";            drC["ColumnType"] = "UNIQUEIDENTIFIER";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "AufGw_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Datum";         drC["ColumnType"] = "SMALLDATETIME";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Thema";         drC["ColumnType"] = "VARCHAR";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = -1;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "WeSta_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "BGwrk_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Firma_ID_Verursacher";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Firma_ID_Subverursacher";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Firma_ID_Lieferant";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Firma_ID_SubLieferant";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            // ClaimIn and ClaimOut are the only columns that set DefaultValue; the text is stored
            // as written, parentheses included.
            drC["ColumnName"] = "ClaimIn";         drC["ColumnType"] = "BIT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "FALSE";         drC["DefaultValue"] = "((0))"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "ClaimOut";         drC["ColumnType"] = "BIT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "FALSE";         drC["DefaultValue"] = "((0))"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Perso_ID_Verantw";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Perso_ID_Ersteller";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Datum_Begin";         drC["ColumnType"] = "SMALLDATETIME";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Datum_End";         drC["ColumnType"] = "SMALLDATETIME";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 0;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "PNHir_ID";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "TRUE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "Nummer";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "FALSE"; ds.Tables["Col"].Rows.Add(drC);
            drC = ds.Tables["Col"].NewRow();
            drC["ColumnName"] = "WeSta_ID_Ursache";         drC["ColumnType"] = "INT";         drC["Tables_ID"] = drT["ID_Tables"];         drC["ColumnLength"] = 10;         drC["isNullable"] = "true"; ds.Tables["Col"].Rows.Add(drC);

            // Each Ref row names a local column, the table and column it points to, and the
            // constraint name. Every ColumnName used here also appears among the Col rows above.
            DataRow drR = ds.Tables["Ref"].NewRow();
            // tblPerso appears twice and tblFirma four times, so the eleven Ref rows name six
            // distinct tables, the same six listed in eeListReferenceTables.
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblPerso_tblEvent1";         drR["ColumnName"] = "Perso_ID_Ersteller";         drR["RefTableName"] = "tblPerso";        drR["RefColumnName"] = "ID_Perso"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblPerso_tblEvent";         drR["ColumnName"] = "Perso_ID_Verantw";         drR["RefTableName"] = "tblPerso";        drR["RefColumnName"] = "ID_Perso"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblFirma_tblEvent";         drR["ColumnName"] = "Firma_ID_Verursacher";         drR["RefTableName"] = "tblFirma";        drR["RefColumnName"] = "ID_Firma"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK__tblEvent__Firma___5A2FCC3E";         drR["ColumnName"] = "Firma_ID_Subverursacher";         drR["RefTableName"] = "tblFirma";        drR["RefColumnName"] = "ID_Firma"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK__tblEvent__Firma___6B2914FF";         drR["ColumnName"] = "Firma_ID_Lieferant";         drR["RefTableName"] = "tblFirma";        drR["RefColumnName"] = "ID_Firma"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK__tblEvent__Firma___5C1814B0";         drR["ColumnName"] = "Firma_ID_SubLieferant";         drR["RefTableName"] = "tblFirma";        drR["RefColumnName"] = "ID_Firma"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblBimGwerk_tblEvent";         drR["ColumnName"] = "BGwrk_ID";         drR["RefTableName"] = "tblBimGwerk";        drR["RefColumnName"] = "ID_BGwrk"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            // WeSta_ID here and WeSta_ID_Ursache in the last row both point at
            // tblWebStatu.ID_WeSta through separate constraints.
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblWebStatu_tblEvent";         drR["ColumnName"] = "WeSta_ID";         drR["RefTableName"] = "tblWebStatu";        drR["RefColumnName"] = "ID_WeSta"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblAuftrGwerk_tblEvent";         drR["ColumnName"] = "AufGw_ID";         drR["RefTableName"] = "tblAuftrGwerk";        drR["RefColumnName"] = "ID_AufGw"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK_tblPNHir_tblEvent";         drR["ColumnName"] = "PNHir_ID";         drR["RefTableName"] = "tblPNHir";        drR["RefColumnName"] = "ID_PNHir"; ds.Tables["Ref"].Rows.Add(drR);
            drR = ds.Tables["Ref"].NewRow();
            drR["Tables_ID"] = drT["ID_Tables"];         drR["ConstraintName"] = "FK__tblEvent__WeSta___05DD0B3B";         drR["ColumnName"] = "WeSta_ID_Ursache";         drR["RefTableName"] = "tblWebStatu";        drR["RefColumnName"] = "ID_WeSta"; ds.Tables["Ref"].Rows.Add(drR);


            return ds;
        }


    }
}
