/*
 * Describes the table tblBericDaten, which holds one XML document per tblBeric row. It builds a
 * SELECT that adds fields from tblBeric, tblKenZi, tblPerso and tblFirma to that XML. The SELECT
 * also pulls two comma-joined lists out of the XML. fktGetTableDef supplies the column list that
 * both query builders start from. The two builders produce identical text.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblBericDaten
    {
        /// <summary>
        /// Names tblBeric, the only table that the single Ref row below points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>
        (new string[]{"tblBeric"});
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Combines the defined columns, joined fields and two XML subqueries. It adds an optional
        /// AufGw_ID filter and always sorts by the tblBeric date. param is not read.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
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
            // With the three defined columns, this gives "Select tblBericDaten.Beric_ID,
            // tblBericDaten.XmlDaten, tblBericDaten.rowguid".
            outStr = "Select tblBericDaten." + string.Join(", tblBericDaten.", colList); 
            // Each subquery joins attribute values with FOR XML PATH('') and then uses stuff to
            // drop the leading comma. For example, ElementData names A and B give ",A,B", which
            // becomes "A,B". A document with no matching nodes yields NULL.
            outStr += " ,tblBeric.Datum, tblBeric.Bezeichnung, tblBeric.KenZi_ID, tblBeric.Perso_ID, "
                      + "tblBeric.Scanr_ID, tblBeric.VersionTmpla,  tblBeric.Revision, tblBeric.vorläufig, "
                      + "tblBeric.AufGw_ID,  tblKenZi.Bezeichnung as DokArt, tblPerso.Name, tblPerso.Vorname, "
                      + "tblFirma.Name as Firma,  "
                      + "(SELECT stuff  "
                      +     "(  "
                      +     "(SELECT ',' + cast(C.value('@Name', 'varchar(50)') as varchar(max)) "
                      +          "from tblBericDaten.XmlDaten.nodes('BGBR/ReportData/ElementData') as X(C) "
                      +          "FOR XML PATH('') "
                      +      ")  "
                      +    ", 1, 1, '')  )as XmlEntrys,  "
                      + "(SELECT stuff  "
                      +   "(  "
                      +     "(SELECT ',' + cast(D.value('@Value', 'varchar(50)') as varchar(max)) "
                      +             "from tblBericDaten.XmlDaten.nodes('BGBR/ReportData/Report_Date') as Y(D) "
                      +         "FOR XML PATH('') "
                      +      ")  "
                      +    ", 1, 1, '')  )as XmlBericDatum ";
            outStr += " FROM tblBericDaten ";
            // Every join is a left outer join, so a tblBericDaten row with no matching tblBeric
            // still appears, with NULL in the joined fields, unless the AufGw_ID filter applies.
            outStr += " left outer join tblBeric on Beric_ID = ID_Beric "
                      + " left outer join tblKenZi on ID_KenZi = tblBeric.KenZi_ID "
                      + " left outer join tblPerso on Perso_ID = ID_Perso "
                      + " left outer join tblFirma on ID_Firma = Firma_ID "
                      + " left outer join tblEloDcTmpla on ID_EloTp = tblBeric.EloTp_ID ";

            // Filtering on tblBeric.AufGw_ID keeps only rows whose tblBeric match has that value,
            // so unmatched rows drop out.
            if(addAufGwWhere)
            outStr += " where tblBeric.AufGw_ID = " + eeAufGwPlaceholder;
            // The ORDER BY is appended after the optional WHERE and is present in both cases.
            outStr += " order by tblBeric.Datum asc ";
            return outStr;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery for the same addAufGwWhere value.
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
            outStr = "Select tblBericDaten." + string.Join(", tblBericDaten.", colList); 
            outStr += " ,tblBeric.Datum, tblBeric.Bezeichnung, tblBeric.KenZi_ID, tblBeric.Perso_ID, "
                      + "tblBeric.Scanr_ID, tblBeric.VersionTmpla,  tblBeric.Revision, tblBeric.vorläufig, "
                      + "tblBeric.AufGw_ID,  tblKenZi.Bezeichnung as DokArt, tblPerso.Name, tblPerso.Vorname, "
                      + "tblFirma.Name as Firma,  "
                      + "(SELECT stuff  "
                      +     "(  "
                      +     "(SELECT ',' + cast(C.value('@Name', 'varchar(50)') as varchar(max)) "
                      +          "from tblBericDaten.XmlDaten.nodes('BGBR/ReportData/ElementData') as X(C) "
                      +          "FOR XML PATH('') "
                      +      ")  "
                      +    ", 1, 1, '')  )as XmlEntrys,  "
                      + "(SELECT stuff  "
                      +   "(  "
                      +     "(SELECT ',' + cast(D.value('@Value', 'varchar(50)') as varchar(max)) "
                      +             "from tblBericDaten.XmlDaten.nodes('BGBR/ReportData/Report_Date') as Y(D) "
                      +         "FOR XML PATH('') "
                      +      ")  "
                      +    ", 1, 1, '')  )as XmlBericDatum ";
            outStr += " FROM tblBericDaten ";
            outStr += " left outer join tblBeric on Beric_ID = ID_Beric "
                      + " left outer join tblKenZi on ID_KenZi = tblBeric.KenZi_ID "
                      + " left outer join tblPerso on Perso_ID = ID_Perso "
                      + " left outer join tblFirma on ID_Firma = Firma_ID "
                      + " left outer join tblEloDcTmpla on ID_EloTp = tblBeric.EloTp_ID ";
            if(addAufGwWhere)
            outStr += " where tblBeric.AufGw_ID = " + eeAufGwPlaceholder;
            outStr += " order by tblBeric.Datum asc ";
            return outStr;
        }

        /// <summary>
        /// Returns a new DataSet on each call, with one Tab row, three Col rows and one Ref row.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet outDB = new zClassDsEmptyTableDef();
            
            DataRow drTab;
            DataRow drCol;
            DataRow drRef;
            drTab = outDB.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblBericDaten";
            outDB.Tables["Tab"].Rows.Add(drTab);
            
            drCol = outDB.Tables["Col"].NewRow();
            // Beric_ID is both the primary key and the foreign key to tblBeric.ID_Beric, so each
            // tblBeric row has at most one tblBericDaten row.
            drCol["ColumnName"] = "Beric_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblBericDaten";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            // The XML subqueries in both query builders read this column. They expect a BGBR root
            // with ReportData children.
            drCol["ColumnName"] = "XmlDaten";
            drCol["ColumnType"] = "XML";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            drCol = outDB.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(newsequentialid())";
            outDB.Tables["Col"].Rows.Add(drCol);
            
            // Links Beric_ID to tblBeric.ID_Beric. This is the same pair that the first join of
            // the queries uses.
            drRef = outDB.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBericDaten_tblBeric";
            drRef["ColumnName"] = "Beric_ID";
            drRef["RefTableName"] = "tblBeric";
            drRef["RefColumnName"] = "ID_Beric";
            outDB.Tables["Ref"].Rows.Add(drRef);
            
            return outDB;
        }
    }
}
