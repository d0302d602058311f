/*
 * Describes the table tblSchNaZchng as in-memory rows and builds a plain select statement from
 * that description. fktGetTableDef fills a DataSet created by zClassDsEmptyTableDef with one row
 * in Tab, one row per column in Col and one row per foreign key in Ref. Both query builders call
 * fktGetTableDef and read back only the ColumnName values of Col to list the selected columns. The
 * static fields at the end hold the names of the referenced tables, a placeholder string and two
 * settings that start as null. Each call builds a new DataSet, so no state carries over between
 * calls.
 */
using System;
using System.Data;
using System.Collections.Generic;


namespace renviNo
{
    //static
    public static class chk_tblSchNaZchng
    {
        /// <summary>
        /// Builds "Select tblSchNaZchng.&lt;col&gt;, tblSchNaZchng.&lt;col&gt;, ... from
        /// tblSchNaZchng " from the column definition, with no where clause. For example, with only
        /// ID_SNZng and AufGw_ID described, the result would be "Select tblSchNaZchng.ID_SNZng,
        /// tblSchNaZchng.AufGw_ID from tblSchNaZchng ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qrySel = "";
            // A new definition is built on every call, so the query always follows the current
            // contents of fktGetTableDef.
            DataSet dsTabDef = fktGetTableDef();
            // The "*" default applies only when the definition has no Col table, giving "Select
            // tblSchNaZchng.*".
            List<string> useColNames = new List<string> { "*" };
            if ((dsTabDef.Tables.Contains("Col"))) {
                // Once a Col table exists, the star is dropped and only the described names are
                // selected.
                useColNames = new List<string> { };
                // Rows are read in insertion order, so the select list keeps the order in which
                // fktGetTableDef adds the columns.
                for (var i = 0; (i <= (dsTabDef.Tables["Col"].Rows.Count - 1)); i++)
                {
                    string colName = dsTabDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name that appears twice is selected once, at the position of its first
                    // occurrence.
                    if ((useColNames.Contains(colName) == false))
                    {
                        useColNames.Add(colName);
                    }
                }
            }
            // The separator carries the table prefix for every name after the first, and the
            // literal supplies it for the first one. For example, ["A","B"] becomes "Select
            // tblSchNaZchng.A, tblSchNaZchng.B".
            qrySel = ("Select tblSchNaZchng." + string.Join(", tblSchNaZchng.", useColNames));
            qrySel = (qrySel ?? "");
            // The from clause ends with a space after the table name.
            qrySel = (qrySel + " from tblSchNaZchng ");
            qrySel = (qrySel ?? "");
            
            return qrySel;
        }
        
