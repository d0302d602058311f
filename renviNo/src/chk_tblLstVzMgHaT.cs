/*
 * Describes the tblLstVzMgHaT table as an in-memory schema and builds the query that reads its
 * rows with the position and project list they belong to. A row can reach tblLstVzPrjLv in two
 * ways: through its quantity row in tblLstVzMenge, or directly through its own position. The query
 * unions both ways. fktGetTableDef supplies the column list that both query builders select, in
 * the order its Col rows are added.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblLstVzMgHaT
    {
        /// <summary>
        /// The first branch follows LvMng_ID to tblLstVzMenge and then that quantity's position;
        /// the second follows the row's own LvPPo_ID. Both append ID_LvPPo and ID_LvPLv, and UNION
        /// collapses a row that qualifies through both paths with the same values into one.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";

            DataSet ds_TableDef = fktGetTableDef();
            List<string> lVornKomma = new List<string>() { "*" };

            // Without a Col table the list stays "*", so both branches select tblLstVzMgHaT.*.
            if (ds_TableDef.Tables.Contains("Col"))
            {
                lVornKomma = new List<string>();
                for (int i = 0; i < ds_TableDef.Tables["Col"].Rows.Count; i++)
                {
                    string myColumnName = ds_TableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lVornKomma.Contains(myColumnName)) lVornKomma.Add(myColumnName);
                }
                
            }
            strReturn = "Select tblLstVzMgHaT." + string.Join(", tblLstVzMgHaT.", lVornKomma);
            strReturn += " ,ID_LvPPo, ID_LvPLv ";

            strReturn += " from tblLstVzMgHaT ";
            // tblLstVzMenge.LvPPo_ID is qualified because tblLstVzMgHaT has a LvPPo_ID column of
            // its own; the inner joins drop rows whose LvMng_ID is null or points nowhere.
            strReturn += " join tblLstVzMenge on ID_LvMng = LvMng_ID " +
                        " join tblLstVzPLPos on ID_LvPPo = tblLstVzMenge.LvPPo_ID " +
                        " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID ";
            // The placeholder name is put straight into the WHERE, giving " where AufGw_ID =
            // @AufGwID" with the default value, and there is no DECLARE as in the quantity query;
            // each branch needs its own WHERE because the two are separate SELECTs.
            if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
            strReturn += " union Select tblLstVzMgHaT." + string.Join(", tblLstVzMgHaT.", lVornKomma);
            strReturn += " ,ID_LvPPo, ID_LvPLv ";
            strReturn += " from tblLstVzMgHaT ";
            // The unqualified LvPPo_ID here is read from tblLstVzMgHaT only as long as no other
            // joined table has a column of that name; rows with a null LvPPo_ID drop out of this
            // branch.
            strReturn += " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                        " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID ";
            if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;



            return strReturn;
        }
        /// <summary>
        /// Produces exactly the same text as fktGetSqlQuery for the same addAufGwWhere.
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
            strReturn = "Select tblLstVzMgHaT." + string.Join(", tblLstVzMgHaT.", lVornKomma);
            strReturn += " ,ID_LvPPo, ID_LvPLv ";

            strReturn += " from tblLstVzMgHaT ";
            strReturn += " join tblLstVzMenge on ID_LvMng = LvMng_ID " +
                        " join tblLstVzPLPos on ID_LvPPo = tblLstVzMenge.LvPPo_ID " +
                        " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID ";
            if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
            strReturn += " union Select tblLstVzMgHaT." + string.Join(", tblLstVzMgHaT.", lVornKomma);
            strReturn += " ,ID_LvPPo, ID_LvPLv ";
            strReturn += " from tblLstVzMgHaT ";
            strReturn += " join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
                        " join tblLstVzPrjLv on ID_LvPLv = tblLstVzPLPos.LvPLv_ID ";
            if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;



            return strReturn;
        }
        /// <summary>
        /// Creates a new DataSet on each call with one Tab row, five Col rows and three Ref rows,
        /// all linked through the Tab row's ID_Tables.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow newTab;
            DataRow newCol;
            DataRow newRef;

            newTab = ds.Tables["Tab"].NewRow();
            newTab["TableName"] = "tblLstVzMgHaT";
            ds.Tables["Tab"].Rows.Add(newTab);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "ID_LvMHT";
            newCol["isPK"] = "TRUE";
            newCol["PKname"] = "PK_tblLstVzMgHaT";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "FALSE";
            newCol["AutoIncStart"] = 1984000000;
            newCol["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "LvMng_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "LvPPo_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            newCol["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "HauTe_ID";
            newCol["ColumnType"] = "INT";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 10;
            // HauTe_ID is the only non-nullable foreign key column. LvMng_ID and LvPPo_ID may both
            // be null, and that decides which query branch returns the row: with both null it
            // appears in neither.
            newCol["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(newCol);
            newCol = ds.Tables["Col"].NewRow();
            newCol["ColumnName"] = "rowguid";
            newCol["ColumnType"] = "UNIQUEIDENTIFIER";
            newCol["Tables_ID"] = newTab["ID_Tables"];
            newCol["ColumnLength"] = 0;
            newCol["isNullable"] = "False";
            newCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newCol);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblLstVzMenge_tblLstVzMgHaT";
            newRef["ColumnName"] = "LvMng_ID";
            newRef["RefTableName"] = "tblLstVzMenge";
            newRef["RefColumnName"] = "ID_LvMng";
            ds.Tables["Ref"].Rows.Add(newRef);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzMgHaT";
            newRef["ColumnName"] = "LvPPo_ID";
            newRef["RefTableName"] = "tblLstVzPLPos";
            newRef["RefColumnName"] = "ID_LvPPo";
            ds.Tables["Ref"].Rows.Add(newRef);
            newRef = ds.Tables["Ref"].NewRow();
            newRef["Tables_ID"] = newTab["ID_Tables"];
            newRef["ConstraintName"] = "FK_tblHauTe_tblLstVzMgHaT";
            newRef["ColumnName"] = "HauTe_ID";
            newRef["RefTableName"] = "tblHauTe";
            newRef["RefColumnName"] = "ID_HauTe";
            ds.Tables["Ref"].Rows.Add(newRef);

            return ds;
        }
        /// <summary>
        /// Names tblLstVzMenge and tblHauTe, two of the three Ref targets; tblLstVzPLPos is not in
        /// it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblLstVzMenge", "tblHauTe" };
        /// <summary>
        /// Read each time a query is built, so reassigning it changes later query text.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
