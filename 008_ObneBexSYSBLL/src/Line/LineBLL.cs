/*
 * Handles the business rules for tour lines on top of LineDAL: filtered paged listings, saving and
 * deleting lines, per-day price calendars, pictures, journey pictures, comments and quality
 * scores. Most write methods take request values as a NameValueCollection, check the required
 * keys, call the data layer and return the string "True" on success or a message (sometimes a
 * count or the new ID). Successful writes add a user-log entry keyed by tbName and pk, which the
 * constructor sets. Saving a line or adding a picture starts a background thread that recomputes
 * the line's score. ShopID and ServiceBLL come from the base class and the caller and decide shop
 * filtering, permissions and links to sibling services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;
using Obrobex.Function;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Line;
using ObneBex.SYS.DAL.Tag;
using ObneBex.SYS.Config;
using System.Threading;

namespace ObneBex.SYS.BLL.Line
{
    /// <summary>
    /// Uses tbName, pk, ShopID, ServiceBLL and AddUserLog inherited from BaseBLL; all data access
    /// goes through the two DAL instances below.
    /// </summary>
    public class LineBLL : BaseBLL
    {
        /// <summary>
        /// Each LineBLL instance gets its own line data-access object from the factory; nearly
        /// every method here delegates to it.
        /// </summary>
        LineDAL lineDAL = ClassFactory.GetLineDAL();
        /// <summary>
        /// Used only by Save, to expand picked sights into related tags and to map tag IDs to their
        /// top-level tags.
        /// </summary>
        TagDAL tagDAL = ClassFactory.GetTagDAL();
        #region 构造函数
        /// <summary>
        /// tbName and pk set here are what every AddUserLog call in this class passes, so the audit
        /// log records entries against L_Line/lineID.
        /// </summary>
        public LineBLL(ServiceBLL _serviceBLL)
        {
            this.tbName = "L_Line";
            this.pk = "lineID";
            this.ServiceBLL = _serviceBLL;
        }
        #endregion


        #region 线路列表
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <returns>数据集{总记录数}</returns>
        public DataSet ListPage(ref string h1, string pageSize, string pageIndex, string cityID, string stateID, string isTour,string isChina, string keyWord,
            string tagID, string suppliersID, string days, string orderby, string shopID = null,
            string startDate = null, string endDate = null)
        {
            // A blank shopID falls back to the current shop, so callers that omit it only see
            // their own shop's lines unless the current shop is "1".
            if (string.IsNullOrWhiteSpace(shopID))
            {
                shopID = this.ShopID;
            }
            PaginationSqlParameterModel sqlPara = new PaginationSqlParameterModel();
            // A left join keeps lines with no main tag; for them mainTagName comes back null
            // instead of the row being dropped.
            sqlPara.TableName = "L_Line l left join D_Tag mt on mt.tagID = l.mainTagID";
            sqlPara.PrimaryKeyField = "";
            // Each returned row also carries correlated subquery values: its latest departure date
            // from L_DatePrice and counts of comments with IsPraise 1, IsPraise -1, a non-null
            // remark, and all comments.
            sqlPara.ReturnFieldLists = "l.LineID,l.LTitle,l.title,l.keywords,l.description,l.IsTour,l.PicUrl,l.DefaultPrice,l.[ExtPrice],l.[DaysOrderID],l.[AddTime],l.[StateID],l.[UpDateTime],l.[UpDateUserName],l.[Subhead],l.[SimpleJourney],l.[UserName],l.[IsSpecials],l.[CityID],l.[ShopID],l.[UrlTypeID],l.ztTagIDs,l.jtTagIDs,l.sxTagIDs,l.Subhead2,l.mainTagID,l.LineScore,mt.TagName mainTagName,(select max(GoOffDate) from L_DatePrice where LineID=l.LineID) maxGoOffDate,l.SELRABEXProductID,l.days,(select count(1) from L_Comment as com where com.LineID=l.LineID and com.IsPraise=1) as zan,(select count(1) from L_Comment as com where com.LineID=l.LineID and com.IsPraise=-1) as cai,(select count(1) from L_Comment as com where com.LineID=l.LineID and com.remark is not null) as pinglun,(select count(1) from L_Comment as com where com.LineID=l.LineID) as comment";
            // Default order; a valid orderby argument is prepended later, so LineID desc always
            // stays as the final tie-breaker.
            sqlPara.SortFieldLists = "l.LineID desc";
            sqlPara.PageSize = pageSize;
            sqlPara.PageIndex = pageIndex;
            sqlPara.IsTotalPage = "";
            StringBuilder sbWhere = new StringBuilder();
            StringBuilder sbH1 = new StringBuilder();
            // Starting with an always-true term lets every later filter be appended as " and ..."
            // without tracking whether it is the first.
            sbWhere.Append("(1=1)");
            if (!string.IsNullOrEmpty(shopID))
            {
                // Shop "1" adds no shop clause at all, so it lists lines from every shop.
                if ("1" != shopID)
                {
                    if (StringOP.ExecuteRegIsMatch(shopID, @"^\d+$"))
                    {
                        sbWhere.AppendFormat(" and l.shopID={0} ", shopID);
                        sbH1.AppendFormat(" 网站名称：{0}", ServiceBLL.ShopBLL.GetShopName(shopID));
                    }
                    else
                    {
                        // A shopID that is not all digits adds an always-false term, so the page
                        // comes back empty rather than unfiltered.
                        sbWhere.Append(" and (1=0) ");
                    }
                }
            }
            // Either bound alone is enough; the line is kept if any one of its L_DatePrice rows
            // falls inside the given bounds.
            if (!string.IsNullOrWhiteSpace(startDate) || !string.IsNullOrWhiteSpace(endDate))
            {
                sbWhere.AppendFormat(" and l.lineID in(select lineID from L_DatePrice where 1=1 ");
                if (!string.IsNullOrWhiteSpace(startDate))
                {
                    // Single quotes are doubled because the date is placed inside a quoted SQL
                    // literal.
                    sbWhere.AppendFormat(" and GoOffDate>='{0}'  ", startDate.Replace("'", "''"));
                }
                if (!string.IsNullOrWhiteSpace(endDate))
                {
                    sbWhere.AppendFormat(" and GoOffDate<='{0}'  ", endDate.Replace("'", "''"));
                }
                sbWhere.AppendFormat(" ) ");

                // With only one bound given, the caption still shows the separator with the other
                // side blank.
                sbH1.AppendFormat(" 出发日期：{0}", startDate + "至" + endDate);
            }
            if (!string.IsNullOrEmpty(cityID))
            {
                if (StringOP.ExecuteRegIsMatch(cityID, @"^\d+$"))
                {
                    sbWhere.AppendFormat(" and l.cityID={0} ", cityID);
                    sbH1.AppendFormat(" 出发城市：{0}", ServiceBLL.TagBLL.GetTagName(cityID));
                }
                else
                {
                    sbWhere.Append(" and (1=0) ");
                }
            }
            if (!string.IsNullOrEmpty(stateID))
            {
                // "all" adds no state filter, "tejia" keeps special-offer lines outside state 6,
                // and a numeric value keeps exactly that state; anything else empties the result.
                switch (stateID)
                {
                    case "all":
                        break;
                    case "tejia":
                        sbWhere.AppendFormat(" and (l.[IsSpecials]=1) and (l.[StateID]<>6)");
                        sbH1.Append(" 特价产品");
                        break;
                    default:
                        if (StringOP.ExecuteRegIsMatch(stateID, @"^\d+$"))
                        {
                            sbWhere.AppendFormat(" and (l.[StateID]={0})", stateID);
                            sbH1.AppendFormat(" 状态：{0}", lineDAL.State.GetStateName(stateID));
                        }
                        else
                        {
                            sbWhere.Append(" and (1=0)");
                        }
                        break;
                }
            }
            else
            {
                // With no stateID at all, lines in state 6 are hidden; passing "all" is the only
                // way to include them without naming a state.
                sbWhere.AppendFormat(" and (l.[StateID]<>6)");
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Quotes are stripped and the text lower-cased before the pattern checks, so every
                // later comparison below sees lower-case input.
                keyWord = keyWord.Replace("'", "");
                keyWord = keyWord.ToLower();
                // A purely numeric keyword is treated as a line ID and matches at most that one
                // line, not a text search.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    sbWhere.AppendFormat(" and (l.[LineID]={0})", keyWord);
                    sbH1.AppendFormat(" 线路ID：{0}", keyWord);
                }
                else if (StringOP.ExecuteRegIsMatch(keyWord, @"^(d|D)(:|：)\d+[\,\d]*\d*$"))
                {
                    // Strips a "d:" prefix (ASCII or full-width colon); "d:3" becomes days=3,
                    // "d:6" becomes days>=6 and "d:2,3" becomes days in(2,3).
                    keyWord = StringOP.ExecuteRegReplace(keyWord, @"^(d|D)(:|：)", "");
                    if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                    {
                        // The value "6" alone is the open-ended bucket, using >= instead of an
                        // exact day count.
                        if (keyWord == "6")
                        {
                            sbWhere.AppendFormat(" and (l.[days]>={0})", keyWord);
                            sbH1.Append(" 5日游以上");
                        }
                        else
                        {
                            sbWhere.AppendFormat(" and (l.[days]={0})", keyWord);
                            sbH1.AppendFormat(" {0}日游", keyWord);
                        }
                    }
                    else if (StringOP.ExecuteRegIsMatch(keyWord, @"^[\,\d]+$"))
                    {
                        sbWhere.AppendFormat(" and (l.[days] in({0}))", keyWord);
                        sbH1.AppendFormat(" {0}日游", keyWord);
                    }
                }
                else if (keyWord == "nopic")
                {
                    // The bare keyword "nopic" behaves the same as the "?:nopic" command below.
                    sbWhere.Append(" and (l.[PicUrl] is null or l.[PicUrl]='')");
                    sbH1.Append(" 未上传首图");
                }
                else if (StringOP.ExecuteRegIsMatch(keyWord, @"^(\?|？)(:|：)\w+$"))
                {
                    // After the "?:" prefix is removed the remainder picks a missing-data check;
                    // an unknown word matches no case and adds no filter, so the list is returned
                    // unfiltered by keyword.
                    keyWord = StringOP.ExecuteRegReplace(keyWord, @"^(\?|？)(:|：)", "");
                    switch (keyWord)
                    {
                        case "nopic":
                            sbWhere.Append(" and (l.[PicUrl] is null or l.[PicUrl]='')");
                            sbH1.Append(" 未上传首图");
                            break;
                        case "nofujiaxieyi":
                            sbWhere.Append(" and (l.[Additional] is null )");
                            sbH1.Append(" 没有附加协议");
                            break;
                        case "notag":
                            sbWhere.Append(" and (l.lineid not in(select lineid from [L_LToT] t))");
                            sbH1.Append(" 未选择景点等");
                            break;
                        case "nosuppliers":
                            sbWhere.Append(" and (l.lineid not in(select lineid from [L_SToL] t))");
                            sbH1.Append(" 未选择供应商");
                            break;
                        case "fubiaoti1":
                            sbWhere.Append(" and (l.Subhead is null or l.Subhead='')");
                            sbH1.Append(" 未编写副标题1");
                            break;
                        case "fubiaoti2":
                            sbWhere.Append(" and (l.Subhead2 is null)");
                            sbH1.Append(" 未编写副标题2");
                            break;
                        case "tese":
                            sbWhere.Append(" and (l.description is null)");
                            sbH1.Append(" 未编写线路特色");
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Any other keyword is searched as a substring across the title, keyword,
                    // description, subtitle, owner, remark and editor columns, matching if any one
                    // contains it.
                    sbWhere.AppendFormat(" and (l.[LTitle] like '%{0}%' or l.[title] like '%{0}%' or l.[keywords] like '%{0}%' or l.[description] like '%{0}%' or l.[Subhead] like '%{0}%' or l.[UserName] like '%{0}%'  or l.[MyRemark] like '%{0}%' or l.[Subhead2] like '%{0}%' or l.[Subhead] like '%{0}%' or l.[UserName] like '%{0}%' or l.[UpDateUserName] like '%{0}%')", keyWord);
                    // The caption is meant for HTML output, so the raw keyword is HTML-encoded
                    // before it goes into h1.
                    sbH1.AppendFormat(" 关键字：{0}", System.Net.WebUtility.HtmlEncode(keyWord));
                }
            }
            if (!string.IsNullOrEmpty(tagID))
            {
                // The tag-link table is added as a comma join, and the next line's condition makes
                // it an inner join, which also exposes each link's OrderID, MainOrderID and TagID
                // columns.
                sqlPara.TableName = sqlPara.TableName + ",[L_LToT] t";
                sqlPara.ReturnFieldLists = sqlPara.ReturnFieldLists + ",t.OrderID,t.MainOrderID,t.TagID";
                sbWhere.Append(" and (l.LineID=t.LineID)");
                if (StringOP.ExecuteRegIsMatch(tagID, @"^\d+$"))
                {
                    // A single tag keeps lines linked to that tag; the returned rows carry that
                    // link's order columns for sorting within the tag.
                    sbWhere.AppendFormat(" and (t.[TagID]={0})", tagID);
                    sbH1.AppendFormat(" 排序：{0}", ServiceBLL.TagBLL.GetTagName(tagID));
                }
                else if (StringOP.ExecuteRegIsMatch(tagID, @"^[\,\d]+$"))
                {
                    string[] ary = tagID.Split(',');
                    // For a list such as "12,34,56" the first ID (12) selects which link row
                    // supplies the order columns.
                    sbWhere.AppendFormat(" and (t.[TagID]={0})", ary[0]);

                    // The rest of the list ("34,56") must also appear among the line's tags, using
                    // the text after the first comma; lines qualify if they have any one of those.
                    sbWhere.AppendFormat(" and (l.LineID in(select lineID from L_LToT where TagID in({0})))", tagID.Substring(tagID.IndexOf(',') + 1));

                    string str = "";
                    for (int i = 0; i < ary.Length; i++)
                    {
                        // The caption lists the names of all IDs, including the first, joined by
                        // commas with the trailing comma trimmed.
                        str = str + ServiceBLL.TagBLL.GetTagName(ary[i]) + ",";
                    }
                    sbH1.AppendFormat(" 排序：{0} 类别：{1} ", ServiceBLL.TagBLL.GetTagName(ary[0]), str.Trim(','));
                }
            }
            if (!string.IsNullOrEmpty(days))
            {
                // days accepts a single count, a comma list, or one comparison such as ">= 3" or
                // "between 2 and 5"; any other form empties the result.
                if (StringOP.ExecuteRegIsMatch(days, @"^\d+$"))
                {
                    sbWhere.AppendFormat(" and (l.[days]={0})", days);
                    sbH1.AppendFormat(" {0}日游", days);
                }
                else if (StringOP.ExecuteRegIsMatch(days, @"^[\,\d]+$"))
                {
                    sbWhere.AppendFormat(" and (l.[days] in({0}))", days);
                    sbH1.AppendFormat(" {0}日游", days);
                }
                else if (Regex.IsMatch(days.Trim(), @"^(>=|<=|<>|>|<|=)\s*\d+$|^between\s+\d+\s+and\s+\d+$", RegexOptions.IgnoreCase))
                {
                    // Only text that passed the comparison pattern reaches this point, so the
                    // operator and number are inserted as written.
                    sbWhere.AppendFormat(" and (l.[days] {0})", days);
                    sbH1.AppendFormat(" {0}日游", days);
                }
                else
                {
                    sbWhere.Append(" and (1=0)");
                }
            }
            if (!string.IsNullOrEmpty(suppliersID))
            {
                // Supplier IDs may be one ID or a comma list; a line matches if it is linked to
                // any of them through L_SToL.
                if (StringOP.ExecuteRegIsMatch(suppliersID, @"^[\,\d]+$"))
                {
                    sbWhere.AppendFormat(" and l.LineID in(select LineID from [L_SToL] s where  s.SID in({0}))", suppliersID);
                    // The supplier name is not looked up here; the caption emits an empty span
                    // plus a script call that fills in the name on the page, using the ID list in
                    // the element ID.
                    sbH1.AppendFormat(" 供应商：<span id=\"sup{1}_{0}\"></span><script type=\"text/javascript\">tobjectAPI.GetName('sup{1}_{0}','{0}')</script>", suppliersID, "gys");
                }
                else
                {
                    sbWhere.Append(" and (1=0)");
                }
            }
            // orderby is used only if it is a comma list of column names, each optionally followed
            // by asc or desc; anything else is ignored and the default order applies.
            if (!string.IsNullOrEmpty(orderby) && Regex.IsMatch(orderby.Trim(), @"^[\w\.\[\]]+(\s+(asc|desc))?(\s*,\s*[\w\.\[\]]+(\s+(asc|desc))?)*$", RegexOptions.IgnoreCase))
            {
                // Example: orderby "l.days asc" yields "l.days asc,l.LineID desc".
                sqlPara.SortFieldLists = string.Format("{0},{1}", orderby, sqlPara.SortFieldLists);
            }
            sqlPara.WhereClause = sbWhere.ToString();
            // h1 returns a readable summary of all the filters applied, built in the same order as
            // the WHERE clause.
            h1 = sbH1.ToString();
            // The data layer runs the paged query; the result set also holds the total record
            // count, as the summary above states.
            return lineDAL.PaginationReadTable(sqlPara);
        }

        /// <summary>
        /// 获取线路状态名
        /// </summary>
        /// <param name="stateID"></param>
        /// <returns></returns>
        public string GetStateName(string stateID)
        {
            // Blank input returns an empty string without touching the data layer.
            if (string.IsNullOrEmpty(stateID))
            {
                return "";
            }
            string str = lineDAL.State.GetStateName(stateID);
            // States "2" and "5" are wrapped in red and green spans; every other state name is
            // returned as plain text.
            switch (stateID)
            {
                case "2":
                    str = "<span style='color:red'>" + str + "</span>";
                    break;
                case "5":
                    str = "<span style='color:Green'>" + str + "</span>";
                    break;
            }
            return str;
        }

        public string GetStateOption(string selectedID)
        {
            // With nothing selected, "0" is passed as the selected value, so only an option with
            // value 0 would be marked selected.
            if (string.IsNullOrEmpty(selectedID))
            {
                selectedID = "0";
            }
            return WebUI.GetOption(selectedID, "StateID", "StateName", lineDAL.State.List());
        }
        public string GetShowViewOption(string selectedID)
        {
            // Same fallback as GetStateOption, but the options come from the show-view list.
            if (string.IsNullOrEmpty(selectedID))
            {
                selectedID = "0";
            }
            return WebUI.GetOption(selectedID, "ShowView", "ViewName", lineDAL.ListShowView());
        }

        /// <summary>
        /// 获取顶级系统tagName组
        /// </summary>
        /// <param name="tagIDs">tagID组</param>
        /// <returns></returns>
        public string GetTagNames(object tagIDs)
        {
            // Accepts a raw DataRow value such as a comma-separated ID column; null or empty gives
            // an empty string.
            string str = ReadTableField.GetString(tagIDs);
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            // Each ID is looked up separately; IDs whose name is blank are skipped without output.
            string[] ids = str.Split(',');
            str = "";
            foreach (string id in ids)
            {
                string tagName = ServiceBLL.TagBLL.GetTagName(id);
                if (!string.IsNullOrWhiteSpace(tagName))
                {
                    // IDs 728, 727 and 729 get their own colours, 757 is left out entirely, and
                    // every other ID uses the default blue; the spans are concatenated with no
                    // separator.
                    switch (id)
                    {
                        case "728":
                            str = str + "<span style='color:red'>" + tagName + "</span>"; 
                            break;
                        case "727":
                            str = str + "<span style='color:Green'>" + tagName + "</span>";
                            break;
                        case "729":
                            str = str + "<span style='color:Green'>" + tagName + "</span>";
                            break;
                        case "757":
                            break;
                        default:
                            str = str + "<span style='color:#016ce4;'>" + tagName + "</span>";
                            break;
                    }
                }
            }
            return str;
        }

        #endregion

        #region 线路删除
        /// <summary>
        /// 删除线路信息
        /// </summary>
        /// <returns>True或详细原因</returns>
        public string Delete(string lineID)
        {
            // Returns a message instead of throwing; "True" is the only success value the caller
            // should test for.
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID不能为空";
            }
            try
            {
                // The row is read before deleting so its owner and top tag are still available
                // after the row is gone.
                DataTable lineTable = lineDAL.Read(lineID);
                string lineUserName = ReadTableField.GetStringT1Row(lineTable, "UserName");
                // If the line has an owner, only that owner or a user holding one of roles 36, 37
                // or 42 may delete it; a line with no owner can be deleted by anyone who reaches
                // this call.
                if (!string.IsNullOrEmpty(lineUserName) && (this.ServiceBLL.WebSafe.UserLoginCookes.UserName != lineUserName) && !this.ServiceBLL.WebSafe.UserIsContainRole("36|37|42"))
                {
                    return "只有产品负责人或部门主管才能删除线路！";
                }

                // The audit log and the statistics update below run only if the data layer reports
                // the delete succeeded.
                if (lineDAL.Delete(lineID))
                {
                    AddUserLog("删除线路", tbName, pk, lineID);
                    // The top tag read before deletion picks which AnalysisBLL.Save arguments are
                    // sent; any value other than "2" or "433" sends nothing.
                    string topTag = ReadTableField.GetStringT1Row(lineTable, "topTagID");
                    if (topTag == "2")
                    {
                        ServiceBLL.AnalysisBLL.Save("sc", "gn");
                    }
                    else if (topTag == "433")
                    {
                        ServiceBLL.AnalysisBLL.Save("sc", "cj");
                    }
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception err)
            {
                // Errors are written to the log directory and the message is returned, so the
                // caller never sees the exception itself.
                FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
                return err.Message;
            }
        }
        #endregion

        #region 更新按天的排序号
        /// <summary>
        /// Both keys must be present; the result is "True" only if at least one row changed.
        /// </summary>
        public string UpdateDaysOrderID(string userName, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["DaysOrderID"]))
            {
                return "LineID/DaysOrderID参数传递丢失";
            }

            try
            {
                if (lineDAL.UpdateDaysOrderID(values["LineID"], values["DaysOrderID"], userName) > 0)
                {
                    AddUserLog("更新线路按天的排序号", tbName, pk, values["LineID"]);
                    return "True";
                }
                else
                {
                    return "修改数据0行";
                }
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        #endregion

        #region 更新在tag中的排序号
        public string UpdateTagOrderID(string userName, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["OrderID"]) || string.IsNullOrEmpty(values["tagID"]))
            {
                return "LineID/OrderID/tagID参数传递丢失";
            }

            try
            {
                bool b = false;
                // Shop "1" writes the link's MainOrderID and other shops write OrderID, the two
                // columns ListPage returns when filtering by tag.
                if (this.ShopID == "1")
                {
                    b = lineDAL.UpdateTagMainOrderID(userName, values["OrderID"], values["LineID"], values["tagID"]);
                }
                else
                {
                    b = lineDAL.UpdateTagOrderID(userName, values["OrderID"], values["LineID"], values["tagID"]);
                }
                if (b)
                {
                    // The log text differs by shop so the two kinds of order change can be told
                    // apart in the audit log.
                    if (this.ShopID == "1")
                    {
                        AddUserLog("更新主站中线路在tag中的排序号", tbName, pk, values["LineID"]);
                    }
                    else
                    {
                        AddUserLog("更新线路在tag中的排序号", tbName, pk, values["LineID"]);
                    }
                    return "True";
                }
                else
                {
                    return "修改数据失败";
                }
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        #endregion

        #region 表：L_Degree
        public string SaveDegree(ref string degreeID, NameValueCollection values)
        {
            // All four keys are required; DegreeID "0" means a new price level.
            if (string.IsNullOrEmpty(values["DegreeID"]) || string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["DName"]) || string.IsNullOrEmpty(values["OrderID"]))
            {
                return "DegreeID/LineID/DName/OrderID不能为空";
            }


            try
            {
                // "0" inserts and any other value updates the existing row with that ID.
                if ("0" == values["DegreeID"])
                {
                    lineDAL.Degree.Insert(values);
                }
                else
                {
                    lineDAL.Degree.Update(values);
                }
                // Returns "True" whenever Insert or Update does not throw; their results are not
                // checked.
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }
        public string DelDegree(string degreeID)
        {
            if (string.IsNullOrEmpty(degreeID))
            {
                return "degreeID为空";
            }

            try
            {
                // "True" only when the data layer confirms the delete; otherwise a failure
                // message.
                if (lineDAL.Degree.Delete(degreeID))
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
        #endregion

        #region 表：L_DatePrice

        /// <summary>
        /// 按月取价格
        /// </summary>
        /// <param name="lineID">线路id</param>
        /// <param name="month">月份 如：2010-12</param>
        /// <returns></returns>
        public string GetPriceMonth(string lineID, string month)
        {
            // Passes this line's price reader and JSON builder to the shared static version, which
            // other callers can reuse with their own delegates.
            return GetPriceMonth(lineID, month, lineDAL.Price.ReadPriceMonth, GetOneDayJsonStr);
        }
        /// <summary>
        /// 按月取价格（游轮航线同用）
        /// </summary>
        /// <param name="readPriceMonth">读某月价格，行以 GoOffDate 列分日</param>
        /// <param name="oneDayJson">拼接一天的价格json</param>
        internal static string GetPriceMonth(string lineID, string month, Func<string, string, DataTable> readPriceMonth, Func<DataRow[], string> oneDayJson)
        {
            // Validation failures return a message string instead of calendar markup, so callers
            // must tell the two apart.
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID参数为空";
            }
            // The pattern checks shape only; a value like "2010-13" passes and then makes
            // Convert.ToDateTime throw, and that exception reaches the caller.
            if (!StringOP.ExecuteRegIsMatch(month, @"^\d{4}\-\d{1,2}$"))
            {
                return "month格式错误，月分格式应如：2010-12";
            }
            // Appending "-1" gives the first day of the month; dtEnd is the first day of the next
            // month and works as an exclusive bound.
            DateTime dtBegin = Convert.ToDateTime(month + "-1");
            DateTime dtEnd = dtBegin.AddMonths(1);
            DateTime dtNow = DateTime.Now;
            // Today is formatted the same unpadded way as each calendar day so the two strings can
            // be compared directly.
            string strNow = dtNow.ToString("yyyy-M-d");

            StringBuilder sb = new StringBuilder();
            // DayOfWeek counts from Sunday as 0, so a month starting on a Wednesday gets three
            // empty <li> cells before day 1 to align the grid.
            int week = Convert.ToInt32(dtBegin.DayOfWeek);
            for (int i = 0; i < week; i++)
            {
                sb.Append("<li></li>");
            }
            // The whole month is read once, then each day is filtered from this table in memory.
            DataTable dtPrice = readPriceMonth(lineID, month);
            string tempLiStr = "<li class=\"{0}\" date=\"{1}\" data=\"{2}\">{3}</li>";
            // Emits one <li> per day from the first up to but not including the first of the next
            // month, so the count follows the month's length.
            for (DateTime dt = dtBegin; dt < dtEnd; dt = dt.AddDays(1))
            {
                string date = dt.ToString("yyyy-M-d");
                string styleStr = "selectitem";
                if (date == strNow)
                {
                    styleStr += " today";
                }
                // The filter uses the unpadded "yyyy-M-d" day text, so day 5 is written with a
                // single digit.
                DataRow[] drs = dtPrice.Select(string.Format("GoOffDate='{0}'", date));
                string jsonStr = string.Empty;
                // Days with price rows get the extra "have" class and their JSON in the data
                // attribute; days without get an empty data attribute.
                if (drs.Length > 0)
                {
                    styleStr += " have";
                    jsonStr = oneDayJson(drs);
                }
                // Placeholders fill in order: CSS classes, the date, the JSON, then the day number
                // shown in the cell.
                sb.AppendFormat(tempLiStr, styleStr, date, jsonStr, dt.Day);
            }

            return sb.ToString();
        }
        /// <summary>
        /// 拼接一天的价格json
        /// </summary>
        /// <param name="drs"></param>
        /// <returns></returns>
        private string GetOneDayJsonStr(DataRow[] drs)
        {
            // Builds an array with one object per price row for the day, using single-quoted keys
            // and values so it fits inside the double-quoted data attribute.
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            string tempStr = "'DegreeID':'{0}','Price':'{1}','Cost':'{2}','RemainNum':'{3}','IsSpecials':'{4}','MarketPrice':'{5}'";
            for (int i = 0; i < drs.Length; i++)
            {
                // The first object gets no leading comma and each later one does, so the array has
                // no trailing comma.
                if (0 == i)
                {
                    sb.Append("{");
                }
                else
                {
                    sb.Append(",{");
                }
                // IsSpecials is reduced to "1" or "0"; the other columns are written as their
                // default string form inside quotes.
                sb.AppendFormat(tempStr, drs[i]["DegreeID"], drs[i]["Price"], drs[i]["Cost"], drs[i]["RemainNum"], ReadTableField.GetBoolean(drs[i]["IsSpecials"]) ? "1" : "0", drs[i]["MarketPrice"]);
                sb.Append("}");
            }
            sb.Append("]");
            return sb.ToString();
        }
        /// <summary>
        /// 更新价格
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SavePrice(NameValueCollection values)
        {
            // LineID, date and degreeIDs are required; the data layer reads the rest of the price
            // fields from values itself.
            if (string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["date"]) || string.IsNullOrEmpty(values["degreeIDs"]))
            {
                return "LineID/date/degreeIDs参数为空";
            }

            try
            {
                // The data layer returns its own "True" or message, which is passed straight back
                // to the caller.
                string rStr = lineDAL.Price.Update(values);
                if (rStr == "True")
                {
                    // After prices change, the line's default price and stored departure-date
                    // string are recomputed so listings stay consistent with L_DatePrice.
                    lineDAL.SetDefaultPrice(values["LineID"]);
                    // int.Parse throws on a non-numeric LineID; that happens after the price rows
                    // were written, and the catch below returns the message.
                    lineDAL.SetGoOffDateStr(int.Parse(values["LineID"]));
                    AddUserLog("更新线路价格", tbName, pk, values["LineID"]);
                }
                return rStr;
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 删除一天的价格信息
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string DelPrice(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["date"]))
            {
                return "LineID/date参数为空";
            }

            try
            {
                // Deleting zero rows counts as failure, and the follow-up recalculation and log
                // are skipped.
                if (lineDAL.Price.Delete(values["LineID"], values["date"]) > 0)
                {
                    lineDAL.SetDefaultPrice(values["LineID"]);
                    lineDAL.SetGoOffDateStr(int.Parse(values["LineID"]));
                    AddUserLog("删除线路价格", tbName, pk, values["LineID"]);
                    return "True";
                }
                return "删除失败";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }
        #endregion

        #region 产品负责人

        public string SetUserName(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["lineID"]) || string.IsNullOrEmpty(values["UserName"]))
            {
                return "lineID/UserName参数为空";
            }

            try
            {
                // The new owner account must exist, and the current user must hold role 36 or 42,
                // before anything is changed.
                if (this.ServiceBLL.WebSafe.ExistUser(values["UserName"]))
                {
                    if (this.ServiceBLL.WebSafe.UserIsContainRole("36|42"))
                    {
                        // lineID may cover several lines, since the returned count can be more
                        // than one.
                        int result = lineDAL.SetUserName(values["lineID"], values["UserName"]);
                        // One changed row is logged against that line ID; several rows are logged
                        // with the count and ID text in the message and no key value; zero rows
                        // are not logged.
                        if (result == 1)
                        {
                            AddUserLog("修改产品负责人", tbName, pk, values["lineID"]);
                        }
                        else if (result > 1)
                        {
                            AddUserLog("修改产品负责人,影响行数" + result + ", LineID=(" + values["lineID"] + ")", tbName, pk, null);
                        }
                        // Success is reported as the row count rather than "True".
                        return result.ToString();
                    }
                    return "只有部门主管或业务经理有权限修改产品负责人！";
                }

                return "新负责人账号不";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }
        #endregion

        #region 保存线路
        public string Save(ref string lineID, string userName, NameValueCollection values)
        {
            // LineID is required; "0" means create a new line and any other value updates that
            // line.
            if (string.IsNullOrEmpty(values["LineID"]))
            {
                return "LineID参数为空";
            }
            // Changes go into a copy, so the caller's collection is left untouched; journey, tag
            // and supplier steps below still read the original values.
            NameValueCollection nvc = new NameValueCollection(values);
            nvc["userName"] = userName;
            if (string.IsNullOrEmpty(values["SimpleJourney"]))
            {
                nvc["SimpleJourney"] = "0";
            }
            if (string.IsNullOrWhiteSpace(nvc["ShopID"]))
            {
                nvc["ShopID"] = this.ShopID;
            }
            // UrlTypeID is always overwritten with the shop's current URL type, whatever the
            // request sent.
            nvc["UrlTypeID"] = this.ServiceBLL.ShopBLL.GetUrlTypeID().ToString();

            DataTable lineOldData = lineDAL.Read(values["LineID"]);

            string rs = string.Empty;
            if ("0" == values["LineID"])
            {
                // lineID is a ref parameter, so the caller receives the value the data layer
                // returns here even if a later step fails.
                lineID = lineDAL.Insert(nvc);
            }
            else
            {
                lineID = lineDAL.Update(nvc);
            }

            // Later steps use the lineID from the insert or update, not values["LineID"], so a new
            // line links to its real ID instead of "0".
            rs = lineDAL.UpdateJourney(lineID, values);
            // Each step that does not return "True" stops the save and returns its message; steps
            // already written are not rolled back here.
            if ("True" != rs)
            {
                return rs;
            }

            //景点
            string touristIDs;
            // Leading and trailing commas are trimmed so the later joins do not create empty list
            // entries.
            if (!string.IsNullOrEmpty(values["SightsIDs"]))
            {
                touristIDs = values["SightsIDs"].Trim(',');
            }
            else
                touristIDs = "";

            if (!string.IsNullOrEmpty(touristIDs))
            {
                // Tags related to the chosen sights are added to the list, using the argument "12"
                // for the lookup.
                DataTable dt = this.tagDAL.ListTToT(touristIDs, "12");
                foreach (DataRow dr in dt.Rows)
                {
                    touristIDs = touristIDs + "," + ReadTableField.GetString(dr["tagID"]);
                }
            }

            // Theme, transport and other tag lists are appended in turn; the list is trimmed again
            // before use because it may start with a comma when no sights were chosen.
            if (!string.IsNullOrEmpty(values["ztTagIDs"]))
            {
                touristIDs = touristIDs + "," + values["ztTagIDs"].Trim(',');
            }
            if (!string.IsNullOrEmpty(values["jtTagIDs"]))
            {
                touristIDs = touristIDs + "," + values["jtTagIDs"].Trim(',');
            }
            if (!string.IsNullOrEmpty(values["sxTagIDs"]))
            {
                touristIDs = touristIDs + "," + values["sxTagIDs"].Trim(',');
            }
            // The combined list is mapped through GetTopTagIDs before the line's tag links are
            // replaced.
            rs = lineDAL.UpdateTags(lineID, this.tagDAL.GetTopTagIDs(touristIDs.Trim(',')));
            if ("True" != rs)
            {
                return rs;
            }
            //供应商
            rs = lineDAL.UpdateSuppliers(lineID, values["SID"]);
            if ("True" != rs)
            {
                return rs;
            }

            // The log entry is written only when lineID is all digits, which keeps non-numeric
            // results from the data layer out of the log.
            if (StringOP.ExecuteRegIsMatch(lineID, @"^\d+$"))
            {
                AddUserLog(("0" == values["LineID"] ? "添加" : "更新") + "线路", tbName, pk, lineID);
            }

            // A lambda cannot capture a ref parameter, so the ID is copied to a local before the
            // thread is created.
            string scoreLineID = lineID;
            try
            {
                // Scoring runs on a separate thread, so Save returns without waiting;
                // SaveLineScore catches and logs its own errors.
                Thread t = new Thread(() =>
                {
                    SaveLineScore(scoreLineID);
                });
                t.Start();
            }
            catch(Exception err)
            {
                FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
            }
            

            // Success returns the line ID, not "True", while failures above return a message;
            // callers tell them apart by the content.
            return lineID;
        }
        #endregion

        #region 读取基本信息
        /// <summary>
        /// 线路编辑的所有信息
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataSet ReadAllInfo(string lineID)
        {
            return lineDAL.ReadAllInfo(lineID);
        }
        #endregion

        #region 基本信息
        public DataTable Read(string lineID)
        {
            return lineDAL.Read(lineID);
        }

        /// <summary>
        /// 读取线路列表
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public DataTable ListAll(string shopID)
        {
            return lineDAL.ListAll(shopID);
        }

        #endregion

        #region 行程安排
        public DataTable ListJourney(string lineID)
        {
            return lineDAL.ListJourney(lineID);
        }
        #endregion

        #region 供应商
        public DataTable ListSuppliers(string lineID)
        {
            return lineDAL.ListSuppliers(lineID);
        }
        #endregion

        #region 价格ID
        public DataTable ListDegree(string lineID)
        {
            return lineDAL.Degree.List(lineID);
        }
        #endregion

        #region 二级tag
        public DataTable ListTag(string lineID)
        {
            return lineDAL.ListTag(lineID);
        }
        #endregion

        #region 图片
        public DataTable ListPic(string lineID)
        {
            return lineDAL.ListPic(lineID);
        }
        public DataTable Pic(string lineID, string picID)
        {
            return lineDAL.Pic(lineID, picID);
        }
        public string SavePic(string lineID, string picID)
        {
            // A picture already linked to this line is refused instead of being linked twice.
            if (lineDAL.Pic(lineID, picID).Rows.Count > 0)
            {
                return "图片在该线路中已经存在！";
            }
            string rStr = lineDAL.SavePic(lineID, picID);
            try
            {
                // The score is recomputed in the background after any save result, since the
                // return value of SavePic is not checked first.
                Thread t = new Thread(() =>
                {
                    SaveLineScore(lineID);
                });
                t.Start();
            }
            catch (Exception err)
            {
                FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
            }
            return rStr;
        }
        public string UpdataPicOrderID(string lineID, string picID, string orderID)
        {
            // Reordering requires the picture to be linked to the line already; otherwise a
            // message is returned without a write.
            if (lineDAL.Pic(lineID, picID).Rows.Count == 0)
            {
                return "图片在该线路不存在！";
            }
            return lineDAL.UpdataPicOrderID(lineID, picID, orderID);
        }
        public string DelPic(string lineID, string picID)
        {
            return lineDAL.DelPic(lineID, picID);
        }
        #endregion

        #region 价格ID
        public DataTable ReadDegree(string degreeID)
        {
            return lineDAL.Degree.Read(degreeID);
        }
        #endregion

        #region 转分站
        public string SetLineShop(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["LineID"]))
            {
                return "LineID参数为空";
            }
            // ShopID may be missing; it is passed as found and the reply reports how many rows
            // changed.
            int i = lineDAL.SetLineShop(values["LineID"], values["ShopID"]);
            return "成功更新 “" + i.ToString() + "”条记录！ ";
        }
        #endregion

        #region 将日期计算成过期
        /// <summary>
        /// 将日期计算成过期
        /// </summary>
        /// <param name="goOffDate">发团日期</param>
        /// <param name="Days">提前天数</param>
        /// <param name="isTour">是否团队</param>
        /// <returns></returns>
        public string GetGuoQi(DateTime goOffDate, int Days, bool isTour)
        {
            string guoqi = "";
            // Group-only lines get a fixed label and skip the date check entirely.
            if (isTour)
            {
                guoqi = "[仅限团队]";
            }
            else
            {
                // A departure earlier than now plus the lead days counts as expired; example: Days
                // 3 and a departure tomorrow falls before now+3, so it gets the highlighted label.
                if (goOffDate < DateTime.Now.AddDays(Days))
                {
                    // DateTime.MinValue marks a missing date, which gets the "no departure date"
                    // label instead of a date.
                    if (goOffDate > DateTime.MinValue)
                    {
                        guoqi = "<span class=\"star\">[过期:" + goOffDate.ToShortDateString() + "]</span>";
                    }
                    else
                    {
                        guoqi = "<span class=\"star\">[无发团日期]</span>";
                    }
                }
                else
                {
                    // Departures far enough ahead still show the same label text with the date,
                    // just without the highlight span.
                    guoqi = "[过期:" + goOffDate.ToShortDateString() + "]";
                }
            }
            return guoqi;
        }

        #endregion

        #region 返回线路前台显示网址

        /// <summary>
        /// 专门给线路显示中国显示地址
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="urlTypeID"></param>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public string CreateWebUrl(object shopID, object urlTypeID, object lineID, bool isMobel = false)
        {
            string str = "";
            string mobileDomain = "";
            string mobileViewID = "";
            DataTable dt = null;
            // Type 1 always uses shop "1"'s domains; every other type falls through to the line's
            // own shop below.
            int n_urlTypeID = ReadTableField.GetInt(urlTypeID);
            if (n_urlTypeID != 1)//如果是稳定网址类型
            {
            }
            else//如果是国内网址分站
            {
                // Type 1 reads shop "1"'s record for the desktop and mobile domains.
                dt = this.ServiceBLL.ShopBLL.Read("1");
                str = ReadTableField.GetStringT1Row(dt, "ShopDomain");
                mobileDomain = ReadTableField.GetStringT1Row(dt, "MobileDomain").ToLower();
                mobileViewID = ReadTableField.GetStringT1Row(dt, "MobileViewID");
                // A mobile link requires MobileViewID other than "0" and a MobileDomain other than
                // the text "null"; otherwise about:blank is returned.
                if (isMobel)
                {
                    //是手机版时
                    if (mobileViewID != "0" && mobileDomain != "null")
                    {
                        return "http://" + mobileDomain + "/xianlu/" + ReadTableField.GetString(lineID);
                    }
                    else
                    {
                        return "about:blank";
                    }
                }
                else
                {
                    return "http://" + str + "/xianlu/" + ReadTableField.GetString(lineID);
                }
            }

            // A missing or database-null shop has no domain, so about:blank is returned.
            if (shopID == null || shopID == DBNull.Value)
            {
                return "about:blank";
            }
            dt = this.ServiceBLL.ShopBLL.Read(ReadTableField.GetString(shopID));
            mobileDomain = ReadTableField.GetStringT1Row(dt, "MobileDomain").ToLower();
            mobileViewID = ReadTableField.GetStringT1Row(dt, "MobileViewID");
            str = ReadTableField.GetStringT1Row(dt, "ShopDomain");
            if (isMobel)
            {
                //是手机版时
                if (mobileViewID != "0" && mobileDomain != "null")
                {
                    return "http://" + mobileDomain + "/xianlu/" + ReadTableField.GetString(lineID);
                }
                else
                {
                    return "about:blank";
                }
            }
            else
            {
                return "http://" + str + "/xianlu/" + lineID;
            }
        }
        #endregion

        #region OA预定单

        public string SaveOrder(System.Collections.Specialized.NameValueCollection values)
        {
            string rStr = "";

            // Every order is sent to the OA business service, logged in with the configured
            // account.
            OAService.BusinessService bs = new OAService.BusinessService(ConfigConst.invokeUserName, ConfigConst.invokeUserPwd);
            NameValueCollection businessV = new NameValueCollection(values);
            // The form values are copied and turned into a DataTable for the service call.
            DataTable businessTable = ReadTableField.NameValueToTable(businessV);

            // The table is named "table" before sending because it is passed to the web service as
            // a named table.
            businessTable.TableName = "table";

            // The service reply is returned as is; there is no try/catch, so service errors reach
            // the caller.
            rStr = bs.AddBusinessByTable(businessTable);

            return rStr;
        }

        #endregion

        #region 读取线路日期
        /// <summary>
        /// 读取线路日期
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="topNum">取记录数，0为全部</param>
        /// <returns></returns>
        public DataTable DatePrice(string lineID, string topNum)
        {
            return lineDAL.DatePrice(lineID, topNum);
        }
        #endregion

        #region 行程安排图片
        /// <summary>
        /// 读取行程安排的一个图片
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="DateOrderID"></param>
        /// <returns></returns>
        public DataTable ReadJourneyPic(string lineID, string DateOrderID)
        {
            return lineDAL.ReadJourneyPic(lineID, DateOrderID);
        }
        /// <summary>
        /// 保存行程安排的图片
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SaveJourneyPic(NameValueCollection values)
        {
            // Values are copied and the five fields read by name; none is checked here, so missing
            // keys reach the data layer as null.
            NameValueCollection n = new NameValueCollection(values);
            string lineID = n["LineID"];
            string DateOrderID = n["DateOrderID"];
            string PicUrl = n["PicUrl"];
            string OrderID = n["OrderID"];
            string PicTitle = n["PicTitle"];

            return lineDAL.UpdateJourneyPic(lineID, DateOrderID, PicUrl, OrderID, PicTitle);
        }

        /// <summary>
        /// 删除行程安排的图片
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="DateOrderID"></param>
        /// <returns></returns>
        public int DeleteJourneyPic(string lineID, string DateOrderID)
        {
            // A blank line ID becomes "0" so the data layer always receives a number.
            if (string.IsNullOrWhiteSpace(lineID))
            {
                lineID = "0";
            }
            return lineDAL.DeleteJourneyPic(lineID, DateOrderID);
        }
        #endregion

        #region 线路评分
        /// <summary>
        /// Called directly and from background threads; errors are logged instead of thrown,
        /// because an unhandled exception on a separate thread would end the process.
        /// </summary>
        public string SaveLineScore(string lineID)
        {
            StringBuilder detail = new StringBuilder();
            try
            {
                // The score is computed first and then written; if computing throws, nothing is
                // written.
                this.UpdateLineScore(lineID,this.GetLineScore(lineID, out detail).ToString());
            }
            catch (Exception err)
            {
                FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
            }
            // Returns the scoring breakdown text; when GetLineScore throws, the initial empty
            // builder is kept and an empty string is returned.
            return detail.ToString();
        }
        /// <summary>
        /// 获取线路评分
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="detail"></param>
        /// <returns></returns>
        private int GetLineScore(string lineID, out StringBuilder detail)
        {
            // The data layer computes the score and also fills detail with the breakdown that
            // SaveLineScore returns.
            return lineDAL.GetLineScore(lineID, out detail);
        }
        private string UpdateLineScore(string lineID,string LineScore)
        {
            // Blank ID or score becomes "0" so the update never sends an empty value.
            if (string.IsNullOrWhiteSpace(lineID))
            {
                lineID = "0";
            }

            if (string.IsNullOrWhiteSpace(LineScore))
            {
                LineScore = "0";
            }

            NameValueCollection rQs = new NameValueCollection();
            rQs["LineID"] = lineID;
            rQs["LineScore"] = LineScore;
            return lineDAL.UpdateLineScore(rQs);
        }

        /// <summary>
        /// Static, so the flag is shared by every LineBLL instance: a full rescore that finds it
        /// false returns without doing anything.
        /// </summary>
        private static bool isUpdate = true;

        #region 重新计算所有的线路评分
        /// <summary>
        /// 重新计算所有的线路评分
        /// </summary>
        public void UpdateALLLineScore()
        {
            // Runs on its own thread and returns at once; callers get no result or completion
            // signal.
            Thread t = new Thread(() =>
                {
                    UpdateALLLineScoreRun();
                });
            t.Start();
        }
        private void UpdateALLLineScoreRun()
        {
            // The flag is cleared for the duration of the run and set back afterwards, so
            // overlapping requests do not start a second pass while this one is going.
            if (isUpdate)
            {
                isUpdate = false;
                try
                {
                    DateTime dtStar = DateTime.Now;
                    // Only lines of the current shop are rescored, one at a time on this thread.
                    DataTable dt = ListAll(this.ShopID);
                    foreach (DataRow dr in dt.Rows)
                    {
                        SaveLineScore(ReadTableField.GetString(dr["LineID"]));
                    }
                    // The start and end times are written to the error log when the run finishes.
                    FilesOP.WriteErrLog("线路统计开始时间：" + dtStar.ToString("yyyy-MM-dd HH:mm:ss") + "  结束时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ConfigConst.logsDir, true, true);
                }
                catch (Exception err)
                {
                    FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
                }
                // Reached after both success and a caught error, so a failed run does not leave
                // the flag cleared.
                isUpdate = true;
            }
        }
        #endregion

        #endregion

        #region 线路评论

        #region 列表线路评论信息
        /// <summary>
        /// 分页获取列表线路评论信息
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="LineID"></param>
        /// <param name="IsPraise"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public DataSet ListPageComment(string pageSize, string pageIndex, string LineID,string IsPraise, string keyWord)
        {
            return lineDAL.ListPageComment(pageSize, pageIndex, LineID, IsPraise, keyWord);
        }
        #endregion
        #region 删除线路评论
        /// <summary>
        /// 删除线路评论
        /// </summary>
        /// <param name="LineID"></param>
        /// <returns></returns>
        public int DeleteComment(string LineID)
        {
            // A blank ID becomes "0" so the delete runs with a numeric value; the return value is
            // the data layer's result.
            if (string.IsNullOrWhiteSpace(LineID))
            {
                LineID = "0";
            }

            return lineDAL.DeleteComment(LineID);
        }
        /// <summary>
        /// 删除单个评论
        /// </summary>
        /// <param name="CommentID"></param>
        /// <returns></returns>
        public string DeleteCommentByCommentID(string CommentID)
        {
            if (string.IsNullOrWhiteSpace(CommentID))
            {
                CommentID = "0";
            }

            // "True" only when at least one comment row was deleted.
            if(lineDAL.DeleteCommentByCommentID(CommentID) > 0)
            {
                return "True";
            }
            else
            {
                return "删除失败";
            }
        }
        #endregion

        #region 分页获取列表线路统计
        /// <summary>
        /// 分页获取列表线路统计
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord">搜索关键字</param>
        /// <returns></returns>
        public DataTable ListPageLineStatistics(string pageSize,string pageIndex, string keyWord)
        {
            return lineDAL.ListPageLineStatistics(pageSize, pageIndex, keyWord);
        }
        #endregion

        #region 分页获取列表线路评论统计信息评论
        /// <summary>
        /// 获取列表线路统计
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="IsPraise"></param>
        /// <param name="Editor"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public DataSet ListPageLineStatisticsInfo(string pageSize, string pageIndex, string IsPraise, string Editor,string remark, string keyWord)
        {
            return lineDAL.ListPageLineStatisticsInfo(pageSize, pageIndex, IsPraise, Editor, remark, keyWord);
        }
        #endregion
        #endregion
    }
}
