/*
 * Describes tblPdfFo, the folder table that tblPdfFl's rows point at, as Tab, Col and Ref rows,
 * and builds SELECT text from that description. Both query methods take the folder's own columns
 * from fktGetTableDef, then left-join lookup tables so a folder still appears when a person,
 * category, office or configuration is missing. fktGetSqlQuery adds one combined creator name plus
 * category and office descriptions. fktGetAlternateSqlQuery adds the configuration and gives
 * separate name columns for Perso_ID and Perso_ID_Used. Either query can filter on AufGw_ID
 * through eeAufGwPlaceholder, whose value the caller binds.
 */
using System;
using System.Data;
using System.Collections.Generic;
namespace renviNo
{
    /// <summary>
    /// SQL-Query für das interne Folder-System. Hier sind die PDF-Dateien gespeichert.
    /// Tabelle: "tblPdfFo"
    /// </summary>
    public static class chk_tblPdfFo
    {
        /// <summary>
        /// Ausgabe des SQL-Querys als string für Datenbankabfragen
        /// </summary>
        /// <param name="addAufGwWhere">
        /// Optional, Standart = true
        /// Zusätzlich zur Query einen Where-Addon (where AufGw_ID = @AufGwID) anhängen.
        /// </param>
        /// <param name="param">
        /// Optional, Standart = null
        /// SQL-Parameter, die für den Query benötigt werden
        /// </param>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            // A fresh definition is built on every call, so the select list follows its Col rows.
            System.Data.DataSet dsTableDef = chk_tblPdfFo.fktGetTableDef();
            // "*" is used only if the DataSet has no "Col" table, which fktGetTableDef always
            // creates rows in.
            List<string> lgetColumns = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                lgetColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string cell = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    // The first occurrence of each name is kept, in definition order.
                    if (!lgetColumns.Contains(cell))
                    {
                        lgetColumns.Add(cell);
                    }
                }
            }

            // This yields "Select tblPdfFo.ID_PdfFo, tblPdfFo.FolderName, tblPdfFo.Perso_ID,
            // tblPdfFo.Date, …". Every name is qualified, so same-named columns of the joined
            // tables cannot clash.
            sqlQuery = "Select tblPdfFo." + string.Join(", tblPdfFo.", lgetColumns);
            // Ersteller joins surname and first name with a comma: Name 'A' and Vorname 'B' give
            // 'A, B'. If no tblPerso row matches, both parts are null and so is Ersteller.
            // Kategorie and Office are likewise null when their joins find nothing.
            sqlQuery += ",tblPerso.Name + ', ' + tblPerso.Vorname as Ersteller  ,tblPdfKa.Description as Kategorie  ,tblPOffi.Description as Office ";
            // Every lookup is a left outer join, so folders with a null or unmatched Perso_ID,
            // PdfKa_ID or POffic_ID still appear. tblPerso is joined only once here, so no alias
            // is used. The filter names tblPdfFo.AufGw_ID, and because that column is nullable,
            // folders without a value never match the bound parameter.
            sqlQuery += " from tblPdfFo "; sqlQuery += "left outer join tblPerso on ID_Perso = Perso_ID  left outer join tblPdfKa on ID_PdfKa = PdfKa_ID  left outer join tblPOffi on ID_POffi = POffic_ID "; if (addAufGwWhere) sqlQuery += " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Ausgabe des SQL-Querys als string für Datenbankabfragen
        /// </summary>
        /// <param name="addAufGwWhere">
        /// Optional, Standart = true
        /// Zusätzlich zur Query einen Where-Addon (where AufGw_ID = @AufGwID) anhängen.
        /// </param>
        /// <param name="param">
        /// Optional, Standart = null
        /// SQL-Parameter, die für den Query benötigt werden
        /// </param>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";

            // This uses the same column derivation as fktGetSqlQuery.
            System.Data.DataSet dsTableDef = chk_tblPdfFo.fktGetTableDef();
            List<string> lgetColumns = new List<string>() { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                lgetColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++)
                {
                    string cell = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!lgetColumns.Contains(cell))
                    {
                        lgetColumns.Add(cell);
                    }
                }
            }

            sqlQuery = "Select tblPdfFo." + string.Join(", tblPdfFo.", lgetColumns);
            // Name and Vorname come from two copies of tblPerso. ap is joined on Perso_ID and up
            // on Perso_ID_Used, and the up columns are renamed gesperrtName and gesperrtVorname.
            // Description is qualified by table because three joined tables each supply one.
            sqlQuery += " , tblPOffi.[Description] as Office, tblPdfKa.[Description] as Kategorie, tblPConf.[Description] as Konfiguration,  ap.Name, ap.Vorname, up.Name as gesperrtName, up.Vorname as gesperrtVorname ";
            sqlQuery += " from tblPdfFo ";
            // tblPerso is joined twice, so the aliases ap and up are needed to tell the two joins
            // apart in the ON clauses. A folder with null Perso_ID_Used keeps its row, with null
            // up columns. The tblPConf join supplies the configuration description that
            // fktGetSqlQuery does not read.
            sqlQuery += " left outer join tblPerso ap on ap.ID_Perso = Perso_ID  left outer join tblPerso up on up.ID_Perso = Perso_ID_Used  left outer join tblPOffi on ID_POffi = POffic_ID  left outer join tblPdfKa on ID_PdfKa = PdfKa_ID  left outer join tblPConf on ID_PConf = PConf_ID "; if (addAufGwWhere) sqlQuery += " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder;

            return sqlQuery;
        }

        /// <summary>
        /// Ausgabe des benötigten Tabellen-Definations-Dataset zur Erstellung einer neuen Tabelle
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // A new schema DataSet is built on every call and gets one Tab row, eleven Col rows
            // and six Ref rows.
            DataSet dsTableDef = new zClassDsEmptyTableDef();
            DataRow aktRow_Tab = dsTableDef.Tables["Tab"].NewRow();

            // ...............................
            // Tab - Query: Parent
            aktRow_Tab["TableName"] = "tblPdfFo";
            dsTableDef.Tables["Tab"].Rows.Add(aktRow_Tab);

            // ...............................
            // Col - Query: ID_PdfFo 
            DataRow aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "ID_PdfFo";
            aktRow_Col["isPK"] = "True";
            aktRow_Col["PKname"] = "PK_tblPdfFo";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "False";
            // With a start of 1000000000 and a step of 1, IDs run 1000000000, 1000000001, and so
            // on. Up to INT's 2147483647 that leaves 1147483648 values.
            aktRow_Col["AutoIncStart"] = 1000000000;
            aktRow_Col["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: FolderName 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "FolderName";
            aktRow_Col["ColumnType"] = "VARCHAR";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Perso_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "Perso_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Date 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "Date";
            aktRow_Col["ColumnType"] = "DATETIME";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "False";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: PConf_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "PConf_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: Perso_ID_Used 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            // Perso_ID_Used is nullable and references tblPerso through FK_tblPdfFo_tblPerso1.
            // When it is null, the up columns in fktGetAlternateSqlQuery are null.
            aktRow_Col["ColumnName"] = "Perso_ID_Used";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: POffic_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "POffic_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: PdfKa_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "PdfKa_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: usePlanNr 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "usePlanNr";
            aktRow_Col["ColumnType"] = "BIT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            aktRow_Col["isNullable"] = "True";
            // DefaultValue holds the default expression "((0))", so an insert that omits usePlanNr
            // stores 0. Because the column is nullable, it can still hold null when one is written
            // explicitly.
            aktRow_Col["DefaultValue"] = "((0))";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: useFolderList 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            aktRow_Col["ColumnName"] = "useFolderList";
            aktRow_Col["ColumnType"] = "BIT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 0;
            // useFolderList is non-nullable and defaults to 0, so it is always 0 or 1.
            aktRow_Col["isNullable"] = "FALSE";
            aktRow_Col["DefaultValue"] = "((0))";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Col - Query: AufGw_ID 
            aktRow_Col = dsTableDef.Tables["Col"].NewRow();
            // AufGw_ID is the column both queries filter on. Since it is nullable, folders without
            // a value are left out whenever the filter is appended.
            aktRow_Col["ColumnName"] = "AufGw_ID";
            aktRow_Col["ColumnType"] = "INT";
            aktRow_Col["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Col["ColumnLength"] = 10;
            aktRow_Col["isNullable"] = "True";

            dsTableDef.Tables["Col"].Rows.Add(aktRow_Col);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblPConf
            DataRow aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblPConf";
            aktRow_Ref["ColumnName"] = "PConf_ID";
            aktRow_Ref["RefTableName"] = "tblPConf";
            aktRow_Ref["RefColumnName"] = "ID_PConf";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblPdfKa
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblPdfKa";
            aktRow_Ref["ColumnName"] = "PdfKa_ID";
            aktRow_Ref["RefTableName"] = "tblPdfKa";
            aktRow_Ref["RefColumnName"] = "ID_PdfKa";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblPerso
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblPerso";
            aktRow_Ref["ColumnName"] = "Perso_ID";
            aktRow_Ref["RefTableName"] = "tblPerso";
            aktRow_Ref["RefColumnName"] = "ID_Perso";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblPerso1
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            // This is a second key into tblPerso, with its own constraint name so it is distinct
            // from FK_tblPdfFo_tblPerso. Both keys target ID_Perso.
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblPerso1";
            aktRow_Ref["ColumnName"] = "Perso_ID_Used";
            aktRow_Ref["RefTableName"] = "tblPerso";
            aktRow_Ref["RefColumnName"] = "ID_Perso";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblPOffi
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblPOffi";
            aktRow_Ref["ColumnName"] = "POffic_ID";
            aktRow_Ref["RefTableName"] = "tblPOffi";
            aktRow_Ref["RefColumnName"] = "ID_POffi";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);

            // ...............................
            // Ref - Query: FK_tblPdfFo_tblAuftrGwerk
            aktRow_Ref = dsTableDef.Tables["Ref"].NewRow();
            aktRow_Ref["Tables_ID"] = aktRow_Tab["ID_Tables"];
            // This ties AufGw_ID, the filter column, to tblAuftrGwerk.ID_AufGw, so any non-null
            // AufGw_ID must name an existing row there.
            aktRow_Ref["ConstraintName"] = "FK_tblPdfFo_tblAuftrGwerk";
            aktRow_Ref["ColumnName"] = "AufGw_ID";
            aktRow_Ref["RefTableName"] = "tblAuftrGwerk";
            aktRow_Ref["RefColumnName"] = "ID_AufGw";

            dsTableDef.Tables["Ref"].Rows.Add(aktRow_Ref);


            return dsTableDef;
        }
        /// <summary>
        /// There is one entry per distinct referenced table, so tblPerso appears once although two
        /// Ref rows point at it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPConf", "tblPdfKa", "tblPerso", "tblPOffi", "tblAuftrGwerk" };
        /// <summary>
        /// This parameter name is pasted into both queries' where clause, and callers bind the
        /// value under this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "PDF-KommentarKategorie";
        public static string eeColumnDefinition = null;
    }
}
