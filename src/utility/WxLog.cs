/*
 * Minimal logger that writes error lines to Console.Error, which tests can redirect to capture
 * them.
 */
using System;

namespace NewMem.utility
{
    public static class WxLog
    {
        /// <summary>
        /// 错误日志:时间、类型名和消息写成一行,输出到标准错误
        /// </summary>
        public static void Error(Type type, string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} ERROR {1} {2}", DateTime.Now, type.FullName, message);
        }
    }
}
