/*
 * Classifies plan entries and relays plan messages. An instance keeps the connection object it was
 * constructed with. A static event forwards typed messages to every subscriber, whichever instance
 * raised them. A static two-level dictionary of DataTables, keyed by strings at both levels,
 * serves as the cache. A DataRow is mapped to a planDefinitions entry type by testing boolean flag
 * columns in a fixed order.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;

namespace zClassPlanNr
{

    public partial class ClassPlanNumber : IDisposable
    {
        #region local vars
        /// <summary>
        /// Set only in the constructor and readonly afterwards. It is typed as Object, so any
        /// connection kind is accepted without a type check here.
        /// </summary>
        readonly Object zInsSqlCon = null;
        bool disposedValue = false;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Stores the given reference as is, with no validation, so a null connection is accepted
        /// at construction.
        /// </summary>
        public ClassPlanNumber(Object nsbDbCon)
        {
            zInsSqlCon = nsbDbCon;
        }

        // <summary>
        // plan-settings & message responder to from your subroutine-classes
        // </summary>
        public static event PlanEventHandler evPlanEvent;

        /// <summary>
        /// Wraps typ and message in a planEventArgs and raises the static evPlanEvent with the
        /// caller's sender. Because the event is static, subscribers receive messages from every
        /// ClassPlanNumber instance and from static callers alike.
        /// </summary>
        public static void setPlanEvent(object sender, string typ, string message)
        {
            planEventArgs ev = new planEventArgs(typ, message);
            // Raising the event only when it has subscribers avoids a NullReferenceException; with
            // no handlers attached the call does nothing.
            if(evPlanEvent!=null) evPlanEvent(sender, ev);
        }

        #endregion

        #region cache
        // cache
        static ConcurrentDictionary<string, ConcurrentDictionary<string, DataTable>> cacheDict;
        #endregion

        #region // methods: structs and types
        /// <summary>
        /// Returns the entry type of the first flag column, in the order below, that both exists in
        /// the row's table and passes fktGetBool with false as its second argument. A null row or a
        /// row with no matching flag yields FreeText. Order matters: a row with istRevision and
        /// istCube both true gives Revision, because istRevision is tested first.
        /// </summary>
        static planDefinitions fktGetEntryDef(DataRow dataRow)
        {
            // FreeText is the fallback and is kept when the row is null or no flag column matches.
            planDefinitions cEntryType = planDefinitions.FreeText;
            if (dataRow != null)
            {
                // Columns are read from the row's own table, so rows from differently shaped
                // tables can be classified. Checking Contains before indexing the row avoids an
                // ArgumentException on an absent column, so an absent flag counts like a false
                // one.
                DataTable dt = dataRow.Table;
                if ( (dt.Columns.Contains("istTrenner"))
                    && (fktGetBool(dataRow["istTrenner"], false)) )
                {
                    cEntryType = planDefinitions.Splitter;
                }
                else if ((dt.Columns.Contains("istAuftragNr"))
                    && (fktGetBool(dataRow["istAuftragNr"], false)))
                {
                    cEntryType = planDefinitions.Project;
                }
                else if ((dt.Columns.Contains("istRevision"))
                    && (fktGetBool(dataRow["istRevision"], false)))
                {
                    cEntryType = planDefinitions.Revision;
                }
                else if ((dt.Columns.Contains("istPostFix"))
                    && (fktGetBool(dataRow["istPostFix"], false)))
                {
                    cEntryType = planDefinitions.Postfix;
                }
                else if ((dt.Columns.Contains("istBauGr"))
                    && (fktGetBool(dataRow["istBauGr"], false)))
                {
                    cEntryType = planDefinitions.BauGr;
                }
                else if ((dt.Columns.Contains("istCube"))
                    && (fktGetBool(dataRow["istCube"], false)))
                {
                    cEntryType = planDefinitions.Cube;
                }
                else if ((dt.Columns.Contains("istWebStatus"))
                    && (fktGetBool(dataRow["istWebStatus"], false)))
                {
                    cEntryType = planDefinitions.WebStatus;
                }
                else if ((dt.Columns.Contains("istBimGwerk"))
                    && (fktGetBool(dataRow["istBimGwerk"], false)))
                {
                    cEntryType = planDefinitions.BimGwerk;
                }
                else if ((dt.Columns.Contains("istHobBaute"))
                    && (fktGetBool(dataRow["istHobBaute"], false)))
                {
                    cEntryType = planDefinitions.HobBaute;
                }
                else if ((dt.Columns.Contains("istHobBaAbs"))
                    && (fktGetBool(dataRow["istHobBaAbs"], false)))
                {
                    cEntryType = planDefinitions.HobBaAbs;
                }
                else if ((dt.Columns.Contains("istHobEtage"))
                    && (fktGetBool(dataRow["istHobEtage"], false)))
                {
                    cEntryType = planDefinitions.HobEtage;
                }
                else if ((dt.Columns.Contains("istHobNutzE"))
                    && (fktGetBool(dataRow["istHobNutzE"], false)))
                {
                    cEntryType = planDefinitions.HobNutzE;
                }
                else if ((dt.Columns.Contains("istHobRaume"))
                    && (fktGetBool(dataRow["istHobRaume"], false)))
                {
                    cEntryType = planDefinitions.HobRaume;
                }
                else if ((dt.Columns.Contains("istHobFlche"))
                    && (fktGetBool(dataRow["istHobFlche"], false)))
                {
                    cEntryType = planDefinitions.HobFlche;
                }
                else if ((dt.Columns.Contains("istAufGw"))
                    && (fktGetBool(dataRow["istAufGw"], false)))
                {
                    // The istAufGw flag maps to ProjectKat, whose name differs from the column's.
                    cEntryType = planDefinitions.ProjectKat;
                }
                else if ((dt.Columns.Contains("istPosNr"))
                    && (fktGetBool(dataRow["istPosNr"], false)))
                {
                    cEntryType = planDefinitions.PositionNumber;
                }
                else if ((dt.Columns.Contains("istLfdNr"))
                    && (fktGetBool(dataRow["istLfdNr"], false)))
                {
                    cEntryType = planDefinitions.CurrentNumber;
                }
                else if ((dt.Columns.Contains("istDcArt"))
                    && (fktGetBool(dataRow["istDcArt"], false)))
                {
                    cEntryType = planDefinitions.DcArt;
                }
                else if ((dt.Columns.Contains("istHiearchy"))
                    && (fktGetBool(dataRow["istHiearchy"], false)))
                {
                    cEntryType = planDefinitions.Hierarchy;
                }
                else if ((dt.Columns.Contains("istDCCA1"))
                    && (fktGetBool(dataRow["istDCCA1"], false)))
                {
                    cEntryType = planDefinitions.DCCA1;
                }
                else if ((dt.Columns.Contains("istDCCA2"))
                    && (fktGetBool(dataRow["istDCCA2"], false)))
                {
                    cEntryType = planDefinitions.DCCA2;
                }
                else if ((dt.Columns.Contains("istDCCA3"))
                    && (fktGetBool(dataRow["istDCCA3"], false)))
                {
                    cEntryType = planDefinitions.DCCA3;
                }
                else if ((dt.Columns.Contains("istDCCN1"))
                    && (fktGetBool(dataRow["istDCCN1"], false)))
                {
                    // istDCCN1 is tested before istDCCA4, so a row flagged for both gets DCCN1
                    // even though it follows DCCA3 in this chain.
                    cEntryType = planDefinitions.DCCN1;
                }
                else if ((dt.Columns.Contains("istDCCA4"))
                    && (fktGetBool(dataRow["istDCCA4"], false)))
                {
                    cEntryType = planDefinitions.DCCA4;
                }


            }
            // The single return point covers the null row, the no-match case and every flag
            // branch.
            return cEntryType;
        }
        #endregion

    }
}
