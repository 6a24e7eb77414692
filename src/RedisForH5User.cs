/*
 * Stores and reads a MemberInfo in Redis under the raw cookie value, using a new RedisHelper for
 * each call. SetH5UserFromRedis gives the entry a five-day lifetime from its latest write, and
 * GetH5UserFromRedis reads it back typed as MemberInfo.
 */
using NewMem.Model;
using System;

namespace NewMem.Cache
{
    public class RedisForH5User
    {
        /// <summary>
        /// Redis返回用户凭证信息
        /// </summary>
        /// <param name="cookieValue"></param>
        /// <returns></returns>
        public static MemberInfo GetH5UserFromRedis(string cookieValue)
        {
            RedisHelper redis = new RedisHelper(13);
            return redis.StringGet<MemberInfo>(cookieValue);
        }

        /// <summary>
        /// Redis存储用户用户凭证信息
        /// </summary>
        /// <param name="cookieValue"></param>
        /// <param name="_info"></param>
        public static bool SetH5UserFromRedis(string cookieValue, MemberInfo _info)
        {
            RedisHelper redis = new RedisHelper(13);
            return redis.StringSet(cookieValue, _info, TimeSpan.FromDays(5));
        }
    }
}
