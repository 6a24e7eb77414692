/*
 * Member record with Id and Phone, which the tests store per cookie.
 */
namespace NewMem.Model
{
    /// <summary>
    /// H5会员凭证
    /// </summary>
    public class MemberInfo
    {
        public int Id { get; set; }
        public string Phone { get; set; }
    }
}
