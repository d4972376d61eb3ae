using System;
using System.Collections.Generic;

namespace ImageAcquisition
{
    public class PassGet
    {
        /// <summary>
        /// Splits the licence list into its entries, one a line. Blank lines are no entry, so an
        /// empty password never matches one.
        /// </summary>
        public List<string> PassArray(string text)
        {
            List<string> pass_list = new List<string>();
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string entry = line.Trim();
                if (entry != "") pass_list.Add(entry);
            }
            return pass_list;
        }
    }
}
