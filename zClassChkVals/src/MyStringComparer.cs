/*
 * Scores how alike two strings are as a float from 0 to 1. It walks the first string one character
 * at a time against a moving position in the second string. Properties set before a call control
 * whitespace folding, length ordering, case folding, the miss penalty and the cutoff for near
 * matches. IsEqual leaves its per-character scores in LastMatrix until the next call replaces
 * them. Dispose frees nothing and only sets a flag.
 */
using Newtonsoft.Json;
using System;

namespace zClassChkVals
{
    public class MyStringComparer : IDisposable
    {
        #region (----_xyz_private_promps)
        bool _ignoreCase = true;
        float _maxAway = 0.9f;

        bool _sortVars = false;
        bool _LongerVarFirst = false;
        bool _putBack = true;
        bool _removeDoubleWhitespaces = true;
        #endregion

        #region (----_xyz_get_set)
        float[] _lastmatrix;
        /// <summary>
        /// Per-character scores of the first string, taken after any swap, from the most recent
        /// IsEqual call; null before the first call. Each call allocates a new array, so a
        /// reference taken earlier keeps its old values.
        /// </summary>
        public float[] LastMatrix
        {
            get
            {
                return _lastmatrix;
            }
        }


        /// <summary>
        /// A single Replace pass turns each non-overlapping pair of spaces into one, so three
        /// spaces become two and four become two.
        /// </summary>
        public bool RemoveDoubleWhitespaces
        {
            get
            {
                return _removeDoubleWhitespaces;
            }
            set
            {
                _removeDoubleWhitespaces = value;
            }
        }

        /// <summary>
        /// When true, a direct match resets the miss counter, so the penalty counts only the
        /// current run of misses; when false it counts every mismatch so far.
        /// </summary>
        public bool PutBack
        {
            get
            {
                return _putBack;
            }
            set
            {
                _putBack = value;
            }
        }

        /// <summary>
        /// Strings of equal length keep their order. The result is averaged over the first string,
        /// so the order can change the score.
        /// </summary>
        public bool SortVars
        {
            get
            {
                return _sortVars;
            }
            set
            {
                _sortVars = value;
            }
        }

        public bool LongerVarFirst
        {
            get
            {
                return _LongerVarFirst;
            }
            set
            {
                _LongerVarFirst = value;
            }
        }

        /// <summary>
        /// A partial per-character score below this cutoff is stored as 0. With the default 0.9 and
        /// a second string of 20 characters, an occurrence one position away scores 1 - 1/20 = 0.95
        /// and counts, while one three away scores 0.85 and becomes 0.
        /// </summary>
        public float MaxAway
        {
            get
            {
                return _maxAway;
            }
            set
            {
                _maxAway = value;
            }
        }

        public bool IgnoreCase
        {
            get
            {
                return _ignoreCase;
            }
            set
            {
                _ignoreCase = value;
            }
        }

        #endregion



        public MyStringComparer()
        { }

