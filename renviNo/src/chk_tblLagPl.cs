/*
 * Describes the table tblLagPl as an in-memory schema and builds a SELECT statement from that
 * schema. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, seven Col rows and two
 * Ref rows. Both query methods call it to get their column list, prefix each name with tblLagPl,
 * add a computed LagerKlasse label, and join tblLager and tblLagerKlasse. With addAufGwWhere true
 * they also join tblFirmaAufGw and filter on the @AufGwID placeholder. Both return the same text
 * for the same flag, and neither reads param.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo
{
    public static class chk_tblLagPl
    {
        public static List<string> eeListReferenceTables = new List<string> { "tblLager" };

        /// <summary>
        /// Appended as-is after "where AufGw_ID = ", so the returned SQL carries this named
        /// parameter instead of a value.
        /// </summary>
        public static String eeAufGwPlaceholder = "@AufGwID";


#region Code for Instantiation
public static String eeTableNameUserDescription = null;

public static String eeColumnDefinition = null;
// - - - - - Instantiation Code End - - - - - -
#endregion

#region Code for Querying
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param =null)
        {
            String LS;
            // A new definition is built on each call, so the column list always follows
            // fktGetTableDef.
            DataSet dsErrCode = fktGetTableDef();

            // Used only when the definition has no Col table, which gives "Select tblLagPl.*".
            List<String> list = new List<string> { "*"};
            if (dsErrCode.Tables.Contains("Col"))
            {
                list = new List<string>();
                for (int i = 0; i  < dsErrCode.Tables["Col"].Rows.Count; i++)
                {
                    var cn = dsErrCode.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Repeated column names are skipped, so each name appears once, in the order
                    // of its first Col row.
                    if (!list.Contains(cn))
                        list.Add(cn);
                }
            }

            // Join puts the prefix before every name after the first, and the literal covers the
            // first. With ID_LagPl and Lager_ID this gives "Select tblLagPl.ID_LagPl,
            // tblLagPl.Lager_ID".
            LS = "Select tblLagPl." + String.Join(", tblLagPl.", list);
            // The label is built with +, so under SQL Server's default setting it is NULL when the
            // left join finds no class row.
            LS += "  ,tblLagerKlasse.Nummer + ' [' + tblLagerKlasse.Bezeichnung +']' as LagerKlasse ";    
            if (addAufGwWhere)
                LS += " ,AufGw_ID ";
            
            LS += " from tblLagPl ";
            // An inner join, so places whose Lager_ID matches no tblLager row are dropped.
            LS += " join tblLager on ID_Lager = Lager_ID ";
            // A left join keeps places whose LagKl_ID is NULL or matches no class.
            LS += " left outer join tblLagerKlasse on ID_LagKl = LagKl_ID ";
            if (addAufGwWhere)
            {
                // A place yields one row per tblFirmaAufGw row of its Lager's Firma_ID, before the
                // where clause narrows this to the given AufGw_ID.
                LS += " join tblFirmaAufGw on tblLager.Firma_ID = tblFirmaAufGw.Firma_ID";
                LS += " where AufGw_ID = " + eeAufGwPlaceholder;
            }
            return LS;
        }

        /// <summary>
        /// Returns the same SQL text as fktGetSqlQuery for the same addAufGwWhere value.
        /// </summary>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String LS;
            DataSet dsErrCode = fktGetTableDef();

            List<String> list = new List<string> { "*" };
            if (dsErrCode.Tables.Contains("Col"))
            {
                list = new List<string>();
                for (int i = 0; i < dsErrCode.Tables["Col"].Rows.Count; i++)
                {
                    var cn = dsErrCode.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!list.Contains(cn))
                        list.Add(cn);
                }
            }

            LS = "Select tblLagPl." + String.Join(", tblLagPl.", list);
            LS += "  ,tblLagerKlasse.Nummer + ' [' + tblLagerKlasse.Bezeichnung +']' as LagerKlasse ";
            if (addAufGwWhere)
                LS += " ,AufGw_ID ";

            LS += " from tblLagPl ";
            LS += " join tblLager on ID_Lager = Lager_ID ";
            LS += " left outer join tblLagerKlasse on ID_LagKl = LagKl_ID ";
            if (addAufGwWhere)
            {
                LS += " join tblFirmaAufGw on tblLager.Firma_ID = tblFirmaAufGw.Firma_ID";
                LS += " where AufGw_ID = " + eeAufGwPlaceholder;
            }
            return LS;
        }

  // - - - - - Query Generation Code End - - - - - -
#endregion

#region Code for Create
        public static DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables used below come from zClassDsEmptyTableDef.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow Tab = ds.Tables["Tab"].NewRow();           

            Tab["TableName"] = "tblLagPl";            
            // The row is added before its ID_Tables is read, and that value is copied into
            // Tables_ID of every Col and Ref row as their link.
            ds.Tables["Tab"].Rows.Add(Tab);

            DataRow Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "ID_LagPl";
            Col["isPK"] = "True";
            Col["PKname"] = "PK_tblLagPl";
            Col["ColumnType"] = "INT";
            Col["Tables_ID"] = Tab["ID_Tables"];
            Col["ColumnLength"] = 10;
            Col["isNullable"] = "False";
            // Identity values start at 120000000 and step by 1, so the second row gets 120000001.
            Col["AutoIncStart"] = 120000000;
            Col["AutoInc"] = 1;               
            ds.Tables["Col"].Rows.Add(Col); 

            Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "Lager_ID";       
            Col["ColumnType"] = "INT";
            Col["Tables_ID"] = Tab["ID_Tables"];    
            Col["ColumnLength"] = 10;
            Col["isNullable"] = "False";                                
            ds.Tables["Col"].Rows.Add(Col); 

            Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "Barcode";
            Col["ColumnType"] = "VARCHAR";
            Col["Tables_ID"] = Tab["ID_Tables"];    
            Col["ColumnLength"] = 50;
            Col["isNullable"] = "True";                                
            ds.Tables["Col"].Rows.Add(Col); 

            Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "Bezeichnung";
            Col["ColumnType"] = "VARCHAR";
            Col["Tables_ID"] = Tab["ID_Tables"];    
            Col["ColumnLength"] = 50;
            Col["isNullable"] = "True";                                
            ds.Tables["Col"].Rows.Add(Col); 

            Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "rowguid";
            Col["ColumnType"] = "UNIQUEIDENTIFIER";
            Col["Tables_ID"] = Tab["ID_Tables"];    
            // Length 0 is set for types that take no length, such as UNIQUEIDENTIFIER here and
            // FLOAT below.
            Col["ColumnLength"] = 0;
            Col["isNullable"] = "False";
            Col["DefaultValue"] = "(newsequentialid())";    
                                        
            ds.Tables["Col"].Rows.Add(Col);

            Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "Nutzfläche";
            Col["ColumnType"] = "FLOAT";
            Col["Tables_ID"] = Tab["ID_Tables"];    
            Col["ColumnLength"] = 0;
            Col["isNullable"] = "True";
                                        
            ds.Tables["Col"].Rows.Add(Col);

            Col = ds.Tables["Col"].NewRow();            
                      
            Col["ColumnName"] = "LagKl_ID";
            Col["ColumnType"] = "INT";
            Col["Tables_ID"] = Tab["ID_Tables"];    
            Col["ColumnLength"] = 10;
            Col["isNullable"] = "true";
                                        
            ds.Tables["Col"].Rows.Add(Col);

            // Each Ref row names a foreign key, its column in tblLagPl, and the table and key
            // column it points to.
            DataRow Ref = ds.Tables["Ref"].NewRow();

            Ref["Tables_ID"] = Tab["ID_Tables"];

            Ref["ConstraintName"] = "FK_tblLagPl_tblLager";
            Ref["ColumnName"] = "Lager_ID";
            Ref["RefTableName"] = "tblLager";
            Ref["RefColumnName"] = "ID_Lager";

            ds.Tables["Ref"].Rows.Add(Ref);

            Ref = ds.Tables["Ref"].NewRow();

            Ref["Tables_ID"] = Tab["ID_Tables"];

            Ref["ConstraintName"] = "FK_tblLagPl_tblLagerKlasse";
            Ref["ColumnName"] = "LagKl_ID";
            Ref["RefTableName"] = "tblLagerKlasse";
            Ref["RefColumnName"] = "ID_LagKl";

            ds.Tables["Ref"].Rows.Add(Ref);
          
            // Callers get a new DataSet on each call, so changes to it do not carry over to later
            // calls.
            return ds;
        }
  // - - - - - Create Code End - - - - - -
#endregion

    }
}
