/*
 * Describes tblHobFlcheEinTe, whose primary key is the pair HFlch_ID and EinTe_ID, each also a
 * foreign key, to tblHobFlche and tblEinTe. fktGetTableDef returns a new dataset with one "Tab"
 * row, three "Col" rows and two "Ref" rows. Both query methods turn the defined columns into a
 * plain select from this one table, with no joins and no filter.
 */
using System;
using System.Collections.Generic;

namespace renviNo
{
    /// <summary>
    /// Static only; the fields are shared, mutable and public.
    /// </summary>
    public static class chk_tblHobFlcheEinTe
    {
        // List all table names which were used to generate the query
        public static List<string> eeListReferenceTables = new List<string>() { "tblEinTe", "tblHobFlche" };

        // Defined Placeholders for switching of a definitive value in is()
        public static string eeAufGwPlaceholder = "@AufGwID";

        // Attribut, um Tabellenbezeichung in einem Benutzerfreundlichen Namen in eeColumnDefinition zu ändern
        public static string eeTableNameUserDescription = null;

        // ColumnDefinition Überschreibung für Datgaidview, ComboBox und List
        public static string eeColumnDefinition = null;




        /// <summary>
        /// Returns SQL text covering every row of tblHobFlcheEinTe. No join or where clause is
        /// appended.
        /// </summary>
        public static string fktGetSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobFlcheEinTe.fktGetTableDef();
            // Always replaced, since the definition writes rows to "Col".
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                // Insertion order gives HFlch_ID, EinTe_ID, rowguid.
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated name is skipped, keeping the first position.
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            // Gives "Select tblHobFlcheEinTe.HFlch_ID, tblHobFlcheEinTe.EinTe_ID,
            // tblHobFlcheEinTe.rowguid", to which the from clause is then added.
            functionReturnValue = "Select " + "tblHobFlcheEinTe." + string.Join(", tblHobFlcheEinTe.", columnList);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " " + "from" + " " + "tblHobFlcheEinTe" + " ";
            functionReturnValue = functionReturnValue ?? "";
            return functionReturnValue;
        }
        /// <summary>
        /// Builds the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
          Boolean addAufGwWhere = true,
          sqlQueryParameter param = null)
        {
            string functionReturnValue = "";
            System.Data.DataSet ds = chk_tblHobFlcheEinTe.fktGetTableDef();
            List<string> columnList = new List<string> { "*" };

            // Nur Spalten aus dem Dataset lesen erstellen
            if ((ds.Tables.Contains("Col")))
            {
                columnList = new List<string> { };
                for (int i = 0; i <= ds.Tables["Col"].Rows.Count - 1; i++)
                {
                    var cName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if ((!columnList.Contains(cName)))
                        columnList.Add(cName);
                }
            }

            functionReturnValue = "Select " + "tblHobFlcheEinTe." + string.Join(", tblHobFlcheEinTe.", columnList);
            functionReturnValue = functionReturnValue ?? "";
            functionReturnValue += " " + "from" + " " + "tblHobFlcheEinTe" + " ";
            functionReturnValue = functionReturnValue ?? "";
            return functionReturnValue;
        }
        /// <summary>
        /// A new dataset on each call. The Tab row is added first so its ID_Tables value can be
        /// copied into Tables_ID of each Col and Ref row.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            System.Data.DataRow dr;
            System.Data.DataRow drcol;

            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblHobFlcheEinTe";
            ds.Tables["Tab"].Rows.Add(dr);

            // Columns ##########################################
            drcol = ds.Tables["Col"].NewRow();
            // HFlch_ID and EinTe_ID both carry isPK "True" under one PKname, forming a two-column
            // key. Neither has AutoIncStart.
            drcol["ColumnName"] = "HFlch_ID";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobFlcheEinTe";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "EinTe_ID";
            drcol["isPK"] = "True";
            drcol["PKname"] = "PK_tblHobFlcheEinTe";
            drcol["ColumnType"] = "INT";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 10;
            drcol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drcol);
            drcol = ds.Tables["Col"].NewRow();
            drcol["ColumnName"] = "rowguid";
            drcol["ColumnType"] = "UNIQUEIDENTIFIER";
            drcol["Tables_ID"] = dr["ID_Tables"];
            drcol["ColumnLength"] = 0;
            drcol["isNullable"] = "False";
            // The default is stored as SQL expression text.
            drcol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drcol);

            // Fremdschlüssel (Constraint ohne leere Zeichen) ##########################################

            // Command new row FK_tblHobFlcheEinTe_tblEinTe
            {
                // Records EinTe_ID referencing tblEinTe.ID_EinTe; the braces only scope withBlock.
                var withBlock = ds.Tables["Ref"].NewRow();
                withBlock["Tables_ID"] = dr["ID_Tables"];
                withBlock["ConstraintName"] = "FK_tblHobFlcheEinTe_tblEinTe";
                withBlock["ColumnName"] = "EinTe_ID";
                withBlock["RefTableName"] = "tblEinTe";
                withBlock["RefColumnName"] = "ID_EinTe";
                ds.Tables["Ref"].Rows.Add(withBlock);
            }

            // Command new row FK_tblHobFlcheEinTe_tblHobFlche
            {
                // Records HFlch_ID referencing tblHobFlche.ID_HFlch. The two Ref rows match the
                // two names in eeListReferenceTables.
                var withBlock1 = ds.Tables["Ref"].NewRow();
                withBlock1["Tables_ID"] = dr["ID_Tables"];
                withBlock1["ConstraintName"] = "FK_tblHobFlcheEinTe_tblHobFlche";
                withBlock1["ColumnName"] = "HFlch_ID";
                withBlock1["RefTableName"] = "tblHobFlche";
                withBlock1["RefColumnName"] = "ID_HFlch";
                ds.Tables["Ref"].Rows.Add(withBlock1);
            }

            return ds;
        }
    }
}
