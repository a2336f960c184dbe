/*
 * Manages tags stored in D_Tag through a single TagDAL: paged and direct lookup, HTML option and
 * checkbox rendering, validated save and delete, and order and depth edits. The constructor sets
 * the ServiceBLL used for role checks and for the logged-in user, plus the tbName and pk values
 * that every AddUserLog call records. Writes keep derived data in step: Save and Delete refresh a
 * stored child count with SetChildCount, and Save also rebuilds the top-tag cache and then the
 * sub-tag links. Mutating methods return "True" on success and a message string otherwise; Save
 * and Delete turn exceptions into their message.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Net;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using Obrobex.Function;
using ObneBex.SYS.DAL.Tag;
using ObneBex.SYS.DAL;

namespace ObneBex.SYS.BLL.Tag
{
    //标签
    public class TagBLL : BaseBLL
    {
        private TagDAL tagDAL = ClassFactory.GetTagDAL();

        /// <summary>
        /// A ServiceBLL must be supplied, because Save and Delete read the current user and roles
        /// from ServiceBLL.WebSafe.
        /// </summary>
        public TagBLL(ServiceBLL serviceBLL)
        {
            this.ServiceBLL = serviceBLL;
            tbName = "D_Tag";
            pk = "TagID";
        }

        /// <summary>
        /// 读出分页表(分类ID[指定ID下的列表]，每页条数,页数,关键字)
        /// </summary>
        /// <param name="tfID"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public DataSet ListPage(string topTagID, string pageSize, string pageIndex,
            string tfID, string keyWord, string Order)
        {
            return tagDAL.ListPage(topTagID, pageSize, pageIndex, tfID, keyWord,Order);
        }

        /// <summary>
        /// 读出所有tag
        /// </summary>
        /// <returns></returns>
        public DataTable ListAll()
        {
            return tagDAL.ListAll();
        }

        /// <summary>
        /// 计算父TAG的子分类
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public int GetChildCount(string tagID)
        {
            return tagDAL.GetChildCount(tagID);
        }
        /// <summary>
        /// 计算父TAG的下分类
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public int GetSubTagCount(string tagID)
        {
            return tagDAL.GetSubTagCount(tagID);
        }

        /// <summary>
        /// 取得标签类型的下拉菜单
        /// </summary>
        /// <param name="selectid"></param>
        /// <returns></returns>
        public string CreateTagFlagOption(int selectid)
        {
            // Flags are sorted by OrderID ascending through DataTable.Select before
            // WebUI.GetOption renders them, with TFID as the value and TFName as the text.
            return WebUI.GetOption(selectid.ToString(),
                "TFID",
                "TFName",
                (DataRow[])tagDAL.Flag.List().Select(null, "OrderID asc"));
        }

        /// <summary>
        /// 读出Option格式用于select的表式如[<option value="1" >内容</option>内容]
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns> 
        public string GetTagOption(string tagID)
        {
            // An empty ID or "0" yields no options.
            if (string.IsNullOrEmpty(tagID) || "0" == tagID)
                return "";
            StringBuilder strB = new StringBuilder();
            // Read loads the given tag itself, so the result holds that tag's own option rather
            // than its children.
            DataTable tagTable = Read(tagID);
            foreach (DataRow dr in tagTable.Rows)
            {
                strB.AppendFormat("<option value=\"{0}\">{1}</option>",
                    dr["tagID"],
                    dr["tagName"]);
            }
            return strB.ToString();
        }

        /// <summary>
        /// 取得标签类型名称
        /// </summary>
        /// <param name="TFID"></param>
        /// <returns></returns> 
        public string GetTFName(string TFID)
        {
            return tagDAL.Flag.GetFlagName(TFID);
        }

        /// <summary>
        /// 更新及创建
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string TagID, NameValueCollection values)
        {
            // All seven fields must be non-empty. TFID and subTagID are not required at this step.
            if (string.IsNullOrEmpty(values["TagID"])
                || string.IsNullOrEmpty(values["PinYin"])
                || string.IsNullOrEmpty(values["TagName"])
                || string.IsNullOrEmpty(values["TopTagID"])
                || string.IsNullOrEmpty(values["OrderID"])
                || string.IsNullOrEmpty(values["Depth"])
                || string.IsNullOrEmpty(values["ABCIndex"]))
            {
                return "TagID/PinYin/TagName/TopTagID/OrderID/Depth/ABCIndex参数不能为空";
            }

            try
            {
                string log = string.Empty;
                //验证TopTag 是否存在
                if ("0" != values["TopTagID"])
                {
                    if (!tagDAL.ExistTag(values["TopTagID"]))
                    {
                        return string.Format("父tag不存在 ID={0}", values["TopTagID"]);
                    }
                }

                //验证在同一级的PinYin是否重覆
                if ("12" != values["TFID"])//非抵押物类别
                {
                    if (tagDAL.ExistTagByPinYin(values["TagID"], values["PinYin"]))
                    {
                        return "全拼重覆,请在拼音后加数字,以消除重覆";
                    };

                    if (tagDAL.ExistTagByName(values["TagID"], values["tagName"]))
                    {
                        return "名称重覆,请在名称后加数字,以消除重覆";
                    };
                }
                else//抵押物类别
                {
                    if (tagDAL.ExistZDTagByPinYin(values["TagID"], values["topTagID"], values["PinYin"]))
                    {
                        return "全拼在同级重覆,请在拼音后加数字,以消除重覆";
                    };

                    if (tagDAL.ExistZDTagByName(values["TagID"], values["topTagID"], values["tagName"]))
                    {
                        return "名称在同级重覆,请在名称后加数字,以消除重覆";
                    };
                }

                // "0" inserts a new tag, and the new ID comes back through the ref parameter.
                if ("0" == values["TagID"])
                {

                    TagID = tagDAL.Insert(values);
                    // After an insert the parent's child count is recomputed. On update,
                    // SetChildCount is called with the saved tag's own ID instead.
                    tagDAL.SetChildCount(values["TopTagID"]);
                    // The log entry takes the user ID and name from the login cookie held by
                    // ServiceBLL.WebSafe.
                    AddUserLog("添加Tag", tbName, pk, TagID, ServiceBLL.WebSafe.UserLoginCookes.UserID, ServiceBLL.WebSafe.UserLoginCookes.UserName);
                }
                else//更新
                {
                    TagID = tagDAL.Update(values);
                    tagDAL.SetChildCount(TagID);
                    AddUserLog("更新Tag", tbName, pk, TagID, ServiceBLL.WebSafe.UserLoginCookes.UserID, ServiceBLL.WebSafe.UserLoginCookes.UserName);
                }
                //清除缓存
                tagDAL.CSHTopTagIDArray(true);
                //返回True,插入或更新 子Tag
                return tagDAL.UpdateSubTag(TagID, values["subTagID"]);

            }
            catch (Exception ex)
            {
                // Exceptions from validation, saving or the sub-tag update are returned as their
                // message, so callers must treat every string other than "True" as failure.
                return ex.Message;
            }
        }


        /// <summary>
        /// 删除一个tag
        /// </summary>
        /// <param name="TagID"></param>
        /// <returns>True表正确删除，否则为失败
        /// 可返回： 删除失败，请先删除相应的子TAG
        /// </returns>
        public string Delete(string TagID)
        {
            // Role "14" is checked before anything else, so a user without it gets the permission
            // message even when the ID is empty.
            if (!ServiceBLL.WebSafe.UserIsContainRole("14"))
            {
                return "您没有公共信息管理管理权限，不能删除TAG";
            }
            if (string.IsNullOrEmpty(TagID))
            {
                return "TagID为空";
            }
            try
            {
                string log = string.Empty;
                //验证是否有子节点
                if (Convert.ToInt32(tagDAL.GetChildCount(TagID)) > 0)
                {
                    // A tag that still has children is refused, so its children must be deleted
                    // first.
                    return "请先删除相应的子TAG";
                }

                // The row is read before deletion so its topTagID is still available afterwards. A
                // non-numeric TagID makes Convert.ToInt32 throw here, and the exception comes back
                // as its message.
                DataTable dt = tagDAL.Read(Convert.ToInt32(TagID));
                if (tagDAL.Delete(TagID))
                {
                    // topTagID is taken from the first row of the read made before the delete, and
                    // that parent's child count is refreshed.
                    tagDAL.SetChildCount(ReadTableField.GetStringT1Row(dt, "topTagID"));
                    AddUserLog("删除Tag", tbName, pk, TagID);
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

        /// <summary>
        /// 读出单个tag
        /// </summary>
        /// <param name="TagID"></param>
        /// <returns></returns>
        public DataTable Read(string TagID)
        {
            if (string.IsNullOrEmpty(TagID))
            {
                // An empty ID reads tag "0" instead.
                TagID = "0";//默认去读顶级
            }
            return tagDAL.Read(TagID);
        }

        /// <summary>
        /// 读出单个tag的名称
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public string GetTagName(string tagID)
        {
            if (string.IsNullOrEmpty(tagID))
            {
                return "";
            }
            // The name comes from the first row of Read. An empty ID returns "" without a query.
            return ReadTableField.GetStringT1Row(tagDAL.Read(tagID), "TagName");
        }

        /// <summary>
        /// 给出父链
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable TagParents(string tagID)
        {
            return tagDAL.ListParent(tagID);
        }

        /// <summary>
        /// 取得option列表，含两级（自已，子级）
        /// </summary>
        /// <param name="topTagID">上级ID</param>
        /// <param name="selectID">选中</param>
        /// <returns></returns>
        public string GetOptionList(int topTagID, int selectID)
        {
            //读出所有子分类
            StringBuilder strB = new StringBuilder();
            // Lists two levels only: each direct child of topTagID, followed by that child's own
            // children indented with a full-width space. Deeper tags are not listed, and each
            // direct child costs one more ListChild query.
            DataTable dt = ListChild(topTagID.ToString());
            foreach (DataRow dr in dt.Rows)
            {
                // Names pass through WebUtility.HtmlEncode before they are written into the option
                // text.
                if (selectID == ReadTableField.GetInt(dr["tagID"]))
                {
                    //被选择的
                    strB.AppendFormat("<option value=\"{0}\" selected>{1}</option>",
                        dr["tagID"], WebUtility.HtmlEncode(Convert.ToString(dr["tagName"])));
                }
                else
                {
                    strB.AppendFormat("<option value=\"{0}\" >{1}</option>",
                        dr["tagID"], WebUtility.HtmlEncode(Convert.ToString(dr["tagName"])));
                }

                DataTable dtChild = ListChild(ReadTableField.GetString(dr["tagID"]));
                foreach (DataRow child in dtChild.Rows)
                {
                    if (selectID == ReadTableField.GetInt(child["tagID"]))
                    {
                        //被选择的
                        strB.AppendFormat("<option value=\"{0}\" selected>　{1}</option>",
                            child["tagID"], WebUtility.HtmlEncode(Convert.ToString(child["tagName"])));
                    }
                    else
                    {
                        strB.AppendFormat("<option value=\"{0}\" >　{1}</option>",
                         child["tagID"], WebUtility.HtmlEncode(Convert.ToString(child["tagName"])));
                    }
                }
            }

            return strB.ToString();
        }

        /// <summary>
        /// 用于生成checkbox列表
        /// </summary>
        /// <param name="topTagID">指定的父类</param>
        /// <param name="selectTag">选中的值</param>
        /// <param name="name">checkbox 的 name</param>
        /// <returns></returns>
        public string GetCheckboxList(int topTagID, DataTable selectTag, string name)
        {
            StringBuilder strB = new StringBuilder();
            DataTable dt = this.ListChild(topTagID.ToString());
            // Only selected rows whose topTagID equals this parent are used to decide which boxes
            // are checked.
            DataRow[] selDr = selectTag.Select("topTagID=" + topTagID.ToString());
            int orderIDCount = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows with orderID from -99 to -1 are skipped. Rows with orderID 0 or above, or
                // -100 or below, are shown.
                if (ReadTableField.GetInt(dr["orderID"]) >= 0 || ReadTableField.GetInt(dr["orderID"]) <= -100)
                {
                    string chk = "";
                    string ID = dr["tagID"].ToString();
                    foreach (DataRow drC in selDr)
                    {
                        if (ID == drC["tagID"].ToString())
                        {
                            chk = "checked";
                            break;
                        }
                    }
                    // orderIDCount tracks the hundred-band below -100 that has most recently
                    // started a new line.
                    int orderID = ReadTableField.GetInt(dr["orderID"]);
                    // A row starts a new line when its orderID falls in the next band. With
                    // orderIDCount 0 the band is -199 to -100; after a break orderIDCount is -100
                    // and the next band is -299 to -200. For orderIDs 5, 3, -150, -160, -250: 5
                    // and 3 share the first line, -150 adds a <br />, -160 does not, and -250 adds
                    // another. A row two bands further down (for example -350 while orderIDCount
                    // is -100) adds no break.
                    if ((-100 - 100) + orderIDCount < orderID && orderID <= (-100 + orderIDCount))
                    {
                        strB.Append("<br />");
                        orderIDCount += -100;
                    }
                    // The format slots are {0} the tag ID, {1} the tag name, {2} the checkbox name
                    // (also the id prefix, so each label targets its own box) and {3} "checked" or
                    // empty.
                    strB.AppendFormat(" <input type=\"checkbox\" value=\"{0}\" name=\"{2}\" id=\"{2}{0}\" {3} /><label for=\"{2}{0}\" >{1}</label> ", ID, dr["tagName"], name, chk);
                }
            }
            return strB.ToString();
        }


        public string GetSubCheckboxList(int topTagID, DataTable selectTag, string name)
        {
            StringBuilder strB = new StringBuilder();
            // Unlike GetCheckboxList, this reads ListSubChild, matches against every row of
            // selectTag with no topTagID filter, and applies no orderID rules.
            DataTable dt = tagDAL.ListSubChild(topTagID.ToString());
            foreach (DataRow dr in dt.Rows)
            {
                string chk = "";
                string ID = dr["tagID"].ToString();
                foreach (DataRow drC in selectTag.Rows)
                {
                    if (ID == drC["tagID"].ToString())
                    {
                        chk = "checked";
                        break;
                    }
                }
                strB.AppendFormat(" <input type=\"checkbox\" value=\"{0}\" name=\"{2}\" id=\"{2}{0}\" {3} /><label for=\"{2}{0}\" >{1}</label> ", ID, dr["tagName"], name, chk);
            }
            return strB.ToString();
        }

        /// <summary>
        /// 返回topTagID下的子类
        /// </summary>
        /// <returns></returns>
        public DataTable ListChild(string topTagID)
        {
            // Delegates to the same data-layer query as the keyword overload, with an empty
            // keyword.
            return tagDAL.ListChild(topTagID, "");
        }
        /// <summary>
        /// 返回topTagID下的子类+模糊查询
        /// </summary>
        /// <returns></returns>
        public DataTable ListChild(string topTagID, string keyword)
        {
            return tagDAL.ListChild(topTagID, keyword);
        }

        /// <summary>
        /// 返回子位置json
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public string GetSubChildJson(string tagID)
        {
            DataTable dt = tagDAL.ListSubChild(tagID);
            // Only the tagid and tagname columns are written to the JSON.
            string[] fields = { "tagid", "tagname" };
            return WebUI.ToJson(dt.Select(), fields);
        }
        public DataTable ListSubChild(string tagID)
        {
            return tagDAL.ListSubChild(tagID);
        }


        #region 更新排序

        /// <summary>
        /// 设置标签排序ID
        /// </summary>
        /// <param name="nv"></param>
        /// <returns></returns>
        public string UpdateOrderID(NameValueCollection nv)
        {
            // int.Parse below is outside any try, so a non-numeric TagID or OrderID throws to the
            // caller instead of returning a message.
            if (string.IsNullOrEmpty(nv["TagID"]) || string.IsNullOrEmpty(nv["OrderID"]))
            {
                return "TagID/OrderID 为空";
            }
            int n = tagDAL.SetOrderID(int.Parse(nv["TagID"]), int.Parse(nv["OrderID"]));
            // Success requires exactly one affected row. Zero or several rows are reported as
            // "影响行数：n", and nothing is logged.
            if (n == 1)
            {
                AddUserLog("设置排序ID", tbName, pk, nv["TagID"]);
                return "True";
            }
            else
            {
                return "影响行数：" + n;
            }
        }
        /// <summary>
        /// 设置标签权重 depth
        /// </summary>
        /// <param name="nv"></param>
        /// <returns></returns>
        public string UpdateDepth(NameValueCollection nv)
        {
            if (string.IsNullOrEmpty(nv["TagID"]) || string.IsNullOrEmpty(nv["Depth"]))
            {
                return "TagID/Depth 为空";
            }
            // Follows the same rules as UpdateOrderID: int.Parse outside any try, exactly one row
            // for success, and a log entry only on success.
            int n = tagDAL.SetDepth(int.Parse(nv["TagID"]), int.Parse(nv["Depth"]));
            if (n == 1)
            {
                AddUserLog("设置权重号", tbName, pk, nv["TagID"]);
                return "True";
            }
            else
            {
                return "影响行数：" + n;
            }
        }
        #endregion

    }//@
}
