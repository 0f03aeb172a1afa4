/*
 * Checks the shared form helpers. Settings are saved to setting.xml in the startup folder and read
 * back. Combos are filled from a DataTable. Text goes to the status labels, and log lines go to a
 * text box. Several of these work through static fields, which the tests set before use.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Common.Tests
{
    public class FormTests
    {
        [Fact]
        public void SettingsSavedAreLoadedBack()
        {
            ConfigInfo._Timer = 600000;
            ConfigInfo._backupDeleteIntevar = 7;
            ConfigInfo.saveSettings();
            // The values are overwritten so that only LoadSettings can bring back 600000 and 7.
            ConfigInfo._Timer = 1;
            ConfigInfo._backupDeleteIntevar = 1;

            ConfigInfo.LoadSettings();

            Assert.Equal(600000, ConfigInfo._Timer);
            Assert.Equal(7, ConfigInfo._backupDeleteIntevar);
            File.Delete(Application.StartupPath + "\\setting.xml");
        }

        [Fact]
        public void SetComboListsKeysAndSelectsValue()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("CODE");
            dt.Columns.Add("NAME");
            dt.Rows.Add("1", "내과 ");
            dt.Rows.Add(" 22", "외과");
            ComboBox cbo = new ComboBox();

            DS_FORM.SetCombo(cbo, dt, "CODE", "NAME", true, "22");

            // By default codes are trimmed and right-aligned in a 4-wide bracket, names are
            // trimmed, and the all-row comes first; " 22" matches "22" and lands at index 2.
            Assert.Equal(new object[] { "[    ] 전체", "[   1] 내과", "[  22] 외과" }, cbo.Items.Cast<object>());
            Assert.Equal(2, cbo.SelectedIndex);

            // Width 2 gives "[ 1]"; with no all-row and no code 9 in the table, nothing is
            // selected.
            DS_FORM.SetCombo(cbo, dt, "CODE", "NAME", false, "9", 2);

            Assert.Equal(new object[] { "[ 1] 내과", "[22] 외과" }, cbo.Items.Cast<object>());
            Assert.Equal(-1, cbo.SelectedIndex);
        }

        [Fact]
        public void StatusBarShowsMessageAndTime()
        {
            // setTextStatusBar and setTextStatusTimeBar write through these static labels, so the
            // labels are set first.
            DS_StatusBar.MAIN_StatusBar = new ToolStripStatusLabel();
            DS_StatusBar.MAIN_StatusTimeBar = new ToolStripStatusLabel();

            DS_StatusBar.setTextStatusBar("결과지 저장 완료");
            DS_StatusBar.setTextStatusTimeBar("2024-09-12 10:00");

            Assert.Equal("결과지 저장 완료", DS_StatusBar.MAIN_StatusBar.Text);
            Assert.Equal("2024-09-12 10:00", DS_StatusBar.MAIN_StatusTimeBar.Text);
        }

        [Fact]
        public void LogLineIsAppendedBetweenBoldLines()
        {
            TextBox txt = new TextBox { Multiline = true };

            CommonFunctions.sbAddLog("배치 시작", txt, true, true);

            string[] lines = txt.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // The four pieces are a bold line, the timestamped message, a bold line, and an empty
            // piece after the final newline.
            Assert.Equal(4, lines.Length);
            Assert.Matches(@"^\[\d{4}-\d\d-\d\d \d\d:\d\d\] 배치 시작$", lines[1]);
            Assert.Equal(new string('━', 45), lines[0]);
            Assert.Equal(lines[0], lines[2]);
        }
    }
}
