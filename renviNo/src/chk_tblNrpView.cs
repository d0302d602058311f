/*
 * Describes the tblNrpView table, with nine columns and five foreign key references, as rows in a
 * zClassDsEmptyTableDef data set. fktGetTableDef writes one table row, then the column rows, then
 * the reference rows; every column row and reference row carries the table row's ID_Tables value.
 * Both query methods rebuild that definition on each call and turn its ColumnName values into a
 * qualified select list. By default they add a where clause that compares AufGw_ID with the shared
 * eeAufGwPlaceholder. The two query methods produce identical text for the same flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static renviNo.zClassDsEmptyTableDef;

namespace renviNo {
    public static class chk_tblNrpView  {
        /// <summary>
        /// Lists the five tables named as RefTableName in the reference rows of fktGetTableDef, in
        /// the same order those rows are added.
        /// </summary>
        public static  List<string> eeListReferenceTables = new List<string>() {"tblFirma","tblGroup","tblAuftrGwerk","tblNrpUiDataMapping","tblNrpViewDetails" } ;
        /// <summary>
        /// Appended verbatim after "AufGw_ID = " when filtering is requested, so it stays in the
        /// SQL as a named parameter that whoever runs the query must bind. Because it is public,
        /// static and not readonly, reassigning it changes every later query from this class.
        /// </summary>
        public static  string eeAufGwPlaceholder ="@AufGwID";
        public static  string  eeTableNameUserDescription = null;
        public static  string  eeColumnDefinition = null;
    

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            // Query to be executed relative to the table 'tblNrpView'
            string strSql = "";
            System.Data.DataSet tableDef = fktGetTableDef();
    
            // Falls back to "*" only if the definition lacks a column table. Otherwise the list is
            // rebuilt from the column rows in definition order.
            List<string> allColumns = new List<string>() { "*" };
            if(tableDef.Tables.Contains(zClassDsEmptyTableDef.s_TableName_COl)) {
                allColumns = new List<string>();
                for(int i=0; i < tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Count; i++) {
                    var currentColumnName = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows[i]["ColumnName"].ToString();
                    // Keeps only the first occurrence of a column name, so duplicates in the
                    // definition do not repeat in the select list.
                    if(!allColumns.Contains(currentColumnName)) {
                        allColumns.Add(currentColumnName);
                    }
                }
            }
    
            // string.Join inserts ", tblNrpView." between names, and the literal supplies the
            // prefix for the first name, so every column ends up qualified.
            strSql = $"Select tblNrpView.{string.Join(", tblNrpView.", allColumns)}";
            strSql = $"{strSql} from tblNrpView " ;
                // Only a true flag adds the filter; with false, rows for every AufGw_ID are
                // returned. Because "from tblNrpView " already ends in a space, two spaces precede
                // "where", which SQL ignores.
                if (addAufGwWhere == true)
                {
                strSql = $"{strSql} where AufGw_ID = {eeAufGwPlaceholder}";

                }
    
            strSql = $"{strSql}";
    
            return strSql;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery for the same addAufGwWhere value.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            // Query to be executed relative to the table 'tblNrpView'
            string strSql = "";
            System.Data.DataSet tableDef = fktGetTableDef();
    
            List<string> allColumns = new List<string>() { "*" };
            if(tableDef.Tables.Contains(zClassDsEmptyTableDef.s_TableName_COl)) {
                allColumns = new List<string>();
                for(int i=0; i < tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Count; i++) {
                    var currentColumnName = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows[i]["ColumnName"].ToString();
                    if(!allColumns.Contains(currentColumnName)) {
                        allColumns.Add(currentColumnName);
                    }
                }
            }
    
            strSql = $"Select tblNrpView.{string.Join(", tblNrpView.", allColumns)}";
            strSql = $"{strSql} from tblNrpView " ;
                if (addAufGwWhere == true)
                {
                strSql = $"{strSql} where AufGw_ID = {eeAufGwPlaceholder}";

                }
    
            strSql = $"{strSql}";
    
            return strSql;
        }

    /// <summary>
    /// Returns a fresh data set on each call. The column rows must be added in the order shown,
    /// because the query methods list the columns in that order. Reference rows come after the
    /// columns and name the referencing column only by its text.
    /// </summary>
    public static System.Data.DataSet fktGetTableDef()
    {
        // Erstelle Table definition
        System.Data.DataSet tableDef = new zClassDsEmptyTableDef() ;

        // **** Table UNIQUEIDENTIFIER
        System.Data.DataRow drTAB = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].NewRow();
        drTAB["TableName"] = "tblNrpView";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_TAB].Rows.Add(drTAB);

        // ** Column ID
        System.Data.DataRow drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "ID_View";
        drCOL[chk_COL.isPK] = "TRUE";
        drCOL[chk_COL.PKname] = "PK_tblNrpView";
        drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
        // Links the column row to the tblNrpView table row by copying that row's ID_Tables value.
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 0 ;
        drCOL[chk_COL.isNullable] = "FALSE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column Mapping_ID
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "Mapping_ID";
        drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 0 ;
        drCOL[chk_COL.isNullable] = "FALSE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column AufGw_ID
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        // This is the column that the optional where clause compares with the placeholder. The
        // third reference row ties it to tblAuftrGwerk.ID_AufGw.
        drCOL[chk_COL.ColumnName] = "AufGw_ID";
        drCOL[chk_COL.ColumnType] = "INT";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 10 ;
        drCOL[chk_COL.isNullable] = "FALSE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column Client
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "Client";
        drCOL[chk_COL.ColumnType] = "INT";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 10 ;
        drCOL[chk_COL.isNullable] = "FALSE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column ViewDetails_ID
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "ViewDetails_ID";
        drCOL[chk_COL.ColumnType] = "UNIQUEIDENTIFIER";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 0 ;
        // ViewDetails_ID, Group_ID, Firma_ID and FilePath are the nullable columns. The three id
        // columns among them are also foreign keys below, so a null there means the view has no
        // linked row in that table.
        drCOL[chk_COL.isNullable] = "TRUE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column Group_ID
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "Group_ID";
        drCOL[chk_COL.ColumnType] = "INT";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 10 ;
        drCOL[chk_COL.isNullable] = "TRUE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column Firma_ID
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "Firma_ID";
        drCOL[chk_COL.ColumnType] = "INT";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = 10 ;
        drCOL[chk_COL.isNullable] = "TRUE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column Bezeichnung
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "Bezeichnung";
        drCOL[chk_COL.ColumnType] = "VARCHAR";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = -1 ;
        drCOL[chk_COL.isNullable] = "FALSE";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);
        // ** Column FilePath
        drCOL = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].NewRow();
        drCOL[chk_COL.ColumnName] = "FilePath";
        drCOL[chk_COL.ColumnType] = "VARCHAR";
        drCOL[chk_COL.Tables_ID] = drTAB["ID_Tables"];
        drCOL[chk_COL.ColumnLength] = -1 ;
        drCOL[chk_COL.isNullable] = "True";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_COl].Rows.Add(drCOL);

        // **Referenz FK_tblFirma_tblNrpView
        System.Data.DataRow drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
        drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
        drREF[chk_REF.ConstraintName] = "FK_tblFirma_tblNrpView";
        drREF[chk_REF.ColumnName] = "Firma_ID";
        drREF[chk_REF.RefTableName] = "tblFirma";
        drREF[chk_REF.RefColumnName] = "ID_Firma";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
        // **Referenz FK_tblGroup_tblNrpView
        drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
        drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
        drREF[chk_REF.ConstraintName] = "FK_tblGroup_tblNrpView";
        drREF[chk_REF.ColumnName] = "Group_ID";
        drREF[chk_REF.RefTableName] = "tblGroup";
        drREF[chk_REF.RefColumnName] = "ID_Group";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
        // **Referenz tblAuftrGwerk_tblNrpView
        drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
        drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
        drREF[chk_REF.ConstraintName] = "tblAuftrGwerk_tblNrpView";
        drREF[chk_REF.ColumnName] = "AufGw_ID";
        drREF[chk_REF.RefTableName] = "tblAuftrGwerk";
        drREF[chk_REF.RefColumnName] = "ID_AufGw";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
        // **Referenz FK_tblNrpUiDataMapping_tblNrpView
        drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
        drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
        drREF[chk_REF.ConstraintName] = "FK_tblNrpUiDataMapping_tblNrpView";
        drREF[chk_REF.ColumnName] = "Mapping_ID";
        drREF[chk_REF.RefTableName] = "tblNrpUiDataMapping";
        drREF[chk_REF.RefColumnName] = "ID_Mapping";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
        // **Referenz FK_tblNrpViewDetails_tblNrpView
        drREF = tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].NewRow();
        drREF[chk_REF.Tables_ID] = drTAB[chk_TAB.ID_Tables];
        drREF[chk_REF.ConstraintName] = "FK_tblNrpViewDetails_tblNrpView";
        drREF[chk_REF.ColumnName] = "ViewDetails_ID";
        drREF[chk_REF.RefTableName] = "tblNrpViewDetails";
        drREF[chk_REF.RefColumnName] = "ID_ViewDetails";
        tableDef.Tables[zClassDsEmptyTableDef.s_TableName_REF].Rows.Add(drREF);
        return tableDef;
    }

    }
}
