using System;
using System.Diagnostics;

namespace quaravel
{
    public static class NetWork
    {
        /// <summary>
        /// 用默认浏览器打开链接
        /// </summary>
        /// <param name="Url">链接</param>
        public static void OpenLink(string Url)
        {
            // Windows opens a URL through the shell; elsewhere xdg-open hands it to the browser
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) Process.Start(Url);
            else Process.Start("xdg-open", Url);
        }
    }
}
