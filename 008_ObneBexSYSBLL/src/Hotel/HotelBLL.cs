/*
 * Business logic for hotels and their rooms and pictures, backed by one HotelDAL from ClassFactory
 * with Area, Star, PayType, Room and Pic sub-objects. Hotel listings and saves are scoped to the
 * current ShopID. Write methods return "True" or a message, converting exceptions into their text.
 * The DAL's SetDefaultPrice runs after a hotel update and after every room insert or update. The
 * lookup helpers turn empty IDs into an empty name, or a "0" selection, without querying.
 */
using Obrobex.DBUtility;
using Obrobex.Function;
using System;
using System.Collections.Specialized;
using System.Data;
using ObneBex.SYS.DAL.Hotel;

namespace ObneBex.SYS.BLL.Hotel
{
    public class HotelBLL : BaseBLL
    {
        private HotelDAL hotelDAL = ClassFactory.GetHotelDAL();

        #region 酒店

        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="pageSize">每页显示记录数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="areaID">区域ID</param>
        /// <param name="starID">星级ID</param>
        /// <param name="keyWord">关键词</param>
        /// <param name="order">排序</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string areaID, string starID, string keyWord, string order)
        {
            // ShopID is inserted between the paging and filter arguments so the query only covers
            // the current shop's hotels.
            return hotelDAL.ListPage(pageSize, pageIndex, ShopID, areaID, starID, keyWord, order);
        }

        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="pageSize">每页显示记录数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="areaID">区域ID</param>
        /// <param name="starID">星级ID</param>
        /// <param name="keyWord">关键词</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string areaID, string starID, string keyWord)
        {
            // The default order puts the highest OrderID first and breaks ties by descending
            // HotelID. For example, two hotels with OrderID 5 and HotelIDs 8 and 3 come out 8 then
            // 3.
            return this.ListPage(pageSize, pageIndex, areaID, starID, keyWord, "h.OrderID desc,h.HotelID  desc");
        }

