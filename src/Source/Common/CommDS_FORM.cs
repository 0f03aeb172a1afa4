/*
 * Fills a ComboBox from a DataTable with items shaped "[key] value". Each key is right-aligned in
 * riPadLen characters, and an optional all-items entry with a blank key can come first.
 */
using System;
using System.Windows.Forms;
using System.Data;

using FarPoint.Win.Spread;

namespace Common
{
    public class DS_FORM
    {
        //2016-06-22 key 값 문자열 4자 삽입
        public static void SetCombo(ComboBox cbo, DataTable dt, string rsKey, string rsValue, bool rbAll, string rsSelectVal, int riPadLen = 4)
        {
            cbo.Items.Clear();


            if (rbAll)
            {
                cbo.Items.Add("[" + "".PadRight(riPadLen, ' ') + "] 전체");
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Example: key "7", value "Alpha" and riPadLen 4 give "[   7] Alpha"; keys longer
                // than riPadLen are not cut.
                cbo.Items.Add("[" + dt.Rows[i][rsKey].ToString().Trim().PadLeft(riPadLen, ' ') + "] " + dt.Rows[i][rsValue].ToString().Trim());

                // If several rows match, the last one stays selected; with no match, nothing is
                // selected after the Clear above.
                if (rsSelectVal == dt.Rows[i][rsKey].ToString().Trim())
                {
                    cbo.SelectedIndex = cbo.Items.Count - 1;
                }
            }


        }
    }
}
