using System;
using System.Globalization;
using System.Linq;
using zClassChkVals;

namespace Examples
{
    /// <summary>
    /// zClassChkVals: compares two strings with MyStringComparer.IsEqual (default settings) and
    /// prints the score and the per-character matrix. Arguments: &lt;first&gt; &lt;second&gt;.
    /// </summary>
    public static class Part007
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: 007 <first> <second>");
                return 2;
            }
            using (MyStringComparer cmp = new MyStringComparer())
            {
                float score = cmp.IsEqual(args[0], args[1]);
                Console.WriteLine("IsEqual: " + score.ToString("0.###", CultureInfo.InvariantCulture));
                Console.WriteLine("LastMatrix: " + string.Join(" ", cmp.LastMatrix.Select(f => f.ToString("0.##", CultureInfo.InvariantCulture))));
            }
            return 0;
        }
    }
}
