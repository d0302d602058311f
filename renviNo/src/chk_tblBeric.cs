/*
 * Describes the table tblBeric and builds SELECT statements for it. fktGetTableDef returns a
 * DataSet with one Tab row, seventeen Col rows and seven Ref rows. Both query builders derive
 * their column list from those Col rows. They add the creator's name and company through left
 * joins on tblPerso and tblFirma. fktGetSqlQuery can also pick its WHERE clause from a
 * sqlQueryParameter. That clause filters either on one ID_Beric, on an @InDvConID list, or on the
 * @AufGwID parameter. fktGetAlternateSqlQuery only knows the @AufGwID filter.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBeric
    {
        /// <summary>
        /// Lists the same seven tables that the Ref rows of fktGetTableDef point to, in the same
        /// order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        (new string[]{"tblAuftrGwerk","tblEloDcTmpla","tblPerso","tblKenZi","tblWebStatu","tblScanr","tblDvCon"});
        /// <summary>
        /// This parameter name is appended to the AufGw_ID filter. The caller must bind a value for
        /// it when running the query.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds the select list first, then the joins, then at most one WHERE clause chosen from
        /// param.DataIdTyp and addAufGwWhere.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object data_ID = null;
            string dataIdTyp = null;
            // With no param, data_ID and dataIdTyp stay null, and the query falls through to the
            // AufGw_ID filter decided by addAufGwWhere.
            if(param != null)
            {
                data_ID = param.Data_ID;
                dataIdTyp = param.DataIdTyp;
            }
            // Only these two DataIdTyp values change the WHERE clause. Any other value, including
            // null, is handled like having no param.
            List<string> legalDataIdTyp = new List<string>(new string[]{"MNGBR","pastLoadCon"});
            string outStr = "";
            DataSet dsDef = fktGetTableDef();
            List<string> colList = new List<string>(new string[]{"*"});
            if(dsDef.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for(int i=0; i<dsDef.Tables["Col"].Rows.Count;i++)
                {
                    string fld = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if(!colList.Contains(fld))
                        colList.Add(fld);
                }
            }
            outStr = "Select tblBeric." + string.Join(", tblBeric.", colList); 
            // Under SQL Server's default null handling, Ersteller is NULL when either the Name or
            // the Vorname is NULL. Both extra columns are NULL when no person matches.
            outStr += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Ersteller, tblFirma.Name as ErstellerFirma ";
            outStr += " from tblBeric ";
            // The join conditions are not qualified by table name. Firma_ID is not one of the
            // columns defined for tblBeric below.
            outStr += " left outer join tblPerso on ID_Perso = Perso_ID ";
            outStr += " left outer join tblFirma on ID_Firma = Firma_ID";
            // Worked cases: a null DataIdTyp fails the Contains check and goes to the outer else.
            // "MNGBR" with a null Data_ID skips the first branch and also ends on the AufGw_ID
            // filter if addAufGwWhere is true. "pastLoadCon" ignores addAufGwWhere.
            if(dataIdTyp != "" && legalDataIdTyp.Contains(dataIdTyp))
            {
                if(data_ID != null  && dataIdTyp == "MNGBR")
                {
                    // Each single quote in the value is doubled so that it stays inside the quoted
                    // literal; for example, a'b becomes where ID_Beric = 'a''b'.
                    outStr += " where ID_Beric = '" + data_ID?.ToString()?.Replace("'", "''") + "'";
                }
                else if(dataIdTyp == "pastLoadCon")
                {
                    // Adds the @InDvConID name into the IN list; the caller must supply that part
                    // of the statement.
                    outStr += " where DvCon_ID in (@InDvConID) ";
                } 
                else if(addAufGwWhere)
                    outStr += " where tblBeric.AufGw_ID = " + eeAufGwPlaceholder;
                
            }
            else if(addAufGwWhere)
                outStr += " where tblBeric.AufGw_ID = " + eeAufGwPlaceholder;
            // Returns the statement text with any parameter names still unbound.
            return outStr;
        }

        /// <summary>
        /// Builds the same select list and joins as fktGetSqlQuery, but never reads param. Only
        /// addAufGwWhere decides the WHERE clause.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string outStr = "";
            DataSet dsDef = fktGetTableDef();
            List<string> colList = new List<string>(new string[]{"*"});
            if(dsDef.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for(int i=0; i<dsDef.Tables["Col"].Rows.Count;i++)
                {
                    string fld = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if(!colList.Contains(fld))
                        colList.Add(fld);
                }
            }
            outStr = "Select tblBeric." + string.Join(", tblBeric.", colList); 
            outStr += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Ersteller, tblFirma.Name as ErstellerFirma ";
            outStr += " from tblBeric ";
            outStr += " left outer join tblPerso on ID_Perso = Perso_ID ";
            outStr += " left outer join tblFirma on ID_Firma = Firma_ID";
            // When addAufGwWhere is false, the query returns every tblBeric row.
            if(addAufGwWhere)
                outStr += " where tblBeric.AufGw_ID = " + eeAufGwPlaceholder;
            return outStr;
        }

        /// <summary>
        /// Returns a new DataSet on each call. Only ID_Beric is marked as a key column.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet outDB = new zClassDsEmptyTableDef();
            
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;
            drTab = outDB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBeric";
            outDB.Tables["Tab"].Rows.Add(drTab);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_Beric";
            // The flags are strings. This class writes "True"/"False" for most columns and "TRUE"
            // for Beric_ID_par.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBeric";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            // Copies whatever ID_Tables holds on the added Tab row, so each column refers back to
            // that table row.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // DefaultValue holds the SQL default expression as text. Here the server supplies a
            // new GUID when no ID_Beric is given.
            drCol["DefaultValue"] = "(newid())";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Revision";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 3;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(N'00')";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RevText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            // This is a non-nullable bit column with a default of 0. The select text in the
            // sibling tblBericDaten class refers to it under the same spelling.
            drCol["ColumnName"] = "vorläufig";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Gedruckt";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "EloTp_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nummer";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "KenZi_ID";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Scanr_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // Like ID_Beric, this column is a GUID, but it is filled by a sequential default and
            // is not part of the key.
            drCol["DefaultValue"] = "(newsequentialid())";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DvCon_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WeSta_ID_Beric";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VersionTmpla";
            drCol["ColumnType"] = "SMALLINT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            // This is a nullable GUID column with no Ref row, so no foreign key is described for
            // it here.
            drCol["ColumnName"] = "Beric_ID_par";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            // Each Ref row ties one column of this table to the ID column of a parent table. The
            // RefTableName values repeat eeListReferenceTables.
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblEloDcTmpla";
            drRef["ColumnName"] = "EloTp_ID";
            drRef["RefTableName"] = "tblEloDcTmpla";
            drRef["RefColumnName"] = "ID_EloTp";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblWebStatu";
            drRef["ColumnName"] = "WeSta_ID_Beric";
            drRef["RefTableName"] = "tblWebStatu";
            drRef["RefColumnName"] = "ID_WeSta";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblScanr";
            drRef["ColumnName"] = "Scanr_ID";
            drRef["RefTableName"] = "tblScanr";
            drRef["RefColumnName"] = "ID_Scanr";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBeric_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            return outDB;
        }
    }
}
