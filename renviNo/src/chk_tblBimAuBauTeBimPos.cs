/*
 * Describes the tblBimAuBauTeBimPos link table as a schema DataSet and builds two SQL select
 * strings that report its rows with the joined component, position, plan and parts-list data. Both
 * query builders call fktGetTableDef to get the column list, put the table prefix between the
 * names, add fixed computed columns and a chain of left outer joins, and end with a where clause
 * on eeAufGwPlaceholder. fktGetSqlQuery uses distinct and keeps only rows whose assignment and
 * plan are active. fktGetAlternateSqlQuery keeps inactive rows and instead returns the active
 * flags as the columns isPlanActiv and isResultActiv. fktGetTableDef builds a new DataSet on every
 * call, and the query builders keep no state, so they can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;



namespace renviNo
{
    /// <summary>
    /// Describes the table tblBimAuBauTeBimPos, which assigns components to model positions, and
    /// builds joined report queries over it.
    /// </summary>
    public static class chk_tblBimAuBauTeBimPos
    {


        /// <summary>
        /// This list carries the same six tables as the Ref rows in fktGetTableDef, though in a
        /// different order. tblBimPos, tblBimPosPlan and the other joined tables in the queries are
        /// not all listed here.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBAuPosKateg", "tblHobRaume", "tblBimAuBauTe", "tblBimPos", "tblHobInStu", "tblHobFlche" };

        /// <summary>
        /// This value ends in a lower-case d, unlike the field of the same name in the sibling
        /// classes, so callers should bind the name read from this field rather than typing it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";

        /// <summary>
        /// Always adds the project filter and the active filters, whatever addAufGwWhere says;
        /// param is not used.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string returnValue = "";

            // collect the column names from the table definition
            DataSet ds = chk_tblBimAuBauTeBimPos.fktGetTableDef();
            // Falls back to "*" only when the definition has no Col table.
            List<String> columnList = new List<String>() { "*" };
            // With the fallback, the select becomes "Select distinct *", which returns every
            // column of every joined table rather than prefixed names.
            if (ds.Tables.Contains("Col"))
            {
                columnList = new List<String>();
                // Names keep the order of the Col rows, from ID_tblBimAuBauTeBimPos first to
                // BAPKa_ID last, eleven in all. string.Join puts the prefix only between names, so
                // the first one comes out bare, as in "Select distinct ID_tblBimAuBauTeBimPos,
                // tblBimAuBauTeBimPos.tblBimAuBauTe_ID, ...", and that first name must not also
                // exist in a joined table.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name that appears twice in the Col rows is selected only once, which keeps
                    // the column list free of repeats.
                    if (!columnList.Contains(ColName)) columnList.Add(ColName);

                }
            }

            // build querry
            returnValue = "Select distinct " + string.Join(", tblBimAuBauTeBimPos.", columnList);

            // add references
            returnValue += " ,case when (ID_tblBimHauTe is not null) then 'ja' else 'nein' end as isHt " +
                " ,  case when(ID_tblBimAnbTe is not null) then 'ja' else 'nein' end as isAt,   tblBimAuBauTe.HInSt_ID as Au_HInSt_ID, tblBimPos.HInSt_ID as Po_HInSt_ID,   tblBimAu.Bezeichnung as LV, tblBimPos.Quantity ,round((CAST(tblBimPos.Quantity AS float) * tblBimAuBauTeBimPos.Faktor),3) as PosMenge," +
                "tblBimPos.Unit as PosEinheit,tblBimAuBauTe.Einheit as LvEinheit,   tblBimAuBauTe.Kurztext_Ansatz, tblBimAuBauTe.Positionsnummer, tblBimAuBauTe.Teilleistungsnummer, tblBimAuBauTe.Bezeichnung as Langtext "; // zur app
            // PosEinheit also appears in the previous block, so the result holds two columns with
            // the same name, and distinct compares both.
            returnValue += " ,tblBimPosPlan.PlanNr,tblBimPosPlan.[Index] as PlanRev, tblBimPos.Codetext, tblBimPos.Objectname, tblBimPos.Elementnumber, tblBimPos.Bezeichnung as PosBezeichnung, tblBimPos.RaumFunktion  , tblBimPos.Allright_BauteilID, tblBimPos.Schichtnummer, tblBimPos.Topology, tblBimPos.Brieftext, tblBimPos.Unit as PosEinheit"; // zur app

            // PosMenge above casts the model quantity to float before multiplying by Faktor and
            // rounds to three places: Quantity 2.5 with Faktor 1.2 gives 3.0, and a null Faktor or
            // a missing position gives null.
            returnValue += " from tblBimAuBauTeBimPos ";
            // One position can belong to several plans and to several parts lists. The joins can
            // therefore repeat a row, which is why this query uses distinct.
            returnValue += "LEFT OUTER JOIN tblBimPos ON ID_tblBimPos = tblBimAuBauTeBimPos.tblBimPos_ID " +
                " left outer join tblBimPosPlBimPos on tblBimPosPlBimPos.tblBimPos_ID = ID_tblBimPos " +
                " left outer join tblBimPosPlan on ID_tblBimPosPlan = tblBimPosPlBimPos.tblBimPosPlan_ID " +
                " LEFT OUTER JOIN tblBimAuBauTe ON tblBimAuBauTe.ID_tblBimAuBauTe = tblBimAuBauTeBimPos.tblBimAuBauTe_ID " +
                " LEFT OUTER JOIN tblBimAu ON tblBimAu.ID_tblBimAu = tblBimAuBauTe.tblBimAu_ID " +
                " left outer join tblBimStkLsBimAuBtPos on tblBimStkLsBimAuBtPos.tblBimAuBauTeBimPos_ID = ID_tblBimAuBauTeBimPos " +
                " left outer join tblBimHauTe on tblBimHauTe.tblBimStkLsBimAuBtPos_ID = ID_tblBimStkLsBimAuBtPos " +
                " left outer join tblBimAnbTe on tblBimAnbTe.tblBimStkLsBimAuBtPos_ID = ID_tblBimStkLsBimAuBtPos " +
                " left outer join tblBimHauTeAnbTe htat on htat.tblBimHauTe_ID = ID_tblBimHauTe or htat.tblBimAnbTe_ID = ID_tblBimAnbTe "; // zur app

            // Filtering on columns of the left-joined tblBimAuBauTe and tblBimPosPlan in the WHERE
            // clause drops rows that have no matching component or no plan. This means the left
            // joins behave like inner joins for this query.
            returnValue += " WHERE (tblBimAuBauTe.AufGw_ID = " + eeAufGwPlaceholder + ") and tblBimAuBauTeBimPos.isActive = 1 and tblBimPosPlan.isActive = 1 ";

            // The returned text holds one parameter, eeAufGwPlaceholder, which the caller must
            // bind before running the query.
            return returnValue;
        }

        /// <summary>
        /// Query mit nur Aufgw-Restriktion
        /// </summary>
        /// <returns></returns>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string returnValue = "";

            // collect the column names from the table definition
            DataSet ds = chk_tblBimAuBauTeBimPos.fktGetTableDef();
            // As in fktGetSqlQuery, the fallback produces "Select *" over all joined tables, and
            // the first listed name stays unprefixed.
            List<String> columnList = new List<String>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                columnList = new List<String>();
                // This loop matches the one in fktGetSqlQuery, so a change to how columns are
                // collected belongs in both builders.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ColName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnList.Contains(ColName)) columnList.Add(ColName);

                }
            }
            // Unlike fktGetSqlQuery this select has no distinct, so rows repeated by the plan and
            // parts-list joins appear several times.
            returnValue = "Select " + string.Join(", tblBimAuBauTeBimPos.", columnList);

            // add references

            returnValue += " ,ID_tblBimPosPlan" +
                " ,tblBimPosPlan.isActive as isPlanActiv" +
                ",  case when(tblBimAuBauTeBimPos.isActive = 1 and tblBimPosPlan.isActive = 1) then 1 else 0 end as isResultActiv ";

            // isHt and isAt read 'ja' when the parts-list link reaches a row in tblBimHauTe or
            // tblBimAnbTe. An assignment with several such rows yields one result row for each,
            // and without distinct these rows are not merged.
            returnValue += " ,case when (ID_tblBimHauTe is not null) then 'ja' else 'nein' end as isHt " +
               " ,  case when(ID_tblBimAnbTe is not null) then 'ja' else 'nein' end as isAt" +
               ",    tblBimAuBauTe.HInSt_ID as Au_HInSt_ID, tblBimPos.HInSt_ID as Po_HInSt_ID,   tblBimAu.Bezeichnung as LV, tblBimPos.Quantity, round((CAST(tblBimPos.Quantity AS float) * tblBimAuBauTeBimPos.Faktor),3) as PosMenge," +
               "tblBimPos.Unit as PosEinheit,tblBimAuBauTe.Einheit as LvEinheit,  tblBimAuBauTe.Kurztext_Ansatz, tblBimAuBauTe.Positionsnummer, tblBimAuBauTe.Teilleistungsnummer, tblBimAuBauTe.Bezeichnung as Langtext "; // zur app
            // PlanNr and PlanRev come from tblBimPosPlan, so a position without a plan link gives
            // nulls here, and a position in two plans gives two rows that differ in these columns.
            returnValue += " ,tblBimPosPlan.PlanNr,tblBimPosPlan.[Index] as PlanRev, tblBimPos.Codetext, tblBimPos.Objectname, tblBimPos.Elementnumber, tblBimPos.Bezeichnung as PosBezeichnung, tblBimPos.RaumFunktion  , tblBimPos.Allright_BauteilID, tblBimPos.Schichtnummer, tblBimPos.Topology, tblBimPos.Brieftext, tblBimPos.Unit as PosEinheit"; // zur app

            // isResultActiv above is 1 only when both flags equal 1. A missing plan gives a null
            // plan flag, which fails the test, so such rows get 0.
            returnValue += " from tblBimAuBauTeBimPos ";
            // Each ON clause refers only to tables joined before it, so the order matters:
            // tblBimPos must precede tblBimPosPlBimPos, which must precede tblBimPosPlan, and
            // tblBimStkLsBimAuBtPos must precede tblBimHauTe and tblBimAnbTe.
            returnValue += "LEFT OUTER JOIN tblBimPos ON ID_tblBimPos = tblBimAuBauTeBimPos.tblBimPos_ID " +
                " left outer join tblBimPosPlBimPos on tblBimPosPlBimPos.tblBimPos_ID = ID_tblBimPos " +
                " left outer join tblBimPosPlan on ID_tblBimPosPlan = tblBimPosPlBimPos.tblBimPosPlan_ID " +
                " LEFT OUTER JOIN tblBimAuBauTe ON tblBimAuBauTe.ID_tblBimAuBauTe = tblBimAuBauTeBimPos.tblBimAuBauTe_ID " +
                " LEFT OUTER JOIN tblBimAu ON tblBimAu.ID_tblBimAu = tblBimAuBauTe.tblBimAu_ID " +
                " left outer join tblBimStkLsBimAuBtPos on tblBimStkLsBimAuBtPos.tblBimAuBauTeBimPos_ID = ID_tblBimAuBauTeBimPos " +
                " left outer join tblBimHauTe on tblBimHauTe.tblBimStkLsBimAuBtPos_ID = ID_tblBimStkLsBimAuBtPos " +
                " left outer join tblBimAnbTe on tblBimAnbTe.tblBimStkLsBimAuBtPos_ID = ID_tblBimStkLsBimAuBtPos " +
                " left outer join tblBimHauTeAnbTe htat on htat.tblBimHauTe_ID = ID_tblBimHauTe or htat.tblBimAnbTe_ID = ID_tblBimAnbTe "; // zur app

            // Only the project filter is applied here, and addAufGwWhere is still ignored.
            returnValue += " WHERE (tblBimAuBauTe.AufGw_ID = " + eeAufGwPlaceholder + ") "; // zur app

            // The result keeps inactive assignments and plans, and the caller must bind the single
            // parameter eeAufGwPlaceholder before running it.
            return returnValue;
        }

        /// <summary>
        /// Neither field is set or read in this class, so both stay null unless they are assigned
        /// from outside it.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;


        /// <summary>
        /// Returns a schema DataSet with one Tab row, eleven Col rows and six Ref rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // Supplies the Tab, Col and Ref tables that the rows below are added to.
            DataSet ds = new zClassDsEmptyTableDef();
            DataRow tabelDefinition_row;

            // Each Col and Ref row copies ID_Tables from this row, which is how they point back to
            // the table they describe.
            tabelDefinition_row = ds.Tables["Tab"].NewRow();
            tabelDefinition_row["TableName"] = "tblBimAuBauTeBimPos";
            ds.Tables["Tab"].Rows.Add(tabelDefinition_row);

            DataRow columnDefinition_row;

            // The eleven Col rows below set the column order of both select lists, so moving a row
            // here reorders the selected columns.
            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "ID_tblBimAuBauTeBimPos";
            columnDefinition_row["isPK"] = "True";
            columnDefinition_row["PKname"] = "PK_tblBimAuBauTeBimPos";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "False";
            // Key values start at 931000000 and grow by 1.
            columnDefinition_row["AutoIncStart"] = 931000000;
            columnDefinition_row["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "tblBimAuBauTe_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            // The component link may be null, but the query filter on tblBimAuBauTe.AufGw_ID
            // excludes such rows.
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "tblBimPos_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            // This column is not nullable, so each assignment names a position, yet both queries
            // still join tblBimPos with a left outer join.
            columnDefinition_row["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "isActive";
            columnDefinition_row["ColumnType"] = "BIT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            // A length of 0 is used for BIT, FLOAT and SMALLDATETIME, which take no declared size,
            // while the INT columns carry 10.
            columnDefinition_row["ColumnLength"] = 0;
            columnDefinition_row["isNullable"] = "False";
            // New assignments default to active (1), and automatisch defaults to 0.
            columnDefinition_row["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "HRaum_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Faktor";
            columnDefinition_row["ColumnType"] = "FLOAT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 0;
            // The column stays nullable despite its default, so an explicit null Faktor gives a
            // null PosMenge in both queries.
            columnDefinition_row["isNullable"] = "True";
            // A Faktor of 1 by default leaves PosMenge equal to the model quantity.
            columnDefinition_row["DefaultValue"] = "((1))";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);
            
            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "HInSt_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "HFlch_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "Erstellt";
            columnDefinition_row["ColumnType"] = "SMALLDATETIME";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 0;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "automatisch";
            columnDefinition_row["ColumnType"] = "BIT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 0;
            columnDefinition_row["isNullable"] = "False";
            columnDefinition_row["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);

            columnDefinition_row = ds.Tables["Col"].NewRow();
            columnDefinition_row["ColumnName"] = "BAPKa_ID";
            columnDefinition_row["ColumnType"] = "INT";
            columnDefinition_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            columnDefinition_row["ColumnLength"] = 10;
            columnDefinition_row["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(columnDefinition_row);



            // Six Ref rows follow, one for each foreign-key column: BAPKa_ID, HRaum_ID,
            // tblBimAuBauTe_ID, tblBimPos_ID, HInSt_ID and HFlch_ID. The other five columns carry
            // no reference.
            DataRow foreinKeyAssignment_row;

            // The Ref rows are added in the same order as the names in eeListReferenceTables, so a
            // new reference should be added to both places.
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeBimPos_tblBAuPosKateg";
            foreinKeyAssignment_row["ColumnName"] = "BAPKa_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblBAuPosKateg";
            foreinKeyAssignment_row["RefColumnName"] = "ID_BAPKa";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);
                        
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeBimPos_tblHobRaume";
            foreinKeyAssignment_row["ColumnName"] = "HRaum_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblHobRaume";
            foreinKeyAssignment_row["RefColumnName"] = "ID_HRaum";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);
                        
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            // These two constraint names do not start with "FK_", unlike the others. They are
            // given as they stand and should not be renamed without the database.
            foreinKeyAssignment_row["ConstraintName"] = "BimAuBauTe_tblBimAuBauTeBimPos";
            foreinKeyAssignment_row["ColumnName"] = "tblBimAuBauTe_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblBimAuBauTe";
            foreinKeyAssignment_row["RefColumnName"] = "ID_tblBimAuBauTe";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);
                        
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "BimPos_tblBimAuBauTeBimPos";
            foreinKeyAssignment_row["ColumnName"] = "tblBimPos_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblBimPos";
            foreinKeyAssignment_row["RefColumnName"] = "ID_tblBimPos";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);
                        
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeBimPos_tblHobInStu";
            foreinKeyAssignment_row["ColumnName"] = "HInSt_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblHobInStu";
            foreinKeyAssignment_row["RefColumnName"] = "ID_HInSt";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);
                        
            foreinKeyAssignment_row = ds.Tables["Ref"].NewRow();
            foreinKeyAssignment_row["Tables_ID"] = tabelDefinition_row["ID_Tables"];
            foreinKeyAssignment_row["ConstraintName"] = "FK_tblBimAuBauTeBimPos_tblHobFlche";
            foreinKeyAssignment_row["ColumnName"] = "HFlch_ID";
            foreinKeyAssignment_row["RefTableName"] = "tblHobFlche";
            foreinKeyAssignment_row["RefColumnName"] = "ID_HFlch";
            ds.Tables["Ref"].Rows.Add(foreinKeyAssignment_row);

                        
            // Because a new DataSet is built on every call, changes a caller makes to it never
            // reach later calls or the query builders.
            return ds;
        }
    }

}
