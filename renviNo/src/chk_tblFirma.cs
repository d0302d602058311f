/*
 * Describes the tblFirma table, seventeen columns and one foreign key to tblWkstoAusfü, and builds
 * select statements that add computed columns to it. fktGetSqlQuery first turns an optional
 * sqlQueryParameter into date texts and a flag. It then adds a lock flag from tblFiMsg, report
 * columns when DataIdTyp is "TBER", and an ImageID from tblCnfigVario. It ends with either a
 * filter on one ID_Firma or one on the @AufGwID placeholder. fktGetAlternateSqlQuery builds the
 * same base with only the lock flag and the AufGw filter, and both methods read their column list
 * from fktGetTableDef on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace renviNo
{
	public static class chk_tblFirma
	{
		public static List<string> eeListReferenceTables = new List<string> {"tblWkstoAusfü",};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
            #region Setup default locals 
            // Defaults used when param is null: no ID filter, empty date texts and EndeNotEqual
            // true. param_DataIdTyp stays null, which still differs from "", so the ImageID column
            // is added further down.
            object param_Data_ID = null;
			string param_DataIdTyp = null;
			string param_TBERstartDatum = "";
			string param_TBERendeDatum = "";
			bool param_EndeNotEqual = true;
			if (param != null)
			{
				param_Data_ID = param.Data_ID;
				param_DataIdTyp = param.DataIdTyp;
				DateTime? sDate = param.startDateTime;
				DateTime? eDate = param.endDateTime;
				// With start and end on the same day, EndeNotEqual becomes false; on different
				// days it stays true. A start without an end leaves the end text empty and sets
				// the flag false. With no start and a DataIdTyp other than "" (null included),
				// today becomes the start, the end stays empty and the flag is false. With no
				// start and a DataIdTyp of "", the defaults stay.
				if(sDate != null)
				{
					// Dates become dd.MM.yyyy text before the comparison, so two times on the same
					// calendar day count as equal, and the time of day never reaches the query.
					param_TBERstartDatum = ((DateTime)sDate).ToString("dd.MM.yyyy");
					if(eDate != null)
					{
						param_TBERendeDatum = ((DateTime)eDate).ToString("dd.MM.yyyy");
						if(param_TBERstartDatum == param_TBERendeDatum)
							param_EndeNotEqual = false;
					} else param_EndeNotEqual = false;
				} else if(param_DataIdTyp != "")
				{
					param_TBERstartDatum = DateTime.Now.ToString("dd.MM.yyyy");
					param_EndeNotEqual = false;					
				}
			}
            #endregion

			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			List<string> cols = new List<string> {"*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				cols = new List<string>();
				for (int vx = 0; vx < dsTableDef.Tables["Col"].Rows.Count; vx++)
				{
					string spalte = dsTableDef.Tables["Col"].Rows[vx]["ColumnName"].ToString();
					if(!cols.Contains(spalte))
						cols.Add(spalte);
				}
			}
			// distinct collapses a firm that the tblFirmaAufGw join repeats, as long as AufGw_ID
			// is not selected. Once AufGw_ID is added below, a firm still yields one row per AufGw
			// entry.
			vgSql = "Select distinct tblFirma." + String.Join(", tblFirma.", cols);
                    if (addAufGwWhere)
                        vgSql = vgSql + " , AufGw_ID ";
                    // The subquery only looks at rows with gesperrt = 1, so it returns 1 when the
                    // firm has any such message and NULL otherwise. NULL fails "= 1", which makes
                    // MsgGesperrt either 1 or 0.
                    vgSql = vgSql + " ,(case when (select top 1 tblFiMsg.gesperrt from tblFiMsg " +
					                " where tblFiMsg.Firma_ID = ID_Firma and tblFiMsg.gesperrt = 1 order by Datum desc) = 1 then 1 else 0 end) as MsgGesperrt ";
                    // A null param_DataIdTyp passes this test too, so only an explicit empty
                    // string leaves out the TBER and ImageID columns.
                    if (param_DataIdTyp != "")
                    {
                        if (param_DataIdTyp == "TBER")
                        {
                            // The dd.MM.yyyy texts are inserted as string literals; an unset date
                            // becomes ''.
                            vgSql = vgSql + " , '" + param_TBERstartDatum + "'  as TBERstartDatum ";
                            vgSql = vgSql + " , '" + param_TBERendeDatum + "'  as TBERendeDatum ";
                            // Writes CONVERT(Bit,1) or CONVERT(Bit,0), so the column comes back as
                            // a bit rather than an integer.
                            vgSql = vgSql + " , CONVERT(Bit," + (param_EndeNotEqual == true ? "1" : "0")  + ") as EndeNotEqual";
                            vgSql = vgSql + " ,  'bis' as bisText";
                        }
                        // Yields the DvCon_ID of a tblCnfigVario row for this firm whose TableName
                        // and Kennung match, or NULL when there is none.
                        vgSql = vgSql + " ,(select top 1 DvCon_ID from tblCnfigVario where Firma_ID = ID_Firma" +
                                " and TableName = 'tblFirmaDvCon' and Kennung = 'FirmaDokFirmaLogo') as ImageID ";
                    }
					vgSql = vgSql + " from tblFirma ";
				vgSql = vgSql + " left outer join tblFirmaAufGw on ID_Firma = Firma_ID ";
                // An ID filter takes precedence over the AufGw filter: the placeholder is then
                // left out even when addAufGwWhere is true, although AufGw_ID stays selected.
                // Single quotes are doubled inside the literal, so ab'c becomes 'ab''c'.
                if (param_Data_ID != null)
                    vgSql = vgSql + " where ID_Firma = '" + (param_Data_ID.ToString() ?? "").Replace("'", "''") + "' ";                    
				else if (addAufGwWhere)
					vgSql = vgSql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return vgSql;
		}

		/// <summary>
		/// Matches what fktGetSqlQuery builds for a param whose DataIdTyp is "" and whose Data_ID
		/// is null: no date columns, no ImageID and no ID_Firma filter.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string vgSql = "";
			DataSet dsTableDef = fktGetTableDef();
			List<string> cols = new List<string> {"*"};
			if (dsTableDef.Tables.Contains("Col"))
			{
				cols = new List<string>();
				for (int vx = 0; vx < dsTableDef.Tables["Col"].Rows.Count; vx++)
				{
					string spalte = dsTableDef.Tables["Col"].Rows[vx]["ColumnName"].ToString();
					if(!cols.Contains(spalte))
						cols.Add(spalte);
				}
			}
			vgSql = "Select distinct tblFirma." + String.Join(", tblFirma.", cols);
                    if (addAufGwWhere)
                        vgSql = vgSql + " , AufGw_ID ";
                    vgSql = vgSql + " ,(case when (select top 1 tblFiMsg.gesperrt from tblFiMsg " +
					                " where tblFiMsg.Firma_ID = ID_Firma and tblFiMsg.gesperrt = 1 order by Datum desc) = 1 then 1 else 0 end) as MsgGesperrt ";
					vgSql = vgSql + "";
				vgSql = vgSql + " from tblFirma ";
				vgSql = vgSql + " left outer join tblFirmaAufGw on ID_Firma = Firma_ID ";
				if (addAufGwWhere)
					vgSql = vgSql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return vgSql;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet dsTableDef = new zClassDsEmptyTableDef();
			DataRow dsto = dsTableDef.Tables["Tab"].NewRow();
			dsto["TableName"] = "tblFirma";
			dsTableDef.Tables["Tab"].Rows.Add(dsto);
				DataRow dsto1 = dsTableDef.Tables["Col"].NewRow();
				dsto1["ColumnName"] = "ID_Firma";
					dsto1["isPK"] = @"True";
					dsto1["PKname"] = @"PK_tblFirma";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"False";
					// Numbering starts at 30000000 and rises by 1.
					dsto1["AutoIncStart"] = 30000000;
					dsto1["AutoInc"] = 1;
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Name";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 100;
					dsto1["isNullable"] = @"False";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "Farbe";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "LieferantenNr";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 50;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "rowguid";
					dsto1["ColumnType"] = @"UNIQUEIDENTIFIER";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"False";
					dsto1["DefaultValue"] = @"(newsequentialid())";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					// A nullable link to tblWkstoAusfü.ID_Ausfü, declared by the Ref row at the
					// end; tblWkstoAusfü is the only table in eeListReferenceTables.
					dsto1["ColumnName"] = "Ausfü_ID";
					dsto1["ColumnType"] = @"INT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 10;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "isAdmin";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"False";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasGlobalSearch";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasKKS";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasDCC";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasChaosCloud";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					// hasDashBoard and hasVE, unlike the other has flags, define no DefaultValue.
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasDashBoard";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasVE";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasProtocol";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "hasAnalyse";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "FirmaKuerzel";
					dsto1["ColumnType"] = @"VARCHAR";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 20;
					dsto1["isNullable"] = @"True";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);
					dsto1 = dsTableDef.Tables["Col"].NewRow();
					dsto1["ColumnName"] = "isAllianceBase";
					dsto1["ColumnType"] = @"BIT";
					dsto1["Tables_ID"] = dsto["ID_Tables"];
					dsto1["ColumnLength"] = 0;
					dsto1["isNullable"] = @"True";
					dsto1["DefaultValue"] = @"(0)";
				dsTableDef.Tables["Col"].Rows.Add(dsto1);

				// The only Ref row; its names keep the ü spelling used in the column and table
				// names.
				DataRow dsto2 = dsTableDef.Tables["Ref"].NewRow();
				dsto2["Tables_ID"] = dsto["ID_Tables"];
					dsto2["ConstraintName"] = @"FK_tblFirma_tblWkstoAusfü";
					dsto2["ColumnName"] = @"Ausfü_ID";
					dsto2["RefTableName"] = @"tblWkstoAusfü";
					dsto2["RefColumnName"] = @"ID_Ausfü";
				dsTableDef.Tables["Ref"].Rows.Add(dsto2);

			return dsTableDef;
		}
		
	}
}
