/*
 * Builds SQL SELECT text and an in-memory schema description for tblDvConMngel, the table that
 * links document containers (tblDvCon) to defects (tblMngel). fktGetTableDef fills a
 * zClassDsEmptyTableDef dataset with one table row, seven column rows and three foreign-key rows.
 * Both query builders call it first and turn its "Col" rows into the tblDvConMngel column list, so
 * the SELECT list follows the schema rows. fktGetSqlQuery joins container, person, company and
 * marker tables, then filters by the DataIdTyp and Data_ID carried in sqlQueryParameter, and
 * builds a three-part UNION for "PTK". fktGetAlternateSqlQuery returns a shorter join with only
 * the AufGw filter.
 */
using System;
using System.Data;
using System.Collections.Generic;


namespace renviNo
{
    /// <summary>
    /// Static class with no instance state. The public static fields at the end can be reassigned
    /// by any caller, and both query builders read eeAufGwPlaceholder when the query text is built.
    /// </summary>
    public static class chk_tblDvConMngel
    {
        #region zClassGenFunctions Common External Functions



        // Common external functions
        // fktGetSqlQuery
        /// <summary>
        /// generates sql select query for corresponding table
        /// </summary>

		
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Both stay null when no parameter object is given. A null DataIdTyp matches none of
            // the type comparisons below, so only the AufGw filter can be added.
            object Data_ID = null;
            string DataIdTyp = null;

            if (param != null)
            {
                // Data_ID is an object and is only used through ToString(), so any value type
                // works as long as its text form is the key to compare.
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;

            }

            //inject parameter for SQL string
            string strSql = "";

            //Check Table tblDvConMngel exist
            DataSet dsTableDef = fktGetTableDef();

            // Default column list. It is replaced below when the definition holds a "Col" table.
            List<string> lstCol = new List<string>() { "*" };

            //Check Cols exist to generate the column select list for the sql select e.g. select Col;Col,;Col
            if (dsTableDef.Tables.Contains("Col"))
            {
                // The list is rebuilt from the schema rows in their insertion order.
                lstCol = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    
                    // Duplicate column names are skipped. With the seven rows from fktGetTableDef,
                    // the join yields "Select tblDvConMngel.DvCon_ID, tblDvConMngel.Mngel_ID,
                    // tblDvConMngel.DvCon_ID_Parent, ..., tblDvConMngel.Bemassung".
                    if (!lstCol.Contains(strColName))
                        lstCol.Add(strColName);

                }
            }

            //sql select columns from table
            strSql = "Select tblDvConMngel." + String.Join(", tblDvConMngel.", lstCol);
            // Columns shared by every branch. ImageID repeats DvCon_ID. Einsteller is built as
            // "Name, Vorname (FirmaKuerzel)" and Datei as "Dateiname.Typ". Under SQL Server's
            // default null handling with +, a missing person or company makes Einsteller null.
            strSql += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont,tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID,  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart , tblDvConMngel.DvCon_ID ImageID,  tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as Einsteller,  Dateiname+'.'+Typ as Datei ,tblKenZi.Bezeichnung as Navigationseintrag   ";

            // The four PTK columns must match, in count and order, the columns of the two UNION
            // parts added further down. Otherwise the UNION fails.
            if (DataIdTyp == "PTK")
                strSql+=" ,tblProHp.Proto_ID as ID_Proto ,tblProUp.ID_ProUp as ProUp_ID, null as ProLi_ID, null as PUpPr_ID ";
            else if (DataIdTyp == "BGB")
                strSql += " , tblBeghgMngel.Beghg_ID ";

            strSql += " from tblDvConMngel ";
            // Left join, so a link row whose defect is missing keeps its place until a later inner
            // join or filter drops it.
            strSql += "left outer join tblMngel on ID_Mngel = Mngel_ID ";
            // These inner joins keep only defects that hang under a protocol item (PTK) or a
            // tblBeghgMngel entry (BGB). A defect under several such rows appears once per row.
            if (DataIdTyp == "PTK")
            {
                strSql += " join tblProUp on tblproup.Mngel_ID = tblDvConMngel.Mngel_ID " +
                " join tblProHp on tblProUp.ProHp_ID = ID_ProHp ";
            }
            else if (DataIdTyp == "BGB")
            {
                strSql += " join tblBeghgMngel on ID_Mngel = tblBeghgMngel.Mngel_ID ";
            }

