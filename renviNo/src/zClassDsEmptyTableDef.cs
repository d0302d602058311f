using System;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// The empty table definition every chk_&lt;table&gt; class fills and ClassDbConnect reads and compares:
    /// Base (when the schema was read), Tab (one row a table, ID_Tables counts up from 1), Col (one row a
    /// column, linked by Tables_ID) and Ref (one row a foreign key, linked by Tables_ID).
    /// </summary>
    public class zClassDsEmptyTableDef : DataSet
    {
        public const string s_TableName_TAB = "Tab", s_TableName_COl = "Col", s_TableName_REF = "Ref";

        public static class chk_TAB { public const string ID_Tables = "ID_Tables", TableName = "TableName", Bemerkung = "Bemerkung"; }

        public static class chk_COL
        {
            public const string Tables_ID = "Tables_ID", ColumnName = "ColumnName", ColumnType = "ColumnType", ColumnLength = "ColumnLength",
                isNullable = "isNullable", DefaultValue = "DefaultValue", isPK = "isPK", PKname = "PKname", AutoIncStart = "AutoIncStart", AutoInc = "AutoInc";
        }

        public static class chk_REF
        {
            public const string Tables_ID = "Tables_ID", ConstraintName = "ConstraintName", ColumnName = "ColumnName", RefTableName = "RefTableName", RefColumnName = "RefColumnName";
        }

        public zClassDsEmptyTableDef()
        {
            DataSetName = "zClassDsEmptyTableDef";
            // Base gets only a Datum column and holds no rows until a reader fills it.
            Tables.Add("Base").Columns.Add("Datum", typeof(DateTime));

            DataTable tab = Tables.Add(s_TableName_TAB);
            DataColumn id = tab.Columns.Add(chk_TAB.ID_Tables, typeof(int));
            // NewRow assigns the next value with the default step of 1, so the first Tab row gets
            // ID_Tables 1 and the second gets 2.
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            tab.Columns.Add(chk_TAB.TableName, typeof(string));
            tab.Columns.Add(chk_TAB.Bemerkung, typeof(string));
            tab.Columns.Add("BEARBEITET", typeof(string));

            DataTable col = Tables.Add(s_TableName_COl);
            // Tables_ID is not tied to Tab by a DataRelation or constraint, so a Col or Ref row
            // with an unknown Tables_ID is accepted.
            col.Columns.Add(chk_COL.Tables_ID, typeof(int));
            col.Columns.Add(chk_COL.ColumnName, typeof(string));
            col.Columns.Add(chk_COL.ColumnType, typeof(string));
            col.Columns.Add(chk_COL.ColumnLength, typeof(int));
            col.Columns.Add(chk_COL.isNullable, typeof(bool));
            col.Columns.Add(chk_COL.DefaultValue, typeof(string));
            col.Columns.Add(chk_COL.isPK, typeof(bool));
            col.Columns.Add(chk_COL.PKname, typeof(string));
            // Typed string, so seed and step are kept as text and readers have to parse them.
            col.Columns.Add(chk_COL.AutoIncStart, typeof(string));
            col.Columns.Add(chk_COL.AutoInc, typeof(string));
            col.Columns.Add("Bemerkung", typeof(string));

            DataTable reference = Tables.Add(s_TableName_REF);
            reference.Columns.Add(chk_REF.Tables_ID, typeof(int));
            reference.Columns.Add(chk_REF.ConstraintName, typeof(string));
            reference.Columns.Add(chk_REF.ColumnName, typeof(string));
            reference.Columns.Add(chk_REF.RefTableName, typeof(string));
            reference.Columns.Add(chk_REF.RefColumnName, typeof(string));
            reference.Columns.Add("Bemerkung", typeof(string));
            reference.Columns.Add("createLate", typeof(string));
        }
    }
}
