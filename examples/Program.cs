using System;
using System.Linq;
using System.Reflection;

namespace Examples
{
    /// <summary>
    /// Runs the example of one part: the class Examples.Part&lt;number&gt; and its static Run(string[]).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Only the text before the first underscore selects the class, so "3_x" runs Part3; no
            // argument or an unknown part prints the usage and exits with 2.
            Type part = args.Length == 0 ? null
                : Type.GetType("Examples.Part" + args[0].Split('_')[0]);
            if (part == null)
            {
                var parts = typeof(Program).Assembly.GetTypes()
                    .Where(t => t.Name.StartsWith("Part")).Select(t => t.Name.Substring(4)).OrderBy(n => n);
                Console.Error.WriteLine("usage: Examples <part> [arguments]   parts: " + string.Join(", ", parts));
                return 2;
            }
            object ret = part.GetMethod("Run", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { args.Skip(1).ToArray() });
            // A Run that returns no int yields exit code 0.
            return ret is int code ? code : 0;
        }
    }
}