            // tblDvCon is written as a left join. The inner join to tblDvDok on ID_DvCon and the
            // AktivCont = 1 filter still drop link rows without a container. A container with
            // several tblDvDok rows yields one result row each.
            strSql += " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID " +
                " join tblDcTyp on ID_DcTyp = DcTyp_ID " +
                " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                " left outer join tblKenZi on ID_KenZi = KenZi_ID ";

            // Only containers flagged active are returned in every branch.
            strSql += " where tblDvCon.AktivCont = 1 ";
            // A whitespace-only Data_ID counts as missing and falls to the else branch.
            if (Data_ID != null && Data_ID.ToString().Trim() != "" )
            {
                // Each known type filters on its own key column, with single quotes doubled inside
                // the literal. An unknown type ignores Data_ID and adds the AufGw placeholder
                // filter when addAufGwWhere is true.
                if (DataIdTyp == "MNGBR")
                    strSql += " and tblMngel.Beric_ID = '" + Data_ID.ToString().Replace("'", "''") + "' ";
                else if (DataIdTyp == "MNG")
                {
                    // A pipe-separated Data_ID selects several defects at once.
                    if (Data_ID.ToString().Contains("|"))
                    {
                        // Quotes are doubled before pipes are replaced, so only the inserted
                        // quotes delimit values. For example, "a|b" becomes in ('a','b'), and
                        // "a||b" also yields an empty '' entry.
                        strSql += " and tblMngel.ID_Mngel in ('" + Data_ID.ToString().Replace("'", "''").Replace("|", "','") + "') ";
                    }
                    else
                        strSql += " and tblMngel.ID_Mngel = '" + Data_ID.ToString().Replace("'", "''") + "' ";
                }
                else if (DataIdTyp == "PTK")
                    strSql += " and tblProHp.Proto_ID = '" + Data_ID.ToString().Replace("'", "''") + "' and tblKenZi.ID_KenZi != 'PD-D-05' ";
                else if (DataIdTyp == "BGB")
                    strSql += " and tblBeghgMngel.Beghg_ID = '" + Data_ID.ToString().Replace("'", "''") + "' ";
                else if (addAufGwWhere)
                    strSql += " and tblMngel.AufGw_ID = " + eeAufGwPlaceholder;

            }
            else
            {
                // Without a Data_ID, the literal @AufGwID is written here rather than
                // eeAufGwPlaceholder. The caller must bind that parameter.
                if (addAufGwWhere)
                    strSql += " and tblMngel.AufGw_ID = @AufGwID ";
            }


