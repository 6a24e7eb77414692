/*
 * Keeps the single component token under the fixed key componentToken in the process cache,
 * falling back to the database row for the configured ServerAppId. addComponentToken stores it
 * with a sliding 110-minute window. getComponentToken returns a token only when its IsExpires flag
 * is false, trying the cache first and then the database.
 */
using System;
using System.Web;
using NewMem.utility;
using NewMem.Model;

namespace NewMem.Cache
{
    public class CompontAccessTokenCache
    {
        #region 代理平台token缓存

        public static Boolean addComponentToken(WxResponseComponentToken componentToken)
        {
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                // Under sliding expiry each read of the entry pushes its removal 110 more minutes
                // out, so a token that is read often can outlive its validity; readers therefore
                // also check IsExpires.
                objCache.Insert("componentToken", componentToken, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(110));
            }
            catch (Exception ex)
            {
                WxLog.Error(typeof(CompontAccessTokenCache), "往缓存添加componentToken失败 errMsg=" + ex.Message);

            }
            return true;
        }

        public static WxResponseComponentToken getComponentToken()
        {
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                // Both branches end in the same database query. A row found there is returned
                // without being written back to the cache, so each later call repeats the query
                // until addComponentToken is called.
                if (objCache["componentToken"] == null)
                {
                    SearchCondition readSc = new SearchCondition();
                    //增加查询状态
                    readSc.AddCondition("AppId", Commons.App("ServerAppId"), OperateType.Equal);
                    WxResponseComponentToken dbModel = DAL.DALFactory<DAL.WxResponseComponentTokenDAL>.Instance.FindByCondition(readSc.ConditionStr);
                   
                    if (dbModel != null && !dbModel.IsExpires)
                    {
                        return dbModel;
                    }
                    return null;

                }
                else
                {
                    WxResponseComponentToken model = objCache["componentToken"] as WxResponseComponentToken;
                    // An expired token still held in the cache is not returned; control falls
                    // through to the database instead.
                    if (model != null && !model.IsExpires)
                    {
                        return model;
                    }
                    SearchCondition readSc = new SearchCondition();
                    //增加查询状态
                    readSc.AddCondition("AppId", Commons.App("ServerAppId"), OperateType.Equal);
                    WxResponseComponentToken dbModel = DAL.DALFactory<DAL.WxResponseComponentTokenDAL>.Instance.FindByCondition(readSc.ConditionStr);
                    if (dbModel != null && !dbModel.IsExpires)
                    {
                        return dbModel;
                    }
                    return null;
                }
            }
            catch (Exception ex)
            {

                WxLog.Error(typeof(CompontAccessTokenCache), "从缓存获取componentToken失败 errMsg=" + ex.Message);
                throw ex;

            }

        }


        #endregion
    }
}
