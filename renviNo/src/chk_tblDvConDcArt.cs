/*
 * Describes the tblDvConDcArt table, which links tblDcArt rows to tblDvCon rows, and builds a
 * SELECT limited to one AufGw. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row,
 * four Col rows including rowguid, and two Ref rows. Both query methods read the Col names,
 * qualify them with tblDvConDcArt, and add AufGw_ID through a left outer join to tblDvCon. They
 * then filter on AufGw_ID using the parameter name held in eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
namespace renviNo
{
    public static class chk_tblDvConDcArt
    {
        /*
              `ID_DcDcA` int(11) NOT NULL AUTO_INCREMENT COMMENT 'PK',
              `DcArt_ID` int(11) DEFAULT NULL COMMENT 'FK(tblDcArt)',
              `DvCon_ID` char(36) COMMENT 'FK(tblDvCon)',
        */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // For this definition the select list is tblDvConDcArt.ID_DcDcA, DcArt_ID, DvCon_ID
            // and rowguid, followed by AufGw_ID.
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    // Keeps only the first occurrence of each name, preserving order.
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConDcArt." + string.Join(", tblDvConDcArt.", listCols);
            sListCols += " , AufGw_ID ";

            sListCols += " from tblDvConDcArt ";
            sListCols += " left outer join tblDvCon on ID_DvCon = DvCon_ID ";
            // Concatenates the parameter name, not a value, so the text ends "where AufGw_ID =
            // @AufGwId" and the caller must bind a parameter of that name. A row with no matching
            // tblDvCon gets a NULL AufGw_ID, fails the equality and is not returned.
            sListCols += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sListCols;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery, filter included.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sListCols = "";
            DataSet dDs = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (dDs.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int idx = 0; idx < dDs.Tables["Col"].Rows.Count; idx++)
                {
                    string name = dDs.Tables["Col"].Rows[idx]["ColumnName"].ToString();
                    if (!listCols.Contains(name)) listCols.Add(name);
                }
            }
            sListCols = "Select tblDvConDcArt." + string.Join(", tblDvConDcArt.", listCols);
            sListCols += " , AufGw_ID ";

            sListCols += " from tblDvConDcArt ";
            sListCols += " left outer join tblDvCon on ID_DvCon = DvCon_ID ";
            sListCols += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sListCols;
        }

        public static DataSet fktGetTableDef()
        {
            DataSet dVgl = new zClassDsEmptyTableDef();

            var dataRow = dVgl.Tables["Tab"].NewRow();
            dataRow["TableName"] = "tblDvConDcArt";
            // The Tab row is added first; each Col and Ref row then copies its ID_Tables.
            dVgl.Tables["Tab"].Rows.Add(dataRow);

            var dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "ID_DcDcA";
            // Einfügen in Spaltendefinition

            dataRowCol["isPK"] = "True";
            dataRowCol["PKname"] = "PK_tblDvConDcArt";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "FALSE";
            // The start value 312000000 and step 1 are stored only for the key column.
            dataRowCol["AutoIncStart"] = 312000000;
            dataRowCol["AutoInc"] = 1;
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "DcArt_ID";
            dataRowCol["ColumnType"] = "INT";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 10;
            dataRowCol["isNullable"] = "TRUE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            dataRowCol["ColumnName"] = "DvCon_ID";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            // DvCon_ID is nullable in this table, unlike in the other tables shown here.
            dataRowCol["isNullable"] = "TRUE";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            dataRowCol = dVgl.Tables["Col"].NewRow();
            // rowguid is a non-nullable GUID with the default text "(newsequentialid())", so an
            // insert can omit it. It has no Ref row, yet it still appears in the generated select
            // list.
            dataRowCol["ColumnName"] = "rowguid";
            dataRowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            dataRowCol["Tables_ID"] = dataRow["ID_Tables"];
            dataRowCol["ColumnLength"] = 0;
            dataRowCol["isNullable"] = "False";
            dataRowCol["DefaultValue"] = "(newsequentialid())";
            dVgl.Tables["Col"].Rows.Add(dataRowCol);

            var drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblDvConDcArt";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dVgl.Tables["Ref"].Rows.Add(drRef);

            drRef = dVgl.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dataRow["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDcArt_tblDvConDcArt";
            drRef["ColumnName"] = "DcArt_ID";
            drRef["RefTableName"] = "tblDcArt";
            drRef["RefColumnName"] = "ID_DcArt";
            dVgl.Tables["Ref"].Rows.Add(drRef);



            return dVgl;
        }

        public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblDcArt" };
        /// <summary>
        /// Name that both query methods write into the WHERE clause; the caller binds the AufGw id
        /// under exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        /// <summary>
        /// The only table here with a description text; eeColumnDefinition stays null.
        /// </summary>
        public static string eeTableNameUserDescription = "Dokumentarten zu Container";
        public static string eeColumnDefinition = null;
    }
}
