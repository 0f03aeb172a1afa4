using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// status bar 객체
    /// </summary>
    public class DS_StatusBar
    {
        public static ToolStripStatusLabel MAIN_StatusBar;
        public static ToolStripStatusLabel MAIN_StatusTimeBar;

        /// <summary>
        /// 상태 메세지를 셋팅한다.
        /// </summary>
        /// <param name="rsMSg"></param>
        public static void setTextStatusBar(string rsMSg)
        {
            // MAIN_StatusBar must be assigned first, or a NullReferenceException is thrown.
            MAIN_StatusBar.Text = rsMSg;
        }

        /// <summary>
        /// 상태 메세지 시간을 셋팅한다.
        /// </summary>
        /// <param name="rsMSg"></param>
        public static void setTextStatusTimeBar(string rsMSg)
        {
            // MAIN_StatusTimeBar must be assigned first, or a NullReferenceException is thrown.
            MAIN_StatusTimeBar.Text = rsMSg;
        }
    }
}
