/*
 * Caches the latest authorization event message, the ticket, under the fixed key ticket in the
 * process cache, falling back to the database row for the configured ServerAppId. getTicket
 * accepts a database row only if, by DateAdded, it is no more than 24 minutes old. It caches that
 * row again through addTicket and throws otherwise.
 */
using System;
using System.Web;
using NewMem.utility;
using NewMem.Model;

namespace NewMem.Cache
{
    public class TicketCache
    {
        #region ticket缓存

        public static Boolean addTicket(WxResponseAuthEventReceiveMSG msg)
        {
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                // Absolute expiry 20 minutes after the ticket's DateAdded, within the 24-minute rule.
                objCache.Insert("ticket", msg,null,msg.DateAdded.AddMinutes(20), System.Web.Caching.Cache.NoSlidingExpiration);
            }
            catch (Exception ex)
            {
               WxLog.Error(typeof(TicketCache), "往缓存添加ticket失败 errMsg=" + ex.Message);
              
            }
            return true;
        }

        public static WxResponseAuthEventReceiveMSG getTicket()
        {
            try
            {
                System.Web.Caching.Cache objCache = HttpRuntime.Cache;
                // A cache hit is returned without an age check; the entry's absolute expiry is
                // what bounds its age.
                WxResponseAuthEventReceiveMSG model = objCache["ticket"] as WxResponseAuthEventReceiveMSG;
                if (model != null)
                {
                    return model;

                }
               
                    SearchCondition readSc = new SearchCondition();
                    //增加查询状态
                    readSc.AddCondition("AppId", Commons.App("ServerAppId"), OperateType.Equal);
                    WxResponseAuthEventReceiveMSG dbModel = DAL.DALFactory<DAL.WxResponseAuthEventReceiveMSGDAL>.Instance.FindByCondition(readSc.ConditionStr);
                    // Example: a DateAdded 10 minutes ago gives 10, which passes, and addTicket
                    // then caches the row until DateAdded plus 20, about 10 more minutes. A
                    // missing row, or one 25 minutes old, throws MyException.
                    if (dbModel == null || (DateTime.Now - dbModel.DateAdded).TotalMinutes > 24)
                    {
                       
                          throw new MyException("ticket不存在");
                       
                    }

                    addTicket(dbModel);
                    return dbModel;
               
            }
            catch (Exception ex)
            {
                
                    // The MyException thrown above also lands here, so every failure is logged and
                    // then rethrown to the caller.
                    WxLog.Error(typeof(TicketCache), "从缓存获取ticket失败");
                    throw ex;  
                
            }
           
        }


        #endregion
    }
}
