/*
 * Business logic for cruise white-background pictures. It lists a cruise's pictures, reads one,
 * saves it and deletes it through PicDAL. Save and Delete return "True", or a message when input
 * is missing, nothing was deleted, or an exception was thrown.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.SYS.BLL.Cruise
{
    /// <summary>
    /// 游轮白背景图业务逻辑
    /// </summary>
    public class PicBLL : BaseBLL
    {
        private PicDAL picDAL = new PicDAL();

        public DataTable List(string cruiseID)
        {
            return picDAL.List(cruiseID);
        }

        public DataTable Read(string picID)
        {
            return picDAL.Read(picID);
        }

        public string Save(ref string picID, NameValueCollection values)
        {
            // picID must be present, since "0" is what selects an insert.
            if (string.IsNullOrEmpty(values["picID"]))
            {
                return "picID参数不能为";
            }

            try
            {
                // The copy leaves the caller's values unchanged; OrderID defaults to "0".
                NameValueCollection nv = new NameValueCollection(values);
                nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                if ("0" == values["picID"])
                {
                    // picID is set to the ID returned by the DAL, both for an insert and for an
                    // update.
                    picID = picDAL.Insert(nv);
                }
                else
                {
                    picID = picDAL.Update(nv);
                }
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string Delete(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                return "picID不能为空";
            }

            try
            {
                // Zero affected rows give a failure message, not an exception.
                if (picDAL.Delete(picID) > 0)
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
