/*
 * Wraps the brand data-access object for the current shop so that pages can list, read, save and
 * delete brands. Save and Delete report their outcome as a string: "True" means success, and
 * anything else is a message to show, including the text of any caught exception. Save inserts
 * when the submitted brandID is "0" and updates otherwise. Delete refuses while any cruise is
 * still counted under the brand.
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
    public class BrandBLL : BaseBLL {
        BrandDAL brandDAL = new BrandDAL();

        /// <summary>
        /// 列表
        /// </summary>
        public DataTable List() {
            return brandDAL.List(ShopID);
        }

        /// <summary>
        /// 读取
        /// </summary>
        public DataTable Read(string brandID) {
            return brandDAL.Read(brandID);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public String Save(ref string brandID, NameValueCollection values) {
            // The check reads brandID from the submitted values, not from the ref parameter; the
            // ref parameter is only written, and only on insert.
            if (String.IsNullOrEmpty(values["brandID"])) return "brandID参数不能为";
            try {
                // The values are copied so that the defaults and ShopID added below do not change
                // the caller's collection.
                NameValueCollection nvc = new NameValueCollection(values);
                // A missing or empty OrderID is stored as "0".
                nvc["OrderID"] = String.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                nvc["ShopID"] = this.ShopID;
                // "0" marks a new brand; the ID returned by Insert goes back to the caller through
                // brandID.
                if (nvc["brandID"] == "0") {
                    brandID = brandDAL.Insert(nvc);
                }
                else {
                    brandDAL.Update(nvc);
                }
                return "True";
            }
            catch (Exception ex) {
                return ex.Message;
            }
        }

        /// <summary>
        /// 统计本系列下的游轮总数
        /// </summary>
        public Int32 CountCruise(string catenaID) {
            return brandDAL.CountCruise(catenaID);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="brandID">brandID</param>
        public string Delete(string brandID) {
            if (string.IsNullOrEmpty(brandID)) return "brandIDID不能为空";
            try {
                Int32 i;
                // CountCruise is given the brandID here, so a brand with one or more cruises
                // returns this message and is never deleted.
                if (brandDAL.CountCruise(brandID) > 0) return "请先删除本系列下的游船";
                i = brandDAL.Delete(brandID);
                // Zero affected rows means nothing was deleted, for example when the ID does not
                // exist.
                if (i > 0) return "True";
                return "删除失败";
            }
            catch (Exception ex) {
                return ex.Message;
            }
        }
    }
}
