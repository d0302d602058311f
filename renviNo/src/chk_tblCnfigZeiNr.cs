/*
 * Describes the tblCnfigZeiNr table as a DataSet schema of 58 columns and one foreign key, and
 * builds a SELECT over those columns. fktGetTableDef adds a Tab row first, then the Col rows, then
 * a Ref row, and each later row copies the Tab row's ID_Tables. Both query methods call
 * fktGetTableDef on every call and take the ColumnName values in row order. They emit the same
 * statement: all 58 columns qualified by the table name, with no join or WHERE clause. Changing a
 * Col row therefore changes the schema and both SELECT lists together.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo {
    /// <summary>
    /// Every member is static. The public fields are mutable state shared by all callers, while the
    /// methods write no fields and rebuild the DataSet on each call.
    /// </summary>
    public static class chk_tblCnfigZeiNr {
        #region optionale Eingaben für die Abfrage der Anzeigendaten
        /// <summary>
        /// Holds tblAuftrGwerk, which matches the RefTableName of the single Ref row in
        /// fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };
        /// <summary>
        /// Same text as the placeholder in chk_tblCTpKa. The statements built in this class contain
        /// no placeholder, so a parameter bound under this name has nothing to fill here.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// Both fields default to null, so a reader must treat an unset description or column
        /// definition as null.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        #endregion

        /// <summary>
        /// Builds the statement from the schema rather than from a fixed string. With the current
        /// rows the result is "Select tblCnfigZeiNr.ID_CfgZn, tblCnfigZeiNr.AufGw_ID, ...,
        /// tblCnfigZeiNr.PatternTeilPosPosSplit from tblCnfigZeiNr " with a trailing space.
        /// </summary>
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string query = "";

            DataSet ds = fktGetTableDef();
            // Defaults to a single "*", so a schema without a Col table still yields "Select
            // tblCnfigZeiNr.* from tblCnfigZeiNr ".
            List<string> colNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col")) {
                colNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Contains keeps the first occurrence of a name and drops later ones, so a
                    // duplicated Col row adds no duplicate select item. The check is linear: 1653
                    // comparisons in total for the 58 distinct names here (0 + 1 + ... + 57).
                    if (!colNames.Contains(colName)) colNames.Add(colName);
                };
            };

            // string.Join inserts ", tblCnfigZeiNr." only between items, so the first prefix is
            // written in the literal. Two columns A and B would give "Select tblCnfigZeiNr.A,
            // tblCnfigZeiNr.B".
            query = "Select tblCnfigZeiNr." + string.Join(", tblCnfigZeiNr.", colNames);
            query = query ?? "";

            // The leading space keeps the last column name and the from keyword from running
            // together.
            query = query + " from tblCnfigZeiNr ";

            query = query ?? "";
            return query;
        }

        /// <summary>
        /// Produces exactly the same text as fktGetSqlQuery in this class. The two differ only in
        /// classes such as chk_tblCTpKa, where the main query adds a join and a filter.
        /// </summary>
        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string query = "";

            DataSet ds = fktGetTableDef();
            List<string> colNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col")) {
                colNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colName)) colNames.Add(colName);
                };
            };

            query = "Select tblCnfigZeiNr." + string.Join(", tblCnfigZeiNr.", colNames);
            query = query ?? "";

            query = query + " from tblCnfigZeiNr ";

            query = query ?? "";
            return query;
        }

        /// <summary>
        /// Assembles the schema in a fixed order: the Tab row, then the Col rows, then the Ref row.
        /// The Col row order sets the column order in both SELECT statements. Every column row sets
        /// the same fields (name, type, owning table id, length and nullability), and only the
        /// first row adds key fields.
        /// </summary>
        public static DataSet fktGetTableDef() {
            // The Tab, Col and Ref tables are looked up by name and must exist in this DataSet,
            // because a missing name gives null and the first NewRow call would throw.
            DataSet ds = new zClassDsEmptyTableDef();
            #region Tabellenbeschreibung
            DataRow dtr;
            // Exactly one Tab row is added, and every later Tables_ID reads Rows[0], so this row
            // must be added before any Col or Ref row.
            dtr = ds.Tables["Tab"].NewRow();
            dtr["TableName"] = "tblCnfigZeiNr";
            ds.Tables["Tab"].Rows.Add(dtr);
            #endregion

            #region Spaltenbeschreibung
            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ID_CfgZn";
            // Only this column carries isPK, PKname and the auto-increment fields; the other 57
            // rows leave them unset.
            dtr["isPK"] = "True";
            dtr["PKname"] = "PK_tblCnfigZeiNr";
            dtr["ColumnType"] = "INT";
            // Tables_ID copies whatever ID_Tables value the empty definition gives the Tab row;
            // this class sets no value for it itself.
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "False";
            // Numbering starts at 1 and steps by 1, so the first keys are 1, 2, 3, and INT limits
            // keys to 2147483647.
            dtr["AutoIncStart"] = 1;
            dtr["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dtr);
            #region Original Neu
            dtr = ds.Tables["Col"].NewRow();
            // Apart from the key, this is the only column marked non-nullable, and it is the
            // column the Ref row below ties to tblAuftrGwerk.ID_AufGw.
            dtr["ColumnName"] = "AufGw_ID";
            dtr["ColumnType"] = "INT";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // From here on, text columns are VARCHAR of length 200 and nullable. Only Struktur and
            // Logik below differ: they are INT of length 10, still nullable.
            dtr["ColumnName"] = "ProjektName";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            // Rows come in groups per item: a value column, then its Pattern column and, for some
            // items, a PosSplit or KKSplit column. ProjektName stands alone, while Projekt pairs
            // with PatternProjekt.
            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Projekt";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternProjekt";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // Block stands alone without a Pattern column, unlike Gewerk and Baugruppe, which
            // follow.
            dtr["ColumnName"] = "Block";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Gewerk";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternGewerk";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Baugruppe";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternBaugruppe";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // The Kube groups use two different suffixes: KubeKomplett gets a PosSplit column,
            // while Kube and KubeDetail each get a KKSplit column instead.
            dtr["ColumnName"] = "KubeKomplett";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKubeKomplett";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKubeKomplettPosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Kube";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKube";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKubeKKSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "KubeDetail";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKubeDetail";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKubeDetailKKSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // StatusDE, Kategorie, Bauteilart and Positionsnummer each follow the three-row
            // pattern of value, Pattern and PosSplit.
            dtr["ColumnName"] = "StatusDE";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternStatusDE";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternStatusDEPosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Kategorie";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKategorie";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternKategoriePosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Bauteilart";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternBauteilart";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternBauteilartPosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Positionsnummer";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternPositionsnummer";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternPositionsnummerPosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // Position and Revision have only a Pattern column, with no split column.
            dtr["ColumnName"] = "Position";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternPosition";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Revision";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternRevision";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // From Prefix on, the pattern column carries Pattern at the end of its name instead of
            // the start, as in PrefixPattern, ArtPattern, ZNoIdxPattern, ZNmIdxPattern,
            // StrukturPattern and LogikPattern.
            dtr["ColumnName"] = "Prefix";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PrefixPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Art";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ArtPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ZNoIdx";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ZNoIdxPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ZNmIdx";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ZNmIdxPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Struktur";
            // Struktur, and Logik further below, are INT of length 10, while their Pattern
            // partners stay VARCHAR of 200. Reading these two columns yields integers, not text.
            dtr["ColumnType"] = "INT";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "StrukturPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Logik";
            dtr["ColumnType"] = "INT";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "LogikPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // CAMFileFormat, NCFileFormat, RevisionsTrenner, Aufbau and ExtractPattern are single
            // text columns without a pattern partner.
            dtr["ColumnName"] = "CAMFileFormat";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "NCFileFormat";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "RevisionsTrenner";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "Aufbau";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ExtractPattern";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            // lfdNr and TeilPos return to the Pattern-prefix naming and, like StatusDE, carry a
            // PosSplit column. PatternTeilPosPosSplit is the last Col row and therefore the last
            // select item.
            dtr["ColumnName"] = "lfdNr";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternlfdNr";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternlfdNrPosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "TeilPos";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternTeilPos";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "PatternTeilPosPosSplit";
            dtr["ColumnType"] = "VARCHAR";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 200;
            dtr["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(dtr);
            #endregion
            #endregion

            #region Beziehungsbeschreibung
            // The single foreign key ties AufGw_ID to tblAuftrGwerk.ID_AufGw. It is the one table
            // named in eeListReferenceTables, and neither query joins it.
            dtr = ds.Tables["Ref"].NewRow();
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ConstraintName"] = "FK_tblCnfigZeiNr_tblAuftrGwerk";
            dtr["ColumnName"] = "AufGw_ID";
            dtr["RefTableName"] = "tblAuftrGwerk";
            dtr["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(dtr);
            #endregion

            // Each call builds and returns a fresh DataSet, so every call to either query method
            // repeats the full 58-row build.
            return ds;
        }
    }
}
