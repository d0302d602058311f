/*
 * Five static classes each describe one database table (tblPrPer, tblPStAn, tblPStPo, tblPStTp,
 * tblPTyFi) and build SELECT text for it. In every class, fktGetTableDef fills a new
 * zClassDsEmptyTableDef with one Tab row for the table, one Col row per column and one Ref row per
 * foreign key. Both query methods call fktGetTableDef afresh on each call and turn its Col rows
 * into the select list. They then append joins and, depending on class and flags, a WHERE on the
 * @AufGwID marker. Nothing is executed here: callers get SQL text and must supply a value for any
 * marker it contains.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Describes tblPrPer: its query joins person, protocol and company data, and can filter either
    /// by one protocol id or by the AufGw placeholder.
    /// </summary>
    public static class chk_tblPrPer
    {
        /// <summary>
        /// Builds the select list from fktGetTableDef, adds person and company columns through
        /// three left outer joins, then picks at most one WHERE clause. A non-null param.Data_ID
        /// wins over addAufGwWhere, and with neither the query is returned unfiltered.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Both stay null when param is null, so the protocol-id branch further down is skipped
            // and only addAufGwWhere decides the filter.
            object data_ID = null;
            string dataIDTyp = null;
            if (param != null)
            {
                data_ID = param.Data_ID;
                dataIDTyp = param.DataIdTyp;
            }            // get column definition    
            // A new DataSet is built on every call, so the column list always follows the
            // definitions hard-coded in fktGetTableDef.
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            // If the definition has no "Col" table, cols keeps its single "*" entry and the select
            // list becomes "tblPrPer.*".
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each column name in definition order, so a
                    // name defined twice is selected only once.
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            // With the seven columns defined below this yields "Select tblPrPer.ID_PrPer,
            // tblPrPer.Proto_ID, tblPrPer.Perso_ID, tblPrPer.Beschreibung, tblPrPer.anwesend,
            // tblPrPer.admin, tblPrPer.Datum".
            string baseSql = "Select tblPrPer." + string.Join(", tblPrPer.", cols);
            // For Name 'A' and Vorname 'B' the Person column reads 'A, B'. When no tblPerso row
            // matches, both parts are NULL and so is Person.
            baseSql += " ,tblFirma.Name as Firma ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            // The correlated subquery returns at most one address per row, so persons with several
            // tblPersoEmail rows do not multiply the result. Email is NULL when the person has
            // none.
            baseSql += " ,tblPerso.Kürzel as PersonKZ, tblFirma.FirmaKuerzel as FirmaKZ, tblPerso.Telefon1, tblPerso.Telefon2  ,(select Top 1 Email from tblPersoEmail where ID_Perso = tblPersoEmail.Perso_ID) as Email ";
            baseSql += " from tblPrPer ";
            // Left outer joins keep every tblPrPer row even when the person, protocol or company
            // is missing; the joined columns then come back NULL.
            baseSql += "left outer join tblPerso on ID_Perso = Perso_ID ";
            baseSql += " left outer join tblProto on ID_Proto = Proto_ID ";
            // Firma_ID is not among tblPrPer's defined columns, so this join condition has to
            // resolve against a column of one of the tables joined before it.
            baseSql += " left outer join tblFirma on ID_Firma = Firma_ID ";

            // The id is written as a quoted literal with each single quote doubled: 5 becomes
            // where ID_Proto = '5', and a value 1'2 becomes '1''2'. In this branch addAufGwWhere
            // has no effect.
            if (data_ID != null)
                baseSql += $" where ID_Proto = '{data_ID.ToString().Replace("'", "''")}'";
            else if (addAufGwWhere)
            {
                // Because the filter tests a column of the left-joined tblProto, rows with no
                // matching protocol have NULL there and are dropped, which makes this behave like
                // an inner join on tblProto.
                baseSql = $"{baseSql} where tblProto.AufGw_ID = {eeAufGwPlaceholder}";
            }    //returning query string
            return baseSql;
        }
        /// <summary>
        /// Produces the same columns and joins as fktGetSqlQuery. It always ends with the AufGw
        /// filter, whatever addAufGwWhere and param hold.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            string baseSql = "Select tblPrPer." + string.Join(", tblPrPer.", cols);
            baseSql += " ,tblFirma.Name as Firma ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            baseSql += " ,tblPerso.Kürzel as PersonKZ, tblFirma.FirmaKuerzel as FirmaKZ, tblPerso.Telefon1, tblPerso.Telefon2  ,(select Top 1 Email from tblPersoEmail where ID_Perso = tblPersoEmail.Perso_ID) as Email ";
            baseSql += " from tblPrPer ";
            baseSql += "left outer join tblPerso on ID_Perso = Perso_ID ";
            baseSql += " left outer join tblProto on ID_Proto = Proto_ID ";
            baseSql += " left outer join tblFirma on ID_Firma = Firma_ID ";
            baseSql = $"{baseSql} where tblProto.AufGw_ID = {eeAufGwPlaceholder}";            //returning query string
            return baseSql;
        }
        /// <summary>
        /// Returns a new DataSet describing tblPrPer: one Tab row, seven Col rows and two Ref rows.
        /// The query methods only read the ColumnName values of the Col rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabDef;
            DataRow colDef;
            DataRow refDef;
            // The Tab row is added first. Every Col and Ref row below copies its ID_Tables value
            // into Tables_ID, and that is how they are tied to this table row.
            tabDef = ds.Tables["Tab"].NewRow();
            tabDef["TableName"] = "tblPrPer";
            ds.Tables["Tab"].Rows.Add(tabDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "ID_PrPer";
            // Flags such as isPK and isNullable are stored as the strings "True"/"False", not as
            // bool values.
            colDef["isPK"] = "True";
            colDef["PKname"] = "PK_tblPrPer";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            // Only the key column gets AutoIncStart and AutoInc. With start 124000000 and step 1
            // the values run 124000000, 124000001 and so on.
            colDef["AutoIncStart"] = 124000000;
            colDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Proto_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Perso_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            // Beschreibung is the only VARCHAR here and is marked nullable. Its ColumnLength is 0,
            // like the BIT and SMALLDATETIME columns.
            colDef["ColumnName"] = "Beschreibung";
            colDef["ColumnType"] = "VARCHAR";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 0;
            colDef["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "anwesend";
            colDef["ColumnType"] = "BIT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 0;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "admin";
            colDef["ColumnType"] = "BIT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 0;
            colDef["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Datum";
            colDef["ColumnType"] = "SMALLDATETIME";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 0;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            // Each Ref row names the constraint, the local column and the referenced table and
            // column. Here Proto_ID points at tblProto.ID_Proto.
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPrPer_tblProto";
            refDef["ColumnName"] = "Proto_ID";
            refDef["RefTableName"] = "tblProto";
            refDef["RefColumnName"] = "ID_Proto";
            ds.Tables["Ref"].Rows.Add(refDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPrPer_tblPerso";
            refDef["ColumnName"] = "Perso_ID";
            refDef["RefTableName"] = "tblPerso";
            refDef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(refDef);
            return ds;
        }
        /// <summary>
        /// Holds the RefTableName values of the Ref rows above, in the same order. Adding or
        /// removing a Ref row in fktGetTableDef needs the same change here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblProto", "tblPerso" };
        public static string eeTableNameUserDescription = "Personen zu Protokoll";
        /// <summary>
        /// Being a static field rather than a const, it is read each time a query is built, so
        /// changing it at run time changes the marker written into later queries.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeColumnDefinition = null;
    }
}
namespace renviNo
{
    /// <summary>
    /// Describes tblPStAn and builds queries that reach the AufGw filter only through inner joins
    /// over tblPAnot, tblPdfFl and tblPdfFo.
    /// </summary>
    public static class chk_tblPStAn
    {
        /// <summary>
        /// Same pattern as the other classes, but it brackets every column name, uses only inner
        /// joins and applies the AufGw filter when addAufGwWhere is true. The param argument is not
        /// read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // init baseSql for NS
            string baseSql = "";            // get column definition    
            // The column list comes from this class's own fktGetTableDef, so the four columns
            // defined there are selected in that order.
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            // Brackets each name, giving "Select tblPStAn.[ID_PStAn], tblPStAn.[PAnot_ID],
            // tblPStAn.[Description], tblPStAn.[Order]". The brackets let the reserved word Order
            // be used as a column name.
            baseSql = "Select tblPStAn.[" + string.Join("], tblPStAn.[", cols) + "]";
            baseSql = baseSql ?? string.Empty;
            baseSql += " from tblPStAn ";
            // Inner joins drop any tblPStAn row whose chain to tblPAnot, tblPdfFl and tblPdfFo is
            // incomplete, so such rows never appear in the result.
            baseSql += " inner join tblPAnot on ID_PAnot = PAnot_ID ";
            baseSql += " inner join tblPdfFl on ID_PdfFl = PdfFl_ID ";
            baseSql += " inner join tblPdfFo on ID_PdfFo = PdfFo_ID ";
            // AufGw_ID is not one of tblPStAn's defined columns, so the unqualified name resolves
            // against one of the joined tables. Without the joins above, this filter would have
            // nothing to refer to.
            if (addAufGwWhere)
                baseSql = $"{baseSql} where AufGw_ID = {eeAufGwPlaceholder}";    //returning query string
            return baseSql;
        }
        /// <summary>
        /// Returns only the bracketed column list from tblPStAn, with no joins and no WHERE,
        /// whatever addAufGwWhere and param hold.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // get column definition    
            string baseSql = "";
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            baseSql = "Select tblPStAn.[" + string.Join("], tblPStAn.[", cols) + "]";
            baseSql = baseSql ?? string.Empty;
            baseSql += " from tblPStAn ";
            baseSql = baseSql ?? string.Empty;
            return baseSql;
        }
        /// <summary>
        /// Returns a new DataSet describing tblPStAn: one Tab row, four Col rows and one Ref row to
        /// tblPAnot.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabDef;
            DataRow colDef;
            DataRow refDef;
            tabDef = ds.Tables["Tab"].NewRow();
            tabDef["TableName"] = "tblPStAn";
            ds.Tables["Tab"].Rows.Add(tabDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "ID_PStAn";
            colDef["isPK"] = "True";
            colDef["PKname"] = "PK_tblPStAn";
            colDef["ColumnType"] = "INT";
            // Tables_ID copies the Tab row's ID_Tables, linking this column to the table row added
            // just above.
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            // Key values start at 600000000 and increase by 1.
            colDef["AutoIncStart"] = 600000000;
            colDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "PAnot_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            // Description is a VARCHAR of length 50 that is not nullable, unlike Beschreibung in
            // tblPrPer.
            colDef["ColumnName"] = "Description";
            colDef["ColumnType"] = "VARCHAR";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 50;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            // The column is literally named Order. This is why the query methods of this class
            // wrap every name in brackets.
            colDef["ColumnName"] = "Order";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            // The single Ref row matches the single entry in eeListReferenceTables.
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPStAn_tblPAnot";
            refDef["ColumnName"] = "PAnot_ID";
            refDef["RefTableName"] = "tblPAnot";
            refDef["RefColumnName"] = "ID_PAnot";
            ds.Tables["Ref"].Rows.Add(refDef);
            return ds;
        }
        /// <summary>
        /// Mirrors the RefTableName values of the Ref rows in fktGetTableDef and must be kept in
        /// step with them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPAnot" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// No user-facing description is set for this table; it stays null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
namespace renviNo
{
    /// <summary>
    /// Describes tblPStPo, a table with position and size columns that references both tblPdfFl and
    /// tblPStAn.
    /// </summary>
    public static class chk_tblPStPo
    {
        /// <summary>
        /// Builds the select list from fktGetTableDef, inner joins tblPdfFl and tblPdfFo, and
        /// filters on the AufGw placeholder when addAufGwWhere is true. The param argument is not
        /// read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // init baseSql for NS
            string baseSql = "";            // get column definition    
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            // Names are not bracketed here. This gives "Select tblPStPo.ID_PStPo,
            // tblPStPo.PdfFl_ID, tblPStPo.PStAn_ID, tblPStPo.XPos, tblPStPo.YPos, tblPStPo.Width,
            // tblPStPo.Height".
            baseSql = "Select tblPStPo." + string.Join(", tblPStPo.", cols);
            baseSql = baseSql ?? string.Empty;
            baseSql += " from tblPStPo ";
            baseSql += " inner join tblPdfFl on ID_PdfFl = PdfFl_ID ";
            // PdfFo_ID is not a defined column of tblPStPo, so this second join resolves through a
            // column of tblPdfFl. Rows without a match in either table are dropped.
            baseSql += " inner join tblPdfFo on ID_PdfFo = PdfFo_ID ";
            // The unqualified AufGw_ID resolves against the joined tables, because tblPStPo
            // defines no such column.
            if (addAufGwWhere)
                baseSql = $"{baseSql} where AufGw_ID = {eeAufGwPlaceholder}";    //returning query string
            return baseSql;
        }
        /// <summary>
        /// Returns only tblPStPo's own columns from tblPStPo, with no joins and no WHERE,
        /// regardless of the arguments.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // get column definition    
            string baseSql = "";
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            baseSql = "Select tblPStPo." + string.Join(", tblPStPo.", cols);
            baseSql = baseSql ?? string.Empty;
            baseSql += " from tblPStPo ";
            baseSql = baseSql ?? string.Empty;
            return baseSql;
        }
        /// <summary>
        /// Returns a new DataSet describing tblPStPo: one Tab row, seven Col rows and two Ref rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabDef;
            DataRow colDef;
            DataRow refDef;
            tabDef = ds.Tables["Tab"].NewRow();
            tabDef["TableName"] = "tblPStPo";
            ds.Tables["Tab"].Rows.Add(tabDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "ID_PStPo";
            colDef["isPK"] = "True";
            colDef["PKname"] = "PK_tblPStPo";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            // Key values start at 700000000 and step by 1.
            colDef["AutoIncStart"] = 700000000;
            colDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "PdfFl_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            // PStAn_ID points at the key of tblPStAn, the table described by chk_tblPStAn above.
            colDef["ColumnName"] = "PStAn_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            // XPos, YPos, Width and Height are all non-nullable INT columns of length 10.
            colDef["ColumnName"] = "XPos";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "YPos";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Width";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Height";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            // There are two Ref rows, one per foreign key column, in the same order as
            // eeListReferenceTables.
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPStPo_tblPdfFl";
            refDef["ColumnName"] = "PdfFl_ID";
            refDef["RefTableName"] = "tblPdfFl";
            refDef["RefColumnName"] = "ID_PdfFl";
            ds.Tables["Ref"].Rows.Add(refDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPStPo_tblPStAn";
            refDef["ColumnName"] = "PStAn_ID";
            refDef["RefTableName"] = "tblPStAn";
            refDef["RefColumnName"] = "ID_PStAn";
            ds.Tables["Ref"].Rows.Add(refDef);
            return ds;
        }
        /// <summary>
        /// Lists the referenced tables in the same order as the Ref rows and must change along with
        /// them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblPdfFl", "tblPStAn" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
namespace renviNo
{
    /// <summary>
    /// Describes tblPStTp and adds a category text from tblPdfKa to its query.
    /// </summary>
    public static class chk_tblPStTp
    {
        /// <summary>
        /// Builds the select list, appends Kategorie through a left outer join, and filters on
        /// tblPStTp's own AufGw_ID when addAufGwWhere is true. The param argument is not read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // init baseSql for NS
            string baseSql = "";            // get column definition    
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            // With the six columns defined below, AufGw_ID itself is part of the select list.
            baseSql = "Select tblPStTp." + string.Join(", tblPStTp.", cols);
            // Kategorie is NULL for every row whose PdfKa_ID is NULL or has no tblPdfKa match,
            // because the join below is a left outer join.
            baseSql += " ,tblPdfKa.[Description] as Kategorie ";
            baseSql += " from tblPStTp ";
            // A left join is used here, and PdfKa_ID is defined as nullable, so rows without a
            // category are still returned.
            baseSql += " left outer join tblPdfKa on ID_PdfKa = PdfKa_ID ";
            if (addAufGwWhere)
                baseSql = $"{baseSql} where tblPStTp.AufGw_ID = {eeAufGwPlaceholder}";    //returning query string
            return baseSql;
        }
        /// <summary>
        /// Returns only tblPStTp's columns, without Kategorie, the join or a filter, whatever the
        /// arguments are.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // get column definition    
            string baseSql = "";
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            baseSql = "Select tblPStTp." + string.Join(", tblPStTp.", cols);
            baseSql = baseSql ?? string.Empty;
            baseSql += " from tblPStTp ";
            baseSql = baseSql ?? string.Empty;
            return baseSql;
        }
        /// <summary>
        /// Returns a new DataSet describing tblPStTp: one Tab row, six Col rows and three Ref rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabDef;
            DataRow colDef;
            DataRow refDef;
            tabDef = ds.Tables["Tab"].NewRow();
            tabDef["TableName"] = "tblPStTp";
            ds.Tables["Tab"].Rows.Add(tabDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "ID_PStTp";
            colDef["isPK"] = "True";
            colDef["PKname"] = "PK_tblPStTp";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            // Key values start at 800000000 and step by 1.
            colDef["AutoIncStart"] = 800000000;
            colDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "PAnot_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Description";
            colDef["ColumnType"] = "VARCHAR";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 50;
            colDef["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "isStatus";
            colDef["ColumnType"] = "BIT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 0;
            colDef["isNullable"] = "False";
            // DefaultValue is stored in the parenthesised form "((0))", which stands for the
            // literal 0 for this BIT column.
            colDef["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "PdfKa_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            // PdfKa_ID and AufGw_ID are the only nullable columns of this table.
            colDef["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "AufGw_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(colDef);
            // AufGw_ID references tblAuftrGwerk.ID_AufGw. The other two Ref rows cover PAnot_ID
            // and PdfKa_ID.
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPStTp_tblAuftrGwerk";
            refDef["ColumnName"] = "AufGw_ID";
            refDef["RefTableName"] = "tblAuftrGwerk";
            refDef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(refDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPStTp_tblPAnot";
            refDef["ColumnName"] = "PAnot_ID";
            refDef["RefTableName"] = "tblPAnot";
            refDef["RefColumnName"] = "ID_PAnot";
            ds.Tables["Ref"].Rows.Add(refDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblPStTp_tblPdfKa";
            refDef["ColumnName"] = "PdfKa_ID";
            refDef["RefTableName"] = "tblPdfKa";
            refDef["RefColumnName"] = "ID_PdfKa";
            ds.Tables["Ref"].Rows.Add(refDef);
            return ds;
        }
        /// <summary>
        /// Matches the three Ref rows in order: tblAuftrGwerk, tblPAnot, tblPdfKa.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk", "tblPAnot", "tblPdfKa" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
namespace renviNo
{
    /// <summary>
    /// Describes tblPTyFi, which links a tblProTy row to a tblFirma row, and returns an unfiltered
    /// query with the type name and company name.
    /// </summary>
    public static class chk_tblPTyFi
    {
        /// <summary>
        /// Neither addAufGwWhere nor param is read, so the query never gets a WHERE clause even
        /// though the table has an AufGw_ID column.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // init baseSql for NS
            string baseSql = "";            // get column definition    
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            baseSql = "Select tblPTyFi." + string.Join(", tblPTyFi.", cols);
            // Typ and Firma come from left-joined tables and are NULL when the matching tblProTy
            // or tblFirma row is missing.
            baseSql += ", tblProTy.Bezeichnung as Typ, tblFirma.Name as Firma ";
            baseSql += " from tblPTyFi ";
            baseSql += " left outer join tblProTy on ID_ProTy = ProTy_ID ";
            baseSql += " left outer join tblFirma on ID_Firma = Firma_ID ";    //returning query string
            return baseSql;
        }
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, including both joins and no filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // get column definition    
            string baseSql = "";
            DataSet tableDef = fktGetTableDef();
            List<string> cols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col")) //check if table exists
            {
                cols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    var col = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(col))
                        cols.Add(col);
                }
            }            //sql query string
            baseSql = "Select tblPTyFi." + string.Join(", tblPTyFi.", cols);
            baseSql += ", tblProTy.Bezeichnung as Typ, tblFirma.Name as Firma ";
            baseSql += " from tblPTyFi ";
            baseSql += " left outer join tblProTy on ID_ProTy = ProTy_ID ";
            baseSql += " left outer join tblFirma on ID_Firma = Firma_ID ";    //returning query string
            return baseSql;
        }
        /// <summary>
        /// Returns a new DataSet describing tblPTyFi: one Tab row, four Col rows and three Ref
        /// rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabDef;
            DataRow colDef;
            DataRow refDef;
            tabDef = ds.Tables["Tab"].NewRow();
            tabDef["TableName"] = "tblPTyFi";
            ds.Tables["Tab"].Rows.Add(tabDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "ID_PTyFi";
            colDef["isPK"] = "True";
            colDef["PKname"] = "PK_tblPTyFi";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            // isNullable is written in upper case here, "FALSE", while the other classes write
            // "False".
            colDef["isNullable"] = "FALSE";
            // Unlike the other classes, key values start at 1 and step by 1.
            colDef["AutoIncStart"] = 1;
            colDef["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "ProTy_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "Firma_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(colDef);
            colDef = ds.Tables["Col"].NewRow();
            colDef["ColumnName"] = "AufGw_ID";
            colDef["ColumnType"] = "INT";
            colDef["Tables_ID"] = tabDef["ID_Tables"];
            colDef["ColumnLength"] = 10;
            colDef["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(colDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            // The constraint names here put the referenced table first, for example
            // FK_tblProTy_tblPTyFi, while the other classes put the owning table first.
            refDef["ConstraintName"] = "FK_tblProTy_tblPTyFi";
            refDef["ColumnName"] = "ProTy_ID";
            refDef["RefTableName"] = "tblProTy";
            refDef["RefColumnName"] = "ID_ProTy";
            ds.Tables["Ref"].Rows.Add(refDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblFirma_tblPTyFi";
            refDef["ColumnName"] = "Firma_ID";
            refDef["RefTableName"] = "tblFirma";
            refDef["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(refDef);
            refDef = ds.Tables["Ref"].NewRow();
            refDef["Tables_ID"] = tabDef["ID_Tables"];
            refDef["ConstraintName"] = "FK_tblAuftrGwerk_tblPTyFi";
            refDef["ColumnName"] = "AufGw_ID";
            refDef["RefTableName"] = "tblAuftrGwerk";
            refDef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(refDef);
            return ds;
        }
        /// <summary>
        /// Matches the three Ref rows in order: tblProTy, tblFirma, tblAuftrGwerk.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblProTy", "tblFirma", "tblAuftrGwerk" };
        /// <summary>
        /// Neither query method of this class reads the placeholder, so its null value never
        /// reaches the SQL text.
        /// </summary>
        public static string eeAufGwPlaceholder = null;
        public static string eeTableNameUserDescription = "Zuordnung Protokolltyp-Firma";
        public static string eeColumnDefinition = null;
    }
}
