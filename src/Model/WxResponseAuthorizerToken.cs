/*
 * Token row keyed by CompanyCode, filled by BaseDAL from columns of the same names.
 */
namespace NewMem.Model
{
    /// <summary>
    /// 公众号/小程序授权方的authorizer_access_token
    /// </summary>
    public class WxResponseAuthorizerToken
    {
        public string CompanyCode { get; set; }
        public string authorizer_access_token { get; set; }
    }
}
