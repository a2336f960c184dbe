/*
 * Passes route listing and saving for a line straight to the route data-access object, after
 * checking that the submitted values carry a lineID.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using ObneBex.SYS.BLL;
using ObneBex.SYS.Config;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.SYS.BLL.Cruise {
    public class RouteBLL : BaseBLL {
        RouteDAL RouteDAL = new RouteDAL();

        ///<summary>
        /// 列表
        /// </summary>
        public DataTable List(String lineID) {
            return RouteDAL.List(lineID);
        }

        ///<summary>
        /// 保存
        /// </summary>
        public String Save(ref string lineID, NameValueCollection values) {
            if (String.IsNullOrEmpty(values["lineID"])) return "lineID参数不能为";
            // Whatever status string the data-access Save returns is passed back to the caller
            // unchanged.
            return RouteDAL.Save(values["lineID"], values);
        }
    }
}
