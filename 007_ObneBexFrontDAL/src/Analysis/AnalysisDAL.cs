//**********默认引用*************Start****

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

using Obrobex.DBUtility;
using System.Collections.Specialized;

//********默认引用***************End****


namespace ObneBex.Front.DAL.Analysis
{
    /// <summary>
    /// Records site analytics in SQL tables. Save counts a visit once per hash key, SaveProduct
    /// logs product views, and the search methods store and read search records and per-keyword
    /// counts. TongJi runs a daily batch that hands per-shop count or average queries to SetOneNum,
    /// which writes each result into AS_Analysis. Save and TongJi both keep their keys in AS_Hash
    /// and skip any key already stored there.
    /// </summary>
    public class AnalysisDAL : BaseDAL
    {
        /// <summary>
        /// 数据分析
        /// </summary>
        /// <returns>返回操作影响的记录数</returns>
        public int Save(string hashkey, string SiteID, string ADate, string TypeCode, string CategoryCode)
        {
            // Site and date may be blank, since they become empty strings below. Without a
            // category, type or hash key, nothing is written and 0 is returned.
            if (string.IsNullOrWhiteSpace(CategoryCode) || string.IsNullOrWhiteSpace(TypeCode) || string.IsNullOrWhiteSpace(hashkey))
            {
                return 0;
            }
            DbParameter[] param = new DbParameter[5];
            param[0] = DA.CreateParameter("@HashKey", "", hashkey);
            param[1] = DA.CreateParameter("@SiteID", "", SiteID ?? "");
            param[2] = DA.CreateParameter("@ADate", "", ADate ?? "");
            param[3] = DA.CreateParameter("@TypeCode", "", TypeCode);
            param[4] = DA.CreateParameter("@CategoryCode", "", CategoryCode);
            string strSql = "";

            // The whole batch runs as one statement. A hash key already in AS_Hash makes it do
            // nothing, so one key never counts twice. Otherwise the key is stored first, then the
            // matching AS_Analysis row is incremented or created with Num 1. Example: two calls
            // with key abc and the same site, date, type and category leave Num at 1.
            strSql += " if not exists ( select 1 from AS_Hash where HashKey=@HashKey ) ";
            strSql += " begin ";
            strSql += " insert into AS_Hash(HashKey)values(@HashKey) ";
            strSql += " if exists ( select 1 from AS_Analysis where SiteID=@SiteID and  ADate=@ADate and TypeCode=@TypeCode and CategoryCode=@CategoryCode) ";
            strSql += " begin ";
            strSql += " update AS_Analysis set Num=num+1 where SiteID=@SiteID and  ADate=@ADate and TypeCode=@TypeCode and CategoryCode=@CategoryCode ";
            strSql += " end ";
            strSql += " else  ";
            strSql += " begin ";
            strSql += " insert into AS_Analysis(SiteID,ADate,TypeCode,CategoryCode,Num)values(@SiteID,@ADate,@TypeCode,@CategoryCode,'1')";
            strSql += " end ";
            strSql += " end ";
            return DA.ExecuteCommand(strSql, param);
        }

        /// <summary>
        /// 统计产品
        /// </summary>
        /// <returns></returns>
        public int SaveProduct(string CategoryCode, string ProductID, string ip)
        {
            // Only the category is required. A missing product or ip is stored as an empty string,
            // and each call inserts a new AS_Product row with no duplicate check.
            if (string.IsNullOrWhiteSpace(CategoryCode))
            {
                return 0;
            }
            DbParameter[] param = new DbParameter[3];
            param[0] = DA.CreateParameter("@CategoryCode", "", CategoryCode);
            param[1] = DA.CreateParameter("@ProductID", "", ProductID ?? "");
            param[2] = DA.CreateParameter("@ip", "", ip ?? "");
            string strSql = "";
            strSql += " insert into AS_Product(CategoryCode,ProductID,ip)values(@CategoryCode,@ProductID,@ip)";
            return DA.ExecuteCommand(strSql, param);
        }

