/*
 * Provides shared StackExchange.Redis connections. Instance lazily connects one multiplexer from
 * the Cache_Redis_Configuration setting, and GetConnectionMultiplexer keeps one multiplexer per
 * other connection string in a dictionary. Both paths create connections through GetManager, which
 * also subscribes the connection, error, configuration and cluster events. Both paths serialize
 * creation on the single Locker object.
 */
using System.Collections.Concurrent;
using StackExchange.Redis;
using NewMem.utility;

namespace NewMem.Cache
{
    /// <summary>
    /// 封装StackExchange.Redis基础操作
    /// </summary>
    public static class RedisConnectionHelp
    {
        /// <summary>
        /// The null-coalesce keeps this key non-null when the redisKey setting is absent.
        /// </summary>
        public static readonly string SysCustomKey = Commons.App("redisKey") ?? ""; //自定义key,以维护系统数据隔离

        private static readonly string RedisConnectionString = Commons.App("Cache_Redis_Configuration");

        private static readonly object Locker = new object();

        private static ConnectionMultiplexer _instance;

        private static readonly ConcurrentDictionary<string, ConnectionMultiplexer> ConnectionCache = new ConcurrentDictionary<string, ConnectionMultiplexer>();
        /// <summary>
        /// 单例获取
        /// </summary>
        public static ConnectionMultiplexer Instance
        {
            get
            {
                // Once the field is set, it is returned without taking the lock. IsConnected is
                // consulted only inside the lock, which is reached only while the field is null.
                if (_instance != null) return _instance;
                lock (Locker)
                {
                    // The second check runs under the lock so that threads waiting on Locker reuse
                    // the multiplexer the first thread created instead of connecting again.
                    if (_instance == null || !_instance.IsConnected)
                    {
                        _instance = GetManager();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 缓存获取
        /// </summary>
        public static ConnectionMultiplexer GetConnectionMultiplexer(string connectionString)
        {
            // The check and the assignment run under the lock, so one multiplexer is made per string.
            lock (Locker)
            {
                if (!ConnectionCache.ContainsKey(connectionString))
                {
                    ConnectionCache[connectionString] = GetManager(connectionString);
                }
            }
            // This read runs outside the lock, which ConcurrentDictionary permits alongside
            // writes. The key has already been added above, unless GetManager threw.
            return ConnectionCache[connectionString];
        }
        /// <summary>
        /// 配置获取
        /// </summary>
        private static ConnectionMultiplexer GetManager(string connectionString = null)
        {
            // A null argument selects the configured connection string, and this is how Instance
            // connects. Connect is synchronous and blocks until the connection attempt finishes.
            connectionString = connectionString ?? RedisConnectionString;
            var connect = ConnectionMultiplexer.Connect(connectionString);
            //注册如下事件
            connect.ConnectionFailed += MuxerConnectionFailed;
            connect.ConnectionRestored += MuxerConnectionRestored;
            connect.ErrorMessage += MuxerErrorMessage;
            connect.ConfigurationChanged += MuxerConfigurationChanged;
            connect.HashSlotMoved += MuxerHashSlotMoved;
            connect.InternalError += MuxerInternalError;
            return connect;
        }
          #region ConnectionMultiplexer事件
        /// <summary>
        /// 配置更改时
        /// </summary>
        private static void MuxerConfigurationChanged(object sender, EndPointEventArgs e)
        {
        }
        /// <summary>
        /// 发生错误时
        /// </summary>
        private static void MuxerErrorMessage(object sender, RedisErrorEventArgs e)
        {
        }
        /// <summary>
        /// 重新建立连接之前的错误
        /// </summary>
        private static void MuxerConnectionRestored(object sender, ConnectionFailedEventArgs e)
        {
        }
        /// <summary>
        /// 连接失败 ， 如果重新连接成功你将不会收到这个通知
        /// </summary>
        private static void MuxerConnectionFailed(object sender, ConnectionFailedEventArgs e)
        {
        }
        /// <summary>
        /// 更改集群
        /// </summary>
        private static void MuxerHashSlotMoved(object sender, HashSlotMovedEventArgs e)
        {
        }

        /// <summary>
        /// redis类库错误
        /// </summary>
        private static void MuxerInternalError(object sender, InternalErrorEventArgs e)
        {
        }
        #endregion
    }
}
