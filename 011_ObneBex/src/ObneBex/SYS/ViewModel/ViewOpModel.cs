using System;
using ObneBex.SYS.BLL;

namespace ObneBex.SYS.ViewModel
{
    public class ViewOpModel : ServiceBLL
    {
        /// <summary>
        /// 获取新数据ID
        /// </summary>
        /// <returns></returns>
        public string GetNewID()
        {
            var epoch = new DateTime(2016, 1, 1);
            return ((int)(DateTime.Now- epoch).TotalSeconds).ToString();
        }
    }
}
