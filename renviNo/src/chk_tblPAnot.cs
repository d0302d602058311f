/*
 * Describes table tblPAnot as table, column and foreign-key rows and builds two SELECT texts from
 * that description. Both builders call fktGetTableDef on every call and prefix each defined column
 * with tblPAnot, so a column added there flows into every branch of both queries. fktGetSqlQuery
 * returns one row per joined note with the creator's name attached. fktGetAlternateSqlQuery unions
 * three inner-joined variants and sorts them by page. When addAufGwWhere is true, both texts
 * contain an @AufGwID parameter that the caller must bind before running them.
 */
namespace renviNo
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public static class chk_tblPAnot
    {
        /// <summary>
        /// Selects every defined tblPAnot column plus a computed Ersteller column. tblPerso,
        /// tblPdfFl and tblPdfFo are left-joined, so a note survives the joins even without a
        /// matching person or file. With addAufGwWhere false no where clause is appended and all
        /// notes are returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";

            DataSet tempds = fktGetTableDef();

            // Starting from "*" means a definition without a Col table still gives "Select
            // tblPAnot.*".
            List<string> columns = new List<string> { "*" };
            if (tempds.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < tempds.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = tempds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // An identically spelled repeated ColumnName is listed once, at its first
                    // position.
                    if (!columns.Contains(tmpColName))
                        columns.Add(tmpColName);
                }
            }

            // With the 30 Col rows below this yields "Select tblPAnot.ID_PAnot, tblPAnot.PdfFl_ID,
            // … , tblPAnot.copyText".
            strSql = "Select tblPAnot." + String.Join(", tblPAnot.", columns);
            // Ersteller joins the tblPerso Name and Vorname with ", ". When the left join finds no
            // tblPerso row, both operands are NULL.
            strSql += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Ersteller ";
            strSql += " from tblPAnot ";
            // This fragment has no leading space and relies on the previous one ending in a space.
            // The join conditions use unqualified names, so each must be unique among the joined
            // tables.
            strSql += "left outer join tblPerso on ID_Perso = tblPAnot.Perso_ID ";
            strSql += " left outer join tblPdfFl on ID_PdfFl = PdfFl_ID ";
            // PdfFo_ID is not among the columns fktGetTableDef lists for tblPAnot, so this join
            // relies on that column coming from another joined table.
            strSql += " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";
            if (addAufGwWhere)
                strSql += " where AufGw_ID = @AufGwID ";

            return strSql;
        }

        /// <summary>
        /// Returns "(branch1 union branch2 union branch3) order by [Page]"; each branch selects the
        /// same tblPAnot columns plus three empty footer columns. A note appears if at least one
        /// branch matches it. UNION drops rows identical in every column, so a note matched by
        /// several branches or join rows appears once.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql;

            DataSet tempds = fktGetTableDef();

            List<string> columns = new List<string> { "*" };
            if (tempds.Tables.Contains("Col"))
            {
                columns = new List<string>();
                for (int i = 0; i < tempds.Tables["Col"].Rows.Count; i++)
                {
                    string tmpColName = tempds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columns.Contains(tmpColName))
                        columns.Add(tmpColName);
                }
            }
            // The parenthesis closes after the third branch, so the order by below applies to the
            // combined result rather than to the last branch.
            strSql = "(";
            strSql += "Select tblPAnot." + String.Join(", tblPAnot.", columns);
            // The three constant '' columns keep column count and order identical in all branches,
            // which UNION requires. A column added to one branch must be added to all three.
            strSql += " , '' as Footer,'' as FooterDate,'' as FooterSign ";
            strSql += " from tblPAnot ";

            // Unlike fktGetSqlQuery these are inner joins, so a note without matching tblPdfFl and
            // tblPdfFo rows is absent from this branch.
            strSql += " inner join tblPdfFl on ID_PdfFl = PdfFl_ID ";
            strSql += " inner join tblPdfFo on ID_PdfFo = PdfFo_ID ";
            if (addAufGwWhere)
                strSql += $" where AufGw_ID = {eeAufGwPlaceholder}";

            strSql += " union ";

            strSql += "Select tblPAnot." + String.Join(", tblPAnot.", columns);
            strSql += " , '' as Footer,'' as FooterDate,'' as FooterSign ";
            strSql += " from tblPAnot ";

            // The second branch keeps notes with at least one tblPAnTp row. PAnot_ID is not a
            // defined tblPAnot column, so the match uses the column of the joined table.
            strSql += " inner join tblPAnTp on ID_PAnot = PAnot_ID ";
            if (addAufGwWhere)
                strSql += $" where AufGw_ID = {eeAufGwPlaceholder}";

            strSql += " union ";

            strSql += "Select tblPAnot." + String.Join(", tblPAnot.", columns);
            strSql += " , '' as Footer,'' as FooterDate,'' as FooterSign ";
            strSql += " from tblPAnot ";

            // The third branch does the same against tblPStTp.
            strSql += " inner join tblPStTp on ID_PAnot = PAnot_ID ";
            if (addAufGwWhere)
                strSql += $" where AufGw_ID = {eeAufGwPlaceholder}";

            strSql += ")";

            // Page is a nullable tblPAnot column defined below. The brackets quote the name, and
            // under SQL Server's ascending sort, rows with NULL Page come first.
            strSql += " order by [Page]";

            return strSql;
        }

        /// <summary>
        /// Returns a new DataSet on every call: one Tab row, 30 Col rows in select order and four
        /// Ref rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow drTable;
            DataRow drNewTableCol;

            // The Tab row is added first because each child row copies its ID_Tables value after
            // the Add.
            drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblPAnot";
            ds.Tables["Tab"].Rows.Add(drTable);

            // Only the key column carries isPK, PKname, AutoIncStart and AutoInc. Flags are stored
            // as the strings "True"/"False", and lengths as Int32.
            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "ID_PAnot";
            drNewTableCol["isPK"] = "True";
            drNewTableCol["PKname"] = "PK_tblPAnot";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            drNewTableCol["AutoIncStart"] = (Int32)300000000;
            drNewTableCol["AutoInc"] = (Int32)1;
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            // PdfFl_ID is nullable and backs the tblPdfFl join in both query builders, through the
            // foreign key declared below.
            drNewTableCol["ColumnName"] = "PdfFl_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "PAdFl_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Perso_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AddDate";
            drNewTableCol["ColumnType"] = "DATETIME";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AnotGuid";
            drNewTableCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AnotText";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "HeaderText";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)100;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AnotUser";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)100;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Color";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)50;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "BorderColor";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)50;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "BorderThick";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AnotDate";
            drNewTableCol["ColumnType"] = "DATETIME";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "ChangeDate";
            drNewTableCol["ColumnType"] = "DATETIME";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "AnotSubject";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)50;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            // This is the column the alternate query sorts on.
            drNewTableCol["ColumnName"] = "Page";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "PageRotation";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "GropBox";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)200;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            // isDeleted and convertLegend are the only columns here with a DefaultValue, both
            // non-nullable BIT with "((0))".
            drNewTableCol["ColumnName"] = "isDeleted";
            drNewTableCol["ColumnType"] = "BIT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            drNewTableCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Unit";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)100;
            drNewTableCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Bemerkung";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)200;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Prio";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)50;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            // DvDok_ID is a UNIQUEIDENTIFIER with a foreign key to tblDvDok.ID_DvDok. SQL Server
            // requires the referenced key to have the same type.
            drNewTableCol["ColumnName"] = "DvDok_ID";
            drNewTableCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Bemerkung1";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)200;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "Bemerkung2";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)200;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "convertLegend";
            drNewTableCol["ColumnType"] = "BIT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)0;
            drNewTableCol["isNullable"] = "False";
            drNewTableCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "HeaderId";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)20;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "oldPage";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "oldPAnot_ID";
            drNewTableCol["ColumnType"] = "INT";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)10;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            drNewTableCol = ds.Tables["Col"].NewRow();
            drNewTableCol["ColumnName"] = "copyText";
            drNewTableCol["ColumnType"] = "VARCHAR";
            drNewTableCol["Tables_ID"] = drTable["ID_Tables"];
            drNewTableCol["ColumnLength"] = (Int32)200;
            drNewTableCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drNewTableCol);

            // The four Ref rows name the same tables, in the same order, as eeListReferenceTables.
            DataRow drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAnot_tblDvDok";
            drNewTableRef["ColumnName"] = "DvDok_ID";
            drNewTableRef["RefTableName"] = "tblDvDok";
            drNewTableRef["RefColumnName"] = "ID_DvDok";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAnot_tblPAdFl";
            drNewTableRef["ColumnName"] = "PAdFl_ID";
            drNewTableRef["RefTableName"] = "tblPAdFl";
            drNewTableRef["RefColumnName"] = "ID_PAdFl";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAnot_tblPdfFl";
            drNewTableRef["ColumnName"] = "PdfFl_ID";
            drNewTableRef["RefTableName"] = "tblPdfFl";
            drNewTableRef["RefColumnName"] = "ID_PdfFl";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            drNewTableRef = ds.Tables["Ref"].NewRow();
            drNewTableRef["Tables_ID"] = drTable["ID_Tables"];
            drNewTableRef["ConstraintName"] = "FK_tblPAnot_tblPerso";
            drNewTableRef["ColumnName"] = "Perso_ID";
            drNewTableRef["RefTableName"] = "tblPerso";
            drNewTableRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drNewTableRef);

            return ds;
        }

        /// <summary>
        /// Nothing ties this list to the Ref rows above, so both must change together.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvDok", "tblPAdFl", "tblPdfFl", "tblPerso" };
        /// <summary>
        /// Interpolated into each branch of fktGetAlternateSqlQuery when addAufGwWhere is true.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Set here, while the other table classes leave it null.
        /// </summary>
        public static string eeTableNameUserDescription = "Pdf-Kommentare";
        public static string eeColumnDefinition = null;
    }
}