        #region (----_xyz_func_IsEqual)
        /// <summary>
        /// Returns the mean per-character score of the first string: 1 where it equals the
        /// character at position j of the second string, otherwise a partial score or 0. A null
        /// argument throws NullReferenceException.
        /// </summary>
        public float IsEqual(string var1, string var2)
        {
            if (_removeDoubleWhitespaces)
            {
                var1 = var1.Replace("  ", " ");
                var2 = var2.Replace("  ", " ");
            }

            int j;
            float gestimmt;
            int missCount;

            if (_sortVars)
            {
                if (_LongerVarFirst)
                {
                    if (var1.Length < var2.Length)
                    {
                        string tmp = var1; var1 = var2; var2 = tmp;
                    }
                }
                else
                {
                    if (var1.Length > var2.Length)
                    {
                        string tmp = var2; var2 = var1; var1 = tmp;
                    }
                }
            }

            if (_ignoreCase)
            {
                var1 = var1.ToUpper();
                var2 = var2.ToUpper();
            }

            // Holds one score per character of the first string and stays readable through
            // LastMatrix after the call. An empty string matches only an empty string.
            _lastmatrix = new float[var1.Length];
            if (var1.Length == 0 || var2.Length == 0)
                return var1.Length == var2.Length ? 1.0f : 0.0f;
            j = 0;
            gestimmt = 0.0f;
            missCount = 0;
            for (int i = 0; i < _lastmatrix.Length; i++)
            {
                // j is kept below var2.Length.
                if (var1[i] == var2[j])
                {
                    _lastmatrix[i] = 1;
                    if (_putBack)
                        missCount = 0;
                }
                else
                {
                    // On a mismatch the search is centred on i, not j. BackwardsPos is the last
                    // occurrence at or before i and ForwardPos the first at or after i, both
                    // clamped to the end of the second string.
                    int BackwardsPos;
                    int ForwardPos;
                    int faktor;
                    int faktorB;

                    // At the start of the second string only a forward search is made.
                    if (j == 0)
                        BackwardsPos = -1;
                    else
                    {
                        if (i >= var2.Length) BackwardsPos = var2.LastIndexOf(var1[i], var2.Length - 1);
                        else
                            BackwardsPos = var2.LastIndexOf(var1[i], i);

                    }
                    if (j == var2.Length)
                        ForwardPos = -1;
                    else
                    {

                        // Past the end of the second string, only its last character can be a
                        // forward hit.
                        if (i >= var2.Length)
                        {
                            if (var1[i] == var2[var2.Length - 1])
                                ForwardPos = var2.Length - 1;
                            else
                                ForwardPos = -1;
                        }
                        else
                            ForwardPos = var2.IndexOf(var1[i], i);
                    }

                    faktorB = (int)Math.Sqrt(Math.Pow(i - ForwardPos, 2.0));
                    faktor = (int)Math.Sqrt(Math.Pow(i - BackwardsPos, 2.0));

                    // The nearer occurrence wins, ties go backwards, and j jumps to it. Trace with
                    // defaults, "ABC" against "ACB": A matches; B finds a forward hit one away, 1
                    // - 1/3 ≈ 0.67 is below 0.9, so it scores 0; C scores 0 too; the result is
                    // 1/3.
                    if (ForwardPos == -1 && BackwardsPos == -1)
                        _lastmatrix[i] = 0.0f;
                    else
                    if (ForwardPos == -1)
                    {
                        float faktorF = (float)(1.0 - (float)faktor / (float)var2.Length);

                        // After an earlier miss, the distance score is replaced by one based on
                        // the miss count over the first string's length.
                        if (missCount > 0)
                            faktorF = (float)(1.0 - (float)missCount / (float)var1.Length);

                        if (faktorF < _maxAway)
                            faktorF = 0.0f;

                        _lastmatrix[i] = faktorF;
                        j = BackwardsPos;
                    }
                    else
                    if (BackwardsPos == -1)
                    {
                        float faktorF = (float)(1.0 - (float)faktorB / (float)var2.Length);

                        if (missCount > 0)
                            faktorF = (float)(1.0 - (float)missCount / (float)var1.Length);

                        if (faktorF < _maxAway)
                            faktorF = 0.0f;

                        _lastmatrix[i] = faktorF;
                        j = ForwardPos;
                    }
                    else
                    if (faktorB == faktor)
                    {
                        float faktorF = (float)(1.0 - (float)faktor / (float)var2.Length);

                        if (missCount > 0)
                            faktorF = (float)(1.0 - (float)missCount / (float)var1.Length);

                        if (faktorF < _maxAway)
                            faktorF = 0.0f;


                        _lastmatrix[i] = faktorF;
                        j = BackwardsPos;
                    }
                    else if (faktor > faktorB)
                    {
                        float faktorF = (float)(1.0 - (float)faktorB / (float)var2.Length);

                        if (missCount > 0)
                            faktorF = (float)(1.0 - (float)missCount / (float)var1.Length);

                        if (faktorF < _maxAway)
                            faktorF = 0.0f;

                        _lastmatrix[i] = faktorF;
                        j = ForwardPos;
                    }
                    else if (faktor < faktorB)
                    {
                        float faktorF = (float)(1.0 - (float)faktor / (float)var2.Length);

                        if (missCount > 0)
                            faktorF = (float)(1.0 - (float)missCount / (float)var1.Length);

                        if (faktorF < _maxAway)
                            faktorF = 0.0f;

                        _lastmatrix[i] = faktorF;
                        j = BackwardsPos;
                    }
                    // Counted for every mismatch, including ones scored 0.
                    missCount++;
                }
                gestimmt = gestimmt + _lastmatrix[i];
                // Never moves past the last index, so var2[j] stays in range.
                if (j < var2.Length - 1)
                    j++;
            }
            gestimmt = gestimmt / var1.Length;

            return gestimmt;
        }
        #endregion

        #region (----_xyz_dispose)
        bool disposedValue = false;

        /// <summary>
        /// No resources are held; the flag only makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie o. g. Bereinigungscode in der Methode "Dispose(bool disposing)" ein.
            Dispose(true);
        }
        #endregion

    }
}
