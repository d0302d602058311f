/*
 * Describes tblMaskeFeldr as rows in a DataSet and builds select text from those rows.
 * fktGetTableDef fills a new zClassDsEmptyTableDef on each call with one table row, seven column
 * rows and one foreign-key row. Both query methods call it, read the column names in row order,
 * prefix each name with the table name and append a from clause. Neither query adds a where
 * clause, so the static placeholder and reference list are only read by code outside these
 * methods.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Schema description of tblMaskeFeldr, which has the same layout as tblMaskeFeld2 without
    /// ContSpecFeld.
    /// </summary>
    public static class chk_tblMaskeFeldr
    {
        /// <summary>
        /// The single entry mirrors the one Ref row built in fktGetTableDef; a new foreign key
        /// there needs a matching entry here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblMaske" });
        /// <summary>
        /// Declared like the other tables, but neither query in this class appends it, so callers
        /// bind nothing for it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Unfiltered select; addAufGwWhere and param have no effect.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _sqlReturn = "";

            // A new definition set is built per call, so a column added in fktGetTableDef appears
            // in the select without other edits.
            DataSet ds = fktGetTableDef();

            // "*" survives only if the definition set has no "Col" table; otherwise the list is
            // rebuilt from the column rows.
            List<string> lstAll = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lstAll = new List<string>();
                // Rows are read in the order they were added, so the list is ID_MFldr, Maske_ID,
                // Feld, Sortierung, Priorität, ContainerFeld, DokumentFeld; a repeated name would
                // be skipped.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string _col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAll.Contains(_col))
                    {
                        lstAll.Add(_col);
                    }
                }
            }

            // The literal prefixes the first name and the Join separator prefixes every later one,
            // giving "Select tblMaskeFeldr.ID_MFldr, tblMaskeFeldr.Maske_ID, …,
            // tblMaskeFeldr.DokumentFeld".
            _sqlReturn = "Select tblMaskeFeldr." + string.Join(", tblMaskeFeldr." , lstAll) ;


            // Has no effect because the string is never null here.
            _sqlReturn = _sqlReturn ?? "";
            // The leading space keeps the from clause apart from the last column name.
            _sqlReturn += " from tblMaskeFeldr " ;


            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        /// <summary>
        /// Builds the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string _sqlReturn = "";

            DataSet ds = fktGetTableDef();

            List<string> lstAll = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                lstAll = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string _col = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstAll.Contains(_col))
                    {
                        lstAll.Add(_col);
                    }
                }
            }

            _sqlReturn = "Select tblMaskeFeldr." + string.Join(", tblMaskeFeldr." , lstAll) ;


            _sqlReturn = _sqlReturn ?? "";
            _sqlReturn += " from tblMaskeFeldr " ;


            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        public static DataSet fktGetTableDef()
        {
            // The code below indexes the Tab, Col and Ref tables by name and expects this set to
            // supply each of them.
            DataSet ds = new zClassDsEmptyTableDef();

            //	Tabellen
            DataRow dr;
            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblMaskeFeldr";
            // The table row is added first because every column and key row copies its ID_Tables
            // into Tables_ID.
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow row;
            //	Spalten	PK	Außenschlüssel
            //	ID_MFldr
            row = ds.Tables["Col"].NewRow();
            // The key starts at 15000000 and rises by 1, the same range as tblMaskeFeld2.
            row["ColumnName"] = "ID_MFldr";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblMaskeFeldr";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            row["AutoIncStart"] = 15000000;
            row["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(row);
            //	Maske_ID
            row = ds.Tables["Col"].NewRow();
            // Must match tblMaske.ID_Maske (VARCHAR 5) for the foreign key below.
            row["ColumnName"] = "Maske_ID";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 5;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Feld
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Feld";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Sortierung
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Sortierung";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Priorität
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Priorität";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            // BIT takes no length, so 0 is stored here as for the other BIT columns.
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            // Priorität is NOT NULL, so this default of 0 lets an insert leave the column out.
            row["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(row);
            //	ContainerFeld
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "ContainerFeld";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            // Nullable but defaults to 0, so a row inserted without this column stores 0 rather
            // than NULL.
            row["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(row);
            //	DokumentFeld
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "DokumentFeld";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            row["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(row);
            //	Foreign Keys
            DataRow Ref;
            //	FK_tblMaskeFeldr_tblMaske
            Ref = ds.Tables["Ref"].NewRow();
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMaskeFeldr_tblMaske";
            // RefTableName here has to match the entry in eeListReferenceTables, and RefColumnName
            // has to match the key column in tblMaske.
            Ref["ColumnName"] = "Maske_ID";
            Ref["RefTableName"] = "tblMaske";
            Ref["RefColumnName"] = "ID_Maske";
            ds.Tables["Ref"].Rows.Add(Ref);

            // The caller owns the returned set; changing it does not affect later calls, since
            // each call builds its own.
            return ds;
        }
    }
}
