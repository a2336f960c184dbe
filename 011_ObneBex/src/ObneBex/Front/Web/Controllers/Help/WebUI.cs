/*
 * Static helpers that views and controllers call to turn database values into display HTML and
 * text: page navigation bars, tag and state icons, price labels, departure-date summaries, a
 * grouped price table and list items built from DataTables. Most methods are stateless and read
 * their inputs through ReadTableField. Several values are chosen by a Random seeded with a record
 * ID, so a given record gets the same pick each time. A few static fields are shared process-wide:
 * two lookup arrays filled lazily on first use, an incrementing counter and a public Hashtable.
 * The SMS helpers send messages through an external OA service using configured credentials.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using ObneBex.SYS.BLL;
using System.Collections;

namespace ObneBex.Front.Web.Controllers.Help
{
    /// <summary>
    /// Static, so every field below is shared by all requests in the process; nothing here is reset
    /// between calls.
    /// </summary>
    public static class WebUI
    {
        /// <summary>
        /// Picks a display name from MenberStr for an article; ArticleID must parse as a 32-bit
        /// integer, and any failure (non-numeric text, overflow) yields an empty string.
        /// </summary>
        public static string GetMenberID(string ArticleID)
        {
            try
            {
                // Lazy split on first use; later calls reuse the cached array.
                if (MenberStrA == null)
                    MenberStrA = MenberStr.Split(',');
                // Seeding with the article ID makes the first draw repeatable, so the same article
                // keeps showing the same name on every request.
                Random rd = new Random(Convert.ToInt32(ArticleID));
                // Next's upper bound is exclusive, so kim falls in 0 to Length-1; reordering or
                // adding names in MenberStr changes which name each article gets.
                int kim = rd.Next(0, MenberStrA.Length);
                if (kim < MenberStrA.Length)
                    return MenberStrA[kim];
                return MenberStrA[0];
            }
            catch
            {
                return "";
            }
        }

        #region 线路预览过滤游客姓名
        /// <summary>
        /// Comma-separated pool of display names read by GetMenberID; it is split on commas only,
        /// so a name must not contain a comma.
        /// </summary>
        private static string MenberStr = @"晴天旅人,行者小王,海边的风,山间明月,背包客001,云中漫步,fengxing01,远方的路,小岛时光,travel_cat,青山不老,星河漫游,walker2020,慢慢走,花开半夏,风筝线,听海的鱼,北方的雪,南国红豆,路上的猫,yunyou88,月下独行,旅途日记,清晨露珠,suitcase_go,一路向西,老街茶馆,麦田守望,橘子汽水,追光的人";

        /// <summary>
        /// Cache of MenberStr split on commas; null until the first GetMenberID call.
        /// </summary>
        private static string[] MenberStrA = null;

        /// <summary>
        /// Matches one to three characters, all in the range U+0391 to U+FFE5 (Greek, CJK and
        /// full-width forms); any ASCII letter or digit makes it fail, so a name like "Tom" or a
        /// four-character name does not match.
        /// </summary>
        static Regex nameRegex = new Regex(@"^[\u0391-\uFFE5]{1,3}$",
                    RegexOptions.Compiled);

        /// <summary>
        /// Masks a visitor's name for public display: blank input or the guest label returns the
        /// guest label, a short name matching nameRegex keeps only its first character plus the
        /// 先生/女士 suffix, and anything else is returned unchanged.
        /// </summary>
        public static string GetGBName(object name)
        {
            string str = Obrobex.DBUtility.ReadTableField.GetString(name);
            // Whitespace-only names count as blank here, so they become the guest label rather
            // than an empty string.
            if (string.IsNullOrWhiteSpace(str) || str == "游客")
            {
                return "游客";
            }
            else if (nameRegex.IsMatch(str))
            {
                // str[0] is a char, so concatenating it with the string suffix yields, for a
                // two-character name, its first character followed by 先生/女士.
                return str[0] + "先生/女士";
            }
            else
                return str;
        }
        #endregion


        /// <summary>
        /// Renders a compact "current/total" counter with previous and next links. pageUrl is a
        /// composite format string whose {0} receives a page number; page 1 is reached through
        /// firstUrl instead. pageSize must be non-zero or the division throws.
        /// </summary>
        public static string Pagination(string pageUrl, string firstUrl, int currentPage, int pageSize, int total)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            int pageMax = 0;
            // Ceiling division: total 25 with pageSize 10 gives 2 remainder 5, so pageMax is 3;
            // total 0 gives pageMax 0.
            if (total % pageSize == 0)
            {
                pageMax = total / pageSize;
            }
            else
            {
                pageMax = total / pageSize + 1;
            }
            // Shown even when currentPage exceeds pageMax, e.g. "1/0" for an empty result.
            html.AppendFormat("<div class=\"fl num\">{0}/{1}</div>", currentPage, pageMax);

            // Page 1 shows a disabled div; page 2 links back to firstUrl so the first page keeps
            // its own URL; later pages format pageUrl with currentPage-1. A currentPage of 0 or
            // below emits no previous control.
            if (currentPage == 1)
            {
                //上一页
                html.AppendFormat("<div class=\" subk off\">上一页</div>");
            }
            else if (currentPage == 2)
            {
                //上一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">上一页</a>", firstUrl);
            }
            else if (currentPage > 2)
            {
                //上一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">上一页</a>", string.Format(pageUrl, currentPage - 1));
            }


            // The next link appears only while currentPage is below pageMax; when currentPage is
            // above pageMax (for example 1 with pageMax 0) neither branch runs and no next control
            // is written.
            if (currentPage == pageMax)
            {
                //下一页
                html.AppendFormat("<div class=\" subk off\">下一页</div>");
            }
            else if (currentPage < pageMax)
            {
                //下一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">下一页</a>", string.Format(pageUrl, currentPage + 1));
            }
            return html.ToString();
        }

        /// <summary>
        /// Returns pageUrl unformatted when another page follows, otherwise an empty string, so a
        /// caller can show or hide a "load more" trigger; firstUrl is not used.
        /// </summary>
        public static string PaginationLoadMore(string pageUrl, string firstUrl, int currentPage, int pageSize, int total)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            int pageMax = 0;
            if (total % pageSize == 0)
            {
                pageMax = total / pageSize;
            }
            else
            {
                pageMax = total / pageSize + 1;
            }
            // Example: total 30, pageSize 10 gives pageMax 3; pages 1 and 2 get pageUrl, page 3
            // gets "".
            if (currentPage < pageMax)
            {
                html.Append(pageUrl);
            }
            return html.ToString();
        }

        /// <summary>
        /// Full numbered pager: a total count, previous link, optional first page and gap, up to
        /// showNum pages on each side of the current one, optional gap and last page, then next.
        /// Example: currentPage 6, showNum 2, 100 items of 10 gives pageMax 10 and renders prev(5),
        /// 1, ..., 4, 5, [6], 7, 8, ..., 10, next(7).
        /// </summary>
        public static string Pagination(string pageUrl, string firstUrl, int currentPage, int pageSize, int total, int showNum)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            int pageMax = 0;
            if (total % pageSize == 0)
                pageMax = total / pageSize;
            else
                pageMax = total / pageSize + 1;
            html.AppendFormat(@"<div class=""fr"">共{0}条", total);
            int pageIndex;
            //上一页
            if (currentPage > 1)
            {
                pageIndex = currentPage - 1;
                html.Append(@"<a  class=""on"" ");
                html.Append(" href=\"");
                // Only page 1 uses firstUrl, and only when it is non-blank; otherwise pageUrl is
                // formatted with 1 like any other page.
                if (pageIndex == 1 && !string.IsNullOrWhiteSpace(firstUrl))
                {
                    html.Append(firstUrl);
                }
                else
                {
                    html.Append(string.Format(pageUrl, pageIndex));
                }
                html.Append("\" ><i class=\"lof\"></i>上一页</a>");
            }

            // The leading "1 ..." is added once the window currentPage-showNum..currentPage no
            // longer reaches page 1; with showNum 2 this starts at page 4.
            if (currentPage > showNum + 1)
            {
                html.Append(@"<a  class=""on"" ");
                html.Append(" href=\"");
                if (!string.IsNullOrWhiteSpace(firstUrl))
                {
                    html.Append(firstUrl);
                }
                else
                {
                    html.Append(string.Format(pageUrl, 1));
                }
                html.Append("\" >1</a>");
                html.Append(@"<a  class=""off"" ");
                html.Append("\" >...</a>");
            }
            // Counts down from showNum so the pages left of the current one come out in ascending
            // order; indexes of 0 or below are skipped, so near the start the window is shorter.
            for (int i = showNum; i > 0; i--)
            {
                pageIndex = currentPage - i;
                if (pageIndex > 0)
                {
                    html.Append(@"<a  class=""on"" href=""");
                    if (pageIndex == 1 && !string.IsNullOrWhiteSpace(firstUrl))
                    {
                        html.Append(firstUrl);
                    }
                    else
                    {
                        html.Append(string.Format(pageUrl, pageIndex));
                    }
                    html.Append("\" >");
                    html.Append(pageIndex.ToString());
                    html.Append("</a>");
                }
            }
            // The current page is rendered as a non-navigating anchor with class curr.
            html.Append(@"<a  class=""curr"" href=""javascript:void(0)"">");
            html.Append(currentPage.ToString());
            html.Append("</a>");
            // Pages right of the current one stop at pageMax, so near the end fewer than showNum
            // appear; none of them can be page 1, so firstUrl is not consulted here.
            for (int i = 1; i <= showNum; i++)
            {
                pageIndex = currentPage + i;
                if (pageIndex <= pageMax)
                {
                    html.Append(@"<a  class=""on"" href=""");
                    html.Append(string.Format(pageUrl, pageIndex));
                    html.Append("\" >");
                    html.Append(pageIndex.ToString());
                    html.Append("</a>");
                }
            }
            // The trailing gap and last-page link appear only when the right window stops short of
            // pageMax; e.g. with pageMax 10 and showNum 2 this holds for currentPage 7 and below.
            if (currentPage < pageMax - showNum)
            {
                html.Append(@"<a class=""off"" ");
                html.Append("\" >...</a>");
                html.Append(@"<a  class=""on"" ");
                html.Append(" href=\"");
                html.Append(string.Format(pageUrl, pageMax));
                html.Append("\" >" + pageMax + "</a>");
            }
            //下一页
            int newIndex = currentPage + 1;
            // The next link uses newIndex, which is currentPage+1, and is omitted on the last
            // page.
            if (currentPage < pageMax)
            {
                html.Append(@"<a  class=""on"" ");
                html.Append(" href=\"");
                html.Append(string.Format(pageUrl, newIndex));
                html.Append("\" >下一页<i class=\"ron\"></i></a>");
            }
            html.Append("</div>");
            return html.ToString();
        }

        /// <summary>
        /// Mobile variant of the compact pager: on the first page no previous control is written
        /// and on the last page no next control, instead of disabled placeholders, and the counter
        /// sits between the two links.
        /// </summary>
        public static string MobilePagination(string pageUrl, string firstUrl, int currentPage, int pageSize, int total)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            int pageMax = 0;
            if (total % pageSize == 0)
            {
                pageMax = total / pageSize;
            }
            else
            {
                pageMax = total / pageSize + 1;
            }
            // Deliberately empty branch: page 1 emits nothing before the counter.
            if (currentPage == 1)
            {
            }
            else if (currentPage == 2)
            {
                //上一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">上一页</a>", firstUrl);
            }
            else if (currentPage > 2)
            {
                //上一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">上一页</a>", string.Format(pageUrl, currentPage - 1));
            }

            // Counter is written after the previous link so it ends up in the middle.
            html.AppendFormat(@"<span class=""num"" style=' margin:0 10px;'>{0}/{1}</span>", currentPage, pageMax);

            if (currentPage == pageMax)
            {
            }
            else if (currentPage < pageMax)
            {
                //下一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">下一页</a>", string.Format(pageUrl, currentPage + 1));
            }
            return html.ToString();
        }

        /// <summary>
        /// Pager whose links call a client-side JavaScript function named by action with the page
        /// number, e.g. "javascript:loadPage(3)". pagesize must be non-zero.
        /// </summary>
        public static string JSPagination(string action, int pageindex, int pagesize, int total)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            int pageMax = 0;
            // Unlike the other pagers, an empty result still counts as one page: total 0 gives
            // 0/pagesize+1 = 1, while total 20 with pagesize 10 gives 2.
            if (total > 0 && total % pagesize == 0)
            {
                pageMax = total / pagesize;
            }
            else
            {
                pageMax = total / pagesize + 1;
            }


            if (pageindex > 1)
            {
                // First and previous links point to page 1 and pageindex-1; on page 1 both become
                // javascript:void(0) placeholders so the layout stays the same.
                html.AppendFormat(@"<a href=""javascript:{0}(1)""> 首页</a><span class=""pre""><a href=""javascript:{0}({1})"">&lt; 上一页</a></span>", action, pageindex - 1);
            }
            else
            {
                html.AppendFormat(@"<a href=""javascript:void(0)""> 首页</a><span class=""pre""><a href=""javascript:void(0)"">&lt; 上一页</a></span>");
            }


            html.AppendFormat(@"<span class=""page"">");
            // Window runs from pageindex-5 to pageindex+4, capped at pageMax. Example: pageindex
            // 2, pageMax 20 loops i = -3..6; the four values of 0 or below produce empty spans,
            // then pages 1 to 6 are links with 2 marked on.
            for (int i = pageindex - 5; i < pageindex + 5 && i <= pageMax; i++)
            {
                html.AppendFormat(@"<span>");
                // A span is emitted for every loop value, but the anchor only for positive page
                // numbers.
                if (i > 0)
                {
                    if (i == pageindex)
                    {
                        html.AppendFormat(@"<a href=""javascript:void(0)"" class=""on"">{0}</a>", i);

                    }
                    else
                    {
                        html.AppendFormat(@"<a href=""javascript:{0}({1})"">{1}</a>", action, i);
                    }
                }
                html.AppendFormat("</span>");
            }
            html.AppendFormat("</span>");


            // Next goes to pageindex+1 and last to pageMax; both become void placeholders on or
            // past the last page.
            if (pageindex < pageMax)
            {
                html.AppendFormat(@"<span class=""next""><a href=""javascript:{0}({1})"">下一页&gt;</a></span>" +
                   @"<span class=""last""><a href=""javascript:{0}({2})"">尾页 </a></span>", action, pageindex + 1, pageMax);
            }
            else
            {
                html.AppendFormat(@"<span class=""next""><a href=""javascript:void(0)"">下一页&gt;</a></span>" +
                   @"<span class=""last""><a href=""javascript:void(0)"">尾页 </a></span>");
            }
            // Placeholders are ordered {2},{0},{1} in the text, so the total item count appears
            // before "page current/max".
            html.AppendFormat("<span class=\"num\">共{2}条</span>" +
                @"<span class=""total"">第{0}/{1}页</span>", pageindex, pageMax, total);

            return html.ToString();
        }


        /// <summary>
        /// Same pager as the compact Pagination but with next before the counter and previous after
        /// it; disabled controls are anchors without href, and the current page number is wrapped
        /// in its own span.
        /// </summary>
        public static string PaginationUpOrDown(string pageUrl, string firstUrl, int currentPage, int pageSize, int total)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            int pageMax = 0;
            if (total % pageSize == 0)
            {
                pageMax = total / pageSize;
            }
            else
            {
                pageMax = total / pageSize + 1;
            }
            // When currentPage exceeds pageMax (empty results give pageMax 0) no next control is
            // written.
            if (currentPage == pageMax)
            {
                //下一页
                html.AppendFormat(@"<a class="" subk off"">下一页</a>");
            }
            else if (currentPage < pageMax)
            {
                //下一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">下一页</a>", string.Format(pageUrl, currentPage + 1));
            }

            // Written between next and previous, matching the reversed layout.
            html.AppendFormat(@"<div class=""fl num""><span>{0}</span>/{1}</div>", currentPage, pageMax);

            if (currentPage == 1)
            {
                //上一页
                html.AppendFormat(@"<a class="" subk off"">上一页</a>");
            }
            else if (currentPage == 2)
            {
                //上一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">上一页</a>", firstUrl);
            }
            else if (currentPage > 2)
            {
                //上一页
                html.AppendFormat(@"<a href=""{0}"" class="" subk on"">上一页</a>", string.Format(pageUrl, currentPage - 1));
            }

            return html.ToString();
        }

        #region 产品icon图片==>特价 推荐 热卖 新品

        /// <summary>
        /// Turns the first comma-separated tag code into an icon element; empty input gives "".
        /// int.Parse throws if that first item is not an integer.
        /// </summary>
        public static string GetSXICO(object o)
        {
            string str = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            // Only the first code counts: "728,727" gives 728 and therefore the lrm icon.
            int attr = int.Parse(str.Split(',')[0]);

            switch (attr)
            {
                case 727:
                    return "<i class=\"ltj ltb\"></i>";
                case 728:
                    return "<i class=\"lrm ltb\"></i>";
                case 729:
                    return "<i class=\"lxp ltb\"></i>";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Chooses an icon from the last decimal digit of o: 2, 4, 6 and 8 each map to their own
        /// class. Example: 134 % 10 = 4 gives jrm. Negative values give a negative remainder and
        /// fall to "".
        /// </summary>
        public static string GetJDICO(int o)
        {

            // Other digits, including odd ones and 0, produce no icon.
            switch (o % 10)
            {
                case 2:
                    return "<i class=\"jtj jtb\"></i>";
                case 4:
                    return "<i class=\"jrm jtb\"></i>";
                case 6:
                    return "<i class=\"jxp jtb\"></i>";
                case 8:
                    return "<i class=\"jtej jtb\"></i>";
                default:
                    return "";
            }
        }


        /// <summary>
        /// Matches o exactly, not by digit: only 2 and 3 give an icon.
        /// </summary>
        public static string GetVisaICO(int o)
        {

            switch (o)
            {
                case 2:
                    return "<span class=\"fbtj\"></span>";
                case 3:
                    return "<span class=\"fbrm\"></span>";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Values below 30 never get an icon; from 30 upward the last digit 8 or 4 decides.
        /// Example: 38 gives fbtj, 28 gives "".
        /// </summary>
        public static string GetCountryICO(int o)
        {
            // This threshold check comes before the digit test, so 18 and 24 return "" despite
            // ending in 8 or 4.
            if (o < 30)
                return "";
            switch (o % 10)
            {
                case 8:
                    return "<span class=\"fbtj\"></span>";
                case 4:
                    return "<span class=\"fbrm\"></span>";
            }
            return "";
        }

        /// <summary>
        /// Returns a bare colour name, not an attribute, for values of 30 or more ending in 4 or 8;
        /// both digits give the same colour.
        /// </summary>
        public static string GetCountryColor(int o)
        {
            if (o < 30)
                return "";
            switch (o % 10)
            {
                case 4:
                    return "orange";
                case 8:
                    return "orange";
            }
            return "";
        }

        /// <summary>
        /// Returns a complete class attribute (class="…") for values of 30 or more ending in an
        /// even non-zero digit, meant to be written inside an opening tag. Example: 46 with clsName
        /// "hot" gives class="hot".
        /// </summary>
        public static string GetJDColor(int o, string clsName = "a1")
        {
            if (o < 30)
                return "";
            switch (o % 10)
            {
                case 2:
                    return "class=\"" + clsName + "\"";
                case 4:
                    return "class=\"" + clsName + "\"";
                case 6:
                    return "class=\"" + clsName + "\"";
                case 8:
                    return "class=\"" + clsName + "\"";
            }
            return "";
        }

        /// <summary>
        /// Returns a class name with a leading space so it can be appended to an existing class
        /// list, under the same 30-or-more, digit 2/4/6/8 rule as GetJDColor.
        /// </summary>
        public static string GetJDColor3(int o)
        {
            if (o < 30)
                return "";
            switch (o % 10)
            {
                case 2:
                case 4:
                case 6:
                case 8:
                    return " a3";
            }
            return "";
        }

        public static string GetJDRMColor(int o)
        {
            return "";
        }

        /// <summary>
        /// Only values of 30 or more ending in 2 get the tsa class attribute.
        /// </summary>
        public static string GetJDTJColor(int o)
        {
            if (o < 30)
                return "";
            switch (o % 10)
            {
                case 2:
                    return "class=\"tsa\"";
            }
            return "";
        }
        private static string navYatch = "";

        /// <summary>
        /// Builds tag badges. With isSpecials a special badge is written first. Then each
        /// comma-separated tag ID in o is looked up through TagEntity.Get and rendered as a label
        /// element (div by default) whose class is the tag's ABCIndex, with the tag name as text
        /// when isCon is set. Without isMany the method returns after the first badge. Example: o
        /// "12,15", isCon and isMany true, label "span" gives two spans, each holding its tag name.
        /// </summary>
        public static string GetSXStyle(object o, bool isSpecials = false, string label = "div", bool isCon = false, bool isMany = false)
        {
            StringBuilder str = new StringBuilder();
            // When isMany is false the special badge is returned alone and the tag list in o is
            // never read.
            if (isSpecials)
            {
                if (isCon)
                {
                    if (isMany)
                    {
                        str.AppendFormat("<{0} class=\"tej bqk\">特价</{0}>", label);
                    }
                    else
                    {
                        return str.AppendFormat("<{0} class=\"tej bqk\">特价</{0}>", label).ToString();
                    }
                }
                else
                {
                    if (isMany)
                    {
                        str.AppendFormat("<{0} class=\"tej bqk\"></{0}>", label);
                    }
                    else
                    {
                        return str.AppendFormat("<{0} class=\"tej bqk\"></{0}>", label).ToString();
                    }
                }
            }
            // An empty tag list returns "" even if a special badge was already appended to str.
            string str1 = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (string.IsNullOrEmpty(str1))
            {
                return "";
            }
            string[] strArray = str1.Split(',');
            // Every item must parse as an integer; an empty item such as the one after a trailing
            // comma makes int.Parse throw.
            for (int i = 0; i < strArray.Length; i++)
            {
                string s = strArray[i];
                int tagID = int.Parse(s);
                // The lookup runs once per ID, and its TagName and ABCIndex fill the badge.
                var tagEntity = ObneBex.Front.COM.TagEntity.Get(tagID);

                // isCon decides whether the tag name appears between the tags; isMany decides
                // whether to keep looping or return the first badge.
                if (isCon)
                {
                    if (isMany)
                    {
                        str.AppendFormat("<{0} class=\"{2} bqk\">{1}</{0}>", label, tagEntity.TagName, tagEntity.ABCIndex);
                    }
                    else
                    {
                        return str.AppendFormat("<{0} class=\"{2} bqk\">{1}</{0}>", label, tagEntity.TagName, tagEntity.ABCIndex).ToString();
                    }
                }
                else
                {
                    if (isMany)
                    {
                        str.AppendFormat("<{0} class=\"{1} bqk\"></{0}>", label, tagEntity.ABCIndex);
                    }
                    else
                    {
                        return str.AppendFormat("<{0} class=\"{1} bqk\"></{0}>", label, tagEntity.ABCIndex).ToString();
                    }
                }
            }
            // Reached only when isMany is true, holding all badges in the order of the IDs.
            return str.ToString();
        }

        /// <summary>
        /// Maps the first comma-separated code to a labelled badge with a visible word: 757 gives
        /// the special-price badge, 727 recommended, 728 hot and 729 new; other codes or empty
        /// input give "". The first item must parse as an integer.
        /// </summary>
        public static string GetAttributeStyle(object o, bool isSpecials = false)
        {

            string str = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            // Only the first code is used, as in GetSXICO.
            int attr = int.Parse(str.Split(',')[0]);
            switch (attr)
            {
                case 757:
                    return "<span class=\"ltj bis\">特价</span>";
                case 727:
                    return "<span class=\"lsh bis\">推荐</span>";
                case 728:
                    return "<span class=\"lrm bis\">热卖</span>";
                case 729:
                    return "<span class=\"lxp bis\">新品</span>";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Short icon variant: isSpecials returns the tej icon without reading o; otherwise the
        /// first code 727, 728 or 729 selects an icon.
        /// </summary>
        public static string GetSXStyle2(object o, bool isSpecials = false)
        {
            // Checked first, so a special item never shows its tag icon.
            if (isSpecials)
            {
                return "<i class=\"tej\"  ></i>";
            }
            string str = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            int attr = int.Parse(str.Split(',')[0]);
            switch (attr)
            {
                case 727:
                    return "<i class=\"tuj\"  ></i>";
                case 728:
                    return "<i class=\"rm\"  ></i>";
                case 729:
                    return "<i class=\"xp\" ></i>";
                default:
                    return "";
            }
        }
        /// <summary>
        /// 线路设计 占位
        /// </summary>
        public static string GetLineStateCLass(object state, bool isSpecials = false)
        {
            string str = "";
            // isSpecials takes precedence over any state code.
            if (isSpecials)
            {
                str = "<div class=\"tej\"></div>";
                return str;
            }
            // state is compared as text, so an int 5 and a string "5" both match; a null state
            // throws NullReferenceException from ToString. Only 5, 2 and 4 have a div; other codes
            // return "".
            switch (state.ToString())
            {
                case "5":
                    str = "<div class=\"rem\"></div>";
                    break;
                case "2":
                    str = "<div class=\"cux\"></div>";
                    break;
                case "4":
                    str = "<div class=\"xpn\"></div>";
                    break;
                default:
                    break;
            }
            return str;
        }
        /// <summary>
        /// Span-based counterpart of GetLineStateCLass with the same precedence and codes 5, 2 and
        /// 4; PlanTable uses it to mark each line in the table.
        /// </summary>
        public static string GetLineStateShow(object state, bool isSpecials = false)
        {
            string str = "";
            if (isSpecials)
            {
                str = "<span class=\"skz d_tj\"></span>";
                return str;
            }
            switch (state.ToString())
            {
                case "5":
                    str = "<span class=\"skz d_rm\"></span>";
                    break;
                case "2":
                    str = "<span class=\"skz d_cx\"></span>";
                    break;
                case "4":
                    str = "<span class=\"skz d_xp\"></span>";
                    break;
                default:
                    break;
            }
            return str;
        }
        #endregion

        /// <summary>
        /// Produces a repeatable order count: a base of 160 to 199 drawn from a Random seeded by
        /// lineID, plus twice daysOrderID, plus hits/10 with integer division. Example: base 180,
        /// daysOrderID 3, hits 57 gives 180 + 6 + 5 = 191.
        /// </summary>
        public static int GetOrderNum(object lineID, object daysOrderID, object hits)
        {
            Random rd = new Random(Obrobex.DBUtility.ReadTableField.GetInt(lineID));
            int num = rd.Next(160, 200);
            num += Obrobex.DBUtility.ReadTableField.GetInt(daysOrderID) * 2 + Obrobex.DBUtility.ReadTableField.GetInt(hits) / 10 * 1;
            return num;
        }
        /// <summary>
        /// Same seeded base as GetOrderNum, but hits weigh eight per ten and the sum is scaled by
        /// 16/(days+2). Example: base 180, daysOrderID 3, hits 57 gives 180 + 6 + 40 = 226; with
        /// days 6 that is 226*16/8 = 452.
        /// </summary>
        public static int GetPersonNum(object lineID, object daysOrderID, object hits, object days)
        {
            Random rd = new Random(Obrobex.DBUtility.ReadTableField.GetInt(lineID));
            int num = rd.Next(160, 200);
            num += Obrobex.DBUtility.ReadTableField.GetInt(daysOrderID) * 2 + Obrobex.DBUtility.ReadTableField.GetInt(hits) / 10 * 8;
            // The multiplication happens before the integer division, so rounding only happens
            // once; days must convert to an integer, and days of -2 divides by zero.
            num = num * (8 * 2) / (Convert.ToInt32(days) + 2);
            return num;
        }
        /// <summary>
        /// Splits a value's text into groups of four characters, each followed by a space. Example:
        /// "1234567890" becomes "1234 5678 90 " with a trailing space. Null or DBNull gives "".
        /// </summary>
        public static string BsnFormat(object o)
        {
            string v = "";
            if (o != null && o != DBNull.Value)
            {
                string s = o.ToString();
                // Math.Min keeps the last Substring inside the string when the length is not a
                // multiple of four.
                for (int i = 0; i < s.Length; i += 4)
                {
                    v += s.Substring(i, Math.Min(4, s.Length - i)) + " ";
                }
            }
            return v;
        }


        /// <summary>
        /// Joins the SightsName column of every row with the 、 separator; an empty table gives "".
        /// The table must have SightsName and SightsID columns or the indexer throws.
        /// </summary>
        public static string GetSights(DataTable dt)
        {
            string retStr = "";
            string retStrID = "";

            foreach (DataRow dr in dt.Rows)
            {
                // Each name gets a trailing separator, and TrimEnd below removes the last one.
                retStr += dr["SightsName"].ToString() + "、";//名称
                retStrID += dr["SightsID"].ToString() + ",";//ID
            }
            retStr = retStr.TrimEnd('、');
            retStrID = retStrID.TrimEnd(',');

            return retStr;
        }

        /// <summary>
        /// Sends a plain SMS with the site short name in 【】 appended as a signature. A null or
        /// empty phone returns false without contacting the service; exceptions from the service
        /// are not caught here.
        /// </summary>
        public static bool SendSms(string phone, string content)
        {
            if (string.IsNullOrEmpty(phone))
                return false;

            // A new service client is created for each message, using the invoke credentials from
            // WebConfig.
            OAService.PublicService ps = new OAService.PublicService(
                ObneBex.Front.COM.WebConfig.InvokeUserName, ObneBex.Front.COM.WebConfig.InvokeUserPwd);
            return ps.SendSms(phone, content + "【" + ObneBex.Front.COM.WebConfig.SiteShortName + "】");
        }

        /// <summary>
        /// Sends a templated SMS: content gets ShortName in 【】 appended and goes with templateID to
        /// the service. An empty phone or content returns false. Any exception is written to
        /// App_Data/logs together with templateID and phone, then false is returned.
        /// </summary>
        public static bool SendSmsTemplate(string phone, string content, string templateID, string ShortName)
        {
            if (string.IsNullOrEmpty(phone) || string.IsNullOrEmpty(content))
                return false;
            try
            {

                // The signature is appended before the call, so the service receives the final
                // text.
                content = content + "【" + ShortName + "】";
                OAService.PublicService ps = new OAService.PublicService(
               ObneBex.Front.COM.WebConfig.InvokeUserName, ObneBex.Front.COM.WebConfig.InvokeUserPwd);

                return ps.SendSmsTemplate(templateID, phone, content);
            }
            catch (Exception ex)
            {
                // The log folder is resolved through HttpContext.Current, so this catch relies on
                // running inside a web request.
                Obrobex.Function.FilesOP.WriteErrLog(ex.ToString() + "\r\ntemplateID=" + templateID + "\r\nphone=" + phone,
                    System.Web.HttpContext.Current.Server.MapPath("~/App_Data/logs/"), true, true);

                return false;
            }
        }

        /// <summary>
        /// Convenience overload that signs with the configured site short name.
        /// </summary>
        public static bool SendSmsTemplate(string phone, string content, string templateID)
        {
            return SendSmsTemplate(phone, content, templateID, ObneBex.Front.COM.WebConfig.SiteShortName);
        }
        /// <summary>
        /// 出发日期
        /// </summary>
        /// <param name="obj">内容数据</param>
        /// <param name="num">只取几个日期</param>
        /// <param name="isMDOneToMany">true月.日->月.日;false月/日,月/日</param>
        /// <param name="moreStyle">总数超过num后断句</param>
        /// <param name="separator">客户端-》日期样式1,日期样式2…</param>
        /// <returns></returns>
        public static string GetGoOffDateStr(object obj, int num = 4, bool isMDOneToMany = true, string moreStyle = "...", char separator = '、')
        {
            string returnStr = "";
            // obj is a comma-separated list of dates; a blank value shows the "call for details"
            // text instead.
            string str = Obrobex.DBUtility.ReadTableField.GetString(obj);
            if (string.IsNullOrWhiteSpace(str))
            {
                returnStr = "欢迎来电咨询";
            }
            else
            {
                // Each item must have a two-digit month at characters 3–4 and a two-digit day at
                // 6–7; shorter items make Substring throw. Only the first num items are read.
                string[] strArray = str.Split(',');

                string str2 = "";
                for (int index = 0; index < strArray.Length && index < num; index++)
                {
                    if (isMDOneToMany)
                    {

                        // Grouped mode: consecutive items in the same month add ".day" to the
                        // running month. Example: "18-03-05,18-03-12,18-04-02" gives "3月5.12;4月2".
                        // str2 holds the month currently being written.
                        if (str2 == strArray[index].Substring(3, 2).TrimStart('0'))
                        {
                            returnStr += ("." + strArray[index].Substring(6, 2).TrimStart('0'));
                        }
                        else
                        {
                            if (str2 != "")
                            {
                                returnStr += ";";
                            }
                            // TrimStart removes the leading zero, so "03" becomes "3" and months
                            // compare as "3", not "03".
                            str2 = strArray[index].Substring(3, 2).TrimStart('0');
                            returnStr += (str2 + "月" + strArray[index].Substring(6, 2).TrimStart('0'));
                        }
                    }
                    else
                    {

                        // List mode writes month/day followed by the separator for every item: the
                        // same input gives "3/5、3/12、4/2、" before trimming.
                        returnStr = returnStr + strArray[index].Substring(3, 2).TrimStart('0') + "/" +
                            strArray[index].Substring(6, 2).TrimStart('0') + separator;
                    }
                }
                if (isMDOneToMany)
                {
                    // Only grouped mode marks that more dates exist than were shown; list mode
                    // never appends moreStyle.
                    if (strArray.Length > num)
                    {
                        returnStr += moreStyle;
                    }
                }
                else
                {
                    // Trim removes the separator from both ends, dropping the trailing one added
                    // by the loop.
                    returnStr = returnStr.Trim(separator);
                }
            }
            return returnStr;
        }
        /// <summary>
        /// Rotates among the three contacts by id modulo 3; id must convert to an integer, and a
        /// negative id gives a negative index that throws.
        /// </summary>
        public static string GetQQ(object id)
        {
            return ContactQQ[Convert.ToInt32(id) % 3];
        }
        /// <summary>
        /// The modulus in GetQQ is fixed at 3, so changing how many entries this array has also
        /// needs that modulus changed.
        /// </summary>
        private static string[] ContactQQ = { "10000001", "10000002", "10000003" };
        /// <summary>
        /// Decides whether a line shows an extra text snippet at a given position. On first use it
        /// loads up to 30 non-blank lines from advertisement content 1297. Then a Random seeded
        /// with lineID makes three draws in a fixed order: a position from 0 to 2, a day threshold
        /// from 0 to 49, and a snippet index. The snippet is returned only if the position matches
        /// location and the threshold is at most 35 and not beyond the days elapsed since
        /// startDate.
        /// </summary>
        public static string GetLineShowSEOText(int location, int lineID)
        {
            // Loaded once per process; later edits to the advertisement content are not picked up
            // until the process restarts.
            if (SEOTextArray == null)
            {
                SEOTextArray = new string[30];
                var strValue = ObneBex.Front.BLL.ServiceBLL.GetServiceBLLSingle().AdvertisementBLL.GetAdContent(1297, "0");
                // Splitting on the individual characters CR and LF leaves empty entries between
                // them, and the blank check below skips those.
                var ss = strValue.Split("\r\n".ToCharArray());
                int index = 0;
                foreach (var temp in ss)
                {
                    if (string.IsNullOrWhiteSpace(temp))
                        continue;
                    if (index < SEOTextArray.Length)
                        SEOTextArray[index] = temp;
                    else
                        break;

                    index++;
                }
            }
            // The draws must stay in this order: reordering or adding a draw changes which
            // position, threshold and snippet every line gets.
            Random rd = new Random(lineID);
            int tempLocation = rd.Next(lineShowMaxLocation);//1行、2行、3行
            if (tempLocation != location)
            {
                return "";
            }
            // Drawn even when location matches, so the snippet index below always comes from the
            // third draw.
            var tempDays = rd.Next(50);
            // Days elapsed since startDate; a threshold above this or above 35 hides the snippet,
            // so about 36 of the 50 thresholds can show one.
            var difDays = (DateTime.Now - startDate).Days;            
            if (tempDays > difDays || tempDays > 35)
            {
                return "";
            }
            // The index covers all 30 slots, so with fewer loaded lines an unfilled slot is picked
            // and its null is returned.
            var ss2 = rd.Next(SEOTextArray.Length);
            var seoText = SEOTextArray[ss2];
            // Only non-blank text gets a line break in front, so an empty pick adds no markup.
            if (!string.IsNullOrWhiteSpace(seoText))
            {
                seoText="<br />"+seoText;
            }
            return seoText;
        }
        /// <summary>
        /// Number of positions GetLineShowSEOText draws from, giving positions 0, 1 and 2.
        /// </summary>
        private static int lineShowMaxLocation = 3;

        /// <summary>
        /// Holds 30 slots filled from advertisement content on the first GetLineShowSEOText call;
        /// slots beyond the loaded lines stay null.
        /// </summary>
        static string[] SEOTextArray = null;
       
      
        /// <summary>
        /// Reference date for the elapsed-days test in GetLineShowSEOText.
        /// </summary>
        static DateTime startDate = new DateTime(2012, 08, 27);
        /// <summary>
        /// Builds the HTML price table for the lines in page.Model.Data. Each line gets one cell
        /// for its ID and one for title, subhead, state icon, detail link and description, both
        /// spanning all of its price rows. Inside a line, prices are grouped by grade, and within a
        /// grade consecutive dates with the same price share one date cell. Logged-in users also
        /// see the settlement cost.
        /// </summary>
        public static string PlanTable(System.Web.Mvc.ViewPage<ViewModel<DataTable>> page)
        {
            var model = page.Model;
            bool isLogin = model.webSafe.UserIsLogin();
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            html.AppendFormat("<table  border=\"0\" cellpadding=\"3\" cellspacing=\"0\" ><tr><th></th><th>{0}旅游线路</th><th>标准</th><th>出团日期</th><th>优惠报价</th></tr>"
                , page.ViewData["name"]);
            for (int i = 0; i < model.Data.Rows.Count; i++)
            {
                int num = 0;
                DataRow o = model.Data.Rows[i];
                string LineID = o["lineID"].ToString();

                string retStr = "";
                DataTable dtPrice = model.serviceBLL.LineBLL.ListDegreePrice(LineID, "");
                if (dtPrice.Rows.Count > 0)
                {
                    // Sorting by grade then price then date is what lets the loop below group by
                    // watching only for changes from the previous row.
                    DataRow[] drs = dtPrice.Select("", "OrderID desc,DegreeID,Price,GoOffDate");
                    string lastDegreeID = "";
                    int lastPrice = 0, lastCost = 0;
                    string GOffMD = "";
                    int tempMonth = 0, numTr = 0;
                    // Worked example: grade A at 1000 on 3/5 and 3/12, grade A at 1200 on 4/2,
                    // grade B at 900 on 3/5. A gets dates "3月5、12" at 1000 and "4月2" at 1200, so
                    // A's rowspan is 2. B gets one row, so its rowspan is 1. The line's num is 3.
                    // Rows with a price of 0 or below are skipped.
                    foreach (DataRow dr in drs)
                    {
                        int price = Obrobex.DBUtility.ReadTableField.GetInt(dr["Price"]);
                        if (price > 0)
                        {
                            string DegreeID = dr["DegreeID"].ToString();
                            DateTime GoOffDate = Obrobex.DBUtility.ReadTableField.GetDateTime(dr["GoOffDate"]);
                            // A new grade closes the pending price group of the previous grade,
                            // fills that grade's rowspan and opens a cell for the new grade.
                            if (DegreeID != lastDegreeID)
                            {
                                if (!string.IsNullOrWhiteSpace(lastDegreeID))
                                {
                                    if (numTr > 0)
                                        retStr += "<tr>";
                                    retStr += "<td class=\"brq\">" + GOffMD + "日</td><td class=\"jh_jg\">" + lastPrice + "元";

                                    if (isLogin)
                                        retStr += "<br /><span style=\"color:#333;\"> 结算价：" + lastCost + "元</span>";

                                    retStr += "</td></tr>";
                                    numTr++;
                                    num++;
                                    // Replaces the one remaining {0} (the previous grade's
                                    // rowspan) with its row count; earlier placeholders were
                                    // already replaced, but a brace inside grade names or dates
                                    // makes Format throw.
                                    retStr = string.Format(retStr, numTr);
                                    // The new grade cell carries a fresh {0}, to be filled when
                                    // this grade closes.
                                    retStr = retStr + "<tr><td rowspan=\"{0}\" class=\"brq\">" + dr["DName"].ToString() + "</td>";
                                }
                                else
                                {
                                    retStr = retStr + "<td rowspan=\"{0}\" class=\"brq\">" + dr["DName"].ToString() + "</td>";
                                }
                                lastPrice = price;
                                lastCost = Obrobex.DBUtility.ReadTableField.GetInt(dr["Cost"]);
                                tempMonth = GoOffDate.Month;
                                GOffMD = tempMonth + "月" + GoOffDate.Day.ToString();
                                numTr = 0;
                                lastDegreeID = DegreeID;
                            }
                            else if (lastPrice == price)
                            {
                                // Same grade and same price: the date joins the current cell, with
                                // a line break and a new month label when the month changes.
                                if (tempMonth == GoOffDate.Month)
                                {
                                    GOffMD += ("、" + GoOffDate.Day.ToString());
                                }
                                else
                                {
                                    tempMonth = GoOffDate.Month;
                                    GOffMD += ("日 <br />" + tempMonth + "月" + GoOffDate.Day.ToString());
                                }
                            }
                            else
                            {
                                // A price change within the grade writes out the pending
                                // date/price cells; the first cell of a grade stays in the grade's
                                // row, while later ones start a new <tr>.
                                if (lastPrice != 0)
                                {
                                    if (numTr > 0)
                                        retStr += "<tr>";
                                    else
                                    { }
                                    retStr += "<td class=\"brq\">" + GOffMD + "日</td><td class=\"jh_jg\">" + lastPrice + "元";

                                    if (isLogin)
                                        retStr += "<br /><span style=\"color:#333;\"> 结算价：" + lastCost + "元</span>";

                                    retStr += "</td></tr>";
                                    numTr++;
                                    num++;
                                }
                                lastPrice = price;
                                lastCost = Obrobex.DBUtility.ReadTableField.GetInt(dr["Cost"]);
                                tempMonth = GoOffDate.Month;
                                GOffMD = tempMonth + "月" + GoOffDate.Day.ToString();
                            }
                        }
                    }
                    // After the loop, the last pending group is always written, and the last
                    // grade's rowspan is filled.
                    if (numTr > 0)
                        retStr += "<tr>";
                    retStr += "<td class=\"brq\">" + GOffMD + "日</td><td class=\"jh_jg\">" + lastPrice + "元";

                    if (isLogin)
                        retStr += "<br /><span style=\"color:#333;\"> 结算价：" + lastCost + "元</span>";

                    retStr += "</td></tr>";
                    numTr++;
                    num++;
                    // numTr here is the row count of the last grade only; num holds the total
                    // across all grades for the outer rowspan.
                    retStr = string.Format(retStr, numTr);
                }
                else
                {
                    retStr = "<td></td><td></td><td></td>";
                    num++;
                }

                // The title cell links to the line page twice (title and detail link);
                // GetLineStateShow supplies the state icon, with IsSpecials taking precedence.
                string ths = string.Format(@"<a href=""{2}"" target=""_blank"">{0}({3})</a>{4}"
                                    + "<a href=\"{2}\" target=\"_blank\" rel=\"nofollow\" class=\"xq\">查看详情</a><br />{1}", o["LTitle"],
                                   Obrobex.Function.WebUI.ForamtHtml(Obrobex.DBUtility.ReadTableField.GetString(o["description"])),
                                   model.ShopUrl.LineShow(o["urlTypeID"], LineID), o["Subhead"], 
                                   GetLineStateShow(o["StateID"], Obrobex.DBUtility.ReadTableField.GetBoolean(o["IsSpecials"])));
                // Lines without price rows are left out of the table entirely.
                if (dtPrice.Rows.Count > 0)
                {
                    // num becomes the rowspan of the ID and title cells so they cover every price
                    // row written for this line.
                    html.AppendFormat("<tr><td class=\"n2\" rowspan=\"{1}\">{0}</td><td class=\"zyxl\" rowspan=\"{1}\">{3}</td>{2}", LineID, num, retStr, ths);
                }
            }
            html.Append("</table>");
            return html.ToString();
        }
        /// <summary>
        /// Maps sex code "1" or "2" to its label; null, DBNull or any other code gives "".
        /// </summary>
        public static string GetSexName(object v)
        {
            string s = "";
            if (v != null && v != DBNull.Value)
            {
                string str = v.ToString();
                switch (str)
                {
                    case "1":
                        s = "男";
                        break;
                    case "2":
                        s = "女";
                        break;
                    default:
                        break;
                }
            }
            return s;
        }

        /// <summary>
        /// Maps identity document codes 1 to 7 to their names; null, DBNull or unknown codes give
        /// "".
        /// </summary>
        public static string GetCardTypeName(object v)
        {
            string s = "";
            if (v != null && v != DBNull.Value)
            {
                string str = v.ToString();
                switch (str)
                {
                    case "1":
                        s = "身份证";
                        break;
                    case "2":
                        s = "军官证";
                        break;
                    case "3":
                        s = "护照";
                        break;
                    case "4":
                        s = "港澳通行证";
                        break;
                    case "5":
                        s = "台胞证";
                        break;
                    case "6":
                        s = "驾驶证";
                        break;
                    case "7":
                        s = "其他证件";
                        break;
                    default:
                        break;
                }
            }
            return s;
        }

        /// <summary>
        /// Maps ship star codes 1 to 3 to four-star, five-star and above-five-star labels; null,
        /// DBNull or other codes give "".
        /// </summary>
        public static string GetYachtStarName(object v)
        {
            string s = "";
            if (v != null && v != DBNull.Value)
            {
                string str = v.ToString();
                switch (str)
                {
                    case "1":
                        s = "四星级";
                        break;
                    case "2":
                        s = "五星级";
                        break;
                    case "3":
                        s = "超五星";
                        break;
                    default:
                        break;
                }
            }
            return s;
        }
        /// <summary>
        /// Counter shared by every request in the process; it is never reset by this class.
        /// </summary>
        private static int LXSNum = 0;
        /// <summary>
        /// 旅行社列表
        /// </summary>
        /// <returns></returns>
        public static int GetLXSNum()
        {
            // Post-increment: returns the current value, then advances it, so successive calls
            // give 0, 1, 2 and so on for the process lifetime.
            return WebUI.LXSNum++;
        }

        /// <summary>
        /// Values of 30 or more ending in 2 get the orange class attribute; everything else gets
        /// "".
        /// </summary>
        public static string GetTagColor(int o)
        {
            if (o < 30)
                return "";
            switch (o % 10)
            {
                case 2:
                    return "class=\"orange\"";
            }
            return "";
        }

        /// <summary>
        /// Formats a starting price with the amount wrapped in a span of the given class; "0",
        /// empty or whitespace show the "call for price" text instead.
        /// </summary>
        public static string GetPrice(object o, string className = "num")
        {
            string s = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (s == "0" || string.IsNullOrWhiteSpace(s))
            {
                return "请电询";
            }
            return "￥<span class=\"" + className + "\">" + s + "</span>起";
        }
        /// <summary>
        /// 线路表用defaultprice
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="className"></param>
        /// <param name="isPi"></param>
        /// <returns></returns>
        public static string GetLinePrice(DataRow dr, string className = "num", bool isPi = false)
        {
            // Reads defaultprice from the row; only the exact text "0" counts as no price here, so
            // an empty value is rendered as an empty amount.
            string s = Obrobex.DBUtility.ReadTableField.GetString(dr["defaultprice"]);
            // With no price, tour-only lines say groups only and the others say call for price.
            if (s == "0")
            {
                bool isTour = Obrobex.DBUtility.ReadTableField.GetBoolean(dr["IsTour"]);
                if (isTour)
                {
                    return "仅限团队";
                }
                return "请电询"; ;
            }
            // isPi puts the class span around the 起 suffix instead of around the amount.
            if (isPi)
            {
                return "￥" + s + "<span class=\"" + className + "\">起</span>";
            }
            return "￥<span class=\"" + className + "\">" + s + "</span>起";
        }

        /// <summary>
        /// 线路表用defaultprice
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static string GetPrice(DataRow dr, string currencyLabel = "dfn", string currencyCls = "", bool isCurrency = true,
            string amountLabel = "span", string amountCls = "num", bool isAmount = true,
            string statusLabel = "", string statusCls = "", bool isStatus = true, string statuscon = "起", bool isTour = true)
        {
            // Fully configurable price markup built from three optional parts: currency sign,
            // amount and status suffix. A part with a blank label is written as plain text, a
            // label with a blank class as a bare tag, and otherwise as a tag with a class. With
            // the defaults, 1999 gives <dfn>￥</dfn><span class="num">1999</span>起.
            string s = Obrobex.DBUtility.ReadTableField.GetString(dr["defaultprice"]);
            if (s == "0")
            {
                bool isTourTemp = Obrobex.DBUtility.ReadTableField.GetBoolean(dr["IsTour"]);
                // The groups-only message needs both the isTour argument and the row's IsTour
                // flag; otherwise "0" shows call for price.
                if (isTour && isTourTemp)
                {
                    return "仅限团队";
                }
                return "请电询"; ;
            }

            System.Text.StringBuilder html = new System.Text.StringBuilder();
            // Each part is added only when its flag is set, so turning isCurrency and isStatus off
            // leaves just the amount.
            if (isCurrency)
            {
                if (string.IsNullOrWhiteSpace(currencyLabel))
                {
                    html.Append("￥");
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(currencyCls))
                    {
                        html.AppendFormat("<{0}>￥</{0}>", currencyLabel);
                    }
                    else
                    {
                        html.AppendFormat("<{0} class=\"{1}\">￥</{0}>", currencyLabel, currencyCls);
                    }
                }
            }
            // The amount is inserted exactly as read from defaultprice, with no number formatting.
            if (isAmount)
            {
                if (string.IsNullOrWhiteSpace(amountLabel))
                {
                    html.Append(s);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(amountCls))
                    {
                        html.AppendFormat("<{0}>{1}</{0}>", amountLabel, s);
                    }
                    else
                    {
                        html.AppendFormat("<{0} class=\"{1}\">{2}</{0}>", amountLabel, amountCls, s);
                    }
                }
            }
            // statuscon is the suffix text; with the default blank statusLabel it follows the
            // amount as plain text.
            if (isStatus)
            {
                if (string.IsNullOrWhiteSpace(statusLabel))
                {
                    html.Append(statuscon);
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(statusCls))
                    {
                        html.AppendFormat("<{0}>{1}</{0}>", statusLabel, statuscon);
                    }
                    else
                    {
                        html.AppendFormat("<{0} class=\"{1}\">{2}</{0}>", statusLabel, statusCls, statuscon);
                    }
                }
            }


            return html.ToString();
        }



        /// <summary>
        /// Visa price: "0" or blank shows the call-for-price text, otherwise the amount after a yen
        /// sign; both cases sit inside a span with clsName.
        /// </summary>
        public static string GetVisaPrice(string price, string clsName)
        {
            if (price == "0" || string.IsNullOrWhiteSpace(price))
            {
                return "<span class=\"" + clsName + "\">请电询</span>";
            }
            return "<span class=\"" + clsName + "\">¥" + price + "</span>";
        }
        /// <summary>
        /// Only the exact text "0" gives the call-for-price text; a blank value still renders the
        /// currency and 起 around an empty amount.
        /// </summary>
        public static string GetPriceFirst(object o)
        {
            string s = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (s == "0")
            {
                return "请电询";
            }
            return "<dfn>￥</dfn><span class=\"num\">" + s + "</span>起";
        }

        /// <summary>
        /// Like GetPriceFirst, but the call-for-price text is also wrapped in em, and the amount is
        /// wrapped in em instead of a classed span.
        /// </summary>
        public static string GetPriceFirstYellow(object o)
        {
            string s = Obrobex.DBUtility.ReadTableField.GetString(o);
            if (s == "0")
            {
                return "<em>请电询</em>";
            }
            return "￥<em>" + s + "</em>起";
        }


        /// <summary>
        /// "0" or blank shows the out-of-service label; otherwise the starting price with the
        /// currency sign in dfn.
        /// </summary>
        public static string GetYachtPrice(string s)
        {
            if (s == "0" || string.IsNullOrWhiteSpace(s))
            {
                return "停航";
            }
            return "<dfn>￥</dfn><span>" + s + "</span>起";
        }

        #region 生成列表项
        /// <summary>
        /// Renders one list item per line row: link, 96x60 thumbnail, tag label, title, up to three
        /// departure dates in month/day list form, and the starting price.
        /// </summary>
        public static string LineListHtml(DataTable dt, ViewModel model)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string retHtml = "<li><a href=\"{0}\"><div class=\"pic\"><img src=\"{1}\" /><span class=\"fct\">{2}</span></div>"
                + "<div class=\"name-day\"><div class=\"name\">{3}</div><div class=\"day\">最近团期：{4}</div>"
                + "<div class=\"price\">{5}</div></div></a><div class=\"clear\"></div></li>";
            string tagName;
            foreach (DataRow dr in dt.Rows)
            {
                tagName = "跟团游";
                // ztTagIDs is read as comma-separated tag IDs; blank items are skipped, and any
                // other item must convert to an integer.
                string[] ztTagIDs = Obrobex.DBUtility.ReadTableField.GetString(dr["ztTagIDs"]).Split(',');
                // If any ID is 182 the free-travel label wins and the scan stops; otherwise the
                // name of the last non-blank ID is used, and an empty list keeps the default
                // group-tour label.
                foreach (string temp in ztTagIDs)
                {
                    if (!string.IsNullOrWhiteSpace(temp))
                    {
                        if (temp == "182")
                        {
                            tagName = "自由行";
                            break;
                        }
                        else
                            tagName = ObneBex.Front.COM.TagEntity.GetTagName(Convert.ToInt32(temp));
                    }
                }
                // Line URLs here pass the shop ID as well as the URL type and line ID.
                string url = model.ShopUrl.LineShow(dr["ShopID"], dr["urltypeID"], dr["lineID"]);
                string picUrl = WebUrl.PicUrl(Obrobex.DBUtility.ReadTableField.GetString(dr["PicUrl"]), 96, 60);
                // List mode with 3 dates: "18-03-05,18-03-12" becomes "3/5、3/12", with no ellipsis
                // when more dates exist.
                string goOffDateStr = GetGoOffDateStr(dr["GoOffDateStr"], 3, false, "...", '、');
                string price = GetPrice(dr["defaultPrice"], "num");
                html.AppendFormat(retHtml, url, picUrl, tagName, Obrobex.DBUtility.ReadTableField.GetString(dr["LTitle"]), goOffDateStr, price);
            }
            return html.ToString();
        }

        /// <summary>
        /// Renders one list item per yacht row; for each row it queries that yacht's top dates and
        /// prices, then shows up to four dates and the lowest price.
        /// </summary>
        public static string YachtListHtml(DataTable dt, ViewModel model)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string retHtml = "<li><a href=\"{0}\"><div class=\"pic\"><img src=\"{1}\" /><span class=\"fct\"></span></div>"
                + "<div class=\"name-day\"><div class=\"name\">{2}</div><div class=\"day\">最近团期：{3}</div>"
                + "<div class=\"price\">{4}</div></div></a><div class=\"clear\"></div></li>";

            DataTable tempdt;
            foreach (DataRow dr in dt.Rows)
            {
                // One query per yacht row, so a long table means as many calls to the yacht
                // service.
                tempdt = model.serviceBLL.YachtBLL.ListTopDatePrice(Obrobex.DBUtility.ReadTableField.GetString(dr["yachtID"]), "3", "");

                string ydata = "";
                int price = 0;
                int numDt = 0;
                foreach (DataRow tempdr in tempdt.Rows)
                {
                    // The date text stops at four entries, but the loop continues so every
                    // returned row is still checked for the lowest price.
                    if (numDt < 4)
                    {
                        DateTime ydataDt = Obrobex.DBUtility.ReadTableField.GetDateTime(tempdr["YDate"]);

                        ydata += (ydataDt.Month.ToString().TrimStart('0') + "/" + ydataDt.Day.ToString().TrimStart('0') + "、");
                    }
                    int priceTemp = Obrobex.DBUtility.ReadTableField.GetInt(tempdr["Price"]);


                    // price 0 means no value yet, so the first row's price is always taken, then
                    // any lower one; a yacht with no date rows keeps 0.
                    if (price == 0 || priceTemp < price)
                    {
                        price = priceTemp;
                    }
                    numDt++;
                }
                string url = model.ShopUrl.YachtShow(Obrobex.DBUtility.ReadTableField.GetString(dr["yachtID"]), "1");
                string picUrl = WebUrl.PicUrl(Obrobex.DBUtility.ReadTableField.GetString(dr["PicUrl"]), 65, 50);
                html.AppendFormat(retHtml, url, picUrl, Obrobex.DBUtility.ReadTableField.GetString(dr["YachtName"])
                    , ydata.Trim('、'), GetPriceFirst(price));
            }
            return html.ToString();
        }

        /// <summary>
        /// Renders one list item per visa country: link built from the PinYin column, 96x60
        /// picture, country name, upper-cased English name and the lowest price.
        /// </summary>
        public static string VisaCountryListhtml(DataTable dt, ViewModel model)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string retHtml = "<li><a href=\"{0}\"><div class=\"pic\"><img width=\"96\" height=\"60\" src=\"{1}\" /></div>"
                + "<div class=\"name-day\"><div class=\"name\">{2}</div><div class=\"day\">{3}</div>"
                + "<div class=\"price\">{4}</div></div></a><div class=\"clear\"></div></li>";
            foreach (DataRow dr in dt.Rows)
            {
                string url = model.ShopUrl.VisaCountry(Obrobex.DBUtility.ReadTableField.GetString(dr["PinYin"]));
                string picUrl = WebUrl.PicUrl(Obrobex.DBUtility.ReadTableField.GetString(dr["PicUrl"]), 96, 60);
                string name = Obrobex.DBUtility.ReadTableField.GetString(dr["CountryName"]);
                // The English name is upper-cased for display only.
                string enName = Obrobex.DBUtility.ReadTableField.GetString(dr["Ename"]).ToUpper();
                // A missing minprice is read as "0", which GetVisaPrice turns into the
                // call-for-price text.
                string price = GetVisaPrice(Obrobex.DBUtility.ReadTableField.GetString(dr["minprice"], "0"), "");

                html.AppendFormat(retHtml, url, picUrl, name, enName, price);
            }
            return html.ToString();
        }

        /// <summary>
        /// Renders one link block per visa with its name, validity and price; the name fills both
        /// the title attribute and the visible text.
        /// </summary>
        public static string VisaListhtml(DataTable dt, ViewModel model)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            // {1} appears twice in the template, so a single argument fills both the title
            // attribute and the heading.
            string retHtml = "<a class=\"qz-zl\" href=\"{0}\" rel=\"nofollow\" title=\"{1}\"><div class=\"name\">{1}<i></i></div>"
                + "<div class=\"item\"><span>签证有效期：{2}</span><span class=\"price fr\">{3}</span></div></a>";


            foreach (DataRow dr in dt.Rows)
            {
                string url = model.ShopUrl.VisaShow(dr["VisaID"]);
                string name = Obrobex.DBUtility.ReadTableField.GetString(dr["VisaName"]);
                string validity = Obrobex.DBUtility.ReadTableField.GetString(dr["Validity"]);
                string price = GetVisaPrice(Obrobex.DBUtility.ReadTableField.GetString(dr["Price"], "0"), "num");

                html.AppendFormat(retHtml, url, name, validity, price);
            }
            return html.ToString();
        }


        /// <summary>
        /// Renders one list item per article row, linking the title through the shop URL builder
        /// with the shop ID, URL type and article ID.
        /// </summary>
        public static string ArticleListhtml(DataTable dt, ViewModel model)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string retHtml = @"<li><i></i><a href=""{0}"">{1}</a></li>";
            foreach (DataRow dr in dt.Rows)
            {
                html.AppendFormat(retHtml, model.ShopUrl.ArticleShow(dr["shopID"], dr["UrlTypeID"],
                    Obrobex.DBUtility.ReadTableField.GetString(dr["articleID"])), Obrobex.DBUtility.ReadTableField.GetString(dr["ATitle"]));
            }
            return html.ToString();
        }


        /// <summary>
        /// Renders one list item per guest-book entry with a linked, shortened question and a
        /// shortened reply.
        /// </summary>
        public static string GuestBookListhtml(DataTable dt, ViewModel model)
        {
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string retHtml = "<li><dl class=\"wt\"><dt><i></i></dt><dd>"
                + "<a href=\"{0}\">{1}</a></dd><div class=\"clear\"></div></dl>"
                + "<dl class=\"hd\"><dt><i></i></dt><dd>{2}</dd><div class=\"clear\"></div></dl></li>";
            foreach (DataRow dr in dt.Rows)
            {
                string url = model.ShopUrl.GuestBookShow(Obrobex.DBUtility.ReadTableField.GetString(dr["GBID"]));
                // Truncation to 35 characters happens before HTML encoding, so the limit counts
                // raw characters and never cuts an encoded entity in half.
                string content = System.Web.HttpUtility.HtmlEncode(
                    Obrobex.Function.StringOP.SubstringMy(Obrobex.DBUtility.ReadTableField.GetString(dr["Content"]), 35, "..."));
                // The reply is cut to 60 characters with an ellipsis.
                string REcontent = Obrobex.Function.StringOP.SubstringMy(Obrobex.DBUtility.ReadTableField.GetString(dr["ReContent"]), 60, "...");

                html.AppendFormat(retHtml, url, content, REcontent);
            }
            return html.ToString();
        }
        #endregion

        /// <summary>
        /// Public Hashtable shared by every caller in the process for as long as it runs; this
        /// class only creates it and never reads or writes it.
        /// </summary>
        public static System.Collections.Hashtable AppHT = new System.Collections.Hashtable();
    }
}
