/*
 * Resolves, level by level, the chain of hierarchy node ids for one hierarchy type from a
 * planValues object, adding any node that does not exist yet. The instance overload passes its own
 * connection to the static database overload. That overload reads the type row and the type's
 * hierarchy rows through fktCheckCache, inserts a missing node with SQL, then reloads the table
 * and replaces the cached copy. The DataSet overload does the same walk in memory, adding rows to
 * the passed tblPNHir table and setting createNew. fktEscapeQuotes prepares every value that is
 * placed inside a quoted filter or SQL literal.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;

namespace zClassPlanNr
{
    public partial class ClassPlanNumber : IDisposable
    {
        #region "PN-Hierarchie-ID's bestimmen"
        // *******************************************************************************************
        /// <summary>
        /// create a full collection of parent ids from tblPnHierarchie based on a planValues-Object
        /// </summary>
        public List<object> fktSetPnHierIds(planValues planValues, int hirTypID)
        {
            // Uses the instance connection zInsSqlCon, so callers with an instance need not pass
            // one.
            return fktSetPnHierIds(zInsSqlCon, planValues, hirTypID);
        } // end function fktSetPnHierIds

        // *************************************************************************************
        /// <summary>
        /// create a full collection of parent ids from tblPnHierarchie based on a planValues-Object
        /// </summary>
        public static List<object> fktSetPnHierIds(dynamic dbConnect, planValues planValues, int hirTypID)
        {
            var pnHirIds = new List<object>();

            string sqlStatement = @"SELECT ID_PNHTy,AufGw_ID,Name,LevelTiefe FROM tblPNHTy";
            // The filter is applied to the returned table afterwards rather than trusted to the
            // cached query, which has no WHERE clause.
            string where = $"ID_PNHTy = {hirTypID}";

            // check hir.Types Table in Cache
            DataTable pnHirTy = fktCheckCache(dbConnect, sqlStatement, hirTypID.ToString(), "pnHirTy");

            // A null cache result gives an empty row array, so the method returns an empty list.
            DataRow[] pnHirTyRows = pnHirTy == null ? new DataRow[0] : pnHirTy.Select(where);
            if (pnHirTyRows.Length > 0)
            {
                int levTiefe = (int)pnHirTyRows[0]["LevelTiefe"];
                var parentGwId = pnHirTyRows[0]["AufGw_ID"];
                // Zero means no parent yet, so level 0 is matched and inserted with a null parent.
                object parentHirId = 0;

                // Loads only the hierarchy rows of this type; the cache key is the type id under
                // "pnTyHir".
                sqlStatement = $"Select * from tblPNHir where PNHTy_ID = {hirTypID}";

                // check hierarchie Table in Cache
                DataTable pnHirTab = fktCheckCache(dbConnect, sqlStatement, hirTypID.ToString(), "pnTyHir");

                // Each level's found id becomes the parent for the next level, and the loop stops
                // at the first level without a plan value. Example: LevelTiefe 3 with values only
                // for levels 0 and 1 returns two ids, root first.
                for (int i = 0; i < levTiefe; i++)
                {
                    planValue pVal = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, i);

                    if (pVal != null)
                    {
                        // A node matches if its Nummer equals either the entry text or the entry
                        // value, limited to children of the current parent.
                        string sqlWhere = $"(Nummer = '{fktEscapeQuotes(pVal.entryText)}' or Nummer = '{fktEscapeQuotes(pVal.entryValue)}') and PNHir_ID_parent ";
                        sqlWhere += (parentHirId.Equals(0)) ? "is null " : $" = {parentHirId}";

                        // If several rows match, the first one is taken.
                        DataRow[] foundRows = pnHirTab.Select(sqlWhere);
                        // if a record with this number on this level hierarchy exists, take it
                        if (foundRows.Length > 0)
                        {
                            parentHirId = foundRows[0]["ID_PNHir"];
                            pnHirIds.Add(parentHirId);
                        }
                        // otherwise create a new entry
                        else
                        {
                            string pidString = parentHirId.Equals(0) ? "null" : parentHirId.ToString();
                            // Sort comes from the entry value via fktGetIntEntry, with 99 passed
                            // as the fallback.
                            int sortId = fktGetIntEntry(pVal.entryValue, 99);

                            string sqlInsert =
                            $"insert into tblPNHir (Nummer,Level,Sort,PNHTy_ID,PNHir_ID_parent) " +
                            $"values ('{fktEscapeQuotes(pVal.entryValue)}',{i},{sortId},{hirTypID},{pidString})";
                            
                            // The new row is stored with the entry value as Nummer, so the reload
                            // below finds it through the value branch of the filter.
                            dbConnect.zFktSetData(sqlInsert);

                            pnHirTab = dbConnect.zFktGetDataFromSQL(sqlStatement);
                            // Replacing the cache entry under the same type key lets later levels
                            // and later calls see the inserted row and its generated id.
                            cacheDict["pnTyHir"][hirTypID.ToString()] = pnHirTab;

                            foundRows = pnHirTab.Select(sqlWhere);
                            // If the reload still finds no row, this level adds no id and
                            // parentHirId keeps its previous value for the next level.
                            if (foundRows.Length > 0)
                            {
                                parentHirId = foundRows[0]["ID_PNHir"];
                                pnHirIds.Add(parentHirId);
                            }
                        }
                    }
                    else
                        break;
                    
                } // end for (i...

            } // End if (pnHirTyRows.Length > 0)

            return pnHirIds;
        } // end function fktSetPnHierIds

        /// <summary>
        /// create a full collection of parent ids from tblPnHierarchie based on a planValues-Object
        /// </summary>
        /// <param name="planValues">Original PlanValues from PN</param>
        /// <param name="hirTypID">PNHir-Type</param>
        /// <param name="pnHirValues">Reference to PnHir-Table</param>
        /// <param name="createNew">Sets to True if a new Entry is created</param>
        public static List<object> fktSetPnHierIds (planValues planValues, int hirTypID, ref DataSet pnHirValues, ref bool createNew)
        {
            var pnHirIds = new List<object>();

            // Without both tables the method returns an empty list and leaves createNew unchanged.
            if (pnHirValues.Tables.Contains("tblPNHTy") && pnHirValues.Tables.Contains("tblPNHir"))
            {
                DataRow[] foundRows = pnHirValues.Tables["tblPNHTy"].Select($"ID_PNHTy = {hirTypID}");
                if (foundRows.Length > 0)
                {
                    int levTiefe = (int)foundRows[0]["LevelTiefe"];
                    var parentGwId = foundRows[0]["AufGw_ID"];
                    object parentHirId = 0;

                    for (int i = 0; i <levTiefe; i++)
                    {
                        planValue pVal = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, i);

                        if (pVal != null)
                        {
                            // The type condition is needed here because the passed tblPNHir table
                            // is not filtered to this type beforehand.
                            string sqlWhere = $"(Nummer = '{fktEscapeQuotes(pVal.entryText)}' or Nummer = '{fktEscapeQuotes(pVal.entryValue)}') and PNHTy_ID = {hirTypID} and PNHir_ID_parent ";
                            sqlWhere += (parentHirId.Equals(0)) ? "is null " : $" = {parentHirId}";

                            DataRow[] foundHirRows = pnHirValues.Tables["tblPNHir"].Select(sqlWhere);
                            // if a record with this number on this level hierarchy exists, take it
                            if (foundHirRows.Length > 0)
                            {
                                parentHirId = foundHirRows[0]["ID_PNHir"];
                                pnHirIds.Add(parentHirId);
                            }
                            // otherwise create a new entry
                            else
                            {
                                // The root level stores DBNull so that the "is null" filter
                                // matches it on later lookups.
                                var pidEntry = parentHirId.Equals(0) ? DBNull.Value : parentHirId;
                                int sortId = fktGetIntEntry(pVal.entryValue, 99);

                                var dr = pnHirValues.Tables["tblPNHir"].NewRow(); 
                                dr["Nummer"] = pVal.entryValue;
                                dr["Level"] = i;
                                dr["Sort"] = sortId;
                                dr["PNHTy_ID"] = hirTypID;
                                dr["PNHir_ID_parent"] = pidEntry;
                                pnHirValues.Tables["tblPNHir"].Rows.Add(dr);

                                // Whatever ID_PNHir the new row holds after Add becomes the parent
                                // for the next level.
                                parentHirId = dr["ID_PNHir"];
                                pnHirIds.Add(parentHirId);
                                // createNew is only ever set to true, so the caller's initial
                                // value stays when every level is found.
                                createNew = true;
                            }
                        }
                        else
                            break;
                    }
                }
            } // End if (pnHirValues.Tables.Contains
            return pnHirIds;
        } // end function fktSetPnHierIds


        #endregion

        private static string fktEscapeQuotes(object value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL or DataTable filter
            // literal; for example A'B becomes A''B.
            return Convert.ToString(value)?.Replace("'", "''");
        }

        public DataTable fktGetConID(int StklID)
        {
            // Delegates to the overload taking a connection, using the instance's own zInsSqlCon.
            return fktGetConID(this.zInsSqlCon, StklID);
        }

    } // end class ClassPlanNumber
} // end namespace
