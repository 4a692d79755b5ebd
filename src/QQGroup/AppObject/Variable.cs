/*
 * Holds the per-user data folder path and one shared settings object that writes itself out as
 * XML.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace QQGroup.AppObject
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public static class Variable
    {
        /// <summary>
        /// 数据目录，以分隔符结尾
        /// </summary>
        public static readonly string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QQGroup") + Path.DirectorySeparatorChar;

        public static readonly TGlobalSettings GlobalSettings = new TGlobalSettings();
    }

    /// <summary>
    /// 全局设置
    /// </summary>
    public class TGlobalSettings
    {
        public string LoginUsername = "";

        /// <summary>
        /// 保存设置到文件，目录不存在时创建
        /// </summary>
        /// <param name="FileName">文件路径</param>
        public void SaveSetting(string FileName)
        {
            // CreateDirectory does nothing when the folder already exists, so saving again is
            // fine.
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            // StreamWriter replaces any existing file, and XmlSerializer writes the public fields,
            // such as LoginUsername.
            using (StreamWriter Writer = new StreamWriter(FileName))
                new XmlSerializer(typeof(TGlobalSettings)).Serialize(Writer, this);
        }
    }
}
