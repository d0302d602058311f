/*
 * Extension helpers that read and convert values across WPF data grids, System.Drawing images and
 * colors, enums, Json.NET objects and DataTable rows, plus a small arithmetic evaluator. DataTable
 * rows become JObjects by reading every column as text through the DataRow string reader, and grid
 * rows whose items are JObjects are read by property name. EvaluateExpression rewrites ABS, PI()
 * and powers into text that a DataColumn expression accepts, then lets a one-row DataTable compute
 * the number. The numeric readers handle bad input differently: some return 0 or -1, others let
 * parse exceptions escape.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media;

namespace ExtensionMethods
{
    public static class ExtensionClass
    {
        /// <summary>
        /// Sorting lives in two places, the view's SortDescriptions and each column's arrow, so
        /// both are reset. The ?. skips the view when no default view comes back, but the column
        /// arrows are still cleared.
        /// </summary>
        public static void ClearSort(this DataGrid grid)
        {
            var dataView = System.Windows.Data.CollectionViewSource.GetDefaultView(grid.ItemsSource);
            dataView?.SortDescriptions.Clear();
            foreach (var col in grid.Columns)
                col.SortDirection = null;
        }

        /// <summary>
        /// Saves the image as BMP into memory and decodes it as a WPF bitmap. Position is reset
        /// because Save leaves the stream at its end. OnLoad makes EndInit read the whole stream at
        /// once, so the bitmap stays usable after the using block disposes the stream.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapImage GetBitmapImage(this System.Drawing.Image image)
        {
            using (var memory = new System.IO.MemoryStream())
            {
                image.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                memory.Position = 0;
                var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = memory;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }

        /// <summary>
        /// Looks up the enum field whose name matches the value and returns its Description text,
        /// or the plain name when there is none. The value must be a single declared member for
        /// GetField to find a field.
        /// </summary>
        public static string GetEnumDescription(this Enum enumValue)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return enumValue.ToString();
            }
            return attributes[0].Description;
        }
        /// <summary>
        /// Whitespace-only text counts as not empty.
        /// </summary>
        public static bool IsEmptyOrNull(this string text)
        {
            if (text == null) return true;

            if (text.Length == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing property yields the given default. A present property is returned as its token
        /// text.
        /// </summary>
        public static string GetValWithDef(this JObject j, string property, string defaults = "")
        {
            string ret = "";
            if (j.ContainsKey(property))
            {
                ret = j[property].ToString();
            }
            else
            {
                ret = defaults;
            }
            return ret;
        }

        /// <summary>
        /// Column names are collected once and reused for every row. All values become strings, and
        /// a DBNull cell becomes an empty string through DataRow.ToString.
        /// </summary>
        public static List<JObject> toListJObject(this DataTable st)
        {
            List<JObject> ret = new List<JObject>();

            List<string> cols = new List<string>();
            foreach(DataColumn col in st.Columns)
            {
                cols.Add(col.ColumnName);
            }

            foreach (DataRow dr in st.Rows)
            {
                JObject jz = new JObject();
                foreach(string s in cols)
                {
                    jz.Add(s, dr.RowStringByColumnName(s));
                }
                ret.Add(jz);
            }
            return ret;
        }

        public static System.Windows.Media.Color ToMediaColor(this System.Drawing.Color color)
        {
            // All four channels are copied as the same byte values.
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static double EvaluateExpression(this string expression)
        {
            // An empty expression gives 0.0 before any parsing.
            if (expression.Length < 1) return 0.0;
            double ret = 0.0;
            string s = expression;
            bool hasAbs = false;

            // sind ABS vorhanden?
            if (s.Contains("ABS"))
            {
                // Every ABS is dropped, and only the sign of the final result is flipped, e.g.
                // "ABS(2-5)" becomes "(2-5)", giving -3 and then 3.
                s = s.Replace("ABS", "");
                hasAbs = true;
            }

            // sind PI() vorhanden?
            if (s.Contains("PI()"))
            {
                // PI is formatted in the current culture, which may use a decimal comma. Every
                // comma in the expression is therefore turned into a dot.
                s = s.Replace("PI()", System.Math.PI.ToString());
                s = s.Replace(",", ".");
            }

            // ist eine Hochzahl vorhanden?
            if (s.Contains("^"))
            {
                // DataColumn expressions have no power operator, so each caret is expanded into
                // repeated multiplication. For "2^3+1", the base is "2" and the exponent is "3",
                // giving "(2 * 2 * 2)+1" = 9. Each pass replaces the text around the first caret,
                // which removes that caret, so the loop ends.
                string pattern = @"\^";
                while (System.Text.RegularExpressions.Regex.Match(s, pattern, RegexOptions.IgnoreCase).Success)
                {
                    // teile oeffnen...
                    Match m = System.Text.RegularExpressions.Regex.Match(s, pattern, RegexOptions.IgnoreCase);
                    if (m.Success)
                    {
                        // Operands may contain only digits, dots and commas, so scanning stops at
                        // any operator or parenthesis.
                        List<string> allowedChars = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", ".", "," };
                        string erst = "";


                        for (int i = m.Index - 1; i >= 0; i--)
                        {
                            if (!(allowedChars.Contains(s.ToArray()[i].ToString())))
                            {
                                break;
                            }
                            else
                            {
                                erst = s.ToArray()[i].ToString() + erst;
                            }
                        }
                        string zwei = "";
                        for (int i = m.Index + 1; i < s.Length; i++)
                        {
                            if (!allowedChars.Contains(s.ToArray()[i].ToString()))
                            {
                                break;
                            }
                            else
                            {
                                zwei = zwei + s.ToArray()[i].ToString();
                            }
                        }
                        // erst kann jetzt was wie: 3x3 enthalten...
                        string toPutIn = erst; // 3x3
                        // If the exponent is not an integer, int.Parse throws and the base stays
                        // alone inside the parentheses.
                        try
                        {
                            for (int i = 1; i < int.Parse(zwei); i++)
                            {
                                toPutIn += " * ";
                                toPutIn += erst;
                            }
                        }
                        catch(Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        // Parentheses keep the product together, e.g. "18/3^2" becomes "18/(3 *
                        // 3)" = 2 rather than "18/3 * 3" = 18.
                        toPutIn = "(" + toPutIn + ")";
                        s = s.Replace(erst + "^" + zwei, toPutIn);
                    }
                }
            }

            // The rewritten text becomes the expression of a double-typed computed column, and the
            // single added row gives it a cell to read. Any syntax or evaluation error is caught
            // and returns 0.0.
            try
            {
                var stringExpression = s;
                DataTable dTable = new DataTable();
                System.Data.DataColumn dColumn =
                new System.Data.DataColumn("Eval", typeof(double), stringExpression);
                dTable.Columns.Add(dColumn);
                dTable.Rows.Add(0);
                ret = (double)(dTable.Rows[0]["Eval"]);

                // ist ret noch negativ?
                if (ret < 0 & hasAbs)
                {
                    // ret - 2*ret equals -ret, e.g. -3 - (-6) = 3.
                    ret = ret - (2 * ret);
                }

                dTable.Dispose();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0.0;
            }
            return ret;
        }

        public static int RowIntByColumnName(this DataRow row, string name)
        {
            int ret = 0;
            // TryParse sets ret to 0 on failure, so DBNull or non-numeric text gives 0.
            int.TryParse(row[name].ToString(), out ret);
            return ret;
        }

        public static bool RowBoolByColumnName(this DataRow row, string name)
        {
            string val = row[name].ToString();
            // A single character is true only when it is "1". Longer text is true only for "true",
            // ignoring case.
            if (val.Length == 1)
            {
                return val == "1";
            }
            return val.ToLower() == "true";
        }
        /// <summary>
        /// Applies the same rule as RowBoolByColumnName to the cell in Column.
        /// </summary>
        public static bool RowBoolByEntrieName(this DataRow row, string Column, string name, bool nullRet = false)
        {
            string val = row[Column].ToString();
            if(val.Length == 1)
            {
                return val == "1";
            }

            return val.ToLower() == "true";
        }

        public static int GetInt(this JObject re, string namedProperty)
        {
            // An empty value gives 0, while other non-integer text makes int.Parse throw.
            string val = re[namedProperty].ToString();
            if (val.Length == 0) return 0;
            return int.Parse(val);
        }

        public static decimal GetDecimal(this JObject re, string namedProperty)
        {
            // Parses in the current culture and throws on empty or non-numeric text.
            return decimal.Parse(re[namedProperty].ToString());
        }

        public static string GetString(this JObject row, string name, bool umbruchEntfernen = false)
        {
            string ret = row[name].ToString();
            if (umbruchEntfernen)
            {
                // \r and \n are replaced separately, so "\r\n" becomes two spaces.
                ret = ret.Replace("\n", " ").Replace("\r", " ");
            }
            return ret;
        }

        public static string RowStringByColumnName(this JObject row, string name, bool umbruchEntfernen = false)
        {
            string ret = row[name].ToString();
            if (umbruchEntfernen)
            {
                ret = ret.Replace("\n", " ").Replace("\r", " ");
            }
            return ret;
        }

        public static string RowStringByColumnName(this DataRow row, string name, bool umbruchEntfernen = false)
        {
            string ret = row[name].ToString();
            if (umbruchEntfernen)
            {
                ret = ret.Replace("\n", " ").Replace("\r", " ");
            }
            return ret;
        }

        public static string RowStringByColumnName(this DataGridRow row, string name, bool umbruchEntfernen = false)
        {
            // Items whose text contains "Placeholder", such as the grid's new-item row, return ""
            // before the cast to JObject. That cast only succeeds when the item is a JObject.
            if (row.Item.ToString().Contains("Placeholder")) return "";
            string ret = ((JObject)row.Item)[name].ToString();
            if(umbruchEntfernen)
            {
                ret = ret.Replace("\n", " ").Replace("\r", " ");
            }
            return ret;
        }

        public static int RowIntByColumnName(this DataGridRow row, string name)
        {
            // Returns -1 for placeholder rows and empty values. Any other non-integer text makes
            // int.Parse throw.
            if (row.Item.ToString().Contains("Placeholder")) return -1;
            string st = ((JObject)row.Item)[name].ToString();
            if (st == "") return -1;
            return int.Parse(st);
        }
    }
}
