/*
 * Holds one pre_auth_code string in the process cache for nine minutes, and each add replaces the
 * earlier code. There is no database copy, so once the entry expires or the process restarts, only
 * a new addPreAuthCode call brings it back.
 */
using NewMem.utility;
using System;
using System.Web;

namespace NewMem.Cache
{
    public class PreAuthCodeCache
    {
        #region 代理平台pre_auth_code缓存

        public static Boolean addPreAuthCode(String authCode)
        {
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                // Absolute 9-minute expiry; there is no database fallback for this code.
                objCache.Insert("pre_auth_code",authCode,null,DateTime.Now.AddMinutes(9), System.Web.Caching.Cache.NoSlidingExpiration);
                
            }
            catch (Exception ex)
            {
               WxLog.Error(typeof(PreAuthCodeCache), "往缓存添加pre_auth_code失败 errMsg=" + ex.Message);
              
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string rather than null when nothing is cached, so callers test for
        /// emptiness. ToString is applied to whatever object sits under the key.
        /// </summary>
        public static string getPreAuthCode()
        {
            string authCode = "";
            try
            {   
                
                    System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                    object cached = objCache["pre_auth_code"];
                    if (cached != null)
                    {
                        authCode = cached.ToString();
                    }
                
                    return authCode;
                
            }
            catch (Exception ex)
            {

                WxLog.Error(typeof(PreAuthCodeCache), "从缓存获取pre_auth_code失败");
                throw ex;

            }

        }


        #endregion
    }
}
