/*
 * Describes the tblVerLsTmpla table as data and derives a SELECT statement from that description.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one row in its Tab table, one row per
 * column in Col and one row per foreign key in Ref. Each Col and Ref row carries the Tab row's
 * ID_Tables value. Both query methods call fktGetTableDef anew on each call and turn its Col rows
 * into a column list, so adding, removing or renaming a column row changes the generated query
 * too. The public static ee fields sit beside them as plain mutable settings.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    //templates for the verladeliste
    //LoadList

    public static class chk_tblVerLsTmpla
    {
        /// <summary>
        /// Builds the statement from the column rows: each distinct ColumnName, in row order,
        /// prefixed by the table name. The first column gets its prefix from the leading literal
        /// and each later one from the Join separator. For this table the result is "Select
        /// tblVerLsTmpla.ID_VerTp, tblVerLsTmpla.StaDe_ID, ... tblVerLsTmpla.FahrzeitJeStrecke from
        /// tblVerLsTmpla ", with a trailing space so a clause can be appended directly.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerLsTmpla.fktGetTableDef();
            // Fallback for a definition without a Col table: the join below then yields
            // tblVerLsTmpla.*, which selects every column.
            List<string> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++)
                {
                    String str = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name already taken, so a repeated column row cannot put the same
                    // column in the list twice. The comparison is case-sensitive, so names that
                    // differ only in case both stay.
                    if (!(cols.Contains(str))) cols.Add(str);
                }
            }
            ret = "Select tblVerLsTmpla." + string.Join(", tblVerLsTmpla.", cols);
            ret = ret + "";
            ret = ret + " from tblVerLsTmpla ";
            ret = ret + "";
            return ret;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery by the same steps. The two are kept separate,
        /// so a change to one is not seen by callers of the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";
            DataSet tblDef = chk_tblVerLsTmpla.fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (tblDef.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int i = 0; i < tblDef.Tables["Col"].Rows.Count; i++)
                {
                    String str = tblDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(cols.Contains(str))) cols.Add(str);
                }
            }
            ret = "Select tblVerLsTmpla." + string.Join(", tblVerLsTmpla.", cols);
            ret = ret + "";
            ret = ret + " from tblVerLsTmpla ";
            ret = ret + "";
            return ret;
        }
        /// <summary>
        /// Returns a new DataSet on each call, so a caller may change it without affecting later
        /// calls. It relies on zClassDsEmptyTableDef providing Tab, Col and Ref tables with the
        /// columns set here. If a table is missing, the indexer returns null and NewRow throws.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow rowTab = tableDef.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblVerLsTmpla";
            tableDef.Tables["Tab"].Rows.Add(rowTab);
            // ID_Tables is read after the Tab row is added, so each column and reference row
            // stores whatever key that row holds at that point. This value links them to the
            // table.
            DataRow rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_VerTp";
            // The flags are strings, not booleans, and this definition spells them True and False.
            rowCol["isPK"] = "True";
            rowCol["PKname"] = "PK_tblVerLsTmpla";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "False";
            rowCol["AutoIncStart"] = 180000000;
            rowCol["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "StaDe_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Adres_ID_Abs";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Adres_ID_Empf";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Empf";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Adres_ID_Trans";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bezeichnung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 50;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "rowguid";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "False";
            // The default is stored as the SQL Server expression text newsequentialid(),
            // parentheses included, not as a value.
            rowCol["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = tableDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FahrzeitJeStrecke";
            rowCol["ColumnType"] = "SMALLINT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(rowCol);
            // Each Ref row ties one local column to a key column in another table. Three foreign
            // keys point at tblAdres.ID_Adres from different columns, so their constraint names
            // carry the suffixes 1 and 2 to stay distinct.
            DataRow rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerLsTmpla_tblAdres";
            rowRef["ColumnName"] = "Adres_ID_Abs";
            rowRef["RefTableName"] = "tblAdres";
            rowRef["RefColumnName"] = "ID_Adres";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerLsTmpla_tblAdres1";
            rowRef["ColumnName"] = "Adres_ID_Empf";
            rowRef["RefTableName"] = "tblAdres";
            rowRef["RefColumnName"] = "ID_Adres";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerLsTmpla_tblAdres2";
            rowRef["ColumnName"] = "Adres_ID_Trans";
            rowRef["RefTableName"] = "tblAdres";
            rowRef["RefColumnName"] = "ID_Adres";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = tableDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblVerLsTmpla_tblPerso";
            rowRef["ColumnName"] = "Perso_ID_Empf";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            tableDef.Tables["Ref"].Rows.Add(rowRef);
            return tableDef;
        }
        /// <summary>
        /// Names the same tables as the RefTableName values above. Nothing here derives one from
        /// the other, so a new reference needs an entry in both.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAdres", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "interne Versandlisten-Vorlagen";
        public static string eeColumnDefinition = null;
    }
}
