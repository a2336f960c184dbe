/*
 * Builds and runs the SQL behind the front end's travel-line pages: line details, filtered and
 * paged line lists, top-N lists, departure dates and prices, pictures and visitor comments. Most
 * methods build one SQL string, run it and return the resulting DataTable, DataSet or scalar.
 * Variable parts go in either as named parameters or as text first passed through IntList,
 * NumberValue, DateValue or SortList, which throw on malformed input. ListPage and ListPageComment
 * instead fill a PaginationParameter and hand it to the inherited PaginationReadTable. In several
 * queries a shopID of "1" drops the shop filter and covers lines of every shop. The Price and
 * Degree properties create their DAL objects on first use.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Obrobex.DBUtility;
using ObneBex.SYS.DAL.Line;

namespace ObneBex.Front.DAL.Line
{
    /// <summary>
    /// 旅游线路表
    /// </summary>
    public class LineDAL : BaseDAL
    {
        #region 字段
        #region private元素
        /// <summary>
        /// Backing field for Price; it stays null until the property is first read.
        /// </summary>
        private PriceDAL price = null;
        
        private DegreeDAL degree = null;
        #endregion

        #region private只读常量
        /// <summary>
        /// L_Line column list inserted through a {0} placeholder by ReadAllInfo and Read, so both
        /// return the same columns.
        /// </summary>
        private readonly string lineFields = "LineID,LTitle,title,keywords,description,IsTour,PicUrl,PicUrl2,DefaultPrice,ExtPrice,Include,NoInclude,Note,Remark,Days,DaysOrderID,AddTime,StateID,UpDateTime,UpDateUserName,Subhead,SimpleJourney,UserName,IsSpecials,CityID,shopID,SeoText,UrlTypeID,ztTagIDs,jtTagIDs,sxTagIDs,Subhead2,mainTagID,GoOffDateStr,ShowView,Additional,PresetDay,WebDescription,isConfirm";
        /// <summary>
        /// These lists supply the select lists of ReadAllInfo's L_Journey, L_Degree and
        /// L_JourneyPic statements.
        /// </summary>
        private readonly string jouneyFields = "LineID,DateOrderID,Summary,Hotel,Dinner,Content";
        private readonly string journeyPicFields = "[PicTitle],[LineID],[DateOrderID],[PicUrl],[OrderID]";
        private readonly string degreeFields = "DegreeID,LineID,DName,Readme,OrderID";
        private readonly string tagFields = "[TagID],[PinYin],[TagName],[TopTagID],[OrderID],[Depth],[TFID],[ABCIndex]";
        
        #endregion
        #endregion

        #region 属性
        /// <summary>
        /// 价格
        /// </summary>
        public PriceDAL Price
        {
            get
            {
                // The first read creates the PriceDAL, and every later read on this instance
                // returns that same object. Degree below works the same way.
                if (price == null)
                {
                    price = new PriceDAL();
                }
                return price;
            }
        }

        /// <summary>
        /// 班期
        /// </summary>
        public DegreeDAL Degree
        {
            get
            {
                if (degree == null)
                {
                    degree = new DegreeDAL();
                }
                return degree;
            }
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Sends six SELECT statements in one batch for one line and names the returned tables by
        /// position. The tables are: the line row, journey days by DateOrderID, degrees, linked tag
        /// IDs, the cheapest future price per date and degree name, and journey pictures.
        /// </summary>
        public DataSet ReadAllInfo(string lineID,string shopID)
        {
            // An empty ID becomes "0" so the batch still binds a value and simply matches nothing
            // for a missing line.
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }

            StringBuilder build = new StringBuilder();
            // For shop "1" the line row is also returned when its UrlTypeID is 1, whatever shop
            // owns it; other shops get the row only for their own shopID. Because @shopID is a
            // single parameter, in(@shopID) compares against one value.
            if(shopID!="1")
            {
              build.AppendFormat("SELECT {0} FROM [L_Line] where [LineID]=@LineID and shopID in(@shopID);", lineFields);            
            }
            else
            {
                build.AppendFormat("SELECT {0} FROM [L_Line] where [LineID]=@LineID and ( shopID in(@shopID) or UrlTypeID=1 );", lineFields);            
            }
           
            build.AppendFormat("SELECT {0}  FROM [L_Journey] where [LineID]=@LineID order by DateOrderID;", jouneyFields);
            build.AppendFormat("SELECT {0} FROM [L_Degree] where LineID=@LineID order by OrderID desc;", degreeFields);
            build.AppendFormat("SELECT TagID FROM [L_LToT] where LineID=@LineID order by OrderID desc;");
            // Grouping by departure date and degree name with min(Price) gives one cheapest price
            // per pair. Only dates after the server's current time and prices above zero count.
            build.Append("select ldp.GoOffDate,ld.DName,min(ldp.Price) price from L_Degree ld,L_DatePrice ldp where ld.DegreeID=ldp.DegreeID and ld.LineID=@LineID and ldp.GoOffDate>getdate() and ldp.Price>0 group by ldp.GoOffDate,ld.DName;");
            build.AppendFormat("SELECT {0}  FROM [L_JourneyPic] where [LineID]=@LineID order by OrderID desc;", journeyPicFields);

            DbParameter[] parameters = {
            					 DA.CreateParameter("@LineID", "", lineID),
                                 DA.CreateParameter("@shopID", "", shopID)
            };
            // The renames below depend on the statement order above: adding, removing or
            // reordering a SELECT shifts the index of every table after it.
            DataSet ds = DA.GetDataSet(build.ToString(), parameters);
            ds.Tables[0].TableName = "L_Line";
            ds.Tables[1].TableName = "L_Journey";
            ds.Tables[2].TableName = "L_Degree";
            ds.Tables[3].TableName = "L_LToT";
            ds.Tables[4].TableName = "L_DatePrice";
            ds.Tables[5].TableName = "L_JourneyPic";

            return ds;
        }

        /// <summary>
        /// Returns the same L_Line columns as ReadAllInfo's first table, but without the shop check
        /// and without defaulting an empty ID.
        /// </summary>
        public DataTable Read(string lineID)
        {
            string sqlstr = string.Format("SELECT {0} FROM [L_Line] where [LineID]=@LineID;", lineFields);
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 列出线路供应商
        /// </summary>
        /// <param name="LineID"></param>
        /// <returns></returns>
        public DataTable ListSupplier(string lineID)
        {
            string sqlstr = "select * from L_SToL where lineID=@LineID order by OrderID desc";
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 分页显示
        /// </summary>
        /// <param name="pageSize">显示记录数</param>
        /// <param name="pageIndex">当前页数</param>
        /// <param name="cityID">出发地</param>
        /// <param name="keyWord">关键词</param>
        /// <param name="tagID">栏目ID</param>
        /// <param name="days">行程天数</param>
        /// <param name="orderby">排序</param>
        /// <param name="isTour">是否跟团</param>
        /// <param name="ztTagID">专题TagID</param>
        /// <param name="startPrice">最低价格</param>
        /// <param name="endPrice">最高价格</param>
        /// <param name="where">附加条件</param>
        /// <param name="goGoOffDate">出发日期</param>
        /// <param name="toGoOffDate">出发日期</param>
        /// <returns></returns>
        public DataSet ListPage(string shopID, string pageSize, string pageIndex, string cityID, string keyWord, string tagID, string ztTagID, string days, string orderby, string isTour, string startPrice = null, string endPrice = null, string where = null,string goGoOffDate=null,string toGoOffDate=null)
        {
            // The pager takes the table list, the where text and the sort text as strings, so
            // joins are added by appending more tables to TableName. The filters below narrow the
            // base set of online lines (StateID 1).
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "[L_Line] l";
            pp.PrimaryKeyField = "";
            pp.ReturnFieldLists = "l.LineID,l.LTitle,l.title,l.keywords,l.IsTour,l.PicUrl,l.DefaultPrice,l.CityID,l.Days,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.Subhead,l.SimpleJourney,l.IsSpecials,l.ShopID,l.description,l.GoOffDateStr,l.UrlTypeID,l.sxTagIDs,l.mainTagID,l.Subhead2,l.ztTagIDs";
            // Default sort. Later filters prepend their keys, so the filter applied last leads the
            // final ORDER BY.
            pp.SortFieldLists = "l.UpDateTime desc,l.LineID desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";

            StringBuilder str = new StringBuilder();
            str.AppendFormat("(l.StateID=1)");
            // Shop "1" sees lines of all shops. Any other value must be a comma list of integers,
            // which IntList rewrites or rejects with an exception.
            if (shopID != "1")
            {
                str.AppendFormat(" and (l.shopID in({0})) ", IntList(shopID));
            }

            if (!string.IsNullOrEmpty(cityID))
            {
                str.AppendFormat(" and (l.cityID in({0})) ", IntList(cityID));
            }
            if (!string.IsNullOrEmpty(isTour))
            {
                str.AppendFormat(" and (l.isTour={0})", IntList(isTour));
            }

            if (!string.IsNullOrEmpty(keyWord))
            {
                // A line is kept when the keyword occurs anywhere in its LTitle, title, keywords,
                // description or Subhead.
                keyWord = keyWord.Replace("'", "");
                keyWord = keyWord.ToLower();
                str.AppendFormat(" and (l.[LTitle] like '%{0}%' or l.[title] like '%{0}%' or l.[keywords] like '%{0}%' or l.[description] like '%{0}%' or l.[Subhead] like '%{0}%' )", keyWord);
            }
            if (!string.IsNullOrEmpty(tagID))     //如果传过来了标签ID
            {
                // Joining L_LToT limits results to lines linked to tagID and exposes the link's
                // OrderID, which becomes the first sort key.
                pp.TableName += ",[L_LToT] lt ";
                pp.ReturnFieldLists += ",lt.OrderID";
                str.AppendFormat(" and (l.LineID=lt.LineID) and (lt.TagID={0})", IntList(tagID));
                pp.SortFieldLists = " lt.OrderID desc, " + pp.SortFieldLists;
            }
            if (!string.IsNullOrEmpty(ztTagID))
            {
                // A second, separately aliased L_LToT join lets the topic-tag filter work
                // alongside the tagID filter. The sort is replaced here, not prefixed, so with
                // both set the lt.OrderID key added for tagID is dropped.
                pp.TableName += ",[L_LToT] ztlt ";
                str.AppendFormat(" and (l.LineID=ztlt.LineID) and (ztlt.TagID={0})", IntList(ztTagID));

                pp.SortFieldLists = " ztlt.OrderID desc, l.UpDateTime desc,l.[LineID] desc";
            }
            if (!string.IsNullOrEmpty(days))
            {
                // days has four forms. "5a" gives days>=5, "3z" gives days<=3, "3,4" gives days
                // in(3,4), and "4" gives days=4. In every form DaysOrderID desc is prepended to
                // the sort.
                pp.SortFieldLists = "l.DaysOrderID desc,"+pp.SortFieldLists;

                if (days.EndsWith("a"))
                {
                    str.AppendFormat(" and (l.[days]>={0})", IntList(days.Replace("a", "")));
                }
                else if (days.EndsWith("z"))
                {
                    str.AppendFormat(" and (l.[days]<={0})", IntList(days.Replace("z", "")));
                }
                else if (days.IndexOf(',') > -1)
                {
                    str.AppendFormat(" and (l.[days] in({0}))", IntList(days));
                }
                else
                {
                    str.AppendFormat(" and (l.[days]={0})", IntList(days));
                }
            }
            if (!string.IsNullOrWhiteSpace(startPrice))
            {
                // A minimum price also puts DefaultPrice ascending ahead of the existing sort
                // keys; a maximum price alone leaves the sort unchanged. Both bounds are
                // inclusive.
                str.AppendFormat(" and defaultPrice>={0} ", NumberValue(startPrice));
                pp.SortFieldLists =" defaultPrice, "+ pp.SortFieldLists;
            }
            if (!string.IsNullOrWhiteSpace(endPrice))
            {
                str.AppendFormat(" and defaultPrice<={0} ", NumberValue(endPrice));
            }
            if (!string.IsNullOrEmpty(where))
            {
                // The caller's where text is inserted as given after "and", so it must be a
                // complete SQL condition written against alias l.
                str.AppendFormat(" and {0} ", where);
            }
            // The departure window applies only when both ends are given; one end alone is
            // ignored. A line qualifies if any of its price rows falls between the two inclusive
            // bounds, which DateValue renders in one fixed layout.
            if (!string.IsNullOrWhiteSpace(goGoOffDate) && !string.IsNullOrWhiteSpace(toGoOffDate))
            {
                str.AppendFormat(" and l.lineID in(select lineID from L_DatePrice where GoOffDate>='" + DateValue(goGoOffDate) + "' and GoOffDate<='" + DateValue(toGoOffDate)+"') ");
            }
            // orderby is applied last, so its keys lead the sort. Traced with tagID "12", days
            // "5a" and orderby "l.Days", the result is l.Days, l.DaysOrderID desc, lt.OrderID
            // desc, l.UpDateTime desc, l.LineID desc.
            if (!string.IsNullOrEmpty(orderby))
            {
                pp.SortFieldLists = string.Format("{0},{1}", SortList(orderby), pp.SortFieldLists);
            }
            
            pp.WhereClause = str.ToString();

            return this.PaginationReadTable(pp);
        }

        /// <summary>
        /// 列出热门
        /// </summary>
        /// <returns></returns>
        public DataTable ListTop(string shopID,string topNum,string lineIDs=null)
        {
            // Takes at most topNum online lines of exactly one shop. topNum and shopID go through
            // IntList, so each must be an integer.
            string sqlstr = "select top " + IntList(topNum) + " l.LineID,l.LTitle,l.IsTour,l.DefaultPrice,l.Days,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.IsSpecials,l.Subhead,l.DaysOrderID,l.description,l.PicUrl,l.description,l.UrlTypeID,l.mainTagID,l.Subhead2 from [L_Line] l where StateID=1 and shopID=" + IntList(shopID);
            // With a lineIDs list the rows are limited to those IDs and no ORDER BY is added.
            // Without it, lines are ordered by DaysOrderID, UpDateTime and LineID, all descending.
            if(!string.IsNullOrWhiteSpace(lineIDs))
            {
                sqlstr += " and lineID in(" + IntList(lineIDs) + ") ";
            }
            else
            {
                sqlstr += " order by l.DaysOrderID desc,l.UpDateTime desc,LineID  desc";
            }
            return DA.GetDataTable(sqlstr);
        }

        public DataTable NewListTop(string shopID, string topNum,string lineScore="",string tagIDs="")
        {
            string sqlstr = "select top " + IntList(topNum) + " l.LineID,l.LTitle,l.title,l.keywords,l.IsTour,l.PicUrl,l.DefaultPrice,l.Days,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.Subhead,l.SimpleJourney,l.IsSpecials,l.ShopID,l.description,l.GoOffDateStr,l.UrlTypeID,l.ztTagIDs,l.sxTagIDs,l.mainTagID,l.Subhead2,l.PresetDay from [L_Line] l where StateID=1 and shopID=" + IntList(shopID);
            // lineScore is an inclusive numeric lower bound on LineScore, and tagIDs keeps lines
            // linked to any listed tag. Blank values add no filter, and the result is ordered by
            // latest update whichever filters apply.
            if(!string.IsNullOrWhiteSpace(lineScore))
            {
                sqlstr += " and l.LineScore >=" + NumberValue(lineScore);
            }
            if (!string.IsNullOrWhiteSpace(tagIDs))
            {
                sqlstr += " and l.lineID in(select lineID from L_LToT where tagid in(" + IntList(tagIDs) + "))";
            }
            sqlstr +=" order by l.UpDateTime desc,l.LineID  desc";

            sqlstr = string.Format(sqlstr, lineFields);
              return DA.GetDataTable(sqlstr);
        }

        public DataTable ListTopByPrice(string shopID, string topNum, string startPrice, string endPrice)
        {
            string sqlstr = "select top " + IntList(topNum) + " l.LineID,l.LTitle,l.IsTour,l.DefaultPrice,l.DefaultPrice2,l.Days,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.IsSpecials,l.RegionID,l.Subhead,l.DaysOrderID,l.Hits,l.description,l.PicUrl,l.description,l.mainTagID,l.Subhead2 from [L_Line] l where l.StateID=1";
            if (shopID != "1")
            {
                sqlstr += " and l.shopID in(" + IntList(shopID) + ") ";
            }
            // The price bounds are inclusive and sent as parameters. Both parameters are always
            // created; an empty bound only leaves its placeholder out of the SQL.
            if (!string.IsNullOrEmpty(startPrice))
            {
                sqlstr += " and l.DefaultPrice>=@StartPrice";
            }
            if (!string.IsNullOrEmpty(endPrice))
            {
                sqlstr += " and l.DefaultPrice<=@EndPrice";
            }

            sqlstr += " order by l.UpDateTime desc,LineID  desc";
            DbParameter[] parameters = {
                                 DA.CreateParameter("@StartPrice", "", startPrice),
                                 DA.CreateParameter("@EndPrice", "", endPrice)
            };
            return DA.GetDataTable(sqlstr, parameters);
        }

        public DataTable ListTopByTag(string shopID, string topNum, string tagID, string subTagID, string day,string cityID,string ztTagID)
        {
            // Each line is joined to its L_LToT rows. The tag row that survives the filters
            // supplies lt.OrderID or lt.MainOrderID for sorting.
            string sqlstr = "select top " + IntList(topNum) + " l.LineID,l.LTitle,l.title,l.keywords,l.IsTour,l.PicUrl,l.DefaultPrice,l.Days,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.Subhead,l.SimpleJourney,l.IsSpecials,l.ShopID,l.description,l.GoOffDateStr,l.UrlTypeID,l.ztTagIDs,l.sxTagIDs,l.mainTagID,l.Subhead2,l.PresetDay from [L_Line] l,L_LTOT lt where l.LineID=lt.LineID and StateID=1 ";
            if (shopID != "1")
            {
                sqlstr += " and l.shopID in(" + IntList(shopID) + ") ";
            }
            if (!string.IsNullOrWhiteSpace(tagID))
            {
                sqlstr += " and lt.tagID in(" + IntList(tagID) + ")";
            }
            if (!string.IsNullOrEmpty(day))
            {
                // day "0" selects lines flagged SimpleJourney instead of a day count. Any other
                // value is compared with Days through the @Day parameter, which is bound even when
                // unused.
                if (day == "0")
                {
                    sqlstr += " and l.SimpleJourney=1 ";
                }
                else
                {
                    sqlstr += " and l.Days=@Day";
                }
            }
            // Whichever of tagID, subTagID and ztTagID is the first non-empty one filters the
            // joined lt row; each later one becomes an IN subquery, so a line must carry all the
            // given tags. For example, tagID "3" with subTagID "8" gives lt.tagID in(3) plus a
            // subquery requiring tag 8.
            if (!string.IsNullOrEmpty(subTagID))
            {
                if (string.IsNullOrWhiteSpace(tagID))
                {
                    sqlstr += " and lt.tagID in(" + IntList(subTagID) + ")";
                }
                else
                {
                    sqlstr += " and l.LineID in(select LineID from L_LToT where TagID in("+IntList(subTagID)+"))  ";
                }
            }

            if (!string.IsNullOrEmpty(ztTagID))
            {
                if (string.IsNullOrWhiteSpace(tagID) && string.IsNullOrWhiteSpace(subTagID))
                {
                    sqlstr += " and lt.tagID in(" + IntList(ztTagID) + ")  ";
                }
                else
                {
                    // Here ztTagID is compared with "=", so it must be a single integer, not a
                    // list.
                    sqlstr += " and l.LineID in(select LineID from L_LToT where TagID=" + IntList(ztTagID) + ")  ";
                }
            }
            if (!string.IsNullOrEmpty(cityID))
            {
                sqlstr += string.Format(" and (l.cityID in({0})) ",IntList(cityID));
            }
            // Shop "1" ranks by the link's MainOrderID, other shops by its OrderID.
            if (shopID == "1")
            {
                sqlstr += " order by lt.MainOrderID desc,l.UpDateTime desc,l.LineID  desc";
            }
            else
            {
                sqlstr += " order by lt.OrderID desc,l.UpDateTime desc,l.LineID  desc";
            }

            DbParameter[] parameters = { DA.CreateParameter("@Day", "", day) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        public DataTable ListTopByDay(string shopID, string topNum, string day)
        {
            string sqlstr = "select top " + IntList(topNum) + " l.LineID,l.LTitle,l.title,l.keywords,l.IsTour,l.PicUrl,l.DefaultPrice,l.Days,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.Subhead,l.SimpleJourney,l.IsSpecials,l.ShopID,l.description,l.GoOffDateStr,l.UrlTypeID,l.sxTagIDs,l.mainTagID,l.Subhead2 from [L_Line] l where l.StateID=1 ";
            if (shopID != "1")
            {
                sqlstr += " and l.shopID in(" + IntList(shopID) + ") ";
            }
            if (!string.IsNullOrEmpty(day))
            {
                // A trailing "a" means at least that many days, so "6a" gives Days>=6. Otherwise
                // day is an integer list, so "3,4" gives Days in(3,4).
                if (day.EndsWith("a"))
                {
                    sqlstr += " and l.Days>=" + IntList(day.Replace("a", ""));
                }
                else
                {
                    sqlstr += " and l.Days in(" + IntList(day) + ")";
                }

            }

            sqlstr += " order by l.DaysOrderID desc,l.UpDateTime desc,l.LineID  desc";
            return DA.GetDataTable(sqlstr);
        }

        public DataTable ListTopByXG(string shopID, string topNum, string sightsStr, string lineID)
        {
            // Lists related lines: online lines that share any tag in sightsStr, excluding lineID
            // itself.
            string sqlstr = "select top " + IntList(topNum) + " l.LineID,l.LTitle,l.IsTour,l.DefaultPrice,l.Days,l.PicUrl,l.DaysOrderID,l.AddTime,l.StateID,l.UpDateTime,l.IsSpecials,l.Subhead,l.DaysOrderID,l.ShopID,l.description,l.GoOffDateStr,l.UrlTypeID,l.sxTagIDs,l.mainTagID,l.Subhead2 from [L_Line] l where  l.StateID=1";
            if (shopID != "1")
            {
                sqlstr += " and l.shopID in(" + IntList(shopID) + ") ";
            }
            // With an empty sightsStr neither the tag filter nor the exclusion is added, so the
            // current line can appear in the result while @LineID stays bound but unused.
            if (!string.IsNullOrEmpty(sightsStr))
            {
                sqlstr += " and l.lineID in(select lineID from L_LTOT where tagID in(" + IntList(sightsStr) + ")) and l.lineID<>@LineID";
            }

            sqlstr += " order by l.DaysOrderID desc,l.UpDateTime desc,l.LineID  desc";
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        #region 专题

        /// <summary>
        /// 从指定月份起若干个月内的班期价格列表
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="month">起始月份,yyyy-MM格式</param>
        /// <param name="num">月数</param>
        /// <returns></returns>
        public DataTable DatePrice(string lineID, string month, int num)
        {
            // month must be in yyyy-MM form; appending "-1" gives the first day of that month,
            // parsed with the current culture. The window is half-open, so month m with num 3
            // covers m and the next two months and stops before the first day of the fourth.
            DateTime time = Convert.ToDateTime(month + "-1");
            // Degrees with a negative OrderID are excluded. The two bounds are embedded as text
            // from DateTime's current-culture formatting, so the database must accept that layout.
            string sqlstr = "select p.GoOffDate,p.Price,p.RemainNum,p.DegreeID,d.LineID,p.IsSpecials,d.DName,d.Readme from L_DatePrice p,L_Degree d where p.DegreeID=d.DegreeID and d.OrderID>=0 and d.lineID=@LineID and p.GoOffDate>='" + time.ToString() + "' and p.GoOffDate<'" + time.AddMonths(num) + "' order by p.GoOffDate,d.OrderID desc,d.DegreeID";
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 今后可出发日期的班期价格列表
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="topNum">每个班期最多取的出发日期数,为空则不限</param>
        /// <returns></returns>
        public DataTable DatePrice(string lineID, string topNum)
        {
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.Append(" select p.GoOffDate,p.Price,p.Cost,p.MarketPrice,p.RemainNum,p.DegreeID,d.LineID,p.IsSpecials,d.DName,d.OrderID ,d.DegreeID");
            sqlstr.Append(" from L_DatePrice p,L_Degree d ");
            sqlstr.Append(" where p.DegreeID=d.DegreeID and d.lineID=@LineID ");
            sqlstr.Append(" and p.GoOffDate>getdate() ");
            // Inside the correlated subquery, each degree's topNum earliest distinct future dates
            // are taken and the latest of them becomes that degree's cut-off. With topNum 2 and
            // future dates D1<D2<D3, D1 and D2 are kept; a degree with only one future date keeps
            // it.
            if (!string.IsNullOrWhiteSpace(topNum))
            {
                sqlstr.AppendFormat(" and p.GoOffDate<=(select top 1 GoOffDate from( select distinct top {0} GoOffDate from L_DatePrice where DegreeID=d.DegreeID and GoOffDate>getdate() order by GoOffDate) g order by GoOffDate desc) ", IntList(topNum));
            }
            
            sqlstr.Append(" order by p.GoOffDate,d.OrderID desc,d.DegreeID");
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr.ToString(), parameters);
        }

        /// <summary>
        /// 获取出发时间列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetGoOffDateList(string lineID, string topNum)
        {
            // Returns the first topNum distinct future dates of the line, earliest first. Rows are
            // matched on L_DatePrice's own LineID column rather than through L_Degree.
            string sqlstr = "select distinct top " + IntList(topNum) + "  GoOffDate from L_DatePrice dp where GoOffDate>getdate() and LineID=@LineID order by GoOffDate";

            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 获取特惠信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetSpecialsDate(string lineID)
        {
            // Returns one row per future special-price row, earliest first, so the same date can
            // repeat for different degrees.
            string sqlstr = "select  GoOffDate, MarketPrice,Price,RemainNum,DegreeID from L_DatePrice dp where GoOffDate>getdate() and IsSpecials=1 and LineID=@LineID order by GoOffDate";
      
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 阅读指定产品下所有可报名时间
        /// </summary>
        /// <param name="LineID">产品ID</param>
        /// <returns></returns>
        public DataTable ReadDate(string lineID)
        {
            // The cut-off is today's short date string in the current culture, compared with ">",
            // so a departure stored at midnight today is excluded. GROUP BY makes each date appear
            // once across all degrees of the line.
            string sqlstr = "select GoOffDate from L_dateprice where GoOffDate>'" + DateTime.Now.ToShortDateString() + "' and DegreeID in(select DegreeID from l_Degree where lineID=@LineID) group by GoOffDate order by GoOffDate  ";

            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 列出指定栏目下的上线线路
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public DataTable ListPart(string shopID, string tagID)
        {
            // Returns the online lines of one shop linked to one tag, with the tag ID, in no set
            // order.
            string sqlstr = "select l.LineID,l.Days,l.mainTagID,l.Subhead2,lt.TagID from L_Line l,L_LToT lt where l.lineID=lt.lineID and stateID=1 and tagID=@TagID and shopID=@ShopID";
            DbParameter[] parameters = {
                                 DA.CreateParameter("@TagID", "", tagID),
                                 DA.CreateParameter("@ShopID", "", shopID)
            };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 统计上线线路数
        /// </summary>
        /// <param name="shopID">店铺ID</param>
        /// <returns></returns>
        public string GetCount(string shopID )
        {
            // The count comes back as text. For shop "1" it counts online lines of every shop.
            string sqlstr = "select count(1) from L_Line where stateID=1";
            if (shopID != "1")
            {
                sqlstr += " and shopID in(" + IntList(shopID) + ") ";
            }

            return DA.ExecuteScalar(sqlstr).ToString();
        }

        /// <summary>
        /// 某个栏目下所有自家部门下线路涉及到的出发地
        /// </summary>
        /// <returns></returns>
        public DataTable GetTagGoOffDate(string shopID, string tagID)
        {
            // Returns one row per sub-tag of tagID (through D_TToT) that has lines with price
            // rows. Each row holds the latest line update, the latest departure month as yyyy-MM
            // (CONVERT style 120 cut to seven characters), the lowest price, and 1 when any price
            // row is special. Departures are not limited to future dates here.
            string sqlstr = "SELECT t.TagID,t.PinYin,t.TagName,max(l.UpDateTime) UpDateTime,CONVERT(varchar(7), MAX(d.GoOffDate), 120) as GoOffDate,min(d.Price) as Price,max((CASE WHEN d.IsSpecials=1 THEN 1 else 0 end)) IsSpecials ";
            sqlstr += "FROM dbo.D_Tag AS t ,dbo.D_TToT AS tt ,dbo.L_LToT AS tl ,dbo.L_DatePrice as d,dbo.L_Line as l ";
            sqlstr += "WHERE t.TagID = tt.SubTagID AND tt.TagID = @TagID AND t.TagID = tl.TagID AND tl.LineID = d.LineID and tl.LineID=l.LineID  ";
            if (shopID != "1")
            {
                sqlstr = sqlstr + " and l.shopID in(" + IntList(shopID) + ") ";
            }
            // depth and orderID are also grouped so they can be used in the ORDER BY below.
            sqlstr += "GROUP BY t.TagID,t.PinYin,t.TagName,t.depth,t.orderID ";
            sqlstr += " order by t.depth desc,t.orderID desc,t.TagID ";
            DbParameter[] parameters = { DA.CreateParameter("@TagID", "", tagID) };
            return DA.GetDataTable(sqlstr, parameters);
        }

        /// <summary>
        /// 某个栏目下线路在指定日期段内的出发日期和价格(不含小孩班期)
        /// </summary>
        /// <returns></returns>
        public DataTable ListDatePrice(string shopID, string tagID, string startdDate, string endDate)
        {
            string sqlstr = "SELECT GoOffDate, Price, L_Line.LineID,UrlTypeID ";
            sqlstr += "FROM L_DatePrice,L_Line ";
            // Degrees are excluded by name: any price row whose degree DName contains the text in
            // the LIKE pattern is left out.
            sqlstr = sqlstr + "WHERE L_DatePrice.lineID=L_Line.lineID and (DegreeID NOT IN (SELECT degreeID FROM L_degree WHERE dname LIKE '%小孩%')) and shopID=@ShopID";
            sqlstr = sqlstr + " AND (L_DatePrice.LineID IN(SELECT LineID FROM l_ltot WHERE tagid = @TagID))";
            // Dates form a half-open range: a GoOffDate equal to startdDate is included, one equal
            // to endDate is not. Rows are ordered by date, then price.
            sqlstr += "AND (GoOffDate >= @StartDate) AND (GoOffDate < @EndDate) and  L_Line.StateID=1";
            sqlstr += " ORDER BY GoOffDate,price ";
            DbParameter[] parameters = {
                                 DA.CreateParameter("@ShopID", "", shopID),
                                 DA.CreateParameter("@TagID", "", tagID),
                                 DA.CreateParameter("@StartDate", "", startdDate),
                                 DA.CreateParameter("@EndDate", "", endDate)
            };
            return DA.GetDataTable(sqlstr, parameters);
        }
        #endregion

        #region 图片

        /// <summary>
        /// 列出线路图片
        /// </summary>
        /// <param name="LineID">线路号</param>
        /// <returns></returns>
        public DataTable ListPic(string lineID)
        {
            // Pictures come from P_Pic through the L_LToP link table, in no set order.
            string sqlstr = "select p.* from L_LToP lp,P_Pic p where p.picid=lp.picid and lp.lineID=@LineID; ";
            DbParameter[] parameters = { DA.CreateParameter("@LineID", "", lineID) };
            return DA.GetDataTable(sqlstr, parameters);
        }
        #endregion

        #region 线路游客评价表

        public string InsertComment(System.Collections.Specialized.NameValueCollection values)
        {
            // CommentDate is set by the server with getdate(); the @CommentID and @CommentDate
            // parameters from GetDbParameter are passed but not named in this SQL. @@IDENTITY is
            // the last identity value of the session, returned as text as the new comment's ID.
            string sqlstr = "INSERT INTO [L_Comment]([LineID],[IsPraise],[remark],[IP],[CommentDate])" +
            "VALUES(@LineID,@IsPraise,@remark,@IP,getdate());select @@IDENTITY";
            return DA.ExecuteScalar(sqlstr,
            GetDbParameter(values)
            ).ToString();
        }

        /// <summary>
        /// ReadComment
        /// </summary>
        /// <param name="CommentID"></param>
        /// <param name="LineID"></param>
        /// <param name="IP"></param>
        /// <retuLinet></retuLinet>
        public DataTable ReadComment(string CommentID, string LineID, string IP)
        {
            // "WHERE 1=1" lets each optional filter start with "and". Blank arguments add no
            // filter, so three blanks return every comment.
            string sqlstr = "SELECT [CommentID],[LineID],[IsPraise],[remark],[IP],[CommentDate]" +
            " FROM [L_Comment] WHERE 1=1";
            if (!string.IsNullOrWhiteSpace(CommentID))
            {
                sqlstr += " and CommentID=@CommentID";
            }
            if (!string.IsNullOrWhiteSpace(LineID))
            {
                sqlstr += " and LineID=@LineID";
            }
            if (!string.IsNullOrWhiteSpace(IP))
            {
                sqlstr += " and IP=@IP";
            }
            // All three parameters are bound every time, including those the SQL does not name.
            DbParameter[] parameters = 
			{

            					 DA.CreateParameter("@CommentID","",CommentID),
								 DA.CreateParameter("@LineID","",LineID),
								 DA.CreateParameter("@IP","",IP)
			};
            return DA.GetDataTable(sqlstr, parameters);
        }
        /// <summary>
        /// The first argument is passed as LineID, so ArticleID here filters by line, not by
        /// comment.
        /// </summary>
        public DataTable ReadComment(string ArticleID, string IP)
        {
            return ReadComment("", ArticleID, IP);
        }

        public DataTable ReadComment(string ArticleID)
        {
            return ReadComment(ArticleID, "");
        }

        public string UpdateComment(
        System.Collections.Specialized.NameValueCollection values)
        {
            // Only IsPraise and remark change, and CommentDate is reset to the server time. The
            // trailing select returns the CommentID that was passed in, whether or not a row
            // matched.
            string sqlstr = "UPDATE [L_Comment] SET [IsPraise] = @IsPraise,[remark] = @remark,[CommentDate]=getdate()" +
            "  WHERE [CommentID] = @CommentID;select @CommentID";
            return DA.ExecuteScalar(sqlstr,
            GetDbParameter(values)
            ).ToString();
        }
        /// <summary>
        /// ListPage
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="LineID"></param>
        /// <param name="IsPraise"></param>
        /// <param name="keyWord"></param>
        /// <retuLinet></retuLinet>
        public DataSet ListPageComment(string pageSize, string pageIndex, string LineID, string IsPraise, string keyWord)
        {
            // Sorted by newest comment ID first. LineID and IsPraise go through IntList, so each
            // must be an integer; quotes in keyWord are doubled so the text stays inside the LIKE
            // literal.
            PaginationParameter pp = new PaginationParameter();
            pp.TableName = "L_Comment a";
            pp.PrimaryKeyField = "";
            pp.ReturnFieldLists = "a.CommentID,a.LineID,a.IsPraise,a.remark,a.IP,a.CommentDate";
            pp.SortFieldLists = "a.CommentID desc,a.CommentDate desc";
            pp.PageSize = pageSize;
            pp.PageIndex = pageIndex;
            pp.IsTotalPage = "";
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            str.Append(" 1=1");
            if (!string.IsNullOrEmpty(LineID))
            {
                str.AppendFormat("and a.LineID ={0} ", IntList(LineID));
            }
            if (!string.IsNullOrEmpty(IsPraise))
            {
                str.AppendFormat("and a.IsPraise ={0} ", IntList(IsPraise));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                str.AppendFormat(" and a.[remark] like '%{0}%'", keyWord.Replace("'", "''"));
            }
            pp.WhereClause = str.ToString();
            return this.PaginationReadTable(pp);
        }

        /// <summary>
        /// Builds all six named parameters from the form values; a missing key yields a null value
        /// from the NameValueCollection indexer. InsertComment and UpdateComment both pass the full
        /// set whether or not their SQL names each one.
        /// </summary>
        private DbParameter[] GetDbParameter(System.Collections.Specialized.NameValueCollection values)
        {

            DbParameter[] parameters = 
			{
            					 DA.CreateParameter("@CommentID","",values["CommentID"]),
								 DA.CreateParameter("@LineID","",values["LineID"]),
								 DA.CreateParameter("@IsPraise","",values["IsPraise"]),
								 DA.CreateParameter("@remark","",values["remark"]),
								 DA.CreateParameter("@IP","",values["IP"]),
								 DA.CreateParameter("@CommentDate","",values["CommentDate"])
			};
            return parameters;
        }

        /// <summary>
        /// Turns a comma list of integers into SQL text: each item is trimmed, parsed as a long
        /// with invariant culture and written back. For example, " 3, 07" becomes "3,7". An empty
        /// item (as in "" or "1,,2") or a non-integer throws FormatException, a value beyond long
        /// throws OverflowException, and null fails at Split.
        /// </summary>
        private static string IntList(string value)
        {
            string[] items = value.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = long.Parse(items[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", items);
        }

        private static string NumberValue(string value)
        {
            // Parses one decimal with invariant culture and Float style, which allows sign,
            // decimal point and exponent but not thousands separators, and writes it back in
            // invariant form. "12.50" stays "12.50", "1e3" becomes "1000", and non-numeric text
            // throws FormatException.
            return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        private static string DateValue(string value)
        {
            // Parses with the current culture but writes the fixed layout yyyy-MM-ddTHH:mm:ss, so
            // the quoted SQL literal has one shape. A date without a time gives T00:00:00, and
            // unparseable text throws FormatException.
            return DateTime.Parse(value.Trim()).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static string SortList(string value)
        {
            // Accepts only comma-separated names made of word characters, dots and square
            // brackets, each optionally followed by asc or desc in any case, and returns the text
            // unchanged. "l.Days desc, l.DefaultPrice" passes; "len(l.Days)" throws
            // ArgumentException because of the parentheses.
            if (!Regex.IsMatch(value, @"^\s*[\w\.\[\]]+(\s+(asc|desc))?(\s*,\s*[\w\.\[\]]+(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("orderby");
            }
            return value;
        }

        #endregion

        #endregion
    }
}
