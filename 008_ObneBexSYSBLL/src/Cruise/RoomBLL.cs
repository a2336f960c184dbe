/*
 * Checks room-type input for a cruise and forwards list, read, save and delete calls to RoomDAL.
 * Save and Delete report success as Boolean.TrueString ("True") and failure as a message string.
 * They catch DAL exceptions and return the message instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.Cruise;
using ObneBex.SYS.Config;
using Obrobex.Function;

namespace ObneBex.SYS.BLL.Cruise
{
    /// <summary>
    /// 房型业务逻辑
    /// </summary>
    public class RoomBLL : BaseBLL
    {
        private ObneBex.SYS.DAL.Cruise.RoomDAL roomDAL = new ObneBex.SYS.DAL.Cruise.RoomDAL();

        /// <summary>
        /// 房型列表
        /// </summary>
        public DataTable List(string cruiseID)
        {
            return roomDAL.List(cruiseID);
        }
        /// <summary>
        /// 房型 读
        /// </summary>
        public DataTable Read(string roomID)
        {
            return roomDAL.Read(roomID);
        }

        /// <summary>
        /// 保存 新增或更新方法
        /// </summary>
        public string Save(ref string roomID, NameValueCollection values)
        {
            // The insert-or-update choice rests on values["roomID"], not on the incoming ref
            // argument, so the posted values must carry the key.
            if (string.IsNullOrEmpty(values["roomID"]))
            {
                return "roomID参数不能为";
            }
            else
            {
                 // Copying the collection lets OrderID be defaulted to "0" without changing the
                 // caller's values.
                 NameValueCollection JDValues = new NameValueCollection(values);
                
                 try
                {
                      JDValues["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];

                    // "0" means a new room and is inserted; any other id updates that room. In
                    // both cases roomID receives whatever id string the DAL returns.
                    if ("0" == values["roomID"])
                    {
                        roomID = this.roomDAL.Insert(JDValues);
                    }
                    else
                    {
                        roomID = this.roomDAL.Update(JDValues);
                    }
                    return Boolean.TrueString;
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }
        public string Delete(string roomID)
        {
            if (string.IsNullOrEmpty(roomID))
            {
                return "roomID不能为空";
            }
            else
            {
                try
                {
                    // Only a positive affected-row count counts as deleted; zero rows yields the
                    // failure message.
                    if (roomDAL.Delete(roomID) > 0)
                    {
                        return Boolean.TrueString;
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
}
