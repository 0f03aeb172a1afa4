/*
 * Static slots through which any code can reach the main form and its tab control.
 */
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 메인폼
    /// </summary>
    public class DS_MAIN
    {
        public static Form MAIN_FORM;
        public static TabControl MAIN_TABCTRL;
    }
}
