/*
 * Single access point for appSettings values such as DBConnection and ServerAppId, which are read
 * from the collection captured in the static field.
 */
using System.Collections.Specialized;
using System.Configuration;

namespace NewMem.utility
{
    public static class Commons
    {
        /// <summary>
        /// 首次使用时取得的appSettings:Mono初始化HttpRuntime后改用web.config配置系统,非ASP.NET宿主下会读不到程序自己的配置
        /// </summary>
        private static readonly NameValueCollection AppSettings = ConfigurationManager.AppSettings;

        /// <summary>
        /// 读取appSettings配置项,不存在时返回null
        /// </summary>
        public static string App(string key)
        {
            return AppSettings[key];
        }
    }
}
