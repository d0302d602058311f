/*
 * Describes tblBimLvVerz, a table with an auto-increment ID, two texts, a required Prio and a
 * Norm_ID foreign key into tblNorm, and builds a SELECT over it. Both query builders rebuild the
 * definition from fktGetTableDef on each call and select every defined column prefixed with the
 * table name. They add a Norm text from a left join to tblNorm and sort by Prio.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{  ///<summary>
   ///returns the SQL-Statement as a string
   ///</summary>

    public static class chk_tblBimLvVerz
    {
        //*********************ZELLEN-TEXT START******************
        //Text0: get sql-Querry
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
                                           sqlQueryParameter param = null)
        {
            string retString = "";
            DataSet dstab = fktGetTableDef();
            List<string> definedColumns = new List<string>() { "*" };
            if (dstab.Tables.Contains("Col"))
            {
                definedColumns = new List<string>();
                for (int i = 0; i < dstab.Tables["Col"].Rows.Count; i++)
                {
                    string col = dstab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate Col names are dropped, and the first occurrence is kept.
                    if (!definedColumns.Contains(col))
                        definedColumns.Add(col);
                }
            }
            // Norm is Nummer, " - " and Bezeichnung joined with +, which concatenates text in SQL
            // Server, so Nummer "12" and Bezeichnung "Steel" yield "12 - Steel". A row with no
            // matching tblNorm row gets NULL parts, and under SQL Server's default null handling
            // Norm is then NULL as well.
            retString = "Select tblBimLvVerz." + string.Join(", tblBimLvVerz.", definedColumns) +
                $" , tblNorm.Nummer + ' - ' + tblNorm.Bezeichnung as Norm ";
            // The join condition names ID_Norm and Norm_ID without table prefixes, which works
            // only while no other table in the query has columns of those names.
            retString += " from tblBimLvVerz "

            + $" left outer join tblNorm on ID_Norm = Norm_ID ";
            // Prio is not nullable in the definition, so every row has a sort key; rows sharing a
            // Prio come back in no fixed order.
            retString += " order by Prio ";

            return retString;

        }

        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true,
                                                     sqlQueryParameter param = null)
        {
            string retString = "";
            DataSet dstab = fktGetTableDef();
            List<string> definedColumns = new List<string>() { "*" };
            if (dstab.Tables.Contains("Col"))
            {
                definedColumns = new List<string>();
                for (int i = 0; i < dstab.Tables["Col"].Rows.Count; i++)
                {
                    string col = dstab.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!definedColumns.Contains(col))
                        definedColumns.Add(col);
                }
            }
            // Builds exactly the same text as fktGetSqlQuery, including the + concatenation.
            retString = "Select tblBimLvVerz." + string.Join(", tblBimLvVerz.", definedColumns) +
                $" , tblNorm.Nummer + ' - ' + tblNorm.Bezeichnung as Norm ";
            retString += " from tblBimLvVerz "

            + $" left outer join tblNorm on ID_Norm = Norm_ID ";
            retString += " order by Prio ";

            return retString;

        }

        //*********************ZELLEN-TEXT ENDE******************


        //!!!!!!!!!!!!!!!!!!!!!!!!START USER-CODE 1!!!!!!!!!!!!!!!!!!!!!!!!!!!!
        public static List<string> eeListReferenceTables =
            new List<string>() { "tblNorm" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        //!!!!!!!!!!!!!!!!!!!!!!!!END USER-CODE 1!!!!!!!!!!!!!!!!!!!!!!!!!!!


        /// <summary>
        /// returns the table definition as a DataSet
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            DataSet dsRet = new zClassDsEmptyTableDef();
            DataRow drTab = dsRet.Tables["Tab"].NewRow();

            //***********START paste from TableDesigner*****************
            //TABLES
            drTab["TableName"] = "tblBimLvVerz";
            dsRet.Tables["Tab"].Rows.Add(drTab);
            //COLUMNS
            DataRow drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_tblBimLvVerz";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBimLvVerz";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // AutoIncStart and AutoInc give the first value and step for new IDs of this table.
            drCol["AutoIncStart"] = 944000000;
            drCol["AutoInc"] = 1;
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TypText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TypLangText";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "(NULL)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Prio";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // Prio is the only column here besides the key that is not nullable, and its
            // DefaultValue is the text "(999)".
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(999)";
            dsRet.Tables["Col"].Rows.Add(drCol);

            drCol = dsRet.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Norm_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsRet.Tables["Col"].Rows.Add(drCol);

            //REFERENCES
            DataRow drRef = dsRet.Tables["Ref"].NewRow();
            // The single Ref row links Norm_ID to tblNorm.ID_Norm. This is the same pair the query
            // joins on, and tblNorm is the table named in eeListReferenceTables.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_LvVerz_tblNorm";
            drRef["ColumnName"] = "Norm_ID";
            drRef["RefTableName"] = "tblNorm";
            drRef["RefColumnName"] = "ID_Norm";
            dsRet.Tables["Ref"].Rows.Add(drRef);

            //***********END paste from TableDesigner*******************
            return dsRet;
        }
    }
}
