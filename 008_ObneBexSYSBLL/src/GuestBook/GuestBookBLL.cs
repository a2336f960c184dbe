/*
 * Handles guest-book messages: paged listing, state names and dropdowns, reading, updating and
 * deleting, all through the GuestBookDAL from ClassFactory. Write methods return
 * Boolean.TrueString on success and a message otherwise. A successful delete also records a
 * statistic through ServiceBLL.AnalysisBLL, so Delete relies on ServiceBLL being set on this
 * instance.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.GuestBook;
using ObneBex.SYS.DAL;
using ObneBex.SYS.Config;
using Obrobex.Function;
using Obrobex.DBUtility;

namespace ObneBex.SYS.BLL.GuestBook
{
    /// <summary>
    /// 留言逻辑
    /// </summary>
    public class GuestBookBLL : BaseBLL
    {
        private ObneBex.SYS.DAL.GuestBook.GuestBookDAL guestBookDAL = ClassFactory.GetGuestBookDAL();

        /// <summary>
        /// 查询分页留言
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string stateID, string keyWord, string tagID)
        {
            // Uses the ShopID inherited from BaseBLL; the overload below lets the caller pass
            // another shop.
            return guestBookDAL.ListPage(ShopID,pageSize, pageIndex, stateID, keyWord, tagID);
        }

        /// <summary>
        /// The ShopID parameter hides the inherited property, so the caller's value is what reaches
        /// the DAL.
        /// </summary>
        public DataSet ListPage(string ShopID, string pageSize, string pageIndex, string stateID, string keyWord, string tagID)
        {
            return guestBookDAL.ListPage(ShopID,pageSize, pageIndex, stateID, keyWord, tagID);
        }

        /// <summary>
        /// 获得状态名
        /// </summary>
        public string GetStateName(string stateID)
        {
            if (string.IsNullOrEmpty(stateID))
            {
                return "";
            }
            return guestBookDAL.State.GetStateName(stateID);
        }

        /// <summary>
        /// 状态下拉菜单
        /// </summary>
        public string GetStateOption(string selectedID)
        {
            // An empty selection falls back to "0" before the state option list is built.
            if (string.IsNullOrEmpty(selectedID))
            {
                selectedID = "0";
            }
            return Obrobex.Function.WebUI.GetOption(selectedID, "StateID", "StateName", guestBookDAL.State.List());
        }

        /// <summary>
        /// 删除
        /// </summary>
        public string Delete(string gbID)
        {
            if (string.IsNullOrEmpty(gbID))
            {
                return "留言gbID不能为空";
            }
            else
            {
                try
                {
                    // The statistic is saved only after the DAL reports that the delete succeeded,
                    // and it uses fixed type and category codes.
                    if (guestBookDAL.Delete(gbID))
                    {
                        //保存统计
                        this.ServiceBLL.AnalysisBLL.Save("sc", "ly");
                        return Boolean.TrueString;
                    }
                    else
                    {
                        return "删除留言失败";
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text, including the stack, is written to the error log
                    // before the short message is returned.
                    FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true, true);
                    return ex.Message;
                }
            }

        }
        /// <summary>
        /// 保存
        /// </summary>
        public string Save(NameValueCollection values)
        {

            if (string.IsNullOrEmpty(values["gbID"]))
            {
                return "gbID参数不能为";
            }
            else
            {
                try
                {
                    // Save only updates existing messages; more than zero affected rows means
                    // success.
                    if (this.guestBookDAL.Update(values) > 0)
                    {
                        return Boolean.TrueString;
                    }
                    else
                    {
                        return "更新留言失败";
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// 读取
        /// </summary>
        public DataTable Read(string gbID)
        {

            // Returns the DAL's table for that id, with no check on an empty gbID.
            return guestBookDAL.Read(gbID);

           
        }
    }
}
