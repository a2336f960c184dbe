using System.Data.Common;

namespace ObneBex.SYS.DAL.Line
{
    /// <summary>
    /// 线路其他属性
    /// </summary>
    public class ExtendDAL : BaseDAL
    {
    }
}
