/*
 * Reads a text file of building records and gives them out as typed values. Parse counts every
 * input line, drops the part after a '#' that is outside quotes, and splits the rest at whitespace
 * outside quotes. The first token, lowercased, becomes the record's kind, and each later token
 * must be key=value. BuildingRecord then answers lookups by key. Text and Number throw
 * FormatException naming the source line when a required key is missing or a number does not
 * parse, so errors can be reported per line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Example
{
    /// <summary>
    /// One line of a building file: its kind (the first word) and its key=value pairs.
    /// </summary>
    public class BuildingRecord
    {
        public string Kind;
        /// <summary>
        /// 1-based position in the input, counted over all lines including blank and comment-only
        /// ones, so messages point at the real file line.
        /// </summary>
        public int Line;
        /// <summary>
        /// Keys compare ignoring case, so "Area" and "area" are the same key; values are kept
        /// exactly as written, without their quote marks.
        /// </summary>
        public Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public bool Has(string pKey)
        {
            return Values.ContainsKey(pKey);
        }

        /// <summary>
        /// A null default marks the key as required, and a missing key then throws; any non-null
        /// default is returned when the key is absent.
        /// </summary>
        public string Text(string pKey, string pDefault = null)
        {
            if (Values.TryGetValue(pKey, out string lValue))
            {
                return lValue;
            }
            if (pDefault == null)
            {
                throw new FormatException($"line {Line}: '{Kind}' needs {pKey}=...");
            }
            return pDefault;
        }

        public float Number(string pKey, float? pDefault = null)
        {
            if (!Values.TryGetValue(pKey, out string lValue))
            {
                if (pDefault == null)
                {
                    throw new FormatException($"line {Line}: '{Kind}' needs {pKey}=...");
                }
                return pDefault.Value;
            }
            // Parsing uses the invariant culture with Float style, so "2.5" and "1e3" are read and
            // "2,5" is rejected. The default only stands in for an absent key, never for a value
            // that fails to parse.
            if (!float.TryParse(lValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float lNumber))
            {
                throw new FormatException($"line {Line}: {pKey}={lValue} is not a number");
            }
            return lNumber;
        }
    }

    /// <summary>
    /// A building file: lines of the form  kind key=value key="value with blanks" ...,
    /// '#' starts a comment. The README describes the kinds and keys.
    /// </summary>
    public class BuildingFile
    {
        public List<BuildingRecord> Records = new List<BuildingRecord>();

        public static BuildingFile Read(string pPath)
        {
            return Parse(File.ReadAllLines(pPath));
        }

        public static BuildingFile Parse(IEnumerable<string> pLines)
        {
            BuildingFile lFile = new BuildingFile();
            int lNumber = 0;
            foreach (string lRaw in pLines)
            {
                lNumber++;
                // The text is trimmed after the comment is stripped, so a line holding only blanks
                // or a comment is skipped but still counted in lNumber.
                string lLine = StripComment(lRaw).Trim();
                if (lLine.Length == 0)
                {
                    continue;
                }
                List<string> lTokens = Tokenize(lLine, lNumber);
                // The kind is lowercased here, so OfKind matches only when it is given a lowercase
                // kind.
                BuildingRecord lRecord = new BuildingRecord { Kind = lTokens[0].ToLowerInvariant(), Line = lNumber };
                for (int i = 1; i < lTokens.Count; i++)
                {
                    int lEquals = lTokens[i].IndexOf('=');
                    // IndexOf gives -1 when there is no '=' and 0 for an empty key, and both are
                    // rejected. Only the first '=' splits, so "a=b=c" gives key "a" and value
                    // "b=c".
                    if (lEquals <= 0)
                    {
                        throw new FormatException($"line {lNumber}: '{lTokens[i]}' is not key=value");
                    }
                    // A repeated key overwrites its earlier value, so the last one on the line
                    // wins.
                    lRecord.Values[lTokens[i].Substring(0, lEquals)] = lTokens[i].Substring(lEquals + 1);
                }
                lFile.Records.Add(lRecord);
            }
            return lFile;
        }

        public IEnumerable<BuildingRecord> OfKind(string pKind)
        {
            foreach (BuildingRecord lRecord in Records)
            {
                // Ordinal, case-sensitive comparison against the kind stored in lowercase.
                if (lRecord.Kind == pKind)
                {
                    yield return lRecord;
                }
            }
        }

        private static string StripComment(string pLine)
        {
            // Each quote mark flips lQuoted, so the '#' in name="Room #2" is kept while a '#'
            // after the closing quote starts the comment.
            bool lQuoted = false;
            for (int i = 0; i < pLine.Length; i++)
            {
                if (pLine[i] == '"')
                {
                    lQuoted = !lQuoted;
                }
                else if (pLine[i] == '#' && !lQuoted)
                {
                    return pLine.Substring(0, i);
                }
            }
            return pLine;
        }

        private static List<string> Tokenize(string pLine, int pNumber)
        {
            List<string> lTokens = new List<string>();
            StringBuilder lCurrent = new StringBuilder();
            bool lQuoted = false;
            // Quote marks are dropped and only decide whether whitespace splits, so key="a b"
            // becomes the single token key=a b.
            foreach (char c in pLine)
            {
                if (c == '"')
                {
                    lQuoted = !lQuoted;
                }
                else if (char.IsWhiteSpace(c) && !lQuoted)
                {
                    if (lCurrent.Length > 0)
                    {
                        lTokens.Add(lCurrent.ToString());
                        lCurrent.Clear();
                    }
                }
                else
                {
                    lCurrent.Append(c);
                }
            }
            // An odd number of quote marks leaves lQuoted set at the end, and that line is refused
            // with its number.
            if (lQuoted)
            {
                throw new FormatException($"line {pNumber}: unclosed quote");
            }
            if (lCurrent.Length > 0)
            {
                lTokens.Add(lCurrent.ToString());
            }
            return lTokens;
        }
    }
}
