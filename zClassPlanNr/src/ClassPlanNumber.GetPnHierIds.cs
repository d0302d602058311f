/*
 * Resolves the chain of tblPNHir row IDs that a plan's hierarchy entries point to, one level at a
 * time. Each static overload reads LevelTiefe for the hierarchy type. It then walks the levels in
 * order. At each level it takes that level's plan value and finds the tblPNHir row whose Nummer
 * equals the entry text or value and whose parent is the previous level's row. That row's ID is
 * appended to the list. One overload works on a DataSet the caller supplies; the other loads both
 * tables through fktCheckCache. The instance overload passes zInsSqlCon to the latter.
 */
using zClassChkVals;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;


namespace zClassPlanNr
{
    /// <summary>
    /// some general functions that dont need any further injection
    /// </summary>
    public partial class ClassPlanNumber : IDisposable
    {

        /// <summary>
        /// get a list of the tblPNHir Ids from planValues
        /// </summary>
        /// <param name="planValues"></param>
        /// <param name="hirTypID"></param>
        /// <param name="onlyComplete"></param> list all Ids that can be found in planValues even partual complete?
        /// <returns></returns>
        public static List<dynamic> fktGetPnHierIds(planValues planValues, int hirTypID, DataSet pnHirValues, Boolean onlyComplete = false)
        {
            List<dynamic> output = new List<dynamic>();
            // Both tables must be present in the DataSet; otherwise an empty list is returned.
            if (pnHirValues.Tables.Contains("tblPNHTy") && pnHirValues.Tables.Contains("tblPNHir"))   //nur wenn ein table vorhanden ist
            {
                DataRow[] hirDrw = pnHirValues.Tables["tblPNHTy"].Select("ID_PNHTy = " + hirTypID.ToString());
                if (hirDrw.Length > 0)   //nur wenn hirtypdrw einen wert hat, dann wahr
                {
                    // Number of levels to walk; for example, 3 means levels 0, 1 and 2 are looked
                    // up in that order.
                    int levelTiefe = (int)hirDrw[0]["LevelTiefe"];  // länge von tblPNHTy 
                    dynamic aufGw_ID = hirDrw[0]["AufGw_ID"];
                    // 0 means there is no parent yet, so the first level only matches rows whose
                    // PNHir_ID_parent is null.
                    dynamic pnIdPrev = 0;
                    for (int td = 0; td < levelTiefe; td++)
                    {
                        planValue planvalueadd = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, td);
                        if (planvalueadd != null)
                        {
                            // Matches either entryText or entryValue, limited to this type and to
                            // children of the previous level's row; fktEscapeSqlText doubles
                            // quotes because the text goes into a DataTable filter expression.
                            string searchText =
                                "(Nummer = '" + fktEscapeSqlText(planvalueadd.entryText) + "' or Nummer = '" + fktEscapeSqlText(planvalueadd.entryValue) + "') and PNHTy_ID = " + hirTypID.ToString() + " and " +
                                "PNHir_ID_parent ";
                            // Example: if level 0 matched ID 12, the filter for level 1 ends with
                            // "PNHir_ID_parent = 12".
                            searchText += pnIdPrev.Equals(0) ? "is null " : " = " + pnIdPrev;
                            DataRow[] pnHirdrw = pnHirValues.Tables["tblPNHir"].Select(searchText);
                            if (pnHirdrw.Length > 0)
                            {
                                // Only the first matching row is used, and its ID becomes the
                                // parent for the next level.
                                pnIdPrev = pnHirdrw[0]["ID_PNHir"];
                                output.Add(pnIdPrev);
                            }
                            else
                            {
                                // Without onlyComplete, IDs found before the gap are kept, e.g.
                                // two IDs for a three-level type.
                                if (onlyComplete)
                                    output = new List<dynamic>();
                                break;
                            }
                        }
                        else
                        {
                            // A missing plan value at a level ends the walk in the same way as a
                            // missing row.
                            if (onlyComplete)
                                output = new List<dynamic>();
                            break;
                        }
                    }
                }
            }
            return output;
        }
        public List<dynamic> fktGetPnHierIds(planValues planValues, int hirTypID, Boolean onlyComplete = false) {
            return fktGetPnHierIds(zInsSqlCon, planValues, hirTypID, onlyComplete);
        }
        /// <summary>
        /// Same walk as the DataSet overload, but both tables come from fktCheckCache with the type
        /// ID as key, so repeated calls for one type can reuse them.
        /// </summary>
        public static List<dynamic> fktGetPnHierIds(dynamic dbConnect, planValues planValues, int hirTypID, Boolean onlyComplete = false)
        {
            List<dynamic> output = new List<dynamic>();

            string sqlCmdText = "SELECT ID_PNHTy,AufGw_ID,Name,LevelTiefe FROM tblPNHTy";
            string searchText = "ID_PNHTy = " + hirTypID.ToString();

            DataTable tblPNHTy = fktCheckCache(dbConnect, sqlCmdText, hirTypID.ToString(), "pnHirTy"); // hole daten aus zwischenspeicher
            
            // If the type ID is not in tblPNHTy, no levels are walked and an empty list is
            // returned.
            bool chkcache = fktCacheContainsEntry(tblPNHTy, searchText);
            if (chkcache)
            {
                DataRow[] hirDrw = tblPNHTy.Select(searchText);
                int levelTiefe = (int)hirDrw[0]["LevelTiefe"];  // länge von tblPNHTy 
                dynamic pnIdPrev = 0;

                // tblPNHir is fetched already filtered by type, so the row filter below needs no
                // PNHTy_ID clause.
                string pnHirCmdText = "Select * from tblPNHir where " +
                    "PNHTy_ID = " + hirTypID.ToString();
                
                DataTable tblPNHir = fktCheckCache(dbConnect, pnHirCmdText, hirTypID.ToString(), "pnTyHir");
                for (int td = 0; td < levelTiefe; td++)
                {
                    planValue planvalueadd = planValues.getValue(planDefinitions.Hierarchy, planWsKatTyp.Empty, hirTypID, td);
                    if (planvalueadd != null)
                    {
                        string searchText2 =
                            "(Nummer = '" + fktEscapeSqlText(planvalueadd.entryText) + "' or Nummer = '" + fktEscapeSqlText(planvalueadd.entryValue) + "') and " +
                            "PNHir_ID_parent ";
                        searchText2 += pnIdPrev.Equals(0) ? "is null " : " = " + pnIdPrev;
                        DataRow[] pnHirdrw = tblPNHir.Select(searchText2);
                        if (pnHirdrw.Length > 0)
                        {
                            pnIdPrev = pnHirdrw[0]["ID_PNHir"];
                            output.Add(pnIdPrev);
                        }
                        else
                        {
                            if (onlyComplete)
                                output = new List<dynamic>();
                            break;
                        }
                    }
                    else
                    {
                        if (onlyComplete)
                            output = new List<dynamic>();
                        break;
                    }
                }
            }
            return output;
        }
    }
}
