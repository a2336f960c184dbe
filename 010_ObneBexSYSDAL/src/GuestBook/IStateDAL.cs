using System.Data;


namespace ObneBex.SYS.DAL.GuestBook
{
    /// <summary>
    /// 独立网站留言板状态
    /// </summary>
    public interface IStateDAL
    {
        /// <summary>
        /// 获取状态名称
        /// </summary>
        string GetStateName(string stateID);

        /// <summary>
        /// 列表留言状态
        /// </summary>
        /// <returns></returns>
        DataTable List();
    }
}
