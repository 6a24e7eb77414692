/*
 * Ticket row model that BaseDAL fills by column name. Ticket freshness is judged from DateAdded.
 */
using System;

namespace NewMem.Model
{
    /// <summary>
    /// 授权事件推送的component_verify_ticket
    /// </summary>
    public class WxResponseAuthEventReceiveMSG
    {
        public string AppId { get; set; }
        public string ComponentVerifyTicket { get; set; }
        public DateTime DateAdded { get; set; }
    }
}
