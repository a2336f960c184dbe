/*
 * Keeps weather records in W_Weather and lists, saves, deletes and reads them through a
 * WeatherDAL. Each record holds a page address, an optional central ID and a last-update time.
 * ReadByTag is the refresh path: when the record linked to a tag was not updated today, it fetches
 * and cleans an HTML forecast table with CaiJiTianQi, and a living-index section with
 * CaiJiZhongYang when a CentralID is set. It then stores both with UpdateWeather and reads the
 * record again. Both scrapers log any exception and return an empty string, and an empty result
 * stops the update. List builds a paged query with a hand-assembled WHERE clause, optionally
 * joined to the W_WToT tag links.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.Config;
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Weather;
using Obrobex.Function;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;

namespace ObneBex.SYS.BLL.Weather
{
    //天气
    public class WeatherBLL : BaseBLL
    {
        private WeatherDAL weatherDAL = ClassFactory.GetWeatherDAL();
        #region 查询
 
        /// <summary>
        /// 读出列表(每页条数，页数，关键字)
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public DataSet List(string pageSize, string pageIndex, string keyWord, string tagID)
        {
            // The paging settings go to weatherDAL.PaginationReadTable, and the WHERE text built
            // below is passed as written.
            PaginationSqlParameterModel dbParm = new PaginationSqlParameterModel();
            dbParm.TableName = "[W_Weather] w";
            dbParm.PrimaryKeyField = "";
            dbParm.ReturnFieldLists = "w.[WeatherID],w.[WeatherName],w.[IP138Url],w.[CentralID],w.[UpDateTime]";
            dbParm.SortFieldLists = "w.[WeatherID] desc";
            dbParm.PageSize = pageSize;
            dbParm.PageIndex = pageIndex;
            dbParm.IsTotalPage = "";

            StringBuilder strWhere = new StringBuilder();
            // "(1=1)" lets every filter be added the same way, with " and ...".
            strWhere.Append("(1=1)");
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Single quotes are removed before the keyword is placed inside the LIKE literal,
                // so "a'b" searches for "%ab%".
                keyWord = keyWord.Replace("'", "");
                strWhere.AppendFormat(" and (w.[WeatherName] like '%{0}%')",keyWord);
            }
            if (!string.IsNullOrEmpty(tagID))
            {
                // Adding W_WToT to the table list makes it a join, and the conditions below tie
                // t.WeatherID to w.WeatherID.
                dbParm.TableName += ",[W_WToT] t";
                // A single number such as "3" gives "t.[TagID]=3". A comma list such as "3, 7"
                // matches the second pattern and gives "in(3, 7)". Anything else adds "(1=0)", so
                // no rows are returned. Both patterns admit only digits, commas and whitespace
                // into the SQL.
                if (StringOP.ExecuteRegIsMatch(tagID, @"^\d+$"))
                {
                    strWhere.AppendFormat(" and (w.[WeatherID]=t.[WeatherID]) and (t.[TagID]={0})", tagID);
                }
                else if (StringOP.ExecuteRegIsMatch(tagID, @"^\d+(\s*,\s*\d+)*$"))
                { 
                    strWhere.AppendFormat(" and (w.[WeatherID]=t.[WeatherID]) and (t.[TagID] in({0}))", tagID);  
                }
                else
                {
                    strWhere.Append(" and (1=0)");
                }
            }
            
            dbParm.WhereClause = strWhere.ToString();
            return weatherDAL.PaginationReadTable(dbParm);
        }

        public string GetTagsJson(string weatherID)
        {
            // Null, empty or "0" returns "" rather than JSON.
            if (string.IsNullOrEmpty(weatherID) || "0" == weatherID)
                return "";
            DataTable dt = weatherDAL.ListTag(weatherID);
            // The JSON carries only the tagid and tagname columns of each linked tag.
            string[] fields = { "tagid", "tagname" }; 
            return WebUI.ToJson(dt.Select(), fields); 
        }
        #endregion

        #region 增删查改
        /// <summary>
        /// 删除一条天气
        /// </summary>
        /// <param name="weatherID"></param>
        /// <returns></returns>
        public string Del(string weatherID)
        {
            if (string.IsNullOrEmpty(weatherID))
            {
                return "weatherID不能为空";
            }
            try
            {
                // Delete reports success as a boolean. false becomes "删除失败", and exceptions become
                // their message.
                if (weatherDAL.Delete(weatherID))
                {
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
        /// 更新及创建
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string weatherID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["weatherID"]))
            {
                return "weatherID参数不能为";
            }
            
            try
            { 
                string log = string.Empty;
                // "0" inserts a new record. Either branch returns the record ID through ref, and
                // the tag update below uses that ID.
                if ("0" == values["weatherID"])
                { 
                    //新建
                    weatherID = weatherDAL.Insert(values);

                }
                else//更新
                {
                    weatherID = weatherDAL.Update(values); 
                }

                //更新tag
                if (weatherDAL.UpdateTags(weatherID, values["TagIDs"]))
                {
                    // "True" is returned only when UpdateTags succeeds for the TagIDs field of the
                    // submitted values.
                    return "True";
                }
                return "更新留言Tag失败";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 读出单个天气
        /// </summary>
        /// <param name="weatherID"></param>
        /// <returns></returns>
        public DataTable Read(string weatherID)
        {
            return weatherDAL.Read(weatherID);
        }

        /// <summary>
        /// 通过tagID读出单个天气,如果天气不是当天更新的则执行更新操作
        /// </summary>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable ReadByTag(string tagID)
        {
            // Only the first row is used for the freshness check and the refresh.
            DataTable dt = weatherDAL.ReadByTagID(tagID);
            if (dt.Rows.Count>0)
            {
                bool b;
                if (dt.Rows[0]["UpDateTime"] != System.DBNull.Value)
                {
                    DateTime date1 = ReadTableField.GetDateTime(dt.Rows[0]["UpDateTime"]);
                    // Fresh means the same calendar day as the server clock, compared as
                    // yyyy-MM-dd text. A null UpDateTime always counts as stale.
                    b=date1.ToString("yyyy-MM-dd") == DateTime.Now.ToString("yyyy-MM-dd");
                }
                else
                { 
                    b=false;
                }

                if (!b)
                {
                    string contentTianQi = "";
                    string contentZhongYang = "";
                    // The forecast table is scraped on every stale read, using the trimmed
                    // IP138Url column.
                    contentTianQi = CaiJiTianQi(ReadTableField.GetString(dt.Rows[0]["IP138Url"]).Trim());
                     
                    
                    string iDz = ReadTableField.GetString(dt.Rows[0]["CentralID"]).Trim();
                    // The central section is fetched only when CentralID is non-empty.
                    if (!string.IsNullOrEmpty(ReadTableField.GetString(dt.Rows[0]["CentralID"]).Trim()))
                    {
                        contentZhongYang = CaiJiZhongYang(iDz);                 
                    }


                    // The record is updated only when the forecast scrape succeeded and the
                    // central scrape was either not needed or also succeeded. Otherwise the stale
                    // row is returned unchanged, and the next call tries again.
                    if (!string.IsNullOrEmpty(contentTianQi) && (string.IsNullOrEmpty(iDz) || !string.IsNullOrEmpty(contentZhongYang)))
                    {
                        weatherDAL.UpdateWeather(dt.Rows[0]["WeatherID"].ToString(), contentTianQi, contentZhongYang);
                        // The record is read again so the returned table carries the newly stored
                        // content.
                        dt = weatherDAL.ReadByTagID(tagID);
                    }     
 
                }

            }
            return dt;
        }

        private string CaiJiZhongYang(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return "";
            }

            try
            {
                // The WeatherCentralUrl app setting, when present, replaces the built-in template.
                // {0} in the template receives the trimmed ID.
                string url = System.Configuration.ConfigurationManager.AppSettings["WeatherCentralUrl"] ?? "http://www.weather.com.cn/html/weather/{0}.shtml";
                url = string.Format(url, id.Trim());

                // This page is decoded as UTF-8.
                string html = NetOP.AubOrgCnGetUrltoHtml(url,Encoding.UTF8);
                // A non-empty page first has its CR, LF and tab characters removed, so the
                // patterns below can match across what were separate lines.
                if (html.Length > 0)
                {
                    //去掉所有回车HTML标记
                    html = StringOP.ExecuteRegReplace(html, "\r|\n|\t", "");

                    string strR = "";
                    //提取所有页
                    strR = "<div class=\"todayLiving\" id=\"index\">(.+?)<div class=\"cleardiv\"></div>";
                    // Captures, lazily, the section between the todayLiving div and the next
                    // cleardiv div.
                    MatchCollection mc = StringOP.GetRegValues(strR, html);

                    html = StringOP.ReadMatchCollection(mc, 0, 1);

                    //图片链接补全
                    html = StringOP.ExecuteRegReplace(html, "src=\"/", "src=\"http://www.weather.com.cn/");
                    // Root-relative image paths are made absolute against the remote host first,
                    // then the h1 heading is removed.
                    html = StringOP.ExecuteRegReplace(html, "<h1(.+?)</h1>", "");

                    //去掉其它信息属性保留关健属性
                    html = StringOP.ExecuteRegReplace(html, @"\s(\w+)=[""|']([#\s\w%:;-]*)[""|']", " ");
                    // First, attributes whose quoted values use only word characters, whitespace,
                    // #, %, :, ; and - are removed; src values containing / or . survive. Then the
                    // whitespace around every < and > is trimmed.
                    html = StringOP.ExecuteRegReplace(html, "[\\s]*(>|<)[\\s]*", "$1");//去除回车及空格

                    // Links are reduced to their text, h2 becomes h4, blockquote becomes p and b
                    // becomes span.
                    html = StringOP.ExecuteRegReplace(html, "<a(.*?)>(.*?)</a>", "$2");
                    html = StringOP.ExecuteRegReplace(html, "<h2>(.+?)</h2>", "<h4>$1</h4>");
                    html = StringOP.ExecuteRegReplace(html, "<blockquote>(.+?)</blockquote>", "<p>$1</p>");//blockquote 有换行 ，用p代替
                    html = StringOP.ExecuteRegReplace(html, "<b>(.+?)</b>", "<span>$1</span>");

                    return html;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Any fetch or parse error is written to ConfigConst.logsDir and returns "", which
                // ReadByTag treats as a failed scrape.
                FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir);
                return "";
            }
        }
        /// <summary>
        /// IP138获天气
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string CaiJiTianQi(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "";
            }
            try
            {
                // This page is decoded with Encoding.Default, unlike the UTF-8 central page.
                string html = NetOP.AubOrgCnGetUrltoHtml(url,Encoding.Default);
                if (html.Length > 0)
                {
                    //去掉所有回车HTML标记
                    html = StringOP.ExecuteRegReplace(html, "\r|\n|\t", "");

                    //提取页
                    string strR = "";
                    strR = @"<p align=""center"">(<table(.+?)</table>)";
                    // Only group 1 is kept: the table that follows a centered paragraph.
                    html = StringOP.GetRegValue(strR, html, "1");

                    html = StringOP.ExecuteRegReplace(html, "<img src=\"/", "<img src=\"http://qq.ip138.com/");
                    // Any run of digits-dash-digits-dash-digits becomes month-day text, so
                    // "10-20-30" turns into "20月30日".
                    html = StringOP.ExecuteRegReplace(html, @"(\d+)-(\d+)-(\d+)", "$2月$3日");
                    html = StringOP.ExecuteRegReplace(html, "星期", "周");
                    // Here whitespace is not among the allowed value characters, so quoted
                    // attribute values that contain spaces are kept.
                    html = StringOP.ExecuteRegReplace(html, @"\s(\w+)=[""|']([#\w%:;-]*)[""|']", " ");
                    html = StringOP.ExecuteRegReplace(html, "[\\s]*>", ">");//去除回车及空格
                    //修正一些bug
                    html = StringOP.ExecuteRegReplace(html, "<th>(.+?)</td>", "<th>$1</th>");

                    // Before returning, each <th> closed by the first following </td> is rewritten
                    // to close with </th>.
                    return html;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                // The error is logged and turned into "", so ReadByTag skips the update.
                FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir);
                return "";
            }

        }
        #endregion

    }//@
}
