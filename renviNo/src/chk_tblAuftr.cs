/*
 * Defines the tblAuftr table as data and builds a column-by-column SELECT from that definition.
 * fktGetTableDef creates a new DataSet with one Tab row, 24 Col rows and 11 Ref rows. Each Col and
 * Ref row is linked to the Tab row through its ID_Tables value. Both query methods rebuild this
 * definition on every call and read only the ColumnName of the Col rows, so types, lengths,
 * defaults and references have no effect on the SQL they return. The static fields hold
 * process-wide settings, including the list of tables the Ref rows point to.
 */
using System; 
using System.Data;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Net.Mail;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblAuftr
    {
        /// <summary>
        /// Walks the Col rows in the order they were added, so the SELECT lists ID_Auftr first and
        /// Firma_ID_SiGe last: "Select tblAuftr.ID_Auftr, tblAuftr.Proje_ID, ...
        /// tblAuftr.Firma_ID_SiGe from tblAuftr ". Columns are named explicitly, so a database
        /// column that is absent from the definition is not returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsT = fktGetTableDef();
            // The "*" seed is only the fallback for a definition without a Col table. It is
            // replaced by an empty list as soon as that table is found.
            List<string> cols = new List<string>() { "*" };
            if (dsT.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iRow = 0; iRow < dsT.Tables["Col"].Rows.Count; iRow++)
                {
                    string strCol = dsT.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    // List.Contains compares strings ordinally and case-sensitively, so only exact
                    // repeats are dropped; "Status" and "status" would both be kept.
                    if (cols.Contains(strCol) == false) cols.Add(strCol);
                }
            }
            // String.Join only inserts ", tblAuftr." between items, so the first prefix is written
            // into the literal. For example, two names A and B give "Select tblAuftr.A,
            // tblAuftr.B".
            strSql = "Select " + "tblAuftr." + String.Join(", tblAuftr.", cols);
            strSql = strSql ?? "";
            // The leading space separates the FROM clause from the last column name. The trailing
            // space leaves room for a clause appended directly after it.
            strSql += " from tblAuftr ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Same steps and same result as fktGetSqlQuery. A change meant for both queries has to be
        /// made in each method.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSql = "";
            DataSet dsT = fktGetTableDef();
            List<string> cols = new List<string>() { "*" };
            if (dsT.Tables.Contains("Col"))
            {
                cols = new List<string>();
                for (int iRow = 0; iRow < dsT.Tables["Col"].Rows.Count; iRow++)
                {
                    string strCol = dsT.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (cols.Contains(strCol) == false) cols.Add(strCol);
                }
            }
            strSql = "Select " + "tblAuftr." + String.Join(", tblAuftr.", cols);
            strSql = strSql ?? "";
            strSql += " from tblAuftr ";
            strSql = strSql ?? "";
            return strSql;
        }

        /// <summary>
        /// Describes the table one row at a time: first the Tab row, then each column, then each
        /// foreign key. Every call builds a fresh DataSet, so each query call pays for all 24
        /// column rows and 11 reference rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow drNew = dsDef.Tables["Tab"].NewRow();
            drNew["TableName"] = "tblAuftr";
            // Every later Col and Ref row copies ID_Tables from this one row, which is how the
            // definition ties them to tblAuftr.
            dsDef.Tables["Tab"].Rows.Add(drNew);
            DataRow drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Auftr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // isNullable and isPK hold the text "True" or "False" rather than booleans.
            drCol["isNullable"] = "False";
            // The key is an identity column that starts at 20000000 and counts up by 1. It is the
            // only column given isPK and a PKname.
            drCol["AutoIncStart"] = 20000000;
            drCol["AutoInc"] = 1;
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblAuftr";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Not nullable, and tied to tblProje through FK_tblAuftr_tblProje at the end of the
            // method.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Proje_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AuftragNr";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Vorhaben is the only VARCHAR column that is not nullable, so a row needs a value for
            // it.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Vorhaben";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Fixed-size types such as TINYINT, DATE and UNIQUEIDENTIFIER are recorded with
            // ColumnLength 0, while INT columns carry 10.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TypNr";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Status";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RevisionNr";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Adres_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Perso_ID_ext and Perso_ID_int both point to tblPerso, through FK_tblAuftr_tblPerso3
            // and FK_tblAuftr_tblPerso4 respectively.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_ext";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_int";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bemerkung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Start";
            drCol["ColumnType"] = "DATE";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Ende";
            drCol["ColumnType"] = "DATE";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Not nullable but given a default, so SQL Server fills it with newsequentialid(),
            // which produces GUIDs in increasing order. SQL Server accepts that function only as a
            // column default.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(newsequentialid())";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "KKS";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // The default text ('de-DE') is a quoted SQL string literal inside parentheses, and
            // its five characters fit the 10-character length.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sprache";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "('de-DE')";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // Links to tblLangu through FK_tblAuftr_tblLangu.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Langu_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            // The last six columns come in Perso/Firma pairs for Bauherr, Bauleiter and SiGe, all
            // nullable INTs, and each gets its own Ref row below.
            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Bauherr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID_Bauherr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Bauleiter";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID_Bauleiter";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_SiGe";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);

            drCol = dsDef.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Firma_ID_SiGe";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drNew["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(drCol);



            // Ref rows are not in column order, and the constraint numbers do not follow the
            // column pattern: Firma1 is Bauleiter, the unnumbered Firma is Bauherr, Firma2 is SiGe
            // and Firma3 is Firma_ID. A constraint name therefore cannot be worked out from its
            // column.
            DataRow drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblFirma1";
            drRef["ColumnName"] = "Firma_ID_Bauleiter";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            // The tblPerso constraints cover Bauherr, Bauleiter, SiGe, ext and int, with the
            // suffixes none, 1, 2, 3 and 4 in that order.
            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblPerso";
            drRef["ColumnName"] = "Perso_ID_Bauherr";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblPerso1";
            drRef["ColumnName"] = "Perso_ID_Bauleiter";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblPerso2";
            drRef["ColumnName"] = "Perso_ID_SiGe";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblPerso3";
            drRef["ColumnName"] = "Perso_ID_ext";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblPerso4";
            drRef["ColumnName"] = "Perso_ID_int";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblFirma";
            drRef["ColumnName"] = "Firma_ID_Bauherr";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblFirma2";
            drRef["ColumnName"] = "Firma_ID_SiGe";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblFirma3";
            drRef["ColumnName"] = "Firma_ID";
            drRef["RefTableName"] = "tblFirma";
            drRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblLangu";
            drRef["ColumnName"] = "Langu_ID";
            drRef["RefTableName"] = "tblLangu";
            drRef["RefColumnName"] = "ID_Langu";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            drRef = dsDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drNew["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftr_tblProje";
            drRef["ColumnName"] = "Proje_ID";
            drRef["RefTableName"] = "tblProje";
            drRef["RefColumnName"] = "ID_Proje";
            dsDef.Tables["Ref"].Rows.Add(drRef);

            // The returned set is not shared, so the caller owns it.
            return dsDef;
        }

        /// <summary>
        /// Each table named by a Ref row appears once, even though tblFirma and tblPerso are each
        /// referenced four times. The list is typed in by hand, not derived from the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblFirma", "tblPerso", "tblLangu", "tblProje" };
        /// <summary>
        /// Same parameter-style name as in the other table classes; the SQL built here does not
        /// include it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Left null here. Any code may assign these public fields, and the change is seen by every
        /// caller in the process.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


    }

}
