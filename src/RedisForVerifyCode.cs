/*
 * Keeps phone verification codes in Redis together with a one-minute send-throttle flag, both
 * keyed by a fixed prefix plus the phone number. SetVerifyCode writes both keys and IsAllowSend
 * checks the throttle key. GetVerifyCode and RemoveVerifyCode touch only the code key.
 */
using System;

namespace NewMem.Cache
{
    public class RedisForVerifyCode
    {

        public static string redisBussiness = "vip:verify:";
        public static string redisSendInterval = "vip:sendinterval:";
        /// <summary>
        /// Redis获取验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static string GetVerifyCode(string phone)
        {
            RedisHelper redis = new RedisHelper(13);

            return redis.StringGet<string>(redisBussiness + phone);
        }

        /// <summary>
        /// Redis存储验证码
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="code"></param>
        public static bool SetVerifyCode(string phone, string code)
        {
            RedisHelper redis = new RedisHelper(13);
            // Example: a code set at time t makes IsAllowSend return false until about t+1 minute,
            // while the code stays readable until t+30 minutes. The flag write's own result is
            // discarded.
            redis.StringSet(redisSendInterval + phone, "1", TimeSpan.FromMinutes(1));
            return redis.StringSet(redisBussiness + phone, code, TimeSpan.FromMinutes(30));
        }

        /// <summary>
        /// Redis删除验证码
        /// </summary>
        /// <param name="phone"></param>
        public static bool RemoveVerifyCode(string phone)
        {
            RedisHelper redis = new RedisHelper(13);

            // The throttle key stays in place, so deleting a code does not reset the one-minute
            // wait.
            return redis.KeyDelete(redisBussiness + phone);
        }


        /// <summary>
        /// 判断是否满足发送时间间隔
        /// </summary>
        /// <param name="phone"></param>
        /// <returns></returns>
        public static bool IsAllowSend(string phone)
        {
            RedisHelper redis = new RedisHelper(13);
             string redisvalue = redis.StringGet(redisSendInterval + phone);
             return string.IsNullOrEmpty(redisvalue);
        }
    }
}
