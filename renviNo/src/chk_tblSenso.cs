/*
 * Describes the table tblSenso as in-memory rows and builds select statements over it.
 * fktGetSqlQuery takes the column list from fktGetTableDef and adds joined columns from the type,
 * group, datapoint and order tables, plus a computed "aktiv" flag. It then filters by an id list
 * from param, or by the placeholder for the order-related id. fktGetIdList reduces an id value to
 * a comma list of integers before it is placed into the SQL text. fktGetAlternateSqlQuery returns
 * only the described columns, with no joins or filter.
 */
using System;
using System.Data;
using System.Collections.Generic;


namespace renviNo
{
    //static
    public static class chk_tblSenso
    {
        /// <summary>
        /// The where clause is chosen in this order: ids from param (by group or by sensor),
        /// otherwise the AufGw placeholder if addAufGwWhere is set, otherwise no filter at all.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object DataId = null;
            string dataIdTyp = null;
            // When param is null, both values stay null, so only addAufGwWhere decides the filter.
            if (param != null) { 
                DataId = param.Data_ID; 
                 dataIdTyp = param.DataIdTyp;
            }

            string qrySel = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> useColNames = new List<string> { "*" };
            if ((dsTabDef.Tables.Contains("Col"))) {
                useColNames = new List<string> { };
                for (var i = 0; (i <= (dsTabDef.Tables["Col"].Rows.Count - 1)); i++)
                {
                    string colName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if ((useColNames.Contains(colName) == false))
                    {
                        useColNames.Add(colName);
                    }
                }
            }
            // The described columns come first, each qualified with tblSenso, in the order
            // fktGetTableDef adds them.
            qrySel = ("Select tblSenso." + string.Join(", tblSenso.", useColNames));
            // aktiv is 'ja' when ZeitwertEnde is null or not earlier than the database server's
            // current time, and 'nein' otherwise. For example, an end time of yesterday gives
            // 'nein'.
            qrySel += " ,tblSensoTypen.Typ as SensorTyp, tblSensoGroup.Gruppe, datapoints.name as Datenpunkt, datapoints.type as DatenpunktTyp, tblAuftr.Vorhaben as Auftrag  , case when (ZeitwertEnde >= Getdate() or ZeitwertEnde is null) then 'ja' else 'nein' end as aktiv ";
            qrySel += (" from tblSenso ");
            // Left joins keep every tblSenso row; columns from a missing match come back as null.
            qrySel += (" left join tblSensoTypen on ID_SenTy = SenTy_ID " +
                        " left join tblSensoGroup on ID_SenGr = SenGr_ID " +
                        " left join datapoints on id = DtPnt_ID ");
            // The order name is reached through the group: its AufGw_ID leads to tblAuftrGwerk,
            // whose Auftr_ID leads to tblAuftr.
            qrySel += (" left join tblAuftrGwerk on ID_AufGw = tblSensoGroup.AufGw_ID " +
                        " left join tblAuftr on ID_Auftr = Auftr_ID ");            
           
            
            
            // A given id value takes precedence, and addAufGwWhere is then ignored.
            if (DataId != null)
            {
                
                // The comparison is exact and case-sensitive. Any other value, including null,
                // filters on ID_Senso.
                if (dataIdTyp == "inSenGr")
                {
                    // Only integers from fktGetIdList reach the SQL text. For example, "5, 7x, 9"
                    // gives " where SenGr_ID in (5,9)".
                    qrySel += " where SenGr_ID in (" + fktGetIdList(DataId) + ")";
                }
                else
                {
                    qrySel += " where ID_Senso in (" + fktGetIdList(DataId) + ")";
                }
                
            }
            else
            {
                if (addAufGwWhere)
                {
                    // The placeholder is appended as text, so the statement needs a value bound to
                    // @AufGwID before it runs.
                    qrySel += " where tblSensoGroup.AufGw_ID = " + eeAufGwPlaceholder;  
                }

            }
            return qrySel;
        }
        
