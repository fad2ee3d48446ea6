/*
 * String helpers for the plugin's parameter text: FindContextString pulls one value out of entries
 * written as [Name=value], and StringArrayOccurrences, using CountStringOccurrences, splits a
 * value on a separator.
 */
using System;
using System.Collections.Generic;

namespace MobileAppWebConfig
{
    public static class Util
    {
        /// <summary>
        /// Counts non-overlapping matches by resuming after each one, so "a$$b" with "$" gives 2.
        /// </summary>
        public static int CountStringOccurrences(string text, string pattern)
        {
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i)) != -1)
            {
                i += pattern.Length;
                count++;
            }
            return count;
        }

        /// <summary>
        /// Null or empty input gives an empty list, and input without the separator gives a single
        /// item; each piece ends one character before the resume point, which cuts off a
        /// one-character separator, so "a$" gives ["a",""].
        /// </summary>
        public static List<string> StringArrayOccurrences(string input, string pattern)
        {
            List<string> substrings = new List<string>();
            int i = 0;
            int start = 0;
            int end = 0;
            string sub;

            if (input != null && input.Length > 0)
            {
                if (CountStringOccurrences(input, pattern) > 0)
                {
                    while ((i = input.IndexOf(pattern, i)) != -1)
                    {
                        i += pattern.Length;
                        sub = input.Substring(start, i - start - 1);
                        end = i;
                        start = end;
                        substrings.Add(sub);
                    }
                    substrings.Add(input.Substring(end, input.Length - end));
                }
                else
                {
                    substrings.Add(input);
                }
            }

            return substrings;
        }

        /// <summary>
        /// For "[Type=1][PortNumber=8080]" and "PortNumber", "[PortNumber=" is found at 8, the
        /// value starts at 20 and ends before the "]" at 24, giving "8080"; a missing name or
        /// closing bracket yields null.
        /// </summary>
        public static string FindContextString(string strContextName, string strParameter)
        {
            string startStr = "[" + strContextName + "=";
            int start = strParameter.IndexOf(startStr);
            if (start == -1)
                return null;

            start += startStr.Length;
            int end = strParameter.IndexOf(']', start);
            if (end == -1)
                return null;

            return strParameter.Substring(start, end - start);
        }
    }
}
