/*
 * Builds SQL SELECT text and an in-memory schema description for tblWettr. fktGetTableDef fills a
 * new DataSet with one Tab row, one Col row per column and one Ref row per foreign key. Both query
 * builders call it on every invocation and take their select list from the Col rows, in insertion
 * order. fktGetSqlQuery returns a plain select of every column. fktGetAlternateSqlQuery adds a
 * left join to tblWebStatu, an optional AufGw_ID condition using eeAufGwPlaceholder, an optional
 * Zeitwert range from renviNo.fktGetDateTimeBetweenSelect, and a fixed sort by Zeitwert.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWettr
    {
        /// <summary>
        /// Names of the tables that the Ref rows in fktGetTableDef point to, in the same order as
        /// those rows. It is a separate literal, not derived from the definition, so adding or
        /// removing a foreign key there means editing this list as well.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWebStatu", "tblAdres", "tblAuftrGwerk", "tblPerso", "tblMngel" };
        /// <summary>
        /// Written verbatim into the AufGw_ID condition of fktGetAlternateSqlQuery. It is public
        /// and not readonly, so assigning it changes the SQL of every later call. Nothing here
        /// binds a value to it; whatever runs the query has to resolve this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /*AUTO-GENERATED-CODE-BEGIN {6FB6B065-41C6-4C42-9423-0BDAE1A95501} */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //    Select tblWettr.ID_Wettr, tblWettr.Beschreibung, tblWettr.Temperatur, tblWettr.WindGeschw, tblWettr.WindRichtung, tblWettr.Feuchtigkeit, tblWettr.Luftdruck, tblWettr.Westa_ID_WeTyp, tblWettr.Zeitwert, tblWettr.ZeitwertCheck, tblWettr.Mngel_ID_Wettr, tblWettr.AufGw_ID, tblWettr.Adres_ID, tblWettr.Perso_ID, tblWettr.ZeitwertDel, tblWettr.Regenmenge, tblWettr.Schneemenge, tblWettr.rowguid 
            //    from tblWettr

            string DataIdTyp = null;
            object Data_ID = null;
            if (param != null) { DataIdTyp = param.DataIdTyp; Data_ID = param.Data_ID; };

            string strSql = "";
            // A new definition DataSet is built on every call, so the select list always mirrors
            // the Col rows coded in fktGetTableDef.
            DataSet myDef = fktGetTableDef();
            // '*' is the fallback used when the definition has no Col table; it then becomes
            // 'Select tblWettr.*'.
            List<String> ListSpaltenCrud = new List<string> { "*" };
            if (myDef.Tables.Contains("Col"))
            {
                ListSpaltenCrud = new List<string>();
                // Collects ColumnName values in row order and skips repeats, so a name listed
                // twice appears once. For example, rows ID_Wettr, Beschreibung, ID_Wettr give
                // [ID_Wettr, Beschreibung].
                for (int myIdx = 0; myIdx < myDef.Tables["Col"].Rows.Count; myIdx++)
                {
                    string myItem = myDef.Tables["Col"].Rows[myIdx]["ColumnName"].ToString();
                    if (!ListSpaltenCrud.Contains(myItem)) ListSpaltenCrud.Add(myItem);
                };
            };

            // Join puts the table prefix before every name except the first, which takes it from
            // the literal. [ID_Wettr, Beschreibung] becomes 'Select tblWettr.ID_Wettr,
            // tblWettr.Beschreibung'. With all eighteen Col rows the result equals the commented
            // select above.
            strSql = "Select tblWettr." + String.Join(", tblWettr.", ListSpaltenCrud);
            // The finished text ends with ' from tblWettr ' and has no WHERE or ORDER BY, whatever
            // addAufGwWhere and param hold.
            strSql = (strSql ?? "") + " from tblWettr ";
            strSql = (strSql ?? "");
            return strSql;
        }

        /*AUTO-GENERATED-CODE-END {6FB6B065-41C6-4C42-9423-0BDAE1A95501} */

        /*AUTO-GENERATED-CODE-BEGIN {6B78DD27-CBC4-4C62-8576-0F82EC613602} */
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //Select tblWettr.ID_Wettr, tblWettr.Beschreibung, tblWettr.Temperatur, tblWettr.WindGeschw, tblWettr.WindRichtung, tblWettr.Feuchtigkeit, tblWettr.Luftdruck, tblWettr.Westa_ID_WeTyp, tblWettr.Zeitwert, tblWettr.ZeitwertCheck, tblWettr.Mngel_ID_Wettr, tblWettr.AufGw_ID, tblWettr.Adres_ID, tblWettr.Perso_ID, tblWettr.ZeitwertDel, tblWettr.Regenmenge, tblWettr.Schneemenge, tblWettr.rowguid 
            //from tblWettr

            string DataIdTyp = null;
            object Data_ID = null;
            // With a null param, DataIdTyp and Data_ID both stay null, which leads to the default
            // column layout below.
            if (param != null) { DataIdTyp = param.DataIdTyp; Data_ID = param.Data_ID; };

            // Builds the optional time-range condition on tblWettr.Zeitwert from param. It is
            // added to the WHERE list only when it is not blank after trimming.
            string strChkZeitFilter = renviNo.fktGetDateTimeBetweenSelect(param, "tblWettr.Zeitwert", "");

            string strChkSql = "";
            DataSet myDef = fktGetTableDef();
            List<String> ListSpaltenCrud = new List<string> { "*" };
            if (myDef.Tables.Contains("Col"))
            {
                ListSpaltenCrud = new List<string>();
                for (int myIdx = 0; myIdx < myDef.Tables["Col"].Rows.Count; myIdx++)
                {
                    string myItem = myDef.Tables["Col"].Rows[myIdx]["ColumnName"].ToString();
                    if (!ListSpaltenCrud.Contains(myItem)) ListSpaltenCrud.Add(myItem);
                };
            };

            // Default select list, the same as in fktGetSqlQuery. The EX and TBER branch below
            // replaces it entirely.
            strChkSql = "Select tblWettr." + String.Join(", tblWettr.", ListSpaltenCrud);
            // EX and TBER swap in a fixed list: Beschreibung; the joined status text; Zeitwert
            // split into Jahr, Monat and Tag; Zeit via CONVERT(time(0), ...), which keeps hours,
            // minutes and seconds with no fraction; the raw Zeitwert; and the measured values. Any
            // other DataIdTyp, including null, keeps the full column list.
            if (DataIdTyp != null && (DataIdTyp == "EX" || DataIdTyp == "TBER"))
            {
                strChkSql = "SELECT Beschreibung,tblWebStatu.Text as WetterStatus, YEAR(Zeitwert) as Jahr, MONTH(Zeitwert) as Monat, DAY(Zeitwert) as Tag "
                    + " ,  CONVERT(time(0),Zeitwert,0) as Zeit, Zeitwert,  Temperatur, WindGeschw, WindRichtung,Feuchtigkeit,Luftdruck,Regenmenge,Schneemenge ";
                // TBER adds a constant Firma_ID column. Data_ID's string form has each single
                // quote doubled so it stays inside the T-SQL literal: ab'c becomes 'ab''c'. A null
                // Data_ID gives SQL null instead.
                if (DataIdTyp == "TBER")
                    strChkSql += (Data_ID != null) ? " , '" + Data_ID?.ToString()?.Replace("'", "''") + "' as Firma_ID " : " , null as Firma_ID ";
            }
            else
            {
                // Appends the status text from the joined tblWebStatu row to the generic column
                // list.
                strChkSql += " ,tblWebStatu.Text as WetterStatus ";
            }
            // When the AufGw_ID condition is off, the column is added to the output. Without this
            // step the EX/TBER layout would not carry AufGw_ID at all.
            if (!addAufGwWhere) strChkSql += " ,tblWettr.AufGw_ID ";

            strChkSql += " from tblWettr ";
            // The left join keeps tblWettr rows whose Westa_ID_WeTyp is null or has no match;
            // WetterStatus is then null. The join columns are those of the FK_tblWebStatu_tblWettr
            // Ref row.
            strChkSql += " left join tblWebStatu on ID_WeSta = Westa_ID_WeTyp ";

            // Conditions are collected and joined with ' and ', so the WHERE keyword appears only
            // when at least one exists. With both conditions the tail reads ' where
            // tblWettr.AufGw_ID = @AufGwID and ' followed by the time filter. With neither, there
            // is no WHERE.
            List<string> myANDs = new List<string>();
            if (addAufGwWhere) myANDs.Add("tblWettr.AufGw_ID = " + chk_tblWettr.eeAufGwPlaceholder);
            if (strChkZeitFilter.Trim() != "") myANDs.Add(strChkZeitFilter);
            if (myANDs.Count > 0)
            {
                //es ist was da fürs WHERE...
                string myWhere = String.Join(" and ", myANDs);
                strChkSql += " where " + myWhere;
            };
            // Rows come back sorted by Zeitwert ascending in every branch, with or without
            // filters.
            strChkSql += " order by tblWettr.Zeitwert ";
            return strChkSql;
        }

        /*AUTO-GENERATED-CODE-END {6B78DD27-CBC4-4C62-8576-0F82EC613602} */

        /*AUTO-GENERATED-CODE-BEGIN {1D7A98DE-CAFF-42B0-A0D1-3E2106CD5E56} */
        /// <summary>
        /// Definition of Table 
        /// <para>for table "tblWettr"</para>
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // Returns a new DataSet on each call, so a caller that changes it affects no one else.
            // The Tab, Col and Ref tables are looked up by name and must exist in
            // zClassDsEmptyTableDef: a missing name yields null, and the NewRow call then fails.
            DataSet TabDef = new zClassDsEmptyTableDef();
            //#define Tab
            DataRow myTabRoot = TabDef.Tables["Tab"].NewRow();
            myTabRoot["TableName"] = "tblWettr";
            // The Tab row is added before its ID_Tables is read below. Each Col and Ref row
            // therefore copies the value that row holds after insertion.
            TabDef.Tables["Tab"].Rows.Add(myTabRoot);

            //#define Col
            DataRow myColRoot = TabDef.Tables["Col"].NewRow();
            // Col rows are added in the order the query builders list them, so moving a block here
            // reorders the generated select.
            myColRoot["ColumnName"] = "ID_Wettr";
            // Only ID_Wettr carries isPK and PKname. It is a UNIQUEIDENTIFIER with no AutoIncStart
            // or AutoInc values, unlike the INT keys of the other definitions.
            myColRoot["isPK"] = "TRUE";
            myColRoot["PKname"] = "PK_tblWettr";
            myColRoot["ColumnType"] = "UNIQUEIDENTIFIER";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            // In this definition ColumnLength is 0 for FLOAT, SMALLDATETIME and UNIQUEIDENTIFIER
            // columns and 10 for INT columns. The one VARCHAR column, Beschreibung, has 50.
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "FALSE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Beschreibung";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 50;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Temperatur";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "WindGeschw";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "WindRichtung";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Feuchtigkeit";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Luftdruck";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Westa_ID_WeTyp";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            // Zeitwert is non-nullable; fktGetAlternateSqlQuery filters and sorts on it and splits
            // it into date parts.
            myColRoot["ColumnName"] = "Zeitwert";
            myColRoot["ColumnType"] = "SMALLDATETIME";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "FALSE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "ZeitwertCheck";
            myColRoot["ColumnType"] = "SMALLDATETIME";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "FALSE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Mngel_ID_Wettr";
            myColRoot["ColumnType"] = "UNIQUEIDENTIFIER";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            // AufGw_ID is a non-nullable INT. It is compared against eeAufGwPlaceholder in the
            // alternate query and points to tblAuftrGwerk.ID_AufGw through a Ref row below.
            myColRoot["ColumnName"] = "AufGw_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "FALSE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Adres_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Perso_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "ZeitwertDel";
            myColRoot["ColumnType"] = "SMALLDATETIME";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Regenmenge";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Schneemenge";
            myColRoot["ColumnType"] = "FLOAT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "TRUE";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "rowguid";
            myColRoot["ColumnType"] = "UNIQUEIDENTIFIER";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "False";
            // Only rowguid sets DefaultValue. The text is stored as given, as a SQL Server default
            // expression.
            myColRoot["DefaultValue"] = "(newsequentialid())";
            TabDef.Tables["Col"].Rows.Add(myColRoot);

            //#define Ref
            DataRow myRefRoot = TabDef.Tables["Ref"].NewRow();
            // Each Ref row ties a local column to RefTableName.RefColumnName under ConstraintName.
            // The five RefTableName values here are, in order, the entries of
            // eeListReferenceTables.
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWebStatu_tblWettr";
            myRefRoot["ColumnName"] = "Westa_ID_WeTyp";
            myRefRoot["RefTableName"] = "tblWebStatu";
            myRefRoot["RefColumnName"] = "ID_WeSta";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            myRefRoot = TabDef.Tables["Ref"].NewRow();
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWettr_tblAdres";
            myRefRoot["ColumnName"] = "Adres_ID";
            myRefRoot["RefTableName"] = "tblAdres";
            myRefRoot["RefColumnName"] = "ID_Adres";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            myRefRoot = TabDef.Tables["Ref"].NewRow();
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWettr_tblAuftrGwerk";
            myRefRoot["ColumnName"] = "AufGw_ID";
            myRefRoot["RefTableName"] = "tblAuftrGwerk";
            myRefRoot["RefColumnName"] = "ID_AufGw";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            myRefRoot = TabDef.Tables["Ref"].NewRow();
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWettr_tblPerso";
            myRefRoot["ColumnName"] = "Perso_ID";
            myRefRoot["RefTableName"] = "tblPerso";
            myRefRoot["RefColumnName"] = "ID_Perso";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            myRefRoot = TabDef.Tables["Ref"].NewRow();
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWettr_tblMngel";
            myRefRoot["ColumnName"] = "Mngel_ID_Wettr";
            myRefRoot["RefTableName"] = "tblMngel";
            myRefRoot["RefColumnName"] = "ID_Mngel";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            return TabDef;
        }
        /*AUTO-GENERATED-CODE-END {1D7A98DE-CAFF-42B0-A0D1-3E2106CD5E56} */

        //ENDE SQL-Statements Wetter
    }
    //ENDE SQL-Statements Wetter
}
