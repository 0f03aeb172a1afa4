/*
 * Shows a small window with a log box and a two-part status strip, and registers them as the
 * shared main form and status labels. Once the window is visible, it runs one page capture on the
 * UI thread. It reports the start and the result in both the log box and the status strip.
 */
using System;
using System.Windows.Forms;

using Common;
using log4net.Config;

namespace Example
{
    /// <summary>
    /// Common 사용 예: 주소(args[0])의 페이지를 파일 접두어(args[1])로 캡처하고 로그창과 상태바에 남긴다.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Gives log4net a console appender on the root logger, so log output goes to the
            // console without any config file.
            BasicConfigurator.Configure();

            Form form = new Form { Text = "Common", Width = 800, Height = 400 };
            TextBox txtLog = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            ToolStripStatusLabel lblStatus = new ToolStripStatusLabel { Spring = true };
            ToolStripStatusLabel lblTime = new ToolStripStatusLabel();
            StatusStrip status = new StatusStrip();
            status.Items.AddRange(new ToolStripItem[] { lblStatus, lblTime });
            form.Controls.Add(txtLog);
            form.Controls.Add(status);

            // These static fields must be set before Shown fires, because the setTextStatusBar
            // calls in the handler write through them.
            DS_MAIN.MAIN_FORM = form;
            DS_StatusBar.MAIN_StatusBar = lblStatus;
            DS_StatusBar.MAIN_StatusTimeBar = lblTime;

            form.Shown += (sender, e) =>
            {
                bool bFail = false;

                CommonFunctions.sbAddLog("캡처 시작 : " + args[0], txtLog, true);
                DS_StatusBar.setTextStatusBar("캡처 중 : " + args[0]);
                // Lets the status label repaint before Capture runs, since the capture holds the
                // UI thread until it returns.
                Application.DoEvents();

                CommonFunctions.Capture(args[0], args[1], "_", ref bFail, 0, "jpg", true);

                // On success the message names only the first part; with args[1] "page" it reads
                // "page_01.jpg ~".
                string ssMsg = bFail ? "캡처 실패 : " + args[0] : "캡처 완료 : " + args[1] + "_01.jpg ~";
                CommonFunctions.sbAddLog(ssMsg, txtLog, false, true);
                DS_StatusBar.setTextStatusBar(ssMsg);
                DS_StatusBar.setTextStatusTimeBar(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            };

            Application.Run(form);
        }
    }
}
