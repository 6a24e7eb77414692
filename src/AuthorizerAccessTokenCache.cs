/*
 * Keeps one authorizer access token per company code in the ASP.NET process cache, with a database
 * lookup through the DAL when the cache has no entry. getAuthorizerAccessToken reads the cache
 * first. On a miss it queries by CompanyCode and stores the row back with
 * addAuthorizerAccessToken, so later reads for that company come from memory.
 */
using System;
using System.Web;
using NewMem.utility;
using NewMem.Model;
using NewMem.DAL;

namespace NewMem.Cache
{
    public class AuthorizerAccessTokenCache
    {
        #region 公众号/小程序/小游戏access缓存

        /// <summary>
        /// The company code itself is the cache key, with no prefix, so it shares one key space
        /// with the other HttpRuntime.Cache entries. Insert replaces any earlier entry, and true is
        /// returned even when the insert fails and is only logged.
        /// </summary>
        public static Boolean addAuthorizerAccessToken(string comCode, WxResponseAuthorizerToken accessToken)
        {
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                objCache.Insert(comCode, accessToken,null, DateTime.Now.AddMinutes(110), System.Web.Caching.Cache.NoSlidingExpiration);
            }
            catch (Exception ex)
            {
                WxLog.Error(typeof(AuthorizerAccessTokenCache), "往缓存添加authorizer_access_token失败 errMsg=" + ex.Message);

            }
            return true;
        }

        public static WxResponseAuthorizerToken getAuthorizerAccessToken(string comCode)
        {
            WxResponseAuthorizerToken model = null;
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                // No expiry check is made on the token here, unlike the component token; only the
                // 110-minute absolute expiry limits its age.
                model = objCache[comCode] as WxResponseAuthorizerToken;
                if (model == null)
                {
                    SearchCondition readSc = new SearchCondition();
                    //增加查询状态
                    readSc.AddCondition("CompanyCode", comCode, OperateType.Equal);
                    // A row found here is cached with a fresh 110-minute window counted from this
                    // load, not from when the token was issued.
                    WxResponseAuthorizerToken dbModel = DAL.DALFactory<DAL.WxResponseAuthorizerTokenDAL>.Instance.FindByCondition(readSc.ConditionStr);
                    if (dbModel != null)
                    {
                        addAuthorizerAccessToken(comCode, dbModel);
                        model = dbModel;
                    }
                }
                // Null is returned when neither the cache nor the database has the company.
                return model;


            }
            catch (Exception ex)
            {

                WxLog.Error(typeof(AuthorizerAccessTokenCache), "从缓存获取authorizer_access_token失败");
                throw ex;

            }

        }


        #endregion
    }
}
