/*
 * Reads WxResponseAuthEventReceiveMSG rows through BaseDAL and adds nothing of its own.
 */
using NewMem.Model;

namespace NewMem.DAL
{
    public class WxResponseAuthEventReceiveMSGDAL : BaseDAL<WxResponseAuthEventReceiveMSG>
    {
    }
}
