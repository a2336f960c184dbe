/*
 * Business logic for cruise itineraries: it lists, reads, saves and deletes lines through a
 * LineDAL. This class creates that LineDAL itself with new rather than through ClassFactory, so
 * each instance has its own. Save and Delete report success as the string "True" and failure as a
 * message, turning exceptions into their text instead of throwing. A RouteBLL for the line's
 * destinations is created on first use.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.SYS.BLL.Cruise
{
    /// <summary>
    /// 游轮行程
    /// </summary>
    public class LineBLL : BaseBLL
    {
        public RouteBLL RouteBLL
        {
            get
            {
                if (routeBLL == null)
                {

                    routeBLL = new RouteBLL();
                }
                return routeBLL;
            }
        }
        /// <summary>
        /// LineDAL
        /// </summary>
        private LineDAL LineDAL = new LineDAL();

        //行程目的地BLL
        private RouteBLL routeBLL = null;
        /// <summary>
        /// 获取指定游轮的行程列表
        /// </summary>
        /// <param name="cruiseID">游轮ID</param>
        /// <returns></returns>
        public DataTable List(string cruiseID)
        {
            return LineDAL.List(cruiseID);
        }

        /// <summary>
        /// 获取指定的游轮行程信息
        /// </summary>
        /// <param name="LineID">游轮行程ID</param>
        /// <returns></returns>
        public DataTable Read(string LineID)
        {
            return LineDAL.Read(LineID);
        }

        /// <summary>
        /// 保存行程
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string lineID, NameValueCollection values)
        {

            // Only the presence of LineID is checked here; its value then decides the path, with
            // "0" meaning insert and anything else meaning update.
            if (string.IsNullOrEmpty(values["LineID"]))
            {
                return "LineID参数不能为";
            }
            try
            {
                // Works on a copy so that defaulting OrderID does not alter the caller's
                // collection; a missing or empty OrderID becomes "0".
                NameValueCollection paramDic = new NameValueCollection(values);
                paramDic["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];

                if ("0" == values["LineID"])
                {
                    // The new ID comes back through the ref parameter; on update, lineID receives
                    // whatever Update returns.
                    lineID = LineDAL.Insert(paramDic);
                }
                else
                {
                    lineID = LineDAL.Update(paramDic);
                }
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }


        /// <summary>
        /// 删除指定的游轮行程
        /// </summary>
        /// <param name="LineID">行程ID</param>
        public string Delete(string LineID)
        {
            if (string.IsNullOrEmpty(LineID))
            {
                return "LineID不能为空";
            }
            try
            {
                // Success means at least one row was affected; zero rows gives a failure message
                // rather than an exception.
                if (LineDAL.Delete(LineID) > 0)
                {
                    return "True";
                }
                return "删除失败";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }
    }
}