         /// <summary>
         /// Produces the same text as fktGetSqlQuery, by the same steps: every described column
         /// qualified with the table name, then the from clause.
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
            qrySel = ("Select tblSchNaZchng." + string.Join(", tblSchNaZchng.", useColNames));
            qrySel = (qrySel ?? "");
            qrySel = (qrySel + " from tblSchNaZchng ");
            qrySel = (qrySel ?? "");
			return qrySel;
		}
        
            /// <summary>
            /// Returns a new DataSet describing tblSchNaZchng. It holds one Tab row, 23 Col rows
            /// and 10 Ref rows, and every Col and Ref row carries the Tab row's ID_Tables value as
            /// Tables_ID.
            /// </summary>
            public static DataSet fktGetTableDef()
            {
                //schema
                DataSet ds = new zClassDsEmptyTableDef();
                
                //table def
                DataRow drTab = ds.Tables["Tab"].NewRow();
                drTab["TableName"]="tblSchNaZchng";
                ds.Tables["Tab"].Rows.Add(drTab);
                
                //columns
                DataRow drCol = ds.Tables["Col"].NewRow();
                // The primary key column is the only one that sets isPK, PKname, AutoIncStart and
                // AutoInc. The flags are stored as the text "True"/"False", not as booleans.
                drCol["ColumnName"]="ID_SNZng";
                drCol["isPK"]="True";
                drCol["PKname"]="PK_tblSchNaZchng";
                drCol["ColumnType"]="INT";
                // Tables_ID takes whatever ID_Tables holds on the Tab row at this point; this link
                // ties each column row to its table row.
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="False";
                // The auto-increment start value and step are stored exactly as given, for
                // whatever consumer reads the definition.
                drCol["AutoIncStart"]=62000000;
                drCol["AutoInc"]=1;
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // AufGw_ID is one of only three non-nullable columns, and it is the source of the
                // first foreign key to tblAuftrGwerk.
                drCol["ColumnName"]="AufGw_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="False";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // The columns ZeichNr, TeileNr, Revision, EinTe_ID and Anzahl come in a group
                // suffixed 1 and a matching group suffixed 2. Each pair has the same type and
                // length in both groups.
                drCol["ColumnName"]="ZeichNr1";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=100;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="TeileNr1";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=50;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Revision1";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=3;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="EinTe_ID_1";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Anzahl1";
                // SMALLINT, BIT and SMALLDATETIME columns store ColumnLength 0. Only VARCHAR and
                // INT columns carry a real length.
                drCol["ColumnType"]="SMALLINT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="IstSchNaPosition";
                drCol["ColumnType"]="BIT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="False";
                // IstSchNaPosition is the only column with a DefaultValue, which is stored as the
                // SQL expression text "((0))". It is also non-nullable, so rows without a value
                // take that default.
                drCol["DefaultValue"]="((0))";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="ZeichNr2";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=100;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="TeileNr2";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=50;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Revision2";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=3;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="EinTe_ID_2";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Anzahl2";
                drCol["ColumnType"]="SMALLINT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // The column name contains "ü". It must match the ColumnName in its Ref row
                // exactly, because the two rows are related only by equal text.
                drCol["ColumnName"]="PrüfB_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // Zeitwert, Perso_ID and Scanr_ID have counterparts suffixed _SchNa further down.
                // Both Perso columns point to tblPerso and both Scanr columns point to tblScanr,
                // each through its own constraint.
                drCol["ColumnName"]="Zeitwert";
                drCol["ColumnType"]="SMALLDATETIME";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Perso_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Scanr_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="SchNa_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Zeitwert_SchNa";
                drCol["ColumnType"]="SMALLDATETIME";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=0;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Perso_ID_SchNa";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="Scanr_ID_SchNa";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                // The two Bezeichnung columns are plain text and have no Ref row.
                drCol["ColumnName"]="EinTe1_Bezeichnung";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=100;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="EinTe2_Bezeichnung";
                drCol["ColumnType"]="VARCHAR";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=100;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                drCol = ds.Tables["Col"].NewRow();
                drCol["ColumnName"]="SNPos_ID";
                drCol["ColumnType"]="INT";
                drCol["Tables_ID"]=drTab["ID_Tables"];
                drCol["ColumnLength"]=10;
                drCol["isNullable"]="True";
                ds.Tables["Col"].Rows.Add(drCol);
                
                //referencing Tables
                DataRow drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblAuftrGwerk";
                drRef["ColumnName"]="AufGw_ID";
                drRef["RefTableName"]="tblAuftrGwerk";
                drRef["RefColumnName"]="ID_AufGw";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblEinTe";
                // EinTe_ID_2 takes the constraint without the suffix and EinTe_ID_1 takes the one
                // with "1", so constraint suffixes do not follow column suffixes.
                drRef["ColumnName"]="EinTe_ID_2";
                drRef["RefTableName"]="tblEinTe";
                drRef["RefColumnName"]="ID_EinTe";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblEinTe1";
                drRef["ColumnName"]="EinTe_ID_1";
                drRef["RefTableName"]="tblEinTe";
                drRef["RefColumnName"]="ID_EinTe";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblPerso";
                // The unsuffixed tblPerso constraint belongs to Perso_ID_SchNa and the "1"
                // constraint to Perso_ID; the tblScanr constraints are paired the same way.
                drRef["ColumnName"]="Perso_ID_SchNa";
                drRef["RefTableName"]="tblPerso";
                drRef["RefColumnName"]="ID_Perso";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblPerso1";
                drRef["ColumnName"]="Perso_ID";
                drRef["RefTableName"]="tblPerso";
                drRef["RefColumnName"]="ID_Perso";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblScanr";
                drRef["ColumnName"]="Scanr_ID_SchNa";
                drRef["RefTableName"]="tblScanr";
                drRef["RefColumnName"]="ID_Scanr";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblScanr1";
                drRef["ColumnName"]="Scanr_ID";
                drRef["RefTableName"]="tblScanr";
                drRef["RefColumnName"]="ID_Scanr";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblSchNa";
                drRef["ColumnName"]="SchNa_ID";
                drRef["RefTableName"]="tblSchNa";
                drRef["RefColumnName"]="ID_SchNa";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblSchNaPosit";
                drRef["ColumnName"]="SNPos_ID";
                drRef["RefTableName"]="tblSchNaPosit";
                drRef["RefColumnName"]="ID_SNPos";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                drRef = ds.Tables["Ref"].NewRow();
                drRef["Tables_ID"]=drTab["ID_Tables"];
                drRef["ConstraintName"]="FK_tblSchNaZchng_tblWkstoPrüfB";
                drRef["ColumnName"]="PrüfB_ID";
                drRef["RefTableName"]="tblWkstoPrüfB";
                drRef["RefColumnName"]="ID_PrüfB";
                ds.Tables["Ref"].Rows.Add(drRef);
                
                
                // The caller gets its own DataSet, so changing it does not affect later calls.
                return ds;
            }
        
            //list of all referenceTables
            public static List<string> eeListReferenceTables = new List<string>{ "tblAuftrGwerk", "tblEinTe", "tblPerso", "tblScanr", "tblSchNa", "tblSchNaPosit", "tblWkstoPrüfB"};
            /// <summary>
            /// Holds the same text as the placeholder in chk_tblSenso, which that class appends to
            /// its where clause as a parameter name.
            /// </summary>
            public static string eeAufGwPlaceholder = "@AufGwID";
            
            //user Stuff
            public static string eeTableNameUserDescription = null;
            public static string eeColumnDefinition = null;
        }
}
