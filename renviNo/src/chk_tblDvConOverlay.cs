/*
 * Describes the tblDvConOverlay table as rows in a table-definition DataSet, and builds SELECT
 * text over exactly the columns that definition lists. fktGetTableDef creates a fresh definition
 * on every call, with one Tab row, one Col row per column and one Ref row per foreign key. Both
 * query builders call it, turn its Col rows into a column list prefixed with the table name, and
 * append the FROM clause. fktGetSqlQuery also left-joins tblMngel and tblDvCon and adds at most
 * one filter, chosen from the optional parameter and the addAufGwWhere flag. The static fields at
 * the end expose the referenced tables and the AufGw parameter name.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo {
    public static class chk_tblDvConOverlay {
        /// <summary>
        /// Returns SELECT text for overlay rows. When param is given, it supplies an id and an id
        /// type that choose the filter. With no param both stay null, so only the AufGw filter can
        /// be added.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
        object id=null;
        string typ=null;

        if (param != null)
        {
            id = param.Data_ID;
            typ = param.DataIdTyp;
        }
            
        string sql = "";

        DataSet ds = fktGetTableDef();
        // Column names come from the Col rows in the order fktGetTableDef adds them, each name
        // taken once. '*' is kept only when the definition has no Col table.
        List<string> usedCols = new List<string> { "*"};

        if (ds.Tables.Contains("Col"))
        {
        usedCols = new List<string> { };

            for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
            {
            string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
            if (!usedCols.Contains(colName)) usedCols.Add(colName);
            }

        }

            // The leading 'tblDvConOverlay.' and the separator ', tblDvConOverlay.' together
            // prefix every name. For ID_DcOvr and DvCon_ID this gives 'Select
            // tblDvConOverlay.ID_DcOvr, tblDvConOverlay.DvCon_ID'.
            sql = "Select tblDvConOverlay." + string.Join(", tblDvConOverlay." , usedCols);
            sql = (sql ?? "") + @" from tblDvConOverlay ";
            // Mngel_ID and DvCon_ID are the overlay's own foreign key columns from the definition
            // below. Because both joins are left joins, overlay rows without a matching tblMngel
            // or tblDvCon row still come back, with the joined columns null.
            sql = sql + @" left join tblMngel on ID_Mngel = Mngel_ID  left join tblDvCon on ID_DvCon = DvCon_ID where 1=1 ";

            // The filters are added with a leading "and" after "where 1=1", so every condition
            // limits which overlay rows come back.
            if (id != null)
            {
            // Only type MNG filters on the given id itself. Any other type, including null, falls
            // to the AufGw filter, which is added only when addAufGwWhere is true, and the id is
            // not written into the query.
            if (typ == "MNG")
            {
                // The id is turned into text and each single quote is doubled so the value stays
                // inside the quoted literal. An id whose text is a'b is written as 'a''b'.
                sql = sql + @" and tblMngel.ID_Mngel = '" + id?.ToString().Replace("'", "''") + "' ";
            }
            else
            if (addAufGwWhere)
                sql = sql + @" and tblDvCon.AufGw_ID = " + eeAufGwPlaceholder;
            }
            else
            if (addAufGwWhere)
            {
            // Without an id, the AufGw filter goes on tblMngel for type MNG and on tblDvCon
            // otherwise. A null param leaves typ null, so it always takes the tblDvCon branch
            // here.
            if (typ == "MNG")
            {
                sql = sql + @" and tblMngel.AufGw_ID = @AufGwID ";
            }
            else
                sql = sql + @" and tblDvCon.AufGw_ID = @AufGwID ";
  
            }
         
            // With addAufGwWhere false and no MNG id, the text ends at 'where 1=1 ' and returns
            // every joined overlay row.
            return sql;
        }
        /// <summary>
        /// Builds the same column list and FROM clause as fktGetSqlQuery, but adds no join and no
        /// where clause, whatever arguments are passed.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();
            List<string> usedCols = new List<string> { "*"};

            if (ds.Tables.Contains("Col"))
            {
            usedCols = new List<string> { };

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                if (!usedCols.Contains(colName)) usedCols.Add(colName);
                }

            }

            sql = "Select tblDvConOverlay." + string.Join(", tblDvConOverlay." , usedCols);
            sql = (sql ?? "") + @" from tblDvConOverlay ";
            sql = sql + @""; 

            return sql;
        }
        /// <summary>
        /// Every Col and Ref row copies ID_Tables from the Tab row, which ties it to this table. A
        /// new DataSet is built on every call, so changes made to a returned definition do not
        /// reach later queries.
        /// </summary>
        public static DataSet fktGetTableDef() {
            DataSet tabDef = new zClassDsEmptyTableDef();
            
            
            DataRow tab = tabDef.Tables["Tab"].NewRow();
            tab["TableName"] = "tblDvConOverlay";
            tabDef.Tables["Tab"].Rows.Add(tab);

            // ID_DcOvr is the only column marked isPK, so PK_tblDvConOverlay covers just this
            // column. The rows added after it omit isPK and PKname.
            DataRow col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "ID_DcOvr"; // ColumnName
            col["isPK"] = "TRUE"; // isPK
            col["PKname"] = "PK_tblDvConOverlay"; // PKname
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "DvCon_ID"; // ColumnName
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "FALSE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Bezeichnung"; // ColumnName
            col["ColumnType"] = "VARCHAR"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 100; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Beschreibung"; // ColumnName
            col["ColumnType"] = "VARCHAR"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = -1; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Seite"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "PosX1"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "PosY1"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "PosZ"; // ColumnName
            col["ColumnType"] = "VARCHAR"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "PosX2"; // ColumnName
            col["ColumnType"] = "INT"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "PosY2"; // ColumnName
            col["ColumnType"] = "VARCHAR"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 10; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Farbe"; // ColumnName
            col["ColumnType"] = "VARCHAR"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 30; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Mngel_ID"; // ColumnName
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "DcOvr_ID"; // ColumnName
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "Typ"; // ColumnName
            col["ColumnType"] = "VARCHAR"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 20; // ColumnLength
            col["isNullable"] = "TRUE"; // isNullable
            tabDef.Tables["Col"].Rows.Add(col);

            col = tabDef.Tables["Col"].NewRow();
            col["ColumnName"] = "rowguid"; // ColumnName
            col["ColumnType"] = "UNIQUEIDENTIFIER"; // ColumnType
            col["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            col["ColumnLength"] = 0; // ColumnLength
            col["isNullable"] = "False"; // isNullable
            // rowguid is the only column with a DefaultValue. The value is the SQL expression
            // newsequentialid(), stored as text in parentheses.
            col["DefaultValue"] = "(newsequentialid())";
            tabDef.Tables["Col"].Rows.Add(col);

            // Two foreign keys follow, DvCon_ID to tblDvCon.ID_DvCon and Mngel_ID to
            // tblMngel.ID_Mngel. These are the same column pairs that fktGetSqlQuery joins on.
            DataRow refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblDvCon_tblDvConOverlay";  //ReferenceName
            refe["ColumnName"] = "DvCon_ID"; // ColumnName
            refe["RefTableName"] = "tblDvCon"; // RefTableName
            refe["RefColumnName"] = "ID_DvCon"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            refe = tabDef.Tables["Ref"].NewRow();
            refe["Tables_ID"] = tab["ID_Tables"]; // Tables_ID
            refe["ConstraintName"] = "FK_tblMngel_tblDvConOverlay";  //ReferenceName
            refe["ColumnName"] = "Mngel_ID"; // ColumnName
            refe["RefTableName"] = "tblMngel"; // RefTableName
            refe["RefColumnName"] = "ID_Mngel"; // RefColumnName
            tabDef.Tables["Ref"].Rows.Add(refe);

            return tabDef;
        }
        /// <summary>
        /// The tables referenced by the foreign keys above: tblDvCon and tblMngel.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblMngel" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
