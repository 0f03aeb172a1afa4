/*
 * Keeps two process-wide settings in static fields and stores them in setting.xml in the
 * application's startup folder. saveSettings writes the current values, and LoadSettings reads the
 * same two elements back into the fields, so the defaults below hold only until a load succeeds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 환경 설정 정보
    /// </summary>
    public static class ConfigInfo
    {
        //env-1 : timer

        //env-2 : BackupDeleteIntevar

        //timer 
        public static int _Timer = 1800000;  //ms단위, 30 분 =  1,800,000 ms

        //BackupDeleteIntevar
        public static int _backupDeleteIntevar = 60;

        //Timer 환경셋팅
        public static void saveSettings()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty));

            XmlElement xmlRoot = xmlDoc.CreateElement("root");

            xmlDoc.AppendChild(xmlRoot);

            XmlElement timer = xmlDoc.CreateElement("timer");
            timer.InnerText = _Timer.ToString();

            XmlElement backupDeleteIntevar = xmlDoc.CreateElement("backupDeleteIntevar");
            backupDeleteIntevar.InnerText = _backupDeleteIntevar.ToString();

            xmlRoot.AppendChild(timer);
            xmlRoot.AppendChild(backupDeleteIntevar);
            // Overwrites any existing setting.xml with a root element holding timer, then
            // backupDeleteIntevar, as integer text.
            xmlDoc.Save(Application.StartupPath + "\\setting.xml");
        }

        public static void LoadSettings()
        {
            XmlDocument xmlDoc = new XmlDocument();

            // A missing file throws FileNotFoundException to the caller and leaves the defaults in
            // place.
            string xmlStr = File.ReadAllText(Application.StartupPath + "\\setting.xml");

            xmlDoc.LoadXml(xmlStr);

            XmlNode root = xmlDoc.DocumentElement;

            XmlNodeList xNodeList = root.SelectNodes("/root/timer");
            // If the element is absent, xNodeList[0] is null and this line throws; non-integer
            // text throws FormatException. _Timer may already be updated when the second read
            // fails.
            _Timer = Convert.ToInt32(xNodeList[0].InnerText);

            xNodeList = root.SelectNodes("/root/backupDeleteIntevar");
            _backupDeleteIntevar = Convert.ToInt32(xNodeList[0].InnerText);
        }
    }
}
