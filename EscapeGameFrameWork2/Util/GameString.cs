/*
 * Turns delimited text into lines joined by Environment.NewLine.
 */
using System;
using System.Text;

namespace EscapeGameFrameWork2.Util
{
    internal static class GameString
    {
        public static string ConvertToMultiLine(string plainString, char lineDelimiter)
        {
            if (plainString != null)
            {
                // Example: with a backslash delimiter, a\b becomes a, a newline, then b. Text with
                // no delimiter comes back unchanged, and a null string gives null.
                return ConvertToMultiLine(plainString.Split(lineDelimiter));
            }
            return null;
        }

        public static string ConvertToMultiLine(string[] partStringList)
        {
            if (partStringList == null)
            {
                return null;
            }

            // Starts with the first part and puts a newline before each later one, so n parts give
            // n-1 newlines.
            StringBuilder sb = new StringBuilder(partStringList[0]);
            for (int i = 1; i < partStringList.Length; i++)
            {
                sb.Append(Environment.NewLine);
                sb.Append(partStringList[i]);
            }
            return sb.ToString();
        }
    }
}
