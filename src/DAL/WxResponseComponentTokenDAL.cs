using NewMem.Model;

namespace NewMem.DAL
{
    /// <summary>
    /// Reads WxResponseComponentToken rows through BaseDAL and adds nothing of its own.
    /// </summary>
    public class WxResponseComponentTokenDAL : BaseDAL<WxResponseComponentToken>
    {
    }
}