        //keeps only the numeric entries of a comma separated id list
        private static string fktGetIdList(object dataId)
        {
            List<string> ids = new List<string> { };
            foreach (string part in dataId.ToString().Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                {
                    // The parsed number is formatted again, so leading zeros and a plus sign are
                    // dropped: "+05" becomes "5".
                    ids.Add(id.ToString());
                }
            }
            return string.Join(",", ids);
        }
        
         /// <summary>
         /// Unlike fktGetSqlQuery, this returns only the described tblSenso columns, with no joins,
         /// no computed columns and no where clause.
         /// </summary>
         public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qrySel = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> useColNames = new List<string> { "*" };
            if ((dsTabDef.Tables.Contains("Col"))) {
                useColNames = new List<string> { };
                for (var i = 0; (i <= (dsTabDef.Tables["Col"].Rows.Count - 1)); i++)
                {
                    string colName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if ((useColNames.Contains(colName) == false))
                    {
                        useColNames.Add(colName);
                    }
                }
            }
            qrySel = ("Select tblSenso." + string.Join(", tblSenso.", useColNames));
            qrySel = (qrySel ?? "");
            qrySel = (qrySel + " from tblSenso ");
            qrySel = (qrySel ?? "");
			return qrySel;
		}
        
            /// <summary>
            /// Returns a new DataSet describing tblSenso: one Tab row, 8 Col rows and 3 Ref rows,
            /// all linked through the Tab row's ID_Tables value.
            /// </summary>
            public static DataSet fktGetTableDef()
            {
                //schema
                DataSet ds = new zClassDsEmptyTableDef();
                
                //table def
                DataRow drTab = ds.Tables["Tab"].NewRow();
                drTab["TableName"]="tblSenso";
                ds.Tables["Tab"].Rows.Add(drTab);
                
                //columns
                DataRow drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="ID_Senso";
                // This definition stores the flags in upper case ("TRUE"/"FALSE") for the first
                // six columns and as "True" for the two date columns.
                drCol["isPK"]="TRUE";
                drCol["PKname"]="PK_tblSenso";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="FALSE";
                // The auto-increment start value and step are stored as given, as in the other
                // table definitions.
                drCol["AutoIncStart"]=797000000;
                drCol["AutoInc"]=1;
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // The three foreign-key columns are non-nullable and each has a Ref row below.
                drCol["ColumnName"]="DtPnt_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="FALSE";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="SenGr_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="FALSE";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="SenTy_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="FALSE";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Name";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=50;
                drCol["isNullable"]="FALSE";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Label";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="TRUE";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="ZeitwertStart";
                drCol["ColumnType"]="DATETIME";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // ZeitwertEnde is the column fktGetSqlQuery tests to compute aktiv.
                drCol["ColumnName"]="ZeitwertEnde";
                drCol["ColumnType"]="DATETIME";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                //referencing Tables
                DataRow drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSenso_tblSensoTypen";
                drRef["ColumnName"]="SenTy_ID";
                drRef["RefTableName"]="tblSensoTypen";
                drRef["RefColumnName"]="ID_SenTy";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSenso_datapoints";
                drRef["ColumnName"]="DtPnt_ID";
                drRef["RefTableName"]="datapoints";
                drRef["RefColumnName"]="id";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSenso_tblSensoGroup";
                drRef["ColumnName"]="SenGr_ID";
                drRef["RefTableName"]="tblSensoGroup";
                drRef["RefColumnName"]="ID_SenGr";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                
                return ds;
            }
        
            //list of all referenceTables
            public static List<string> eeListReferenceTables = new List<string>{ "tblSensoTypen", "datapoints", "tblSensoGroup"};
            /// <summary>
            /// Appended as is in fktGetSqlQuery when no ids are given and addAufGwWhere is true.
            /// </summary>
            public static string eeAufGwPlaceholder = "@AufGwID";
            
            //user Stuff
            public static string eeTableNameUserDescription = null;
            public static string eeColumnDefinition = null;
        }
}
