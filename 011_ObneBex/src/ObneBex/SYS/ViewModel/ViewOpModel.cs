/*
 * Issues numeric string IDs counted in seconds from a fixed epoch, with static state shared by
 * every instance.
 */
using System;
using ObneBex.SYS.BLL;

namespace ObneBex.SYS.ViewModel
{
    public class ViewOpModel : ServiceBLL
    {
        private static readonly object newIdLock = new object();
        private static long lastNewId;

        /// <summary>
        /// 获取新数据ID
        /// </summary>
        /// <returns></returns>
        public string GetNewID()
        {
            var epoch = new DateTime(2016, 1, 1);
            lock (newIdLock)
            {
                long id = (long)(DateTime.Now - epoch).TotalSeconds;
                // Two calls in one second both computing 500 get 500 and 501, so IDs stay strictly
                // increasing.
                if (id <= lastNewId) id = lastNewId + 1;
                lastNewId = id;
                return id.ToString();
            }
        }
    }
}
