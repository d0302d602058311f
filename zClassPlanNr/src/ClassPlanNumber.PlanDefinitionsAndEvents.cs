/*
 * Declares shared types for plan numbers: a delegate signature for plan events, enums for column
 * kinds, part definitions, allowed character sets and category types, an event-argument class
 * carrying a message type and text, and a small record pairing a name and length with a column and
 * category. The enums are nested in the partial class ClassPlanNumber, so other code qualifies
 * them, as zObjDefaultPlan does with ClassPlanNumber.planColums. Nothing here runs logic; the
 * types only hold values.
 */
using System;
using System.Data.SqlClient;

namespace zClassPlanNr
{
  public partial class ClassPlanNumber : IDisposable
    {
        #region Events
        // 1. Define a delegate
        public delegate void PlanEventHandler(Object sender, planEventArgs e);
        #endregion

        #region Variablen
        /// <summary>
        /// Members are numbered from zero in declaration order, so non is 0 and istDCCA4 is 24;
        /// inserting a member mid-list shifts the numeric value of every later one.
        /// </summary>
        public enum planColums
        {
            non,
            istTrenner,
            istAuftragNr,
            istRevision,
            istPostFix,
            istBauGr,
            istCube,
            istWebStatus,
            istBimGwerk,
            istHobBaute,
            istHobBaAbs,
            istHobEtage,
            istHobNutzE,
            istHobRaume,
            istHobFlche,
            istAufGw,
            istLfdNr,
            istPosNr,
            istDcArt,
            istHiearchy,
            istDCCA1,
            istDCCA2,
            istDCCA3,
            istDCCN1,
            istDCCA4
        }

        /// <summary>
        /// Because defFixText is assigned FreeText, both names share value 0, and turning 0 back
        /// into a name may yield either one.
        /// </summary>
        public enum planDefinitions
        {
            FreeText,
            Splitter,
            Project,
            Revision,
            Postfix,
            BauGr,
            Cube,
            WebStatus,
            BimGwerk,
            HobBaute,
            HobBaAbs,
            HobEtage,
            HobNutzE,
            HobRaume,
            HobFlche,
            ProjectKat,
            PositionNumber,
            CurrentNumber,
            DcArt,
            Hierarchy,
            DCCA1,
            DCCA2,
            DCCA3,
            DCCN1,
            DCCA4,
            // 003's name for a fixed-text part: a scheme row without a type flag
            defFixText = FreeText
        }

        public enum planAllowedChar
        {
            AllNum,
            AllLetters,
            AllLettersUpper,
            AllLettersLower,
            AllNumAndLetters,
            AllNumAndLettersUpper,
            AllNumAndLettersLower,
            Free
        }

        public enum planWsKatTyp
        {
            Empty,
            DocumentType,
            Phase,
            Planner,
            StatusDetailEngeneering,
            PositionCategory,
            PartType
        }
    #endregion
    }

  public class planEventArgs : EventArgs
  {
    private string eText = "";
    private string eType = "";

    /// <summary>
    /// The type comes first and the message second, the reverse of the property order; both stay
    /// settable afterwards.
    /// </summary>
    public planEventArgs(string msgType, string message)
    {
      eText = message;
      eType = msgType;
    }

    public string Message
    {
      get { return eText; }
      set { eText = value; }
    }

    public string MessageType
    {
      get { return eType; }
      set { eType = value; }
    }
  }


  public class zObjDefaultPlan
    {
        private string nm = "";
        private int le = 1;
        private ClassPlanNumber.planColums col = ClassPlanNumber.planColums.non;
        private ClassPlanNumber.planWsKatTyp kat = ClassPlanNumber.planWsKatTyp.Empty;

        /// <summary>
        /// column and katTyp are optional and default to the same values as the field initialisers,
        /// so omitting them leaves non and Empty in place.
        /// </summary>
        public zObjDefaultPlan(string Name, int Length, ClassPlanNumber.planColums column = ClassPlanNumber.planColums.non, ClassPlanNumber.planWsKatTyp katTyp = ClassPlanNumber.planWsKatTyp.Empty) {
            nm = Name;
            le = Length;
            col = column;
            kat = katTyp;
        }

        public string name { get { return nm; } set { nm = value; } }
        public int lenght { get { return le; } set { le = value; } }
        /// <summary>
        /// This property holds a planColums value, not a planDefinitions value, despite its name.
        /// </summary>
        public ClassPlanNumber.planColums plandefinition { get { return col; } set { col = value; } }
        public ClassPlanNumber.planWsKatTyp wsKatTyp { get { return kat; } set { kat = value; } }
    }
}
