/*
 * Describes tblFoldrDwnld, whose rows link a folder, a tblDvDok document and a person with a
 * required SMALLDATETIME Zeitwert, and builds a plain select over its columns. Both query methods
 * call fktGetTableDef, take the Col row names in order and return the same text with no where
 * clause, so adding a Col row extends both selects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace renviNo
{
    public static class chk_tblFoldrDwnld
    {

        //Functions ########################################################
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The "*" start is replaced by the Col names, each kept once in first-seen order,
            // because fktGetTableDef fills the Col table.
            string strReturn = "";
            DataSet ds = fktGetTableDef();

            List<String> fieldList = new List<String> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                fieldList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    String str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!fieldList.Contains(str)) fieldList.Add(str);
                }
            }

            // The result is "Select tblFoldrDwnld.ID_FlDnl, tblFoldrDwnld.Foldr_ID,
            // tblFoldrDwnld.DvDok_ID, tblFoldrDwnld.Perso_ID, tblFoldrDwnld.Zeitwert from
            // tblFoldrDwnld ", and the trailing space means any appended text starts after a
            // space.
            strReturn = "Select tblFoldrDwnld." + string.Join(", tblFoldrDwnld.", fieldList);
            strReturn = strReturn ?? "";
            strReturn += " from tblFoldrDwnld ";
            strReturn = strReturn ?? "";

            return strReturn;
        }

        /// <summary>
        /// Builds the identical string by the same steps as fktGetSqlQuery, so the two must be kept
        /// in step when either is edited.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strReturn = "";
            DataSet ds = fktGetTableDef();

            List<String> fieldList = new List<String> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                fieldList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    String str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!fieldList.Contains(str)) fieldList.Add(str);
                }
            }

            strReturn = "Select tblFoldrDwnld." + string.Join(", tblFoldrDwnld.", fieldList);
            strReturn = strReturn ?? "";
            strReturn += " from tblFoldrDwnld ";
            strReturn = strReturn ?? "";

            return strReturn;
        }


        /// <summary>
        /// Adds one Tab row, five Col rows and three Ref rows to an empty zClassDsEmptyTableDef;
        /// each Col and Ref row copies the Tab row's ID_Tables.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsReturn = new zClassDsEmptyTableDef();
            DataRow rowTab = dsReturn.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblFoldrDwnld";
            dsReturn.Tables["Tab"].Rows.Add(rowTab);

            DataRow rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_FlDnl";
            rowCol["isPK"] = "TRUE";
            // Constraint names here are literal strings spelled with tblFolderDwnld and are not
            // built from TableName, so renaming the table leaves them unchanged.
            rowCol["PKname"] = "PK_tblFolderDwnld";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            // ID_FlDnl carries AutoIncStart 1 and AutoInc 1. The other four columns are all
            // non-null, so every row needs a folder, a document, a person and a Zeitwert.
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Foldr_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DvDok_ID";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Zeitwert";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            DataRow rowRef = dsReturn.Tables["Ref"].NewRow();
            // The three Ref rows point Perso_ID, DvDok_ID and Foldr_ID at tblPerso, tblDvDok and
            // tblFoldr, the tables named in eeListReferenceTables, in the same order.
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblFolderDwnld";
            rowRef["ColumnName"] = "Perso_ID";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblDvDok_tblFolderDwnld";
            rowRef["ColumnName"] = "DvDok_ID";
            rowRef["RefTableName"] = "tblDvDok";
            rowRef["RefColumnName"] = "ID_DvDok";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFoldr_tblFolderDwnld";
            rowRef["ColumnName"] = "Foldr_ID";
            rowRef["RefTableName"] = "tblFoldr";
            rowRef["RefColumnName"] = "ID_Foldr";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);


            return dsReturn;
        }

        //Lists ########################################################
        public static List<String> eeListReferenceTables = new List<String> { "tblPerso", "tblDvDok", "tblFoldr" };

        //Constants and placeholder ########################################################
        public static string eeAufGwPlaceholder = "@AufGwID";

        //local variablen and objects ######################################################## 
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Both description fields start null and are not assigned in this class.
        /// </summary>
        public static string eeColumnDefinition = null;

    }
}
