/*
 * Lists, reads and saves guest book entries for the current shop through GuestBookDAL. Save copies
 * the submitted form values, stamps them with the shop, the current time and state "3", and
 * inserts them. Any failure is logged and returned as a message.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

using ObneBex.Front.DAL;
using ObneBex.Front.COM;
using ObneBex.Front.BLL;
using Obrobex.Function;
using Obrobex.DBUtility;

namespace ObneBex.Front.BLL.GuestBook
{
    public class GuestBookBLL : BaseBLL
    {
        public GuestBookBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {

        }

        public DataSet ListPage(string pageSize, string pageIndex, string stateID, string keyWord = "", string tagID = "")
        {
            return serviceDAL.GuestBookDAL.ListPage(pageSize, pageIndex, stateID, keyWord, tagID, this.ShopID);
        }

        public DataTable ListTop(string topNum, string tagID)
        {
            // Same as the three-argument overload with an empty stateID.
            return serviceDAL.GuestBookDAL.ListTop(topNum, tagID, "", this.ShopID);
        }

        public DataTable ListTop(string topNum, string tagID, string stateID)
        {
            return serviceDAL.GuestBookDAL.ListTop(topNum, tagID, stateID, this.ShopID);
        }

        public DataTable NewListTop(string topNum, string tagID)
        {
            return serviceDAL.GuestBookDAL.NewListTop(topNum, tagID, "", this.ShopID);
        }

        public DataTable NewListTop(string topNum, string tagID, string stateID)
        {
            return serviceDAL.GuestBookDAL.NewListTop(topNum, tagID, stateID, this.ShopID);
        }

        public DataTable Read(string gbid)
        {
            return serviceDAL.GuestBookDAL.Read(this.ShopID, gbid);
        }

        public DataSet ReadUpNext(string gbid)
        {
            return serviceDAL.GuestBookDAL.ReadUpNext(this.ShopID, gbid);
        }

        public String Save(NameValueCollection values)
        {
            // Works on a copy, so the fields set below do not change the caller's collection.
            NameValueCollection _vals = new NameValueCollection(values);
            try
            {
                _vals["ShopID"] = this.ShopID;
                _vals["BookDate"] = DateTime.Now.ToString();
                // Any ShopID, BookDate or stateID sent by the caller is overwritten.
                _vals["stateID"] = "3";
                _vals["GBID"] = serviceDAL.GuestBookDAL.Insert(_vals);
                // Success is the literal string "True"; on failure the exception message comes
                // back instead, so the two cases differ only by value.
                return "True";
            }
            catch (Exception ex)
            {
                // The full exception text goes to the error log, and only its message goes to the
                // caller.
                this.AddErrLog(ex.ToString(), "");
                return ex.Message;
            }
        }

    }

}
