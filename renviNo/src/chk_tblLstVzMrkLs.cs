/*
 * Describes the tblLstVzMrkLs table as an in-memory schema and builds a plain SELECT of its
 * columns. The table holds its own AufGw_ID, so the optional filter needs no joins. fktGetTableDef
 * supplies the columns, in insertion order, to both query builders, which produce identical text.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzMrkLs
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";

            DataSet ds_TableDef = fktGetTableDef();
            List<string> lVornKomma = new List<string>() { "*" };

            // Without a Col table the list stays "*", giving "Select tblLstVzMrkLs.*".
            if (ds_TableDef.Tables.Contains("Col"))
            {
                lVornKomma = new List<string>();
                for (int i = 0; i < ds_TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string myColumnName = ds_TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lVornKomma.Contains(myColumnName)) lVornKomma.Add(myColumnName);
                }
                
            }
            strReturn = "Select tblLstVzMrkLs." + string.Join(", tblLstVzMrkLs.", lVornKomma);
            strReturn = strReturn ?? "";

            strReturn += " from tblLstVzMrkLs ";
            strReturn = strReturn ?? "";
            // The placeholder name is appended as text, so the caller has to supply that name
            // before the statement can run.
            if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;



            return strReturn;
        }
        /// <summary>
        /// Produces the same text as fktGetSqlQuery for the same addAufGwWhere.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";

            DataSet ds_TableDef = fktGetTableDef();
            List<string> lVornKomma = new List<string>() { "*" };

            if (ds_TableDef.Tables.Contains("Col"))
            {
                lVornKomma = new List<string>();
                for (int i = 0; i < ds_TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string myColumnName = ds_TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lVornKomma.Contains(myColumnName)) lVornKomma.Add(myColumnName);
                }
                
            }
            strReturn = "Select tblLstVzMrkLs." + string.Join(", tblLstVzMrkLs.", lVornKomma);
            strReturn = strReturn ?? "";

            strReturn += " from tblLstVzMrkLs ";
            strReturn = strReturn ?? "";
            if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;



            return strReturn;
        }
        /// <summary>
        /// Creates a new DataSet on each call: one Tab row, five Col rows in select-list order, and
        /// one Ref row tying AufGw_ID to tblAuftrGwerk.ID_AufGw.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newTab;
            DataRow newCol;
            DataRow newRef;

            newTab = ds.Tables["Tab"].NewRow();
            newTab["TableName"] = "tblLstVzMrkLs";
            ds.Tables["Tab"].Rows.Add(newTab);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_LvMkL";
            newCol["isPK"] = "TRUE";
            newCol["PKname"] = "PK_tblLstVzMrkLs";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "FALSE";
            newCol["AutoIncStart"] = 1992000000;
            newCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "AufGw_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            // AufGw_ID is non-nullable, so every row has a value that the placeholder filter can
            // match.
            newCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ObjektName";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 200;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "TeilLeistungsNr";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 500;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "Merktext";
            newCol["ColumnType"] = "VARCHAR";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblAuftrGwerk_tblLstVzMrkLs";
            newRef["ColumnName"] = "AufGw_ID";
            newRef["RefTableName"] = "tblAuftrGwerk";
            newRef["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(newRef);

            return ds;
        }
        /// <summary>
        /// Names tblAuftrGwerk, the only table the Ref row points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
        /// <summary>
        /// Read each time a query is built, so reassigning it changes the text of every later
        /// query.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