            // For PTK, two more SELECTs follow, joined by UNION, which also removes duplicate rows
            // across the three parts. Part one covers defects on tblProUp rows. Part two covers
            // defects on tblProLi rows. Part three covers tblPUpPr rows under a defect's tblProUp.
            if (DataIdTyp == "PTK")
            {
                strSql += " union " +
                "Select tblDvConMngel." + String.Join(", tblDvConMngel.", lstCol);
                strSql += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont,tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID,  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart , tblDvConMngel.DvCon_ID ImageID,  tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as Einsteller,  Dateiname+'.'+Typ as Datei ,tblKenZi.Bezeichnung as Navigationseintrag   ";
                // The second part fills ProLi_ID and puts nulls in the two other id columns, so
                // callers can tell which path a row came from.
                strSql += " ,tblProHp.Proto_ID as ID_Proto , null as ProUp_ID, ID_ProLi as ProLi_ID, null as PUpPr_ID";
                strSql += " from tblDvConMngel ";
                strSql += "left outer join tblMngel on ID_Mngel = Mngel_ID ";
                // Path: defect to tblProLi, to its tblProUp, to the tblProHp that carries
                // Proto_ID.
                strSql += " join tblProLi on tblProLi.Mngel_ID = tblDvConMngel.Mngel_ID " +
                    " join tblProUp on tblProLi.ProUp_ID = tblProUp.ID_ProUp " +
                    " join tblProHp on tblProUp.ProHp_ID = ID_ProHp ";
                // Same join chain as the first part, so the shared columns resolve identically.
                strSql += " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                    " join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID " +
                    " join tblDcTyp on ID_DcTyp = DcTyp_ID " +
                    " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                    " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                    " left outer join tblKenZi on ID_KenZi = KenZi_ID ";
                // Here the PD-D-05 exclusion applies whether or not Data_ID is set. In the first
                // part it is added only together with a Data_ID. Rows with no tblKenZi match are
                // also removed by this comparison.
                strSql += " where tblDvCon.AktivCont = 1  and tblKenZi.ID_KenZi != 'PD-D-05' ";
                if (Data_ID != null && Data_ID.ToString().Trim() != "")
                {
                    // Filters on the same protocol key as the first part.
                    strSql += " and tblProHp.Proto_ID = '" + Data_ID.ToString().Replace("'", "''") + "' ";
                }
                else
                {
                    if (addAufGwWhere)
                        strSql += " and tblMngel.AufGw_ID = @AufGwID ";
                }


                strSql += " union " +
                    "Select tblDvConMngel." + String.Join(", tblDvConMngel.", lstCol);
                strSql += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont,tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID,  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart , tblDvConMngel.DvCon_ID ImageID,  tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as Einsteller,  Dateiname+'.'+Typ as Datei ,tblKenZi.Bezeichnung as Navigationseintrag   ";
                // The third part takes Proto_ID from tblPUpPr instead of tblProHp and fills only
                // PUpPr_ID.
                strSql += " ,tblPUpPr.Proto_ID as ID_Proto , null as ProUp_ID, null as ProLi_ID, ID_PUpPr as PUpPr_ID ";
                strSql += " from tblDvConMngel ";
                strSql += "left outer join tblMngel on ID_Mngel = Mngel_ID ";
                // Path: defect to tblProUp, to its tblPUpPr rows. tblProHp is not joined in this
                // part.
                strSql += " join tblProUp on tblproup.Mngel_ID = tblDvConMngel.Mngel_ID " +
                    " join tblPUpPr on tblProUp.ID_ProUp = tblPUpPr.ProUp_ID ";
                strSql += " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                    " join tblDvDok on ID_DvCon = tblDvDok.DvCon_ID " +
                    " join tblDcTyp on ID_DcTyp = DcTyp_ID " +
                    " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                    " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                    " left outer join tblKenZi on ID_KenZi = KenZi_ID ";
                // Same active and PD-D-05 conditions as the second part.
                strSql += " where tblDvCon.AktivCont = 1  and tblKenZi.ID_KenZi != 'PD-D-05' ";
                if (Data_ID != null && Data_ID.ToString().Trim() != "")
                {
                    // Filters on tblPUpPr.Proto_ID with the same quoting as above.
                    strSql += " and tblPUpPr.Proto_ID = '" + Data_ID.ToString().Replace("'", "''") + "' ";
                }
                else
                {
                    if (addAufGwWhere)
                        strSql += " and tblMngel.AufGw_ID = @AufGwID ";
                }
            }
            // The returned text may contain @AufGwID more than once in the PTK case. One bound
            // parameter covers every occurrence.
            return strSql;
        }


        // fktGetAlternateSqlQuery
        /// <summary>
        /// generates sql select query for corresponding table
        /// </summary>

		
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //inject parameter for SQL string
            string strSql = "";

            //Check Table tblDvConMngel exist
            DataSet dsTableDef = fktGetTableDef();

            // Same column-list construction as fktGetSqlQuery. The param argument is not read in
            // this method.
            List<string> lstCol = new List<string>() { "*" };

            //Check Cols exist to generate the column select list for the sql select e.g. select Col;Col,;Col
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstCol = new List<string>();

                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    
                    if (!lstCol.Contains(strColName))
                        lstCol.Add(strColName);

                }
            }


            //sql select columns from table
            strSql = "Select tblDvConMngel." + String.Join(", tblDvConMngel.", lstCol);
            // Fewer joined columns: no Einsteller, Datei or Navigationseintrag, which need
            // tblDvDok and tblDcTyp.
            strSql += " ,tblDvCon.Bezeichnung ,tblDvCon.Revision, tblDvCon.RevText, tblDvCon.AktivCont,tblDvCon.Bemerkung, tblDvCon.Datum, tblDvCon.KenZi_ID,  tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, tblKenZi.Bezeichnung as Dokumentart, tblDvConMngel.DvCon_ID ImageID ";

            strSql += " from tblDvConMngel ";
            // All joins are left joins and tblDvDok is not joined. Containers without a document
            // row are kept, and each link row appears at most once per joined match.
            strSql += "left outer join tblMngel on ID_Mngel = Mngel_ID " +
                " left outer join tblDvCon on ID_DvCon = DvCon_ID " +
                " left outer join tblPerso on ID_Perso = tblDvCon.Perso_ID " +
                " left outer join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                " left outer join tblKenZi on ID_KenZi = KenZi_ID ";

            strSql += " where tblDvCon.AktivCont = 1 ";

            // The placeholder field is used here. Reassigning eeAufGwPlaceholder changes the
            // parameter name the caller must bind.
            if (addAufGwWhere)
                strSql += " and tblMngel.AufGw_ID = " + eeAufGwPlaceholder;

            return strSql;
        }


        // fktGetTableDef
        /// <summary>
        /// generates table definition schema
        /// </summary>

		
        public static DataSet fktGetTableDef()
        {
            // Every call builds a new dataset, so callers can change the returned rows without
            // affecting later calls. The "Tab", "Col" and "Ref" tables are filled by name.
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            //Table tblDvConMngel
            DataRow drTable = dsTableDef.Tables["Tab"].NewRow();

            drTable["TableName"] = "tblDvConMngel";
            // The table row is added first. Each column and reference row below copies its
            // ID_Tables value to point back at it.
            dsTableDef.Tables["Tab"].Rows.Add(drTable);

                                                    

            //Columns of table tblDvConMngel
            DataRow dr;

            // Set Column uid rowguid
            dr = dsTableDef.Tables["Col"].NewRow();
            // DvCon_ID and Mngel_ID both carry PKname PK_tblDvConMngel, forming a composite key. A
            // container can link to several defects, and a defect to several containers, but each
            // pair only once.
            dr["ColumnName"] = "DvCon_ID";
            // Flags are stored as the strings "True" and "False", not booleans.
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvConMngel";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dr);

            // Set Column uid rowguid
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "Mngel_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblDvConMngel";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dr);

            // Set Column DvCon_ID_Parent rowguid
            dr = dsTableDef.Tables["Col"].NewRow();
            // Optional second container reference. Its foreign key to tblDvCon is added in the
            // third reference row.
            dr["ColumnName"] = "DvCon_ID_Parent";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dr);

            // Set Column Planausschnitt bit,  Default ((0))
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "Planausschnitt";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            // Defaults are kept as SQL expression text, exactly as the database would script them.
            dr["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(dr);

            // Set Column inFormular bit,  Default ((1))
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "inFormular";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((1))";
            dsTableDef.Tables["Col"].Rows.Add(dr);
            // Set Column rowguid rowguid newsequentialid
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "rowguid";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            // newsequentialid() is SQL Server's default generator for ordered GUIDs. The row gets
            // its value on insert without the caller supplying one.
            dr["DefaultValue"] = "(newsequentialid())";
            dsTableDef.Tables["Col"].Rows.Add(dr);


            // Set Column Bemassung bit,  Default ((0))
            dr = dsTableDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "Bemassung";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = drTable["ID_Tables"];
            dr["ColumnLength"] = 0;
            // Nullable while still having a default of 0, unlike the other two bit columns.
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(dr);


            //References of table tblDvConMngel
            DataRow drRef;

            //Create DataRow for tblDvConMngel with ambiguous reference tblDvCon-tblDvConMngel
            drRef = dsTableDef.Tables["Ref"].NewRow();
            // Each reference row ties a local column to a key column of another table by
            // constraint name.
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvConMngel_tblDvCon";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

			//Create DataRow for tblDvConMngel with ambiguous reference tblMngel-tblDvConMngel
			drRef = dsTableDef.Tables["Ref"].NewRow();
			drRef["Tables_ID"] = drTable["ID_Tables"];
			drRef["ConstraintName"] = "FK_tblDvConMngel_tblMngel";
			drRef["ColumnName"] = "Mngel_ID";
			drRef["RefTableName"] = "tblMngel";
			drRef["RefColumnName"] = "ID_Mngel";
			dsTableDef.Tables["Ref"].Rows.Add(drRef);

            //Create DataRow for tblDvConMngel with ambiguous reference tblDvCon-tblDvConMngel2
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            // A second foreign key to tblDvCon, through DvCon_ID_Parent. tblDvCon therefore
            // appears twice among the references but only once in eeListReferenceTables.
            drRef["ConstraintName"] = "FK_tblDvConMngel_tblDvCon2";
            drRef["ColumnName"] = "DvCon_ID_Parent";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);

         


            // The dataset holds one table row, seven column rows and three reference rows.
            return dsTableDef;
        }


        #endregion zClassGenFunctions Common External Functions

        #region Common Helper
   
        //Table and column definition all references tables   
   	    public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblMngel" };
	
		// Place holder in sql statement for parameter "@AufGwID"
        public static string eeAufGwPlaceholder = "@AufGwID";
		
        /// <summary>
        /// Description of table tblDvConMngel given by table "tblTableDescription" for remarks   
        /// </summary>
        public static string eeTableNameUserDescription = null;
        /// <summary>
        /// Column definition of table "tblDvConMngel" given by table "tblColDescription" that are shown in the remark box
        /// </summary>		
        public static string eeColumnDefinition = null;

        #endregion Common Helper

    }
}
