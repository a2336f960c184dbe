/*
 * Business logic for shops (sub-sites): a paged list, reading a shop's settings, deriving its
 * name, URL type, view ID and view, and saving a shop. Most reads go through shopDAL.Read with an
 * integer ID, while ReadShop reads from the database. Save clears the static "S_Shop" table
 * through ItemBLL after an insert or update.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using Obrobex.DBUtility;
using ObneBex.SYS.DAL.Shop;

namespace ObneBex.SYS.BLL.Shop
{
    /// <summary>
    /// 分站(网店)
    /// </summary>
    public class ShopBLL : BaseBLL
    {
        private ShopDAL shopDAL = ClassFactory.GetShopDAL();

        public ShopBLL(ServiceBLL serviceBLL)
        {
            this.tbName = "S_Shop";
            this.pk = "ShopID";
            this.ServiceBLL = serviceBLL;
        }

        /// <summary>
        /// 分站列表(带分页)
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex)
        {
            return shopDAL.ListPage(pageSize, pageIndex);
        }

        /// <summary>
        /// 当前分站的配置(缓存)
        /// </summary>
        public DataTable Read()
        {
            // Uses the current shop's ShopID inherited from BaseBLL.
            return Read(ShopID);
        }

        /// <summary>
        /// 读取分站配置(缓存)
        /// </summary>
        public DataTable Read(string shopID)
        {
            // The string ID is converted with ReadTableField.GetInt before the DAL call.
            return shopDAL.Read(ReadTableField.GetInt(shopID));
        }

        /// <summary>
        /// 从数据库读取分站
        /// </summary>
        public DataTable ReadShop(string shopID)
        {
            return shopDAL.ReadShop(shopID);
        }

        /// <summary>
        /// 分站名称
        /// </summary>
        public string GetShopName(string shopID)
        {
            // Takes ShopName from the first row of the shop's table.
            return ReadTableField.GetStringT1Row(Read(shopID), "ShopName");
        }

        /// <summary>
        /// 当前分站的网址类型
        /// </summary>
        public int GetUrlTypeID()
        {
            // ArticleBLL.Save stamps this value onto each article as UrlTypeID.
            return ReadTableField.GetIntT1Row(Read(), "UrlTypeID");
        }

        /// <summary>
        /// 分站的模板ID
        /// </summary>
        public int GetViewID(int shopID)
        {
            // Reads ViewID through the same shopDAL.Read used by Read(shopID).
            return ReadTableField.GetIntT1Row(shopDAL.Read(shopID), "ViewID");
        }

        /// <summary>
        /// 当前分站的模板
        /// </summary>
        public DataTable ReadView()
        {
            // The chain runs: current ShopID to int, then the shop's ViewID, then that view's row
            // from shopDAL.View.
            return shopDAL.View.Read(GetViewID(ReadTableField.GetInt(ShopID)).ToString());
        }

        /// <summary>
        /// 保存分站 ShopID=0时新建
        /// </summary>
        public string Save(NameValueCollection values)
        {
            // A ShopID of "0" selects an insert. A missing ShopID or ShopName returns a message
            // before any database call.
            if (string.IsNullOrEmpty(values["ShopID"]) || string.IsNullOrEmpty(values["ShopName"]))
            {
                return "ShopID/ShopName参数不能为空";
            }
            try
            {
                NameValueCollection nv = new NameValueCollection(values);
                nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                string shopID;
                if ("0" == values["ShopID"])
                {
                    shopID = shopDAL.Insert(nv);
                    // The log entry carries the shop name and the ID returned by the DAL.
                    AddUserLog("添加分站" + values["ShopName"], tbName, pk, shopID);
                }
                else
                {
                    shopID = shopDAL.Update(nv);
                    AddUserLog("修改分站" + values["ShopName"], tbName, pk, shopID);
                }
                //清除缓存
                ServiceBLL.ItemBLL.ClearStaticTable("S_Shop");
                // If the DAL call throws, the catch returns first, so the static table is cleared
                // only after a successful write.
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
