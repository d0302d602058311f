/*
 * Describes the tblFoldr table, a tree of folders whose parent column references the table itself,
 * and builds the select statements used to read it. fktGetSqlQuery takes the column list from
 * fktGetTableDef and adds an owner label from tblPerso and tblFirma. It also adds UI category
 * columns through tblWebUIKat and tblWebNavig, unless the caller passes a sqlQueryParameter whose
 * DataIdTyp is "FldTree". Both query methods can end with a filter on AufGw_ID that uses the
 * eeAufGwPlaceholder name, so the caller must bind @AufGwID whenever addAufGwWhere is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace renviNo
{
    public static class chk_tblFoldr
    {

        //Functions ########################################################
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {

            // A null param leaves DataIdTyp null, which does not equal "FldTree", so a call
            // without param gets the full query with the UI joins.
            string DataIdTyp = null;
            if(param != null)
            {
                DataIdTyp = param.DataIdTyp;
            }

            string strReturn = "";
            DataSet ds = fktGetTableDef();


            // Column names come from the Col rows in order, each added once; the "*" fallback
            // applies only when the DataSet has no Col table.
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

            // DISTINCT matters because the left joins below can return a folder once per matching
            // fui or nav row; identical rows collapse, while rows that differ in UiKat_ID or
            // UiName remain separate.
            strReturn = "Select distinct tblFoldr." + string.Join(", tblFoldr.", fieldList);
            // Owner is built with SQL Server string +, so Name A, Vorname B and FirmaKuerzel C
            // read "A, B (C)". Under the default null handling, a null part, such as an owner
            // without a company row, makes the whole Owner null.
            strReturn += ", tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as [Owner] ";
            // This check and the one before the joins must change together, because the select
            // list names the aliases mui and fui, and only the join block defines them.
            if (DataIdTyp != "FldTree")
            {
                // UiKat_ID_mngmnt and mngmnt come from the parent category mui, and UiKat_ID and
                // UiName from the folder's own category fui; each is null when its category row is
                // missing.
                strReturn += " ,mui.ID_UIKat as UiKat_ID_mngmnt , mui.Name as mngmnt, fui.ID_UIKat as UiKat_ID, fui.Name as UiName ";
            }

            strReturn += " from tblFoldr ";
            if (DataIdTyp != "FldTree")
            {
                // mui is the parent category of the folder's own UI category or, where that is
                // missing, the category of its navigation entry: one mui, not two, per fui and nav.
                strReturn += " left join tblWebUIKat fui on ID_Foldr = fui.Foldr_ID " +
                    "    left join tblWebNavig nav on ID_Foldr = nav.Foldr_ID " +
                    "   left join tblWebUIKat mui on mui.ID_UIKat = coalesce(fui.UIKat_ID, nav.UIKat_ID) " +
                    "";
            }

            // The owner joins are added in both variants, and left joins keep folders without an
            // owner row. tblPerso.Firma_ID must stay qualified because tblFoldr has its own
            // Firma_ID, and the company shown is the owner's, not the folder's.
            strReturn += " left join tblPerso on ID_Perso = Perso_ID_Owner " +
                     " left join tblFirma on ID_Firma = tblPerso.Firma_ID";

            // The filter qualifies AufGw_ID with tblFoldr and appends the placeholder name rather
            // than a value; with addAufGwWhere false, folders of every AufGw_ID are returned.
            if(addAufGwWhere) strReturn += " where tblFoldr.AufGw_ID = " + eeAufGwPlaceholder;
            

            return strReturn;

        }

        /// <summary>
        /// A reduced select that returns the folder columns plus only the parent category name
        /// mngmnt. It has no owner label, no DISTINCT and no tblWebNavig fallback, so a folder with
        /// two fui rows comes back twice.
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

                strReturn = "Select tblFoldr." + string.Join(", tblFoldr.", fieldList);
                strReturn += ", mui.Name as mngmnt ";
                strReturn += " from tblFoldr ";
                // Here mui is reached only through fui.UIKat_ID, so a folder without its own
                // category row gets a null mngmnt.
                strReturn += " left join tblWebUIKat fui on ID_Foldr = fui.Foldr_ID " +
                    " left join tblWebUIKat mui on fui.UIKat_ID = mui.ID_UIKat";

                // Uses the same @AufGwID placeholder as fktGetSqlQuery and is appended only when
                // addAufGwWhere is true.
                if (addAufGwWhere) strReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
                    

                return strReturn;
        }

        /// <summary>
        /// Builds the definition in three passes over an empty zClassDsEmptyTableDef: the Tab row,
        /// then sixteen Col rows in the order fktGetSqlQuery selects them, then seven Ref rows.
        /// Every Col and Ref row copies the Tab row's ID_Tables.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsReturn = new zClassDsEmptyTableDef(); 
            DataRow rowTab = dsReturn.Tables["Tab"].NewRow();
            rowTab["TableName"] = "tblFoldr";
            dsReturn.Tables["Tab"].Rows.Add(rowTab);

            DataRow rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "ID_Foldr";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK_tblFoldr";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            // ID_Foldr is the only column with AutoIncStart and AutoInc set, giving it a start of
            // 1 and a step of 1.
            rowCol["AutoIncStart"] = 1;
            rowCol["AutoInc"] = 1;
            dsReturn.Tables["Col"].Rows.Add(rowCol);
            
            rowCol = dsReturn.Tables["Col"].NewRow();
            // Foldr_ID_parent is nullable, which lets a folder exist without a parent; the
            // FK_tblFoldr_tblFoldr Ref row below points it back at ID_Foldr.
            rowCol["ColumnName"] = "Foldr_ID_parent";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);


            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Name";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 255;
            rowCol["isNullable"] = "FALSE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Firma_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "isProject";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            // Every BIT column here is non-null with DefaultValue "((0))", a SQL default
            // expression for 0 stored as text, so an insert that omits the flag stores 0.
            rowCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(rowCol);


            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Structure";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = -1;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Sortierung";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "False";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Level";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "False";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            // KenZi_ID is a VARCHAR of length 10, and the FK_tblKenZi_tblFoldr Ref row matches it
            // against tblKenZi.ID_KenZi.
            rowCol["ColumnName"] = "KenZi_ID";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FldTy_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FldTy_ID_Link";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Owner";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            //rowGuid
            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "rowguid";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "False";
            // rowguid defaults to newsequentialid(), a SQL Server function that fills a GUID on
            // insert when none is given.
            rowCol["DefaultValue"] = "(newsequentialid())";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "isStructurTempl";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            rowCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsReturn.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "download";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            rowCol["DefaultValue"] = "((0))";
            dsReturn.Tables["Col"].Rows.Add(rowCol);


            //referenzen
            DataRow rowRef = dsReturn.Tables["Ref"].NewRow();
            // Each Ref row ties one local column to a referenced key. FldTy_ID and FldTy_ID_Link
            // both point to tblFoldrTypen.ID_FldTy, and constraint names must be unique, so the
            // second one carries the _2 suffix.
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFirma_tblFoldr";
            rowRef["ColumnName"] = "Firma_ID";
            rowRef["RefTableName"] = "tblFirma";
            rowRef["RefColumnName"] = "ID_Firma";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblAuftrGwerk_tblFoldr";
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFoldr_tblFoldr";
            rowRef["ColumnName"] = "Foldr_ID_parent";
            rowRef["RefTableName"] = "tblFoldr";
            rowRef["RefColumnName"] = "ID_Foldr";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblKenZi_tblFoldr";
            rowRef["ColumnName"] = "KenZi_ID";
            rowRef["RefTableName"] = "tblKenZi";
            rowRef["RefColumnName"] = "ID_KenZi";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFoldrTypen_tblFoldr";
            rowRef["ColumnName"] = "FldTy_ID";
            rowRef["RefTableName"] = "tblFoldrTypen";
            rowRef["RefColumnName"] = "ID_FldTy";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblFoldrTypen_tblFoldr_2";
            rowRef["ColumnName"] = "FldTy_ID_Link";
            rowRef["RefTableName"] = "tblFoldrTypen";
            rowRef["RefColumnName"] = "ID_FldTy";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            rowRef = dsReturn.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK_tblPerso_tblFoldr";
            rowRef["ColumnName"] = "Perso_ID_Owner";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            dsReturn.Tables["Ref"].Rows.Add(rowRef);

            return dsReturn;
        }

        //Lists ########################################################
        public static List<String> eeListReferenceTables = new List<String> { "tblFirma", "tblAuftrGwerk" , "tblKenZi" , "tblFoldrTypen"  };

        //Constants and placeholder ########################################################
        public static string eeAufGwPlaceholder = "@AufGwID";

        //local variablen and objects ######################################################## 
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// eeTableNameUserDescription and eeColumnDefinition start null, and nothing in this class
        /// sets them.
        /// </summary>
        public static string eeColumnDefinition = null;

    }
}