        public string UpdateOrderID(string userName, NameValueCollection values)
        {
            //入参非空效验
            if (string.IsNullOrEmpty(values["HotelID"]) || string.IsNullOrEmpty(values["OrderID"]))
            {
                return "HotelID/OrderID参数传递丢失";
            }
            try
            {
                // Success requires at least one updated row; an unknown HotelID gives a message,
                // not an exception.
                if (hotelDAL.UpdateOrderID(values["HotelID"], values["OrderID"]) > 0)
                {
                    return "True";
                }
                return "修改数据0行";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 区域名称
        /// </summary>
        /// <param name="areaID">区域ID</param>
        /// <returns></returns>
        public string GetAreaName(string areaID)
        {
            // An empty ID returns an empty name without a database call.
            if (string.IsNullOrEmpty(areaID))
            {
                return "";
            }
            return this.hotelDAL.Area.GetAreaName(areaID);
        }

        /// <summary>
        /// 区域字段值列表
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetAreaOption(string selectedID)
        {
            // An empty selection becomes "0" so WebUI.GetOption always receives an ID; the star
            // and pay-type options follow the same pattern.
            if (string.IsNullOrEmpty(selectedID))
            {
                selectedID = "0";
            }
            return WebUI.GetOption(selectedID, "AreaID", "AreaName", this.hotelDAL.Area.List());
        }

        /// <summary>
        /// 星级字段值名称
        /// </summary>
        /// <param name="starID"></param>
        /// <returns></returns>
        public string GetStarName(string starID)
        {
            if (string.IsNullOrEmpty(starID))
            {
                return "";
            }
            return this.hotelDAL.Star.GetStarName(starID);
        }

        /// <summary>
        /// 星级字段值下拉列表
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetStarOption(string selectedID)
        {
            if (string.IsNullOrEmpty(selectedID))
                selectedID = "0";
            return WebUI.GetOption(selectedID, "StarID", "StarName", this.hotelDAL.Star.List());
        }

        /// <summary>
        /// 支付方式下拉列表
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetPayTypeOption(string selectedID)
        {
            if (string.IsNullOrEmpty(selectedID))
                selectedID = "0";
            return WebUI.GetOption(selectedID, "PayTypeID", "PTName", this.hotelDAL.PayType.List());
        }

        /// <summary>
        /// 删除酒店
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public string Delete(string hotelID)
        {
            if (string.IsNullOrEmpty(hotelID))
            {
                return "酒店hotelID不能为空";
            }
            try
            {
                if (this.hotelDAL.Delete(hotelID) > 0)
                {
                    return "True";
                }
                return "删除0条记录";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 保存新增酒店
        /// </summary>
        /// <param name="hotelID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string hotelID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["hotelID"]) || string.IsNullOrEmpty(values["HotelName"]))
            {
                return "hotelID/HotelName参数不能为空";
            }
            try
            {
                // Works on a copy, so defaulting OrderID to "0" and setting ShopID from the
                // request leave the caller's collection unchanged. The request's ShopID overrides
                // any posted value.
                NameValueCollection paramDic = new NameValueCollection(values);
                paramDic["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                paramDic["ShopID"] = ShopID;
                string actionIntro = string.Empty;
                //新增
                if ("0" == values["hotelID"])
                {
                    hotelID = this.hotelDAL.Insert(paramDic);
                }
                else //修改
                {
                    hotelID = this.hotelDAL.Update(paramDic);
                    // Runs only on update and uses the ID returned by Update; a newly inserted
                    // hotel skips this call.
                    this.hotelDAL.SetDefaultPrice(hotelID);
                }
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 读取酒店信息
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public DataTable Read(string hotelID)
        {
            return this.hotelDAL.Read(hotelID);
        }

        #region 房型
        /// <summary>
        /// 房型列表
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public DataTable ListRoom(string hotelID)
        {
            return this.hotelDAL.Room.List(hotelID);
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public DataTable ReadRoom(string roomID)
        {
            return this.hotelDAL.Room.Read(roomID);
        }

        /// <summary>
        /// 房型名称
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public string GetRoomName(string roomID)
        {
            if (string.IsNullOrEmpty(roomID))
            {
                return "";
            }
            // Reads the room and returns its roomName field; an empty roomID has already returned
            // an empty string without a query.
            return ReadTableField.GetStringT1Row(ReadRoom(roomID), "roomName");
        }

        /// <summary>
        /// 保存房型
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SaveRoom(ref string roomID, NameValueCollection values)
        {
            // All four keys must be non-empty, including OrderID, which gets no default here,
            // unlike in the hotel save.
            if (string.IsNullOrEmpty(values["RoomID"]) || string.IsNullOrEmpty(values["HotelID"]) || string.IsNullOrEmpty(values["RoomName"]) || string.IsNullOrEmpty(values["OrderID"]))
            {
                return "RoomID/HotelID/RoomName/OrderID不能为空";
            }
            try
            {
                //新增
                if ("0" == values["RoomID"])
                {
                    roomID = hotelDAL.Room.Insert(values);
                }//修改
                else
                {
                    roomID = hotelDAL.Room.Update(values);
                }
                // Runs after both insert and update, using HotelID from the posted values. If it
                // throws, the room write has already happened and the exception text is returned
                // instead of "True".
                hotelDAL.SetDefaultPrice(values["HotelID"].ToString());
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        ///  删除单条房型操作
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public string DelRoom(string roomID)
        {
            if (string.IsNullOrEmpty(roomID))
            {
                return "degreeID为空";
            }
            try
            {
                // The room DAL reports deletion as a boolean rather than as a row count.
                if (this.hotelDAL.Room.Delete(roomID))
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

        /// <summary>
        /// 房型数量
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public object GetRoomCount(string hotelID)
        {
            // Returns the DAL's value as an object, leaving any conversion to the caller.
            return hotelDAL.GetRoomCount(hotelID);
        }
        #endregion

        #region 图片
        /// <summary>
        /// 图片列表
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public DataTable ListPic(string hotelID)
        {
            return this.hotelDAL.Pic.List(hotelID);
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public DataTable ReadPic(string picID)
        {
            return hotelDAL.Pic.Read(picID);
        }

        /// <summary>
        /// 保存图片
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SavePic(ref string picID, NameValueCollection values)
        {
            // The check reads "picID" while the branch below reads "PicID"; they refer to the same
            // entry only when the collection's keys are case-insensitive, as in a default
            // NameValueCollection.
            if (string.IsNullOrEmpty(values["picID"]) || string.IsNullOrEmpty(values["HotelID"]) || string.IsNullOrEmpty(values["PicName"]) || string.IsNullOrEmpty(values["OrderID"]))
            {
                return "picID/HotelID/PicName/OrderID不能为空";
            }
            try
            {
                //新增
                if ("0" == values["PicID"])
                {
                    // The posted values go straight to the DAL; "0" selects insert and any other
                    // ID selects update.
                    hotelDAL.Pic.Insert(values);
                }//修改
                else
                {
                    hotelDAL.Pic.Update(values);
                }
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        ///  删除单条图片操作
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public string DelPic(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                return "degreeID为空";
            }
            try
            {
                if (this.hotelDAL.Pic.Delete(picID))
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

        /// <summary>
        /// 图片数量
        /// </summary>
        /// <param name="hotelID"></param>
        /// <returns></returns>
        public object GetPicCount(string hotelID)
        {
            return hotelDAL.GetPicCount(hotelID);
        }
        #endregion
        #endregion
    }
}
