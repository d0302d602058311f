using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    /// <summary>
    /// Provides methods for retrieving table definitions and SQL queries related to protocol tables.
    /// </summary>
    /// <remarks>The <see cref="chk_tblProto"/> class defines the schema for protocol-related tables and
    /// provides utility methods to generate SQL queries based on optional parameters such as filtering conditions. It
    /// also includes configuration properties for customizing SQL query generation.</remarks>
    public static class chk_tblProto
    {
        //protocol numbers
        //##############################################################################################
        public static string eeAufGwPlaceholder = "@AufGwID";


        //if there is a relation to other tables, e.g. authorized workshop or person, name the tables here
        public static List<string> eeListReferenceTables = new List<string> {"tblAuftrGwerk", "tblPerso"};

        //overwrite the name to be shwon in any user interface if necessary
        public static string eeTableNameUserDescription = "Protokolle";
        
        /// <summary>
        /// Generates a SQL query to retrieve protocol data with optional filtering criteria.
        /// </summary>
        /// <remarks>The generated SQL query includes filters based on the provided parameters and
        /// optional autual workshop identifier. The query is designed to normalize protocol numbers.</remarks>
        /// <param name="addAufGwWhere">A boolean value indicating whether to include a filter based on the fixed workshop identifier. <see
        /// langword="true"/> to include the filter; otherwise, <see langword="false"/>.</param>
        /// <param name="param">An optional <see cref="sqlQueryParameter"/> object containing additional filtering parameters.  If null, no
        /// additional parameter-based filtering is applied.</param>
        /// <returns>A SQL query string that retrieves protocol data, optionally filtered by the provided parameters and
        /// the workshop identifier.</returns>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // first get Parameter object
            object? Data_ID = null;
            // DataIdTyp is copied from the parameter but nothing in this method reads it; only
            // Data_ID changes the query.
            string? DataIdTyp = null;
            
            // With no parameter object, Data_ID stays null, so the filter falls back to the
            // workshop placeholder when addAufGwWhere is true.
            if (param != null)
            {
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }

            //now start building the query

            // in the sql query the number must be created - normalized so that the table can be sorted by the number
            // the number is then constructed from the parts
            
            string sqlquery = "";
            
            //get definition for the table regarding columns 
            DataSet eeDs = fktGetTableDef();
            // The "*" default is kept only when the definition has no "Col" table; otherwise it is
            // replaced by the explicit column list.
            List<string> eeColList = new List<string> { "*" };

            if(eeDs.Tables.Contains("Col"))
            {
                // Duplicate column names are skipped so the select list never names the same
                // tblProto column twice.
                eeColList = new List<string>();
                for(int i = 0; i < eeDs.Tables["Col"].Rows.Count; ++i)
                {
                    // "Nummer" is left out here because the query builds a computed column with
                    // that alias; selecting tblProto.Nummer as well would give two columns named
                    // Nummer.
                    string colName = eeDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // exclude columns that should not be included
                    // normalized number is build in the query and has to be excluded here
                    
                    if(!eeColList.Contains(colName) && colName != "Nummer")
                        eeColList.Add(colName);
                }
            }

            // normalize number
            sqlquery = @"declare @nparts varchar(50)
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
            
            // create query in sql while iterating through the columns
            sqlquery += " Select tblProto." + String.Join(", tblProto.", eeColList);
            // The person name is built as "Name, Vorname"; if either part is NULL the whole
            // expression is NULL under default concatenation settings.
            sqlquery += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person";
            // The constant newAddedRow column is 0 for every row read from the database, so rows
            // added on the client can be told apart by a different value.
            sqlquery += @" ,tblFirma.Name as Firma, tblPersoEmail.Email as Mail, tblPerso.Telefon1 as Telefon , 0 as newAddedRow , ";

            // normalize number
            // trim the value to remove the first e.g. . , then remove doubled separators
            sqlquery += @"replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)                    
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, ";
            // The raw parts ProTyNr and ProtoNr are returned next to the composed Nummer so
            // callers can still read each part on its own.
            sqlquery += "tblProTy.Bezeichnung as ProtokollTyp ";
            // The script above reads the number structure for the workshop in @AufGwID, falls back
            // to 'ProTy.ProHp.ProUp.ProLi.Proto', takes the sixth character as separator (the '.'
            // in the default) and splits it into up to five lowercased part names. Only 'proty'
            // and 'proto' produce text; every other part name yields an empty string.
            sqlquery += @" from tblProto ";

            // Inner joins drop any protocol whose type or person row is missing, so such protocols
            // never appear in the list.
            sqlquery += "join tblProTy on ID_ProTy = tblProto.ProTy_ID ";
            sqlquery += "join tblPerso on ID_Perso = tblProto.Perso_ID ";
            // The company join is also inner, so a person without a matching company hides the
            // protocol; the e-mail join is a left join limited to the address flagged UseAsSender,
            // so a protocol still shows when no sender address exists.
            sqlquery += "join tblFirma on tblPerso.Firma_ID = ID_Firma" + @"
                      left join tblPersoEmail on tblPerso.ID_Perso = tblPersoEmail.Perso_ID and tblPersoEmail.UseAsSender = 1 ";

            // A single protocol id takes priority over the workshop filter. The id is parsed as an
            // integer before it is put into the SQL text; if it does not parse, "ID_Proto = NULL"
            // is emitted, which matches no row.
            if (Data_ID != null)
                sqlquery += " where ID_Proto = " + (int.TryParse(Data_ID.ToString(), out int protoId) ? protoId.ToString() : "NULL");
            else if (addAufGwWhere == true)
                sqlquery += " where AufGw_ID = " + eeAufGwPlaceholder;

            // sort by number
            sqlquery += " order by Nummer desc ";

            // drop the temporary table
            sqlquery += " drop table #tempParts ";
            // The returned batch declares variables, creates #tempParts and drops it at the end,
            // so it has to run as one batch with @AufGwID bound; if it fails before the drop, the
            // temporary table stays on that connection and a second run there fails at create
            // table.
            return sqlquery;
        }

        /// <summary>
        /// Generates an SQL query string based on the available columns.
        /// </summary>
        /// <remarks>This method constructs a dynamic SQL query by combining column names, the normalized
        /// protocol number and a filter on the autual workshop.</remarks>
        /// <param name="addAufGwWhere">Not evaluated; the autual workshop filter is always included in the query.</param>
        /// <param name="param">An optional <see cref="sqlQueryParameter"/> object. It is not evaluated.</param>
        /// <returns>A string containing the constructed SQL query.</returns>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // This variant always filters by workshop and has no company or e-mail joins; the rest
            // of the number logic matches fktGetSqlQuery.
            string sqlquery = "";

            //get definition for the table regarding columns 
            DataSet eeDs = fktGetTableDef();
            // Same column handling as fktGetSqlQuery: "*" only when no "Col" table exists,
            // duplicates skipped, and "Nummer" left out because the computed alias replaces it.
            List<string> eeColList = new List<string> { "*" };

            if (eeDs.Tables.Contains("Col"))
            {
                eeColList = new List<string>();
                for (int i = 0; i < eeDs.Tables["Col"].Rows.Count; ++i)
                {
                    string colName = eeDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // exclude columns that should not be included
                    // normalized number is build in the query and has to be excluded here
                    
                    if(!eeColList.Contains(colName) && colName != "Nummer")
                        eeColList.Add(colName);
                }
            }

            // normalize number
            sqlquery = @"declare @nparts varchar(50)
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
            

            // create query in sql while iterating through the columns
            sqlquery += " Select tblProto." + String.Join(", tblProto.", eeColList);
            // The trailing comma continues the select list into the computed Nummer expression
            // below.
            sqlquery += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person, ";

            // normalize number
            sqlquery += @"replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)                    
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, ";
            // With the default structure 'ProTy.ProHp.ProUp.ProLi.Proto', ProTy.Nr "A" and Nummer
            // "7" give "A...7" before cleanup, and the nested replaces reduce that to "A.7".
            sqlquery += "tblProTy.Bezeichnung as ProtokollTyp ";
            sqlquery += @" from tblProto ";

            // Both joins are inner, so a protocol without a matching type or person is not
            // returned.
            sqlquery += "join tblProTy on ID_ProTy = tblProto.ProTy_ID ";
            sqlquery += "join tblPerso on ID_Perso = tblProto.Perso_ID ";
            // The workshop filter is always added here, whatever addAufGwWhere says, so @AufGwID
            // must be supplied.
            sqlquery += " where AufGw_ID = " + eeAufGwPlaceholder;

            // sort by number
            sqlquery += " order by Nummer desc ";

            // drop the temporary table
            sqlquery += " drop table #tempParts ";
            // The same batch rule applies as for fktGetSqlQuery: #tempParts is created and dropped
            // inside this one script.
            return sqlquery;
        }

        /// <summary>
        /// Returns the definition of the database table structure as a <see cref="DataSet"/>.
        /// </summary>
        /// <remarks>The returned <see cref="DataSet"/> contains schema information for the database
        /// table, including column definitions, primary keys, foreign key references, and other metadata. This method
        /// is useful for dynamically generating SQL queries or reflecting on the structure of the database table.</remarks>
        public static DataSet fktGetTableDef()
        {
            // Rows are read back by the query builders in the order they are added here; leaving
            // out "Col" would make them select "*".
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow row = ds.Tables["Tab"].NewRow();
            row["TableName"] = "tblProto";

            // Every column and reference row copies ID_Tables from this row, so the table row is
            // added first.
            ds.Tables["Tab"].Rows.Add(row);

            DataRow colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "ID_Proto";
            colrow["isPK"] = "True";
            colrow["PKname"] = "PK_" + (String)row["TableName"];
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "False";
            // Protocol ids start at 120000000 and count up by 1.
            colrow["AutoIncStart"] = 120000000;
            colrow["AutoInc"] = 1;
            
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "AufGw_ID";
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Nummer";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 100;
            // The select queries leave this column out and put the computed number under the same
            // name.
            colrow["isNullable"] = "False"; //not nullable since we autoincrement the number later
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Bezeichnung";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 200;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Beschreibung";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            // A length of 0 is given for Beschreibung, where tblProTy's Beschreibung uses -1.
            colrow["ColumnLength"] = 0;
            colrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Perso_ID";
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Datum";
            colrow["ColumnType"] = "SMALLDATETIME";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 0;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "ProTy_ID";
            colrow["ColumnType"] = "INT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 10;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "gesperrt";
            colrow["ColumnType"] = "BIT";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 0;
            // "FALSE" is given in upper case here while the other columns use "False".
            colrow["isNullable"] = "FALSE";
            colrow["DefaultValue"] = "(0)";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "Termin";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 200;
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "neuTermin";
            colrow["ColumnType"] = "VARCHAR";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 200;
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);
            
            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "DvCon_ID";
            colrow["ColumnType"] = "UNIQUEIDENTIFIER";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 0;
            colrow["isNullable"] = "TRUE";
            ds.Tables["Col"].Rows.Add(colrow);

            colrow = ds.Tables["Col"].NewRow();
            colrow["ColumnName"] = "SendMsg";
            colrow["ColumnType"] = "DATETIME";
            colrow["Tables_ID"] = row["ID_Tables"];
            colrow["ColumnLength"] = 0;
            colrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(colrow);


            // Each reference row links a local column to a primary key in another table; tblProto
            // has four such links: workshop, person, protocol type and DvCon.
            DataRow refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];
            refrow["ConstraintName"] = "FK_tblProto_tblAuftrGwerk";
            refrow["ColumnName"] = "AufGw_ID";
            refrow["RefTableName"] = "tblAuftrGwerk";
            refrow["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(refrow);

            refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];
            refrow["ConstraintName"] = "FK_tblProto_tblPerso";
            refrow["ColumnName"] = "Perso_ID";
            refrow["RefTableName"] = "tblPerso";
            refrow["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(refrow);

            refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];
            refrow["ConstraintName"] = "FK_tblProto_tblProTy";
            refrow["ColumnName"] = "ProTy_ID";
            refrow["RefTableName"] = "tblProTy";
            refrow["RefColumnName"] = "ID_ProTy";
            ds.Tables["Ref"].Rows.Add(refrow);
            
            refrow = ds.Tables["Ref"].NewRow();
            refrow["Tables_ID"] = row["ID_Tables"];
            refrow["ConstraintName"] = "FK_tblProto_tblDvCon";
            refrow["ColumnName"] = "DvCon_ID";
            refrow["RefTableName"] = "tblDvCon";
            refrow["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(refrow);

            
            return ds;
        }

        //overwrite the column definition manually if required
        public static string eeColumnDefinition = null;
    }
}
