/*
 * Supplies two lookup tables used when generating plan numbers. The first holds named regex
 * character classes for the kinds of plan parts, and the second holds the web status types taken
 * from planWsKatTyp. Each call builds and returns a new dictionary.
 */
using System;
using System.Collections.Generic;


namespace zClassPlanNr
{
    /// <summary>
    /// this class makes it possible to ask for values needed for generation of a new plan number
    /// </summary>
    public partial class ClassPlanNumber
    {
        public static Dictionary<string, object> fktGetPlanPartRegex()
        {
            Dictionary<string, object> regcl = new Dictionary<string, object>();

            // Each pattern matches a single character; "AllNumAndLetters" also admits underscore,
            // unlike the upper and lower variants, and "Free" carries an empty pattern.
            regcl["AllNum"] = "[0-9]";
            regcl["AllLetters"] = "[a-zA-Z]";
            regcl["AllLettersUpper"] = "[A-Z]";
            regcl["AllLettersLower"] = "[a-z]";
            regcl["AllNumAndLetters"] = "[0-9a-zA-Z_]";
            regcl["AllNumAndLettersUpper"] = "[0-9A-Z]";
            regcl["AllNumAndLettersLower"] = "[0-9a-z]";
            regcl["Free"] = "";

            return regcl;
        }

        public static Dictionary<string, object> fktGetPlanWebStatusType()
        {
            Dictionary<string, object> statcl = new Dictionary<string, object>();

            // Every enum member except Empty becomes an entry whose key and value are both its
            // name.
            foreach(planWsKatTyp wt in Enum.GetValues(typeof(planWsKatTyp)))
            {
                if (wt != planWsKatTyp.Empty)
                    statcl[wt.ToString()] = wt.ToString();
            }

            return statcl;
        }
    }
}