        /// <summary>
        /// 统计
        /// </summary>
        public void TongJi()
        {
            // The yyyyMMdd suffix gives one key per calendar day. The key is written only after
            // every shop has been processed, so a run that stops midway is repeated in full on the
            // next call.
            const string HashKey = "TongJi";//统计key
            //每天统计防止重复
            string hashkey = HashKey + DateTime.Now.ToString("yyyyMMdd");

            //读取数据
            string strSql = "select * from AS_Hash where HashKey='" + hashkey + "'";
            // Any row with today's key means today's batch already finished.
            DataTable data = DA.GetDataTable(strSql);
            //2.如果不为空
            if (data.Rows.Count > 0)
            {
                return;
            }
            //更新整个的产品的topTagid（国内国际）
            strSql = " update l_line set topTagID=2 where lineID in(select lineID from l_LToT where tagID=2) ;";
            strSql += " update l_line set topTagID=433 where lineID in(select lineID from l_LToT where tagID=433) ";
            DA.ExecuteCommand(strSql);

            //读取门店
            strSql = "select * from S_Shop";
            DataTable ShopTable = DA.GetDataTable(strSql);
            // Each shop gets the same fixed set of queries, with the shopID column placed into the
            // SQL text as SiteID.
            foreach (DataRow ShopRow in ShopTable.Rows)
            {
                //门店id
                string SiteID = ReadTableField.GetString(ShopRow["shopID"]);

                //下线（国内）
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid=6 and topTagID=2 ";
                // Every query returns one column named c, which SetOneNum reads. Here the type
                // codes sd, zc, yf, yx and df are paired with category gn.
                SetOneNum(strSql, SiteID, "sd", "gn");
                //在线（国内）
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=2 ";
                SetOneNum(strSql, SiteID, "zc", "gn");
                //有房（国内）  在线 并且有价格的线路
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=2 and lineid in(select lineID from L_DatePrice where GoOffDate>getdate()) ";
                // yf narrows the zc set to lines with at least one L_DatePrice row whose GoOffDate
                // is after the current time.
                SetOneNum(strSql, SiteID, "yf", "gn");

                //有效（国内）   
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=2 and lineid in(select lineID from L_DatePrice where GoOffDate>getdate()) and lineid in(select productID from AS_Product where CategoryCode='gn' and ADate>='" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "' and ADate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "') ";
                // yx also requires an AS_Product row of category gn whose ADate falls in the
                // previous day. That window runs from yesterday's midnight up to, but not
                // including, today's midnight.
                SetOneNum(strSql, SiteID, "yx", "gn");

                //得分（国内）
                strSql = "select  AVG(LineScore) c  from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=2  ";
                // df stores the AVG of LineScore rather than a count. When no line matches, SQL
                // AVG yields NULL.
                SetOneNum(strSql, SiteID, "df", "gn");


                //下线（出境）
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid=6 and topTagID=433 ";
                // The same five measures are computed for tag 433 under category cj.
                SetOneNum(strSql, SiteID, "sd", "cj");
                //在线
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=433 ";
                SetOneNum(strSql, SiteID, "zc", "cj");
                //有房
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=433 and lineid in(select lineID from L_DatePrice where GoOffDate>getdate()) ";
                SetOneNum(strSql, SiteID, "yf", "cj");
                //有效
                strSql = "select  count(*) c from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=433 and lineid in(select lineID from L_DatePrice where GoOffDate>getdate()) and lineid in(select productID from AS_Product where CategoryCode='cj' and ADate>='" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "' and ADate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "')";
                SetOneNum(strSql, SiteID, "yx", "cj");
                //得分
                strSql = "select  AVG(LineScore) c  from l_line where shopid=" + SiteID + " and stateid<>6 and topTagID=433  ";
                SetOneNum(strSql, SiteID, "df", "cj");


                //下线（邮轮）
                strSql = "select  count(*) c from Y_Yacht where shopid=" + SiteID + " and orderid<0 ";
                // The sx group counts Y_Yacht rows instead. An orderid below 0 counts as sd and 0
                // or above as zc. yf and yx use Y_Price dates and AS_Product category sx, and no
                // df is computed.
                SetOneNum(strSql, SiteID, "sd", "sx");
                //在线
                strSql = "select  count(*) c from Y_Yacht where shopid=" + SiteID + " and orderid>=0 ";
                SetOneNum(strSql, SiteID, "zc", "sx");
                //有房
                strSql = "select  count(*) c from Y_Yacht where shopid=" + SiteID + " and orderid>=0   and YachtID in(select YachtID from Y_Price where YDate>getdate()) ";
                SetOneNum(strSql, SiteID, "yf", "sx");
                //有效
                strSql = "select  count(*) c from Y_Yacht where shopid=" + SiteID + " and orderid>=0   and YachtID in(select YachtID from Y_Price where YDate>getdate()) and YachtID in(select productID from AS_Product where CategoryCode='sx' and ADate>='" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "' and ADate<'" + DateTime.Now.ToString("yyyy-MM-dd") + "')";
                SetOneNum(strSql, SiteID, "yx", "sx");

                //预约记录
                //下线（预约）
                var endDate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + " 22:00:00";
                strSql = "select  count(*) c from G_GuestBook where shopid=" + SiteID + " and StateID=3 and BookDate<='" + endDate + "' ";
                SetOneNum(strSql, SiteID, "sd", "ly");
                //在线
                strSql = "select  count(*) c from G_GuestBook where shopid=" + SiteID + " and StateID!=3  and BookDate<='" + endDate + "' ";
                SetOneNum(strSql, SiteID, "zc", "ly");
                //有效
                strSql = "select  count(*) c from G_GuestBook where shopid=" + SiteID + " and StateID!=3   and BookDate<='" + endDate + "'  and tagID>0";
                SetOneNum(strSql, SiteID, "yx", "ly");
            }

            //收尾：新增统计缓存记录
            strSql = "if not exists ( select 1 from AS_Hash where HashKey='" + hashkey + "' ) ";
            strSql += " begin ";
            strSql += "insert into AS_Hash(HashKey)values('" + hashkey + "')";
            strSql += " end ";
            DA.ExecuteCommand(strSql);
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="SiteID"></param>
        /// <param name="TypeCode"></param>
        /// <param name="CategoryCode"></param>
        public void SetOneNum(string sql, string SiteID, string TypeCode, string CategoryCode)
        {
            // Returns only when both codes are blank; if just one code is blank, a row is still
            // written.
            if (string.IsNullOrWhiteSpace(TypeCode) && string.IsNullOrWhiteSpace(CategoryCode))
            {
                return;
            }
            DataTable data = DA.GetDataTable(sql);
            // Each result row is written, but all of them target the same AS_Analysis key, so the
            // last row's c wins. The count and AVG queries from TongJi produce a single row.
            foreach (DataRow row in data.Rows)
            {
                string num = ReadTableField.GetString(row["c"]);
                // The date is always yesterday, matching the AS_Product window in TongJi. Running
                // TongJi twice for the same day therefore overwrites values rather than adding to
                // them.
                string ADate = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                // Inserts when no row matches site, date, type and category; otherwise it replaces
                // Num with the new value. Unlike Save, this sets the number instead of
                // incrementing it.
                sql = " if not exists ( select 1 from AS_Analysis where SiteID='" + SiteID + "' and  ADate='" + ADate + "' and TypeCode='" + TypeCode + "' and CategoryCode='" + CategoryCode + "') ";
                sql += " begin ";
                sql += " insert into AS_Analysis(SiteID,ADate,TypeCode,CategoryCode,Num)values('" + SiteID + "','" + ADate + "','" + TypeCode + "','" + CategoryCode + "','" + num + "')";
                sql += " end ";
                sql += " else ";
                sql += " begin ";
                sql += " update  AS_Analysis set num='" + num + "' where  SiteID='" + SiteID + "'  and ADate='" + ADate + "' and TypeCode='" + TypeCode + "' and CategoryCode='" + CategoryCode + "'";
                sql += " end ";
                DA.ExecuteCommand(sql);
            }
        }

        #region AS_Search搜索
        /// <summary>
        /// 保存搜索条件
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SaveSearch(NameValueCollection values)
        {
            // GetDbParameter also supplies @SearchID, which this statement does not reference.
            // select @@IDENTITY returns the new row's identity value, which is passed back as a
            // string.
            string strSql = "INSERT INTO [AS_Search]([SearchKey],[Referer],[SearchDate],[IP],[ShopID]) VALUES(@SearchKey,@Referer,@SearchDate,@IP,@ShopID);select @@IDENTITY";
            return DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// 列出最近搜索次数列表,防止刷新导致增加
        /// </summary>
        /// <param name="SearchKey">SearchKey</param>
        /// <param name="IP">IP</param>
        /// <returns></returns>
        public DataTable SearchList(string SearchKey, string IP)
        {
            StringBuilder sbSql = new StringBuilder();
            // Single quotes are doubled so the key fits inside a SQL string literal; a null key
            // becomes an empty string.
            sbSql.AppendFormat("SELECT * FROM AS_Search WHERE SearchKey='{0}' ", (SearchKey ?? "").Replace("'", "''"));
            if (!string.IsNullOrWhiteSpace(IP))
            {
                // With an IP, only that IP's searches from the last 24 hours are kept. Without
                // one, every row for the key is returned regardless of date.
                sbSql.AppendFormat(" and IP='{0}' and SearchDate >= '{1}'", IP.Replace("'", "''"), DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return DA.GetDataTable(sbSql.ToString());
        }

        #region AS_SearchNum搜索排行

        /// <summary>
        /// 保存搜索排行
        /// </summary>
        /// <param name="SearchKey">SearchKey</param>
        /// <param name="Num">Num</param>
        /// <param name="GoToUrl">GoToUrl</param>
        /// <returns></returns>
        public string SaveSearchNum(string SearchKey, string Num, string GoToUrl)
        {
            DbParameter[] param = new DbParameter[3];
            param[0] = DA.CreateParameter("@SearchKey", "", SearchKey);
            param[1] = DA.CreateParameter("@Num", "", Num);
            param[2] = DA.CreateParameter("@GoToUrl", "", GoToUrl);
            // Each call inserts a new row, and nothing checks whether the SearchKey already exists
            // in AS_SearchNum.
            string strSql = "INSERT INTO [AS_SearchNum]([SearchKey],[Num],[GoToUrl]) VALUES(@SearchKey,@Num,@GoToUrl);select @@IDENTITY";
            return DA.ExecuteScalar(strSql, param).ToString();
        }
        /// <summary>
        /// 修改搜索词次数
        /// </summary>
        /// <param name="Num">次数</param>
        /// <param name="SearchKeyID">条件ID</param>
        /// <param name="SearchKey">条件</param>
        /// <returns></returns>
        public string UpdateSearchNum(string Num, string SearchKeyID, string SearchKey)
        {
            DbParameter[] param = new DbParameter[3];
            param[0] = DA.CreateParameter("@Num", "", Num);
            param[1] = DA.CreateParameter("@SearchKeyID", "", SearchKeyID ?? "");
            param[2] = DA.CreateParameter("@SearchKey", "", SearchKey ?? "");
            // The WHERE starts with 1=1 so each filter can be appended with "and". If both filters
            // are blank, the update sets Num on every row of AS_SearchNum.
            string strSql = "UPDATE [AS_SearchNum] SET [Num] =@Num  WHERE 1=1";
            if (!string.IsNullOrWhiteSpace(SearchKeyID))
            {
                strSql = strSql + " and SearchKeyID=@SearchKeyID";
            }
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                strSql = strSql + " and SearchKey=@SearchKey";
            }
            int data = DA.ExecuteCommand(strSql, param);
            return data.ToString();
        }

        /// <summary>
        /// 读取搜索词
        /// </summary>
        /// <param name="SearchKeyID">SearchKeyID</param>
        /// <param name="SearchKey">SearchKey</param>
        /// <returns></returns>
        public DataTable ReadSearchNum(string SearchKeyID, string SearchKey)
        {
            string strSql = "SELECT * FROM [AS_SearchNum] where 1=1";
            if (!string.IsNullOrWhiteSpace(SearchKeyID))
            {
                // Parsing SearchKeyID as a long lets only digits reach the SQL text. Non-numeric
                // input makes long.Parse throw a FormatException.
                strSql = strSql + " and SearchKeyID=" + long.Parse(SearchKeyID, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                strSql = strSql + " and SearchKey='" + SearchKey.Replace("'", "''") + "'";
            }
            return DA.GetDataTable(strSql);
        }

        #endregion

        /// <summary>
        /// SqlParameter参数集合组合
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // A key missing from the NameValueCollection gives a null value for its parameter.
            DbParameter[] param = new DbParameter[6];
            param[0] = DA.CreateParameter("@SearchID", "", values["SearchID"]);
            param[1] = DA.CreateParameter("@SearchKey", "", values["SearchKey"]);
            param[2] = DA.CreateParameter("@Referer", "", values["Referer"]);
            param[3] = DA.CreateParameter("@SearchDate", "", values["SearchDate"]);
            param[4] = DA.CreateParameter("@IP", "", values["IP"]);
            param[5] = DA.CreateParameter("@ShopID", "", values["ShopID"]);
            return param;
        }

        /// <summary>
        /// 搜索次数排行
        /// </summary>
        /// <param name="dayNum">天数</param>
        /// <param name="topNum">前几条</param>
        /// <param name="isTag">是否包含标签</param>
        /// <returns></returns>
        public DataTable ListSearchKeyword(int topNum, int dayNum, bool isTag = false)
        {
            // topNum and dayNum are written straight into the SQL, and the {0} slot is filled
            // below. Example: topNum 10 and dayNum 7 count searches dated after midnight seven
            // days ago and keep the 10 most frequent keys.
            string strSql = "select top " + topNum + " SearchKey, COUNT(1) c from AS_Search where SearchDate>'" + DateTime.Now.AddDays(-dayNum).ToString("yyyy-MM-dd") + "' {0} group by SearchKey order by c desc";
            //是否包含标签
            if (isTag)
            {
                // With isTag set, only search keys that equal some D_Tag TagName are counted.
                strSql = string.Format(strSql, "and SearchKey in(select TagName from D_Tag)");
            }
            else
            {
                strSql = string.Format(strSql, "");
            }
            return DA.GetDataTable(strSql);
        }
        /// <summary>
        /// 根据Key获取搜索次数
        /// </summary>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        public DataTable ReadSearchKeyword(string SearchKey)
        {
            string strSql = "select * from AS_SearchNum where  SearchKey='" + (SearchKey ?? "").Replace("'", "''") + "'";
            return DA.GetDataTable(strSql);
        }

        #endregion

        #region 统计
        /// <summary>
        /// 统计
        /// </summary>
        /// <param name="ShopID">门店ID</param>
        /// <param name="classIDsPinYin">分类ID集合（键为列名）</param>
        /// <returns></returns>
        public DataTable StatisticalAnalysis(string ShopID, Dictionary<string, string> classIDsPinYin)
        {
            //获取所有城市标签
            string strSql = "select t.TagID,t.TagName,t.PinYin,";
            //搜索量
            strSql += "({0}t.GuestBookNumber) as ZongXinXiLiang,{1}t.GuestBookNumber,t.LineNumber,";
            strSql += "t2.c as SearchNumber,t.OrderID from (";
            strSql += "SELECT t.TagID,t.TagName,t.PinYin,";
            //相关文章
            strSql += "{2}";
            //预约
            strSql += "(select count(1) from G_GuestBook f where f.ShopID={3} and f.StateID<>3 and f.TagID=t.TagID) as GuestBookNumber,";
            
            //上架的线数
            strSql += "(select count(1) from L_Line l,L_LToT lt where l.LineID=lt.LineID and l.ShopID={3} and l.StateID<>6 and lt.TagID=t.TagID) as LineNumber,";

            

            strSql += " t.OrderID FROM dbo.D_Tag t) t ";
            //搜索次数
            strSql += "left join (SELECT [SearchKey] sk,count(1) c FROM [AS_Search]  group by [SearchKey]) t2 on t.TagName=t2.sk";
            // Search totals are joined on TagName, so a tag that was never searched gets a NULL
            // SearchNumber. SQL Server places those NULLs last in descending order, and they are
            // then sorted by ZongXinXiLiang.
            strSql += " ORDER BY t2.c desc,ZongXinXiLiang desc";
            

            //查询表切割文章数量
            string TotalField = "";
            string SumField = "";
            string CountField = "";
            string ArticleNum = "(select count(1) from A_Article a where a.ClassID in({0}) and a.TagID=t.TagID) as {1},";
            // Each dictionary key becomes a column name and its value the ClassID list. Example:
            // {"news":"1,2"} yields TotalField "t.news+", SumField "t.news,", and a subquery named
            // news that counts the tag's A_Article rows with ClassID in (1,2).
            foreach (var item in classIDsPinYin)
            {
                TotalField += string.Format("t.{0}+", item.Key);
                SumField += string.Format("t.{0},", item.Key);
                CountField += string.Format(ArticleNum, item.Value, item.Key);
            }

            // {0} makes ZongXinXiLiang the sum of all article columns plus GuestBookNumber. {1}
            // lists each article column in the output, {2} inserts the subqueries, and {3} puts
            // ShopID into both shop filters. An empty dictionary leaves ZongXinXiLiang equal to
            // GuestBookNumber.
            strSql = string.Format(strSql, TotalField, SumField, CountField, ShopID);

            return DA.GetDataTable(strSql);
        }
        #endregion


    }


}
