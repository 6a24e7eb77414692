/*
 * Command-line demo that takes a phone number and a code from args, stores the code only when
 * sending is allowed, then prints whatever code Redis holds for that phone.
 */
using System;
using NewMem.Cache;

namespace NewMem.Example
{
    /// <summary>
    /// 示例:Example 手机号 验证码 —— 满足发送间隔时存入验证码,然后打印Redis中的验证码
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            string phone = args[0], code = args[1];
            if (RedisForVerifyCode.IsAllowSend(phone))
            {
                RedisForVerifyCode.SetVerifyCode(phone, code);
            }
            else
            {
                Console.WriteLine(phone + " 发送过于频繁,请一分钟后再试");
            }
            // This runs on both branches, so a refused send prints the code still stored from an
            // earlier send, if there is one.
            Console.WriteLine(RedisForVerifyCode.GetVerifyCode(phone));
        }
    }
}
