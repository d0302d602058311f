/*
 * Describes the table tblDvConVerEi in memory and builds the SELECT text used to read it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, three Col rows and three Ref
 * rows. Both query builders call fktGetTableDef on every invocation and use the ColumnName of each
 * Col row as the select list. They then add columns from tblDvCon, tblKenZi and tblVerEi through
 * left outer joins. Unless told not to, they end with a filter on tblVerEi.AufGw_ID, written as
 * the parameter name held in eeAufGwPlaceholder.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo
{
    public static class chk_tblDvConVerEi
    {
        /// <summary>
        /// The AufGw filter is appended only when addAufGwWhere is true,
        /// and param is never read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            // The definition is rebuilt on each call and nothing is cached, so the column list
            // follows whatever fktGetTableDef currently adds.
            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            // The "*" default survives only if the dataset has no table named Col. fktGetTableDef
            // here adds Col rows, so the explicit list replaces it.
            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Contains keeps the first occurrence of each name, so a column defined twice
                    // is selected once, in the order of its first Col row.
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVerEi.{string.Join(", tblDvConVerEi.", colList)}";

            // With the three Col rows the text so far is "Select tblDvConVerEi.DvCon_ID,
            // tblDvConVerEi.VerEi_ID, tblDvConVerEi.LnSta_ID". These extra columns therefore open
            // with a comma to continue that list. tblKenZi is reached through tblDvCon.KenZi_ID
            // rather than through a column of this table.
            sqlText += (
                $" , tblDvCon.Bezeichnung as Dokument, tblDvCon.KenZi_ID as Kennziffer, tblKenZi.Bezeichnung as Dokumentart " +
                $" , tblVerEi.Bezeichnung as VU , tblVerEi.Datum as VU_Datum, tblVerEi.gesperrt, tblVerEi.AufGw_ID "
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerEi ";
            // Left outer joins keep every tblDvConVerEi row, and the joined columns come back NULL
            // where no partner row matches. The ON conditions use unqualified names, which SQL
            // resolves only while each name exists in one joined table. When the AufGw filter
            // follows, rows without a tblVerEi match drop out, because NULL never equals the
            // parameter.
            sqlText = (
                sqlText +
                $" left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                $" left outer join tblKenZi on ID_KenZi = KenZi_ID " +
                $" left outer join tblVerEi on ID_VerEi = VerEi_ID " +
                $""
                );
            //</JoinList>

            // standard where clause
            //<WhereClause>
            if (addAufGwWhere) sqlText = sqlText + $" where tblVerEi.AufGw_ID = {eeAufGwPlaceholder}";
            //</WhereClause>


            // return
            return sqlText;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery step for step, so the two stay equal only if a
        /// change to one is repeated in the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // sqlText
            string sqlText = "";


            DataSet colListDS = fktGetTableDef();

            // default columns
            //<ColumnList>
            List<string> colList = new List<string> { "*" };

            if (colListDS.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < colListDS.Tables["Col"].Rows.Count; i++)
                {
                    string newColName = colListDS.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(newColName)) colList.Add(newColName);
                }
            }
            //</ColumnList>

            sqlText = $"Select tblDvConVerEi.{string.Join(", tblDvConVerEi.", colList)}";

            sqlText += (
                $" , tblDvCon.Bezeichnung as Dokument, tblDvCon.KenZi_ID as Kennziffer, tblKenZi.Bezeichnung as Dokumentart " +
                $" , tblVerEi.Bezeichnung as VU , tblVerEi.Datum as VU_Datum, tblVerEi.gesperrt, tblVerEi.AufGw_ID "
                );


            // join list
            //<JoinList>
            sqlText += $" from tblDvConVerEi ";
            sqlText = (
                sqlText +
                $" left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                $" left outer join tblKenZi on ID_KenZi = KenZi_ID " +
                $" left outer join tblVerEi on ID_VerEi = VerEi_ID " +
                $""
                );
            //</JoinList>

            // standard where clause
            //<WhereClause>
            if (addAufGwWhere) sqlText = sqlText + $" where tblVerEi.AufGw_ID = {eeAufGwPlaceholder}";
            //</WhereClause>


            // return
            return sqlText;
        }



        //<XSDTableDefinition>
        public static DataSet fktGetTableDef()
        {
            // Each call starts from a new empty definition dataset, so every caller receives its
            // own instance.
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // The single Tab row names the table. Its ID_Tables value is read after the row is
            // added and copied into every Col and Ref row, which ties them to this table.
            DataRow rowTab = dsTableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = @"tblDvConVerEi";
            dsTableDef.Tables["Tab"].Rows.Add(rowTab);


            // table tblDvConVerEi
            #region table tblDvConVerEi

            // column DvCon_ID
            DataRow rowDvCon_ID = dsTableDef.Tables["Col"].NewRow();
            rowDvCon_ID["ColumnName"] = @"DvCon_ID";
            // Type and nullability are stored as text. ColumnLength is 0 for the UNIQUEIDENTIFIER
            // column and 10 for the INT columns.
            rowDvCon_ID["ColumnType"] = @"UNIQUEIDENTIFIER";
            rowDvCon_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowDvCon_ID["ColumnLength"] = 0;
            rowDvCon_ID["isNullable"] = @"False";
            dsTableDef.Tables["Col"].Rows.Add(rowDvCon_ID);

            // column VerEi_ID
            DataRow rowVerEi_ID = dsTableDef.Tables["Col"].NewRow();
            rowVerEi_ID["ColumnName"] = @"VerEi_ID";
            rowVerEi_ID["ColumnType"] = @"INT";
            rowVerEi_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowVerEi_ID["ColumnLength"] = 10;
            rowVerEi_ID["isNullable"] = @"False";
            dsTableDef.Tables["Col"].Rows.Add(rowVerEi_ID);

            // column LnSta_ID
            DataRow rowLnSta_ID = dsTableDef.Tables["Col"].NewRow();
            rowLnSta_ID["ColumnName"] = @"LnSta_ID";
            rowLnSta_ID["ColumnType"] = @"INT";
            rowLnSta_ID["Tables_ID"] = rowTab["ID_Tables"];
            rowLnSta_ID["ColumnLength"] = 10;
            rowLnSta_ID["isNullable"] = @"True";
            dsTableDef.Tables["Col"].Rows.Add(rowLnSta_ID);


            // FK tblVerEiDvCon -> tblDvCon
            DataRow rowFK1 = dsTableDef.Tables["Ref"].NewRow();
            rowFK1["Tables_ID"] = rowTab["ID_Tables"];
            rowFK1["ConstraintName"] = @"FK_tblVerEiDvCon_tblDvCon";
            rowFK1["ColumnName"] = @"DvCon_ID";
            rowFK1["RefTableName"] = @"tblDvCon";
            rowFK1["RefColumnName"] = @"ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK1);

            // FK tblVerEiDvCon -> tblVerEi
            DataRow rowFK2 = dsTableDef.Tables["Ref"].NewRow();
            rowFK2["Tables_ID"] = rowTab["ID_Tables"];
            rowFK2["ConstraintName"] = @"FK_tblVerEiDvCon_tblVerEi";
            rowFK2["ColumnName"] = @"VerEi_ID";
            rowFK2["RefTableName"] = @"tblVerEi";
            rowFK2["RefColumnName"] = @"ID_VerEi";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK2);

            // FK tblVerEiDvCon -> tblDvLnkStatu
            DataRow rowFK3 = dsTableDef.Tables["Ref"].NewRow();
            rowFK3["Tables_ID"] = rowTab["ID_Tables"];
            rowFK3["ConstraintName"] = @"FK_tblVerEiDvCon_tblDvLnkStatu";
            rowFK3["ColumnName"] = @"LnSta_ID";
            rowFK3["RefTableName"] = @"tblDvLnkStatu";
            rowFK3["RefColumnName"] = @"ID_LnSta";
            dsTableDef.Tables["Ref"].Rows.Add(rowFK3);

            #endregion

            return dsTableDef;
        }



        #region //<resLs>

        #region referenceTables

        /// <summary>
        /// Holds the RefTableName values of the three Ref rows in fktGetTableDef, in the same
        /// order, so adding or removing a foreign key there needs the matching change here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblDvCon", "tblVerEi", "tblDvLnkStatu" };

        #endregion

        #region lookup colums



        #endregion

        #region lookup tables

        #endregion

        #region default values

        #endregion

        #endregion


        //<Datafields>

        public static string eeAufGwPlaceholder = "@AufGwID";
        
        /// <summary>
        /// A readable label rather than an identifier. Being a public, writable static, any code
        /// can replace it at run time.
        /// </summary>
        public static string eeTableNameUserDescription = "Dokumente zu VE";

        /// <summary>
        /// Left null; no method of this class reads it.
        /// </summary>
        public static string eeColumnDefinition = null;

        //</Datafields>

    }
}
