using System;
using System.Collections.Generic;

namespace ImageAcquisition
{
    public class KeywordGet
    {
        public const int KEYWORD_MAX = 100;

        /// <summary>
        /// Splits the keyword box's text into keywords, one a line. Blank lines are skipped, and
        /// keywords past the hundredth are not processed.
        /// </summary>
        public List<string> KeywordArray(string text)
        {
            List<string> keyword_list = new List<string>();
            foreach (string line in text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                if (keyword_list.Count >= KEYWORD_MAX) break;
                if (line.Trim() != "") keyword_list.Add(line);
            }
            return keyword_list;
        }
    }
}
