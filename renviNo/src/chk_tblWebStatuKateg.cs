/*
 * Describes the table tblWebStatuKateg and its two foreign keys as DataSet rows and builds SELECT
 * text from them. fktGetTableDef is the single source of the column list. fktGetSqlQuery adds the
 * labels and indexes of the joined type and group rows, while fktGetAlternateSqlQuery returns only
 * the table's own columns. Both leave out rowguid, so neither select contains that column even
 * though it is defined.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    static public class chk_tblWebStatuKateg
    {
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // rowguid is defined below but is left out of the select list. The !=
                    // comparison is exact, so a name that differs only in case would not be
                    // skipped.
                    if (!lCol.Contains(sc) && sc != "rowguid") lCol.Add(sc);
                }
            }

            s = "Select tblWebStatuKateg." + string.Join(", tblWebStatuKateg.", lCol);
            // The aliases Typ, TypIndex, Gruppe and GruppenIndex keep the joined columns apart;
            // without them the result would carry a Bezeichnung column from this table and another
            // from each joined table.
            s += " ,tblWebStatuKaTyp.Bezeichnung as Typ, tblWebStatuKaTyp.indexIntern as TypIndex ";
            s += " ,tblWebStatuKaGrp.Bezeichnung as Gruppe, tblWebStatuKaGrp.IndexNr as GruppenIndex ";
            s += " from tblWebStatuKateg ";
            // Left joins keep every category. A row whose WSKTy_ID or WSKGp_ID is null or matches
            // nothing gets null in the corresponding label and index columns instead of being
            // dropped.
            s += " left join tblWebStatuKaTyp on ID_WSKTy = WSKTy_ID ";
            s += " left join tblWebStatuKaGrp on ID_WSKGp = WSKGp_ID ";


            return s;
        }

        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            var s = "";

            var ds = fktGetTableDef();
            var lCol = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lCol = new List<string>();
                for (var i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    var sc = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lCol.Contains(sc) && sc != "rowguid") lCol.Add(sc);
                }
            }

            // This builder skips the joins, so Typ, TypIndex, Gruppe and GruppenIndex are absent
            // from its result while the column list, rowguid still excluded, is the same.
            s = "Select tblWebStatuKateg." + string.Join(", tblWebStatuKateg.", lCol);

            s += " from tblWebStatuKateg ";

            return s;
        }
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is built on each call, and both query builders depend on the Col rows
            // added here.
            var ds = new zClassDsEmptyTableDef();
            DataRow rListTab, rCol, rRef;

            rListTab = ds.Tables["Tab"].NewRow();
            rListTab["TableName"] = "tblWebStatuKateg";
            ds.Tables["Tab"].Rows.Add(rListTab);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "ID_WSKat";
            rCol["isPK"] = "True";
            rCol["PKname"] = "PK_tblWebStatuKateg";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            rCol["AutoIncStart"] = 430000000;
            rCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "Bezeichnung";
            rCol["ColumnType"] = "VARCHAR";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 50;
            rCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "rowguid";
            rCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "False";
            // DefaultValue is stored as SQL expression text with its parentheses, as in
            // "(newsequentialid())" here and "((1))" below.
            rCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "istStatus";
            rCol["ColumnType"] = "BIT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 0;
            rCol["isNullable"] = "False";
            rCol["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "IndexIntern";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "False";
            rCol["DefaultValue"] = "1";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            // WSKTy_ID and WSKGp_ID are nullable, which is why fktGetSqlQuery uses left joins and
            // can return null labels.
            rCol["ColumnName"] = "WSKTy_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            rCol = ds.Tables["Col"].NewRow();
            rCol["ColumnName"] = "WSKGp_ID";
            rCol["ColumnType"] = "INT";
            rCol["Tables_ID"] = rListTab["ID_Tables"];
            rCol["ColumnLength"] = 10;
            rCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(rCol);

            // Each Ref row pairs a column of this table with the key it points to: WSKTy_ID with
            // tblWebStatuKaTyp.ID_WSKTy here and WSKGp_ID with tblWebStatuKaGrp.ID_WSKGp below.
            // These are the same pairs fktGetSqlQuery joins on, so a changed key name has to
            // change in both places.
            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebStatuKateg_tblWebStatuKaTyp";
            rRef["ColumnName"] = "WSKTy_ID";
            rRef["RefTableName"] = "tblWebStatuKaTyp";
            rRef["RefColumnName"] = "ID_WSKTy";
            ds.Tables["Ref"].Rows.Add(rRef);

            rRef = ds.Tables["Ref"].NewRow();
            rRef["Tables_ID"] = rListTab["ID_Tables"];
            rRef["ConstraintName"] = "FK_tblWebStatuKateg_tblWebStatuKaGrp";
            rRef["ColumnName"] = "WSKGp_ID";
            rRef["RefTableName"] = "tblWebStatuKaGrp";
            rRef["RefColumnName"] = "ID_WSKGp";
            ds.Tables["Ref"].Rows.Add(rRef);
            return ds;
        }
        /// <summary>
        /// Names the same two tables that the Ref rows point to and that fktGetSqlQuery joins.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebStatuKaTyp", "tblWebStatuKaGrp" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
