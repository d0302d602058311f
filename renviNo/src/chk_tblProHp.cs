/*
 * Builds the SQL text that reads tblProHp rows together with their person, their category list and
 * a composed display number, and describes the table's columns and foreign keys as a DataSet. Both
 * query builders first call fktGetTableDef to get their column list, so a Col row added there also
 * appears in their SELECT. Each query starts with a T-SQL batch that reads a number-structure
 * setting and splits it into up to five parts in the temporary table #tempParts. The batch drops
 * that table at its end, so it must run as one unit. The setting lookup always contains
 * eeAufGwPlaceholder, so the caller has to supply that parameter even when addAufGwWhere is false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace renviNo
{
    public static class chk_tblProHp
    {
        /// <summary>
        /// Returns the main read query. A param with a Data_ID limits rows to that protocol;
        /// otherwise addAufGwWhere decides whether the AufGw filter is added. Unlike
        /// fktGetAlternateSqlQuery, it also returns a constant newAddedRow column and aliases the
        /// name column as lowercase person.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object i_ID_Proto = null;
            string i_DataIdTyp = null;
            // Only Data_ID changes the SQL text. It is kept as an object and converted when the
            // WHERE clause is built, so a value that Convert.ToInt64 can't parse throws there.
            if (param != null)
            {
                i_ID_Proto = param.Data_ID;
                i_DataIdTyp = param.DataIdTyp;
            }

            string strSQl = "";

            // The column list comes from the in-code table definition, not from the database, so
            // the SELECT names exactly the Col rows added in fktGetTableDef.
            DataSet dsTableDef = fktGetTableDef();
            // This default yields tblProHp.* only when the definition has no Col table.
            List<string> listColumnsFin = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                listColumnsFin = new List<string> { };
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string key = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Nummer is left out because the query returns a composed value under that
                    // alias, and the stored value comes back as ProHpNr instead. A repeated column
                    // name is added only once.
                    if (listColumnsFin.Contains(key) == false && key != "Nummer") { listColumnsFin.Add(key); }
                }
            }

            // Reads the structure setting for the current AufGw and falls back to the five-part
            // default when there is none. The separator is the sixth character, which assumes a
            // five-character first part: for 'ProTy.ProHp...' it is '.'. Each part is lower-cased
            // into a varchar(5) variable, so longer part names are cut. Positions beyond the parts
            // present stay NULL and fall through to the CASE's empty branch.
            strSQl = @"declare @nparts varchar(50)
                    select @nparts = Value from tblCnfigVario where Kennung = 'Protokollnummernstruktur' and AufGw_ID = " + eeAufGwPlaceholder + @"
                    if (@nparts is null) begin Select @nparts = 'ProTy.ProHp.ProUp.ProLi.Proto' end

                    declare @sep varchar(1)
                    select @sep = SUBSTRING(@nparts,6,1)
                    
                    create table #tempParts(id int identity(1,1), value varchar(50))
                    insert into #tempParts(value) 
                    SELECT value FROM STRING_SPLIT(@nparts, @sep);

                    declare @first varchar(5)
                    declare @second varchar(5)
                    declare @third varchar(5)
                    declare @fourth varchar(5)
                    declare @fifth varchar(5)

                    select @first = lower(value) from #tempParts where id = 1
                    select @second = lower(value) from #tempParts where id = 2
                    select @third = lower(value) from #tempParts where id = 3
                    select @fourth = lower(value) from #tempParts where id = 4
                    select @fifth = lower(value) from #tempParts where id = 5 ";

            // Prefixes each defined column with the table name: ID_ProHp, Proto_ID and Nummer-less
            // others become 'tblProHp.ID_ProHp, tblProHp.Proto_ID, ...'.
            strSQl += " Select tblProHp." + String.Join(", tblProHp.", listColumnsFin);
            strSQl += " ,tblPerso.Name + ', ' + tblPerso.Vorname as person ";
            // FOR XML PATH concatenates the Bezeichnung of every linked tblPHKat row as ',A,B',
            // and stuff then removes the first character to give 'A,B'. With no linked rows the
            // subquery yields NULL.
            strSQl += " ,(SELECT stuff((SELECT ',' + cast(tblPHKat.Bezeichnung as varchar(max))  FROM tblProHpPHKat  join tblPHKat on ID_PHKat = tblProHpPHKat.PHKat_ID and tblProHpPHKat.ProHp_ID = ID_ProHp  FOR XML PATH('')  ), 1, 1, ''))as Kategorie ";
            strSQl += " ,0 as newAddedRow, ";
            // Builds Nummer from the five structure positions. Each position maps proty, proto or
            // prohp to the matching number column, any other part to an empty string, and a NULL
            // number to the separator. The pieces are joined with the separator, outer dots are
            // trimmed, and three replace passes collapse doubled separators. With the default
            // pattern, Nr 'A', ProHp '3' and Proto '12' give 'A.3...12', then 'A.3..12', then
            // 'A.3.12'.
            strSQl += @"replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @first = 'prohp' THEN isnull(tblProHp.Nummer,@sep)	                    
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @second = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @third = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fourth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fifth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, tblProHp.Nummer ProHpNr ";
            strSQl += " from tblProHp ";
            // These are inner joins, so a tblProHp row whose person, protocol or protocol type has
            // no match is not returned.
            strSQl += " join tblPerso on ID_Perso = Perso_ID ";
            strSQl += " join tblProto on ID_Proto = Proto_ID ";
            strSQl += " join tblProTy on ID_ProTy = ProTy_ID ";
            if (i_ID_Proto != null)
            {
                // Invariant formatting writes the id as a plain integer literal such as 42. This
                // filter replaces the AufGw filter rather than adding to it.
                strSQl += " where ID_Proto = " + Convert.ToInt64(i_ID_Proto, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            else if (addAufGwWhere)
            {
                // The placeholder stays in the text as a parameter name, and the caller supplies
                // its value.
                strSQl += " where AufGw_ID = " + eeAufGwPlaceholder;
            }
            // Rows sort by the composed Nummer alias as text, so '10' comes before '9'.
            strSQl += " order by Nummer ";
            // The temp table is dropped inside the same batch so that a later run on the same
            // connection can create it again.
            strSQl += " drop table #tempParts ";
            return strSQl;
        }

        /// <summary>
        /// Returns the same composed query without the newAddedRow column and without the protocol
        /// filter. param is ignored here, and the name column is aliased Person.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQl = "";

            DataSet dsTableDef = fktGetTableDef();
            List<string> listColumnsFin = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                listColumnsFin = new List<string> { };
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string key = dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (listColumnsFin.Contains(key) == false && key != "Nummer") { listColumnsFin.Add(key); }
                }
            }

            strSQl = @"declare @nparts varchar(50)
                    select @nparts = Value from tblCnfigVario where Kennung = 'Protokollnummernstruktur' and AufGw_ID = " + eeAufGwPlaceholder + @"
                    if (@nparts is null) begin Select @nparts = 'ProTy.ProHp.ProUp.ProLi.Proto' end

                    declare @sep varchar(1)
                    select @sep = SUBSTRING(@nparts,6,1)
                    
                    create table #tempParts(id int identity(1,1), value varchar(50))
                    insert into #tempParts(value) 
                    SELECT value FROM STRING_SPLIT(@nparts, @sep);

                    declare @first varchar(5)
                    declare @second varchar(5)
                    declare @third varchar(5)
                    declare @fourth varchar(5)
                    declare @fifth varchar(5)

                    select @first = lower(value) from #tempParts where id = 1
                    select @second = lower(value) from #tempParts where id = 2
                    select @third = lower(value) from #tempParts where id = 3
                    select @fourth = lower(value) from #tempParts where id = 4
                    select @fifth = lower(value) from #tempParts where id = 5 ";

            strSQl += " Select tblProHp." + String.Join(", tblProHp.", listColumnsFin);
            strSQl += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            strSQl += " ,(SELECT stuff((SELECT ',' + cast(tblPHKat.Bezeichnung as varchar(max))  FROM tblProHpPHKat  join tblPHKat on ID_PHKat = tblProHpPHKat.PHKat_ID and tblProHpPHKat.ProHp_ID = ID_ProHp  FOR XML PATH('')  ), 1, 1, ''))as Kategorie, ";
            strSQl += @"replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @first = 'prohp' THEN isnull(tblProHp.Nummer,@sep)	                    
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @second = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @third = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fourth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fifth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, tblProHp.Nummer ProHpNr ";
            strSQl += " from tblProHp ";
            strSQl += "join tblPerso on ID_Perso = Perso_ID ";
            strSQl += " join tblProto on ID_Proto = Proto_ID ";
            strSQl += " join tblProTy on ID_ProTy = ProTy_ID ";
            // Only the AufGw filter can be applied here. With addAufGwWhere false every joined row
            // is read, but the setting lookup above still uses the placeholder.
            if (addAufGwWhere)
            {
                strSQl += " where AufGw_ID = " + eeAufGwPlaceholder;
            }
            strSQl += " order by Nummer ";
            strSQl += " drop table #tempParts ";
            return strSQl;
        }

        /// <summary>
        /// Describes tblProHp as rows in the Tab, Col and Ref tables of a new
        /// zClassDsEmptyTableDef: one Tab row, one Col row per column in column order, and one Ref
        /// row per foreign key. Each Col and Ref row copies the Tab row's ID_Tables after that row
        /// has been added, which ties it to the table. Flags such as isPK and isNullable are stored
        /// as text.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            DataRow dr;
            dr = dsTableDef.Tables["Tab"].NewRow();
            dr["TableName"] = "tblProHp";
            dsTableDef.Tables["Tab"].Rows.Add(dr);
            DataRow drInTab = dr;

            DataRow dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            // This is the primary key column, with auto-increment start 121000000 and step 1.
            dc["ColumnName"] = "ID_ProHp";
            dc["isPK"] = "True";
            dc["PKname"] = "PK_tblProHp";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            dc["AutoIncStart"] = 121000000;
            dc["AutoInc"] = 1;
            dsTableDef.Tables["Col"].Rows.Add(dc);
            DataRow drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Proto_ID";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Nummer";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 100;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Bezeichnung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 200;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Beschreibung";
            dc["ColumnType"] = "VARCHAR";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Perso_ID";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Datum";
            dc["ColumnType"] = "SMALLDATETIME";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "False";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Termin";
            dc["ColumnType"] = "SMALLDATETIME";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "True";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "Sort";
            dc["ColumnType"] = "INT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 10;
            dc["isNullable"] = "true";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;
            dc = dsTableDef.Tables["Col"].NewRow();
            dc["ColumnName"] = "vorlaeufig";
            dc["ColumnType"] = "BIT";
            dc["Tables_ID"] = drInTab["ID_Tables"];
            dc["ColumnLength"] = 0;
            dc["isNullable"] = "False";
            // DefaultValue holds the SQL default expression as text, here a default of 0.
            dc["DefaultValue"] = "((0))";
            dsTableDef.Tables["Col"].Rows.Add(dc);
            drInCol = dc;

            DataRow drRef;
            // The foreign keys are Proto_ID to tblProto.ID_Proto and Perso_ID to
            // tblPerso.ID_Perso, the same columns the queries join on.
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drInTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProHp_tblProto";
            drRef["ColumnName"] = "Proto_ID";
            drRef["RefTableName"] = "tblProto";
            drRef["RefColumnName"] = "ID_Proto";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);
            DataRow drRefInTab = drRef;
            drRef = dsTableDef.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drInTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProHp_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(drRef);
            drRefInTab = drRef;
            return dsTableDef;
        }
        /// <summary>
        /// Lists the tables that tblProHp references, in the same order as the Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblProto", "tblPerso" };
        public static string eeTableNameUserDescription = @"ProtokollHauptpunkte";
        /// <summary>
        /// This parameter name is written into the generated SQL wherever the AufGw id is needed,
        /// so changing it changes every query this class builds.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeColumnDefinition = null;
    }
}
