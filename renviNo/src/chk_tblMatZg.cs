/*
 * Describes the tblMatZg table and builds join-free SELECT text for it from that definition.
 * fktGetSqlQuery reads DataIdTyp from the parameter. The value pastLoadCon switches the filter to
 * a DvCon_ID IN list over the @InDvConID placeholder. Any other value, including null, falls back
 * to the optional AufGw_ID filter written with eeAufGwPlaceholder. fktGetAlternateSqlQuery returns
 * the same select list with no WHERE clause. Both placeholders stay as text, so the caller must
 * bind or substitute them before the query runs.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_tblMatZg
    {
        /// <summary>
        /// Names the four tables referenced by the Ref rows of fktGetTableDef, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>(new string[] { "tblAuftrGwerk", "tblPerso", "tblWebStatu", "tblDvCon" });
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object data_ID = param?.Data_ID;
            // Null when param is null; that value takes the AufGw branch below.
            string dataIdTyp = param?.DataIdTyp;

            string _sqlReturn = "";

            // Data-id types that get their own WHERE clause instead of the AufGw filter; a value
            // added here without a matching branch inside the if below produces a query with no
            // WHERE clause at all.
            List<string> exceptionListDataIdTyp = new List<string>(new string[] { "pastLoadCon" });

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

            // Yields "Select tblMatZg.ID_MatZg, tblMatZg.Bezeichnung, …, tblMatZg.WeSta_ID_MatZg"
            // with all ten columns in definition order.
            _sqlReturn = "Select tblMatZg." + string.Join(", tblMatZg." , lstAll) ;

            _sqlReturn = _sqlReturn ?? "";
            _sqlReturn += " from tblMatZg " ;

            // A null dataIdTyp passes the != "" test, but Contains(null) is false; "" fails the
            // first test. Both reach the else branch. For "pastLoadCon", addAufGwWhere is ignored
            // entirely.
            if (dataIdTyp != "" && exceptionListDataIdTyp.Contains(dataIdTyp))
            {
                // Ausnahmen
                if (dataIdTyp == "pastLoadCon")
                {
                    // DvCon_ID is declared UNIQUEIDENTIFIER, so whatever replaces @InDvConID must
                    // supply GUID values; inside IN (...) it can stand for one or several of them.
                    _sqlReturn += " where DvCon_ID in (@InDvConID) ";
                }
            }
            else
            {
                if (addAufGwWhere)
                {
                    // Example: with addAufGwWhere true the query ends " from tblMatZg  where
                    // AufGw_ID = @AufGwID"; with false it selects every row.
                    _sqlReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
                }
            }



            return _sqlReturn;
        }




        /// <summary>
        /// Ignores both arguments and returns only the select list and FROM clause, the same text
        /// fktGetSqlQuery builds before its WHERE step.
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

            _sqlReturn = "Select tblMatZg." + string.Join(", tblMatZg." , lstAll) ;


            _sqlReturn = _sqlReturn ?? "";
            _sqlReturn += " from tblMatZg " ;


            _sqlReturn = _sqlReturn ?? "";


            return _sqlReturn;
        }




        /// <summary>
        /// Builds a fresh DataSet per call with one Tab row, ten Col rows and four Ref rows, each
        /// Col and Ref row linked to the Tab row through Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            //	Tabellen
            DataRow dr;
            dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblMatZg";
            ds.Tables["Tab"].Rows.Add(dr);

            DataRow row;
            //	Spalten	PK	Außenschlüssel
            //	ID_MatZg
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_MatZg";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblMatZg";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            row["AutoIncStart"] = 61000000;
            row["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(row);
            //	Bezeichnung
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Bezeichnung";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 100;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Revision
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Revision";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 3;
            row["isNullable"] = "True";
            // Stored as SQL Server default-expression text; N'00' is a Unicode string literal of
            // two characters, within the declared length of 3.
            row["DefaultValue"] = "(N'00')";
            ds.Tables["Col"].Rows.Add(row);
            //	RevText
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "RevText";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 500;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	AufGw_ID
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "AufGw_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            // Not nullable here, unlike AufGw_ID in tblMailSigna, so every row has a value for the
            // AufGw filter to compare against.
            row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(row);
            //	Norm
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Norm";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 100;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Perso_ID
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Perso_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Datum
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "Datum";
            row["ColumnType"] = "SMALLDATETIME";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	DvCon_ID
            row = ds.Tables["Col"].NewRow();
            row["ColumnName"] = "DvCon_ID";
            row["ColumnType"] = "UNIQUEIDENTIFIER";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	WeSta_ID_MatZg
            row = ds.Tables["Col"].NewRow();
            // The only column whose name carries the table suffix; the Ref row below is what links
            // it to tblWebStatu.
            row["ColumnName"] = "WeSta_ID_MatZg";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = dr["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(row);
            //	Foreign Keys
            DataRow Ref;
            //	FK_tblMatZg_tblAuftrGwerk
            Ref = ds.Tables["Ref"].NewRow();
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMatZg_tblAuftrGwerk";
            Ref["ColumnName"] = "AufGw_ID";
            Ref["RefTableName"] = "tblAuftrGwerk";
            Ref["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(Ref);
            //	FK_tblMatZg_tblPerso
            Ref = ds.Tables["Ref"].NewRow();
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMatZg_tblPerso";
            Ref["ColumnName"] = "Perso_ID";
            Ref["RefTableName"] = "tblPerso";
            Ref["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(Ref);
            //	FK_tblMatZg_tblWebStatu
            Ref = ds.Tables["Ref"].NewRow();
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMatZg_tblWebStatu";
            // The local column name WeSta_ID_MatZg differs from the target ID_WeSta, so the link
            // has to be read from ColumnName and RefColumnName rather than derived from table
            // names.
            Ref["ColumnName"] = "WeSta_ID_MatZg";
            Ref["RefTableName"] = "tblWebStatu";
            Ref["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(Ref);
            //	FK_tblMatZg_tblDvCon
            Ref = ds.Tables["Ref"].NewRow();
            Ref["Tables_ID"] = dr["ID_Tables"];
            Ref["ConstraintName"] = "FK_tblMatZg_tblDvCon";
            // Links the GUID column DvCon_ID, which the pastLoadCon filter uses, to
            // tblDvCon.ID_DvCon.
            Ref["ColumnName"] = "DvCon_ID";
            Ref["RefTableName"] = "tblDvCon";
            Ref["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(Ref);

            return ds;
        }
    }
}
