/*
 * Component token row that BaseDAL fills by column name. IsExpires compares the current local time
 * with DateAdded plus expires_in.
 */
using System;

namespace NewMem.Model
{
    /// <summary>
    /// 第三方平台component_access_token
    /// </summary>
    public class WxResponseComponentToken
    {
        public string AppId { get; set; }
        public string component_access_token { get; set; }
        /// <summary>
        /// 有效期(秒)
        /// </summary>
        public int expires_in { get; set; }
        public DateTime DateAdded { get; set; }

        /// <summary>
        /// 自DateAdded起已过expires_in秒
        /// </summary>
        public bool IsExpires
        {
            // Example: a token with DateAdded 10:00 and expires_in 7200 expires at 12:00, so a
            // token added three hours ago counts as expired.
            get { return DateTime.Now >= DateAdded.AddSeconds(expires_in); }
        }
    }
}
