/*
 * Wraps one Redis database from the shared connection. Every key gets the prefix before use,
 * objects are stored as JSON strings and deserialized on read, and a missing key gives the type's
 * default.
 */
using System;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace NewMem.Cache
{
    /// <summary>
    /// Redis字符串读写,值存为JSON,键加RedisConnectionHelp.SysCustomKey前缀
    /// </summary>
    public class RedisHelper
    {
        private readonly IDatabase db;

        public RedisHelper(int dbNum)
        {
            db = RedisConnectionHelp.Instance.GetDatabase(dbNum);
        }

        /// <summary>
        /// 原始字符串,不存在时为null
        /// </summary>
        public string StringGet(string key)
        {
            return db.StringGet(RedisConnectionHelp.SysCustomKey + key);
        }

        public T StringGet<T>(string key)
        {
            string value = StringGet(key);
            // A missing key returns default(T), which is null for classes and 0 for int.
            return value == null ? default(T) : JsonConvert.DeserializeObject<T>(value);
        }

        public bool StringSet<T>(string key, T obj, TimeSpan? expiry)
        {
            // A null expiry stores the value with no time-to-live.
            return db.StringSet(RedisConnectionHelp.SysCustomKey + key, JsonConvert.SerializeObject(obj), expiry);
        }

        public bool KeyDelete(string key)
        {
            return db.KeyDelete(RedisConnectionHelp.SysCustomKey + key);
        }
    }
}
