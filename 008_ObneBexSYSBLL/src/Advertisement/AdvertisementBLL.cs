/*
 * Business layer for advertisement groups, places and the ads in each place, for the current shop.
 * Each method passes its arguments to the advertisement data access object and turns the outcome
 * into a table, a name or a status string. Save and delete methods return the literal "True" on
 * success and otherwise an error message, a row count or an exception message. Ads are keyed by
 * shop, place and tag. Groups and places are keyed by ID, where an old ID of "0" marks a new
 * record. Shop, view and login data come from the shared ServiceBLL passed to the constructor.
 */
using ObneBex.SYS.DAL.Advertisement;
using Obrobex.DBUtility;
using Obrobex.Function;
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Data;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.BLL.Advertisement
{
    /// <summary>
    ///广告
    /// </summary>
    public class AdvertisementBLL : BaseBLL
    {
        #region 初始化
        //pk(string值) =  "ShopID_PlaceID"表名+{value}pk列名。可能有多个
        private AdvertisementDAL advertisementDAL = (AdvertisementDAL)ClassFactory.GetAdvertisementDAL();

        /// <summary>
        /// Sets the base table name and key, and keeps the ServiceBLL so later calls reach the
        /// shop, view and login objects of the same request.
        /// </summary>
        public AdvertisementBLL(ServiceBLL serviceBLL)
        {
            tbName = "AD_Advertisement";
            this.pk = "ShopID_PlaceID";
            this.ServiceBLL = serviceBLL;       
        }
        #endregion


        #region 当前可见广告位置
        public DataTable ListPlace(int groupID, string viewID)
        {
            // The list depends only on groupID; viewID does not change the result.
            return advertisementDAL.ListPlace(groupID.ToString());
        }
        #endregion

        #region 广告位置

        public string GetGroupName(int groupID)
        {
            // Reads the group row and returns the GroupName of its first row.
            return ReadTableField.GetStringT1Row(advertisementDAL.ReadGroup(groupID.ToString()), "GroupName");
        }

        public string GetGroupName(string groupID)
        {
            return ReadTableField.GetStringT1Row(advertisementDAL.ReadGroup(groupID.ToString()), "GroupName");
        }


        #endregion

        /// <summary>
        /// 读取广告
        /// </summary>
        /// <param name="placeID"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable ReadAd(int placeID, int tagID)
        {
            // Scopes the read to the current shop by parsing the base ShopID, so a non-numeric
            // ShopID throws FormatException before the data layer is called.
            return advertisementDAL.ReadAd(int.Parse(this.ShopID), placeID, tagID);
        }


        /// <summary>
        /// 广告位内容的列表
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataTable ListAd(int placeID)
        {
            return advertisementDAL.ListAd(int.Parse(this.ShopID), placeID);
        }

        /// <summary>
        /// 某个广告位的广告商品详细
        /// </summary>
        /// <param name="adid"></param>
        /// <returns></returns>
        public DataTable ListItem(string adid)
        {
            return advertisementDAL.ListItem(adid);
        }

        /// <summary>
        /// 修改或者添加某一个广告的内容
        /// </summary>
        /// <param name="nv"></param>
        /// <returns></returns>
        public string SaveAd(string userName, NameValueCollection nv)
        {
            // shopID and placeID are required; tagID may be blank because it is defaulted below.
            if (string.IsNullOrEmpty(nv["shopID"]) || string.IsNullOrEmpty(nv["placeID"]))
            {
                return "参数 shopID/placeID为空";
            }

            // Works on a copy so the caller's collection is left unchanged while fields are
            // normalised.
            NameValueCollection nvcn = new NameValueCollection(nv);
            // Any non-empty IsLock value becomes "1" and a missing or empty one becomes "0". For
            // example, a checked box posting "on" is stored as 1.
            nvcn["IsLock"] = string.IsNullOrEmpty(nvcn["IsLock"]) ? "0" : "1";
            nvcn["tagID"] = string.IsNullOrEmpty(nvcn["tagID"]) ? "0" : nvcn["tagID"];
            nvcn["UpdateUser"] = userName;

            // Upsert: if a row already exists for the (shop, place, tag) triple the save is an
            // update, otherwise an insert. Non-numeric IDs make int.Parse throw out of this
            // method.
            string edittype = "insert";
            //判断广告记录是否存在          
            if (advertisementDAL.CountAd(int.Parse(nvcn["shopID"]), int.Parse(nvcn["placeID"]), int.Parse(nvcn["tagID"])) > 0)
            {
                edittype = "update";
            }

            string saveResult = advertisementDAL.SaveAd(edittype, nvcn);

            // Only a successful save is logged. The log records the client address, the logged-in
            // user ID and a subject naming the shop, place and tag.
            if (saveResult == "True")
            {
                //添加日志
                string ip = this.Context.Request.UserHostAddress.Trim();
                string subject = string.Format("AD_Advertisement.ShopID{0}PlaceID{1}tagID{2}", nvcn["ShopID"], nvcn["PlaceID"], nvcn["tagID"]);
                advertisementDAL.AddUserLog("修改广告", int.Parse(this.ServiceBLL.WebSafe.UserLoginCookes.UserID), ip, subject);

                return "True";
            }
            else
            {
                // Returns the data layer's message unchanged.
                return saveResult;
            }
        }

        public string GetPlaceName(int placeID)
        {
            return advertisementDAL.GetPlaceName(placeID);
        }

        public string DelAd(int placeID, int shopID, int tagID)
        {
            // Deletion is allowed only when the current shop, the target shop and the place all
            // resolve to the same view. For example, views 5, 5 and 5 proceed, while 5, 5 and 6
            // return the mismatch message and delete nothing.
            int currentShopViewID = this.ServiceBLL.ShopBLL.GetViewID(int.Parse(this.ShopID));
            int shopViewID = this.ServiceBLL.ShopBLL.GetViewID(shopID);
            int placeViewID = advertisementDAL.GetViewIDByPlaceID(placeID);

            if (currentShopViewID != shopViewID || shopViewID!=placeViewID)
            {
                return "当前网店与广告位不匹配";
            }

            // The log entry is written after the delete whatever the row count, and includes that
            // count.
            int result = advertisementDAL.DelAd(placeID, shopID, tagID);

            //添加日志
            string ip = this.Context.Request.UserHostAddress.Trim();
            string subject = string.Format("AD_Advertisement.ShopID{0}PlaceID{1}tagID{2}", shopID, placeID, tagID);
            advertisementDAL.AddUserLog("删除广告内容 影响行数" + result, int.Parse(this.ServiceBLL.WebSafe.UserLoginCookes.UserID), ip, subject);

            // Success means exactly one row was removed. Zero rows, or more than one, returns the
            // count in the message.
            if (result != 1)
            {
                return "删除错误，影响行数" + result;
            }
            else
                return "True";
        }

        #region 广告组
        /// <summary>
        /// 广告分组
        /// </summary>
        /// <param name="viewID">为空时由程序确定
        /// 否则采用给定值</param>
        /// <returns></returns>
        public DataTable ListGroup(string viewID="")
        {
            // With no viewID given, builds a comma list from the shop's current view, its ad view,
            // its mobile view and that view's ad view. Blank parts and a mobile view of "0" are
            // skipped. For example, view 3, ad view 7, mobile 9 and mobile ad 11 give "3,7,9,11".
            if (string.IsNullOrWhiteSpace(viewID))
            {
                DataTable viewTB = this.ServiceBLL.ShopBLL.ReadView();
                viewID = ReadTableField.GetStringT1Row(viewTB, "ViewID");
                String adViewID = ReadTableField.GetStringT1Row(viewTB, "adViewID");
                if (!string.IsNullOrWhiteSpace(adViewID))
                {
                    viewID = viewID + "," + adViewID;
                }

                DataTable shopTB = this.ServiceBLL.ShopBLL.Read();
                String mobileViewID = ReadTableField.GetStringT1Row(shopTB, "MobileViewID");
                if (!string.IsNullOrWhiteSpace(mobileViewID) && mobileViewID!="0")
                {
                    viewID = viewID + "," + mobileViewID;

                    DataTable viewTB1 = this.ServiceBLL.ViewBLL.Read(mobileViewID);
                    String adViewID1 = ReadTableField.GetStringT1Row(viewTB1, "adViewID");
                    if (!string.IsNullOrWhiteSpace(adViewID1))
                    {
                        viewID = viewID + "," + adViewID1;
                    }
                }
            }
            return advertisementDAL.ListGroup(viewID);
        }

        /// <summary>
        /// 读取广告组信息
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public DataTable ReadGroup(string groupID)
        {
            return advertisementDAL.ReadGroup(groupID);
        }

        /// <summary>
        /// 处理广告组数据
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SaveGroup(ref string GroupID, NameValueCollection values)
        {
            // oldGroupID "0" means create. Any other value is the ID being edited. The GroupID
            // argument is not assigned here.
            if (string.IsNullOrEmpty(values["oldGroupID"]) || string.IsNullOrEmpty(values["GroupID"])
                       ||string.IsNullOrEmpty(values["viewID"])  || string.IsNullOrEmpty(values["GroupName"]))
            {
                return "oldGroupID/GroupID/viewID/GroupName不能为空";
            }
            try
            {
                // A new group is refused if its ID is already taken.
                if ("0" == values["oldGroupID"])
                {
                    //检查记录是否已经存在
                    DataTable tb = advertisementDAL.ReadGroup(values["GroupID"]);
                    if (tb.Rows.Count > 0)
                    {
                        return "广告组编号已经存在,请重新输入值";
                    }
                    //添加新的记录
                    advertisementDAL.InsertGroup(values);
                }
                else
                {
                    string newGroupID = values["GroupID"];
                    string oldGroupID=values["oldGroupID"];
                    // Changing the ID is done as insert new, move places, delete old. The new
                    // group exists before any place is repointed, and the old group is removed
                    // only after its places have moved.
                    if (oldGroupID != newGroupID)
                    {
                        //检查记录是否已经存在
                        DataTable tb = advertisementDAL.ReadGroup(newGroupID);
                        if (tb.Rows.Count > 0)
                        {
                            return "广告组编号已经存在,请重新输入值";
                        }
        
                        //添加新的广告组
                        advertisementDAL.InsertGroup(values);


                        //广告位数据记录调整
                        DataTable tab = advertisementDAL.ListPlace(oldGroupID);
                        foreach (DataRow tr in tab.Rows)
                        {
                            advertisementDAL.UpdatePlaceGroupID(newGroupID, ReadTableField.GetString(tr["PlaceID"]));
                        }
                        advertisementDAL.DelGroup(oldGroupID);
                    }
                    else
                    {
                       //修改某种类型广告组参数
                        advertisementDAL.UpdateGroup(values);
                    }
                }

                return "True";
            }
            catch (Exception ex)
            {
                FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true,true);
                return ex.Message;
            }

        }

        /// <summary>
        /// 删除广告组及相应的广告
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public string DelGroup(string groupID)
        {
            // A blank ID is turned into "0" so the lookups below get a value.
            if (string.IsNullOrWhiteSpace(groupID))
            {
                groupID = "0";
            }

            DataTable tb = advertisementDAL.ListPlace(groupID);
            // A group that still has places is not deleted; the caller must remove those places
            // first.
            if (tb.Rows.Count > 0)
            {
                return "请先删除groupID="+groupID+"广告位";
            }

            int x = advertisementDAL.DelGroup(groupID);
            // Success means exactly one row was deleted. Otherwise the raw count is returned as
            // the string, for example "0".
            if (x != 1)
            {
                return x.ToString();
            }
            return "True";
        }
        #endregion

        #region 广告位和广告
        /// <summary>
        /// 广告位
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public DataTable ListPlace(string groupID)
        {
            return advertisementDAL.ListPlace(groupID);
        }


        /// <summary>
        /// 广告位信息的保存
        /// </summary>
        /// <param name="PlaceID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SavePlace(ref string PlaceID, NameValueCollection values)
        {
            // Same flow as SaveGroup, one level down. oldPlaceID "0" creates a place, and a
            // changed ID creates the new place, moves its ads and then deletes the old place.
            if (string.IsNullOrEmpty(values["oldPlaceID"]) || string.IsNullOrEmpty(values["GroupID"])
                       || string.IsNullOrEmpty(values["PlaceID"]) || string.IsNullOrEmpty(values["PlaceName"]))
            {
                return "oldPlaceID/GroupID/PlaceID/PlaceName不能为空";
            }
            try
            {
                if ("0" == values["oldPlaceID"])
                {
                    //检查记录是否已经存在
                    DataTable tb = advertisementDAL.ReadPlace(values["PlaceID"]);
                    if (tb.Rows.Count > 0)
                    {
                        return "广告位编号已经存在,请重新输入值";
                    }
                    //添加新的记录
                    advertisementDAL.InsertPlace(values);
                }
                else
                {
                    string newPlaceID = values["PlaceID"];
                    string oldPlaceID = values["oldPlaceID"];
                    // The ads are repointed by ADID before the old place row is deleted.
                    if (oldPlaceID != newPlaceID)
                    {
                        //检查记录是否已经存在
                        DataTable tb = advertisementDAL.ReadPlace(newPlaceID);
                        if (tb.Rows.Count > 0)
                        {
                            return "广告位编号已经存在,请重新输入值";
                        }

                        //添加广告位
                        advertisementDAL.InsertPlace(values);

                        //更新对应广告内容
                        DataTable tab = advertisementDAL.ListAd(oldPlaceID);
                        foreach (DataRow tr in tab.Rows)
                        {
                            advertisementDAL.UpdateAdPlaceID(newPlaceID, ReadTableField.GetString(tr["ADID"]));
                        }
                        
                        advertisementDAL.DelPlace(oldPlaceID);
                    }
                    else
                    {
                        //修改某种类型广告广告位参数
                        advertisementDAL.UpdatePlace(values);
                    }
                }

                return "True";
            }
            catch (Exception ex)
            {
                FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true,true);
                return ex.Message;
            }
        }

        /// <summary>
        /// 读入广告位信息
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataTable ReadPlace(int placeID)
        {
            return advertisementDAL.ReadPlace(placeID.ToString());
        }

        /// <summary>
        ///  读入广告位信息
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataTable ReadPlace(string placeID)
        {
            return advertisementDAL.ReadPlace(placeID);
        }

        /// <summary>
        /// 删除广告物及相应的广告内容
        /// </summary>
        /// <param name="PlaceID"></param>
        /// <returns></returns>
        public string DelPlace(string PlaceID)
        {
            if (string.IsNullOrWhiteSpace(PlaceID))
            {
                PlaceID = "0";
            }

            // The place's ads are deleted first, and their count is not checked. Only the place
            // delete decides the result: "True" for exactly one row, otherwise the count.
            advertisementDAL.DelAd(PlaceID);

            int x = advertisementDAL.DelPlace(PlaceID);
            if (x != 1)
            {
                return x.ToString();
            }
            return "True";


        }
        #endregion

        #region 广告组和广告位计数
        /// <summary>
        /// Both counts come back from the data layer as strings.
        /// </summary>
        public string GetGroupCount(string viewID)
        {
            return advertisementDAL.GetGroupCount(viewID);
        }

        public string GetPlaceCount(string groupID)
        {
            return advertisementDAL.GetPlaceCount(groupID);
        }
        #endregion
    }
}
