/*
 * Describes the tblMailSigna table as an in-memory DataSet schema and builds SELECT text for that
 * table from the schema. Both query builders call fktGetTableDef and turn its Col rows into a
 * table-qualified select list. They then add columns from tblAuftrGwerk, tblAuftr, tblGwerk and
 * tblProje through left outer joins. Last, they append a WHERE clause chosen from the optional
 * Perso_ID in the parameter and the addAufGwWhere flag. The AufGw filter is written as the text
 * held in eeAufGwPlaceholder, so the caller must bind or replace it before running the query. The
 * two builders produce identical text but share no code.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace renviNo
{
    public static class chk_tblMailSigna
    {
        /// <summary>
        /// Holds the same tables, in the same order, that fktGetTableDef writes as RefTableName in
        /// its Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblAuftrGwerk", "tblPerso" });
        /// <summary>
        /// Read at every query build rather than captured once, so reassigning this public static
        /// field changes all later query texts; it is inserted into the SQL as is.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Thanks to the null-conditional access, a null param behaves exactly like a missing
            // Perso_ID and skips the person filter.
            object qryPerso_ID = param?.Perso_ID;

            string _sqlReturn = "";

            DataSet ds = fktGetTableDef();

            // Selects every column only when the definition has no Col table; otherwise the list
            // is rebuilt from the Col rows in row order, keeping only the first occurrence of a
            // repeated name.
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

            // With the current definition this yields "Select tblMailSigna.ID_MaSig,
            // tblMailSigna.Perso_ID, tblMailSigna.AufGw_ID, tblMailSigna.Text".
            _sqlReturn = "Select tblMailSigna." + string.Join(", tblMailSigna." , lstAll) ;
            _sqlReturn += " ,AuftragNr,Vorhaben as Auftrag ,GewerkeNr as AuftragKategorieNr,  tblGwerk.Beschreibung as AuftragKategorie,ProjektNr,tblProje.Bezeichnung as Projekt ";
            _sqlReturn += " from tblMailSigna ";
            // Left outer joins keep signature rows whose nullable AufGw_ID is null or has no
            // match; the joined columns such as AuftragNr and Projekt then come back null.
            _sqlReturn += " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID  left outer join tblAuftr on Auftr_ID = ID_Auftr  left outer join tblGwerk on ID_Gwerk = Gwerk_ID  left outer join tblProje on ID_Proje = Proje_ID " ;

            if (qryPerso_ID != null)
            {
                // Invariant culture makes the text of a numeric id, e.g. -7, independent of the
                // current thread culture before it is pattern-checked.
                string persoId = System.Convert.ToString(qryPerso_ID, CultureInfo.InvariantCulture);
                // Only a signed integer such as 42 or -7, or a parameter name such as @PersoID,
                // goes into the SQL text; any other value, e.g. "abc" or "4 2", becomes NULL, and
                // Perso_ID = NULL matches no rows under standard SQL null comparison.
                if (!Regex.IsMatch(persoId ?? "", @"^(-?\d+|@\w+)$"))
                {
                    persoId = "NULL";
                }

                // Example: Perso_ID 42 with addAufGwWhere true ends the query with " where
                // Perso_ID = 42 and AufGw_ID = @AufGwID"; with addAufGwWhere false it ends after
                // "= 42".
                _sqlReturn += " where " + "Perso_ID" + " = " + persoId;

                if (addAufGwWhere)
                {
                    _sqlReturn += " and AufGw_ID = " + eeAufGwPlaceholder;
                }
            }
            else
            {
                // Without a person id, the AufGw filter, when requested, has to open the WHERE
                // clause itself; with addAufGwWhere false the query returns every signature row.
                if (addAufGwWhere)
                {
                    _sqlReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
                }
            }
            return _sqlReturn;
        }




        /// <summary>
        /// Returns exactly the same text as fktGetSqlQuery for the same arguments; because the body
        /// is duplicated, an edit to one builder does not reach the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object qryPerso_ID = param?.Perso_ID;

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

            _sqlReturn = "Select tblMailSigna." + string.Join(", tblMailSigna." , lstAll) ;
            _sqlReturn += " ,AuftragNr,Vorhaben as Auftrag ,GewerkeNr as AuftragKategorieNr,  tblGwerk.Beschreibung as AuftragKategorie,ProjektNr,tblProje.Bezeichnung as Projekt ";
            _sqlReturn += " from tblMailSigna ";
            _sqlReturn += " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID  left outer join tblAuftr on Auftr_ID = ID_Auftr  left outer join tblGwerk on ID_Gwerk = Gwerk_ID  left outer join tblProje on ID_Proje = Proje_ID " ;

            if (qryPerso_ID != null)
            {
                string persoId = System.Convert.ToString(qryPerso_ID, CultureInfo.InvariantCulture);
                if (!Regex.IsMatch(persoId ?? "", @"^(-?\d+|@\w+)$"))
                {
                    persoId = "NULL";
                }

                _sqlReturn += " where " + "Perso_ID" + " = " + persoId;

                if (addAufGwWhere)
                {
                    _sqlReturn += " and AufGw_ID = " + eeAufGwPlaceholder;
                }
            }
            else
            {
                if (addAufGwWhere)
                {
                    _sqlReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
                }
            }
            return _sqlReturn;
        }




        /// <summary>
        /// Builds a fresh DataSet on every call with one Tab row, four Col rows and two Ref rows;
        /// each Col and Ref row copies the Tab row's ID_Tables value as it stands after that row
        /// was added.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            //	Tabellen
            DataRow dr;
            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblMailSigna";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow row;
            //	Spalten	PK	Außenschlüssel
            //	ID_MaSig
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_MaSig";
            // Flags such as isPK and isNullable are stored as the strings "True" and "False", so
            // code reading this DataSet compares text, not booleans.
            row["isPK"] = "True";
            row["PKname"] = "PK_tblMailSigna";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            row["AutoIncStart"] = 308000000;
            row["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(row);
            //	Perso_ID
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Perso_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	AufGw_ID
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "AufGw_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            // Nullable here, which fits the left outer join on AufGw_ID in the query: signatures
            // without an AufGw_ID still appear in results.
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Text
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Text";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Foreign Keys
            DataRow Ref;
            //	FK_tblMailSigna_tblAuftrGwerk
            Ref = ds.Tables["Ref"].NewRow();
            // ColumnName names the local column and RefTableName/RefColumnName the target, here
            // tblAuftrGwerk.ID_AufGw, the same pair the query joins on.
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMailSigna_tblAuftrGwerk";
            Ref["ColumnName"] = "AufGw_ID";
            Ref["RefTableName"] = "tblAuftrGwerk";
            Ref["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(Ref);
            //	FK_tblMailSigna_tblPerso
            Ref = ds.Tables["Ref"].NewRow();
            // Perso_ID points to tblPerso.ID_Perso; the query filters on this column but does not
            // join tblPerso.
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMailSigna_tblPerso";
            Ref["ColumnName"] = "Perso_ID";
            Ref["RefTableName"] = "tblPerso";
            Ref["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(Ref);

            return ds;
        }
    }
}
