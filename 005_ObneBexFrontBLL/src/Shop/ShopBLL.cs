/*
 * Shop-scoped data access for developer-account bookings, booking counts and contacts; every
 * method passes this instance's ShopID to ShopDAL. Log keys built by GetUserLogClassID use
 * "s_shop" and "shopid".
 */
using System;
using System.Data;
using Obrobex.DBUtility;
using System.Collections.Specialized;

namespace ObneBex.Front.BLL.Shop
{
    public class ShopBLL : BaseBLL
    {
        public ShopBLL(ServiceBLL _serviceBLL) : base(_serviceBLL) 
        {
            tbName = "s_shop";
            pk = "shopid";
        }

        /// <summary>
        /// 预约开发者账号
        /// </summary>
        /// <param name="bookNV">参数</param>
        /// <returns>True为成功,如果返回其它值记得写上错误日志</returns>
        public string SaveBook(NameValueCollection bookNV)
        {
            // SessionID identifies a booking: if one already exists for it, the booking is
            // updated; otherwise a new one is inserted.
            if (string.IsNullOrEmpty(bookNV["SessionID"]))
            {
                return "SessionID为空";
            }
            else
            {
                // Written into the caller's collection, so any ShopID or BookDate passed in is
                // overwritten.
                bookNV["ShopID"] = ShopID;
                bookNV["BookDate"] = DateTime.Now.ToString();
                string cmdType = "insert";
                if (serviceDAL.ShopDAL.ExistsBook(bookNV["SessionID"]))
                {
                    cmdType = "update";
                }
                serviceDAL.ShopDAL.SaveBook(cmdType, bookNV);
                // Any return value other than the string "True" is an error message for the
                // caller.
                return "True";
            }
        }

        /// <summary>
        /// 预约开发者账号列表
        /// </summary>
        /// <param name="num">获取前几条记录</param>
        /// <returns>预约开发者账号列表</returns>
        public DataTable BookListTop(string num)
        {
            return serviceDAL.ShopDAL.BookListTop(ShopID, num);
        }

        public int GetCount()
        {
            return serviceDAL.ShopDAL.GetCount(ShopID);
        }

        public DataTable ContactList(string CTypeID)
        {
            return serviceDAL.ShopDAL.ContactList(ShopID, CTypeID);
        }
    }
}
