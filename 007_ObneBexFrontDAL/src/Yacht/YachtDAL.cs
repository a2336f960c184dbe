/*
 * Reads yacht data for the front end by building SQL strings and running them through
 * DA.GetDataTable. It reads yacht attributes, the sights and suppliers linked to a yacht, and many
 * views of Y_Price joined with rooms and nationalities. Several queries keep only "base" room and
 * nationality rows, and some also keep recommended price rows. Related data-access objects are
 * exposed as lazily created properties. Quoted values pass through SqlStr, and month or date
 * inputs are parsed with Convert.ToDateTime, which throws on text it cannot read.
 */
using System;
using System.Data;
using Obrobex.Function;
using ObneBex.SYS.DAL.Yacht;

namespace ObneBex.Front.DAL.Yacht
{
    public class YachtDAL:BaseDAL
    {
        /// <summary>
        /// This and each field below start as null and are filled on the first read of the matching
        /// property. That one instance is then reused for the lifetime of this YachtDAL.
        /// </summary>
        CatenaDAL catena = null;
        /// <summary>
        /// 游艇品牌
        /// </summary>
        public CatenaDAL Catena
        {
            get
            {
                if (catena == null)
                {
                    catena = new CatenaDAL();
                }
                return catena;
            }
        }

        ObneBex.Front.DAL.Yacht.Room room = null;
        /// <summary>
        /// 船舱
        /// </summary>
        public ObneBex.Front.DAL.Yacht.Room Room
        {
            get
            {
                if (room == null)
                {
                    room = new ObneBex.Front.DAL.Yacht.Room();
                }
                return room;
            }
        }

        TravelDAL travel = null;
        /// <summary>
        /// 旅游路线
        /// </summary>
        public TravelDAL Travel
        {
            get
            {
                if (travel == null)
                {
                    travel = new TravelDAL();
                }
                return travel;
            }
        }

        PriceDAL price = null;
        /// <summary>
        /// 价格
        /// </summary>
        public PriceDAL Price
        {
            get
            {
                if (price == null)
                {
                    price = new PriceDAL();
                }
                return price;
            }
        }

        PortDAL port = null;
        /// <summary>
        /// 出发/结束码头
        /// </summary>
        public PortDAL Port
        {
            get
            {
                if (port == null)
                {
                    port = new PortDAL();
                }
                return port;
            }
        }

        /// <summary>
        /// PicDAL here resolves to the picture reader in this same namespace.
        /// </summary>
        PicDAL pic = null;
        /// <summary>
        /// 图片
        /// </summary>
        public PicDAL Pic
        {
            get
            {
                if (pic == null)
                {
                    pic = new PicDAL();
                }
                return pic;
            }
        }

        FacilityDAL facility = null;
        /// <summary>
        /// 附属设
        /// </summary>
        public FacilityDAL Facility
        {
            get
            {
                if (facility == null)
                {
                    facility = new FacilityDAL();
                }
                return facility;
            }
        }

        NationalityDAL nationality = null;
        /// <summary>
        /// 船员国籍
        /// </summary>
        public NationalityDAL Nationality
        {
            get
            {
                if (nationality == null)
                {
                    nationality = new NationalityDAL();
                }
                return nationality;
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlStr(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 读游艇（属性）
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable Read(string yachtID, string shopID)
        {
            // An empty ID becomes "0", and the row must also belong to the given shopID.
            if (string.IsNullOrEmpty(yachtID))
            {
                yachtID = "0";
            }
            string sql = @"SELECT [YachtID],[YachtName],[SubTitle1],[SubTitle2],[keywords]
                            ,[CatenaID],[PicUrl],[StarID],[Tonnage],[Decks]
                            ,[Length],[Width],[DecorationT],[FullSize]
                            ,[description],[Service],[Activity]
                            ,[UpstreamTime],[DownstreamTime],[PriceReadMe]
                            ,[OrderID],[Recommend],[title],Dinner 
                        FROM [Y_Yacht] where [YachtID]='{0}' and shopID='{1}' ";
            sql = string.Format(sql, SqlStr(yachtID), SqlStr(shopID));
            return DA.GetDataTable(sql);
        }

        /// <summary>
        /// 读游艇（属性）
        /// </summary>
        /// <param name="yachtName"></param>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public DataTable ReadByName(string yachtName, string siteID)
        {
            // This lookup filters by siteID rather than shopID and matches the yacht name exactly.
            // It also returns fewer columns than Read, with no subtitle fields.
            string sql = @"SELECT [YachtID],[YachtName],[keywords]
                            ,[CatenaID],[PicUrl],[StarID],[Tonnage],[Decks]
                            ,[Length],[Width],[DecorationT],[FullSize]
                            ,[description],[Service],[Activity]
                            ,[UpstreamTime],[DownstreamTime],[PriceReadMe]
                            ,[OrderID],[Recommend],[title],Dinner
                        FROM [Y_Yacht] where [YachtName]='{0}' and siteID='{1}'";
            sql = string.Format(sql, SqlStr(yachtName), SqlStr(siteID));
            return DA.GetDataTable(sql);
        }

        /// <summary>
        /// 读游艇景点
        /// </summary>
        /// <param name="yachtID">游艇ID</param>
        /// <param name="isdown">0顺游1逆游</param>
        /// <returns></returns>
        public DataTable ListSights(string yachtID, string isdown)
        {
            // The link table Y_Sights joins yachts to S_Sights. The order of stops comes from
            // ys.YSOrderID for the requested direction.
            string sql = @"SELECT s.[SightsID],s.[SightsName],s.[JianPin],s.[PinYin] FROM [Y_Sights] ys,[S_Sights] s where (ys.SightsID=s.SightsID) and (ys.YachtID='{0}') and ys.isdown='{1}' order by ys.YSOrderID";
            sql = string.Format(sql, SqlStr(yachtID), SqlStr(isdown));
            return DA.GetDataTable(sql);
        }

        /// <summary>
        /// 供应商
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListSuppliers(string yachtID)
        {
            if (string.IsNullOrEmpty(yachtID))
            {
                yachtID = "0";
            }
            // Suppliers are joined through the Y_Suppliers link table and listed in that table's
            // OrderID order.
            string sql = "SELECT s.SID,s.SName,s.ABCIndex,s.Address,y.OrderID FROM [D_Suppliers] s,[Y_Suppliers] y where (s.SID=y.SID) and (y.YachtID='{0}') order by y.OrderID";
            sql = string.Format(sql, SqlStr(yachtID));
            return DA.GetDataTable(sql);
        }

        #region 列表获取

        /// <summary>
        /// 读取指定日期开始n天内的价格（首页推荐）
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="startDate"></param>
        /// <param name="topDays"></param>
        /// <param name="isdown"></param>
        /// <returns></returns>
        public DataTable ListPriceTop(string shopID, string startDate, string topDays,string isdown)
        {
            System.Text.StringBuilder cmd = new System.Text.StringBuilder();
            // Only price rows whose room and nationality are both flagged IsBase=1 are kept,
            // giving one headline price per yacht and date.
            cmd.Append("select y_Price.*,Y_Yacht.YachtName,Y_Yacht.PicUrl,Y_Yacht.StarID,"
             + "Y_Yacht.Recommend,Y_Yacht.OrderID,Y_Room.SellUnit ");
            cmd.Append(" from y_Price,Y_Yacht,Y_Room,Y_Nationality ");
            cmd.Append(" where Y_Yacht.yachtid=y_price.yachtid and Y_Room.YRID=y_Price.YRID and Y_Nationality.YNID=y_Price.YNID and shopID='" + SqlStr(shopID) + "' ");
            // The lower bound is exclusive, so prices on the start day itself are left out.
            cmd.AppendFormat(" and Y_Room.IsBase=1 and Y_Nationality.IsBase=1 and yDAte>'{0}' and isdown='{1}'",SqlStr(startDate),SqlStr(isdown));
            // The upper bound is start + topDays + 1 days, exclusive. With topDays 7 and a start
            // day D, the dates returned are D+1 through D+7. This bound is formatted with the
            // current culture's default DateTime text. A startDate that cannot be parsed, or a
            // non-numeric topDays, throws here.
            cmd.AppendFormat(" and ydate<'{0}' ",Convert.ToDateTime(startDate).AddDays(Convert.ToInt32(topDays)+1));
            cmd.Append(" order by yDAte,Y_Yacht.orderid desc,Y_Yacht.yachtid desc");
            return DA.GetDataTable(cmd.ToString());
        }


        /// <summary>
        /// 读取指定月份的时刻表
        /// </summary>
        /// <param name="shopID">商店ID</param>
        /// <param name="month">指定月份</param>
        ///  <param name="isdown">是否顺游或逆游</param>
        /// <param name="port1">航线出发码头</param>
        /// <param name="port2">航线结束码头（以上两个码头查游艇）</param>
        /// <returns></returns>
        public DataTable GetTimetable(string shopID, string month,string isdown, string port1, string port2)
        {
            // month is expected in a form like "yyyy-MM". Appending "-1" gives the first day of
            // that month, and an unparseable value throws.
            DateTime dt = Convert.ToDateTime(month + "-1");
            System.Text.StringBuilder cmd = new System.Text.StringBuilder();
            cmd.Append("select y_Price.*,Y_Yacht.YachtName,Y_Yacht.StarID,"
                +"Y_Yacht.Recommend,Y_Yacht.OrderID ");
            cmd.Append(" from y_Price,Y_Yacht,Y_Room,Y_Nationality ");
            cmd.Append(" where Y_Yacht.yachtid=y_price.yachtid and Y_Room.YRID=y_Price.YRID and Y_Nationality.YNID=y_Price.YNID and shopID='" + SqlStr(shopID) + "' ");

            // AND binds tighter than OR, so a row qualifies if it is a base room and base
            // nationality row, or if it is marked Recommend=1. The window runs from the first of
            // the month (inclusive) to the first of the next month (exclusive). Both ends are in
            // the culture's short date format.
            cmd.AppendFormat(" and ((Y_Room.IsBase=1) and (Y_Nationality.IsBase=1) or(y_Price.Recommend=1)) and yDAte>='{0}' and yDAte<'{1}' and isdown='{2}'",dt.ToShortDateString(),dt.AddMonths(1).ToShortDateString(),SqlStr(isdown));
            if (!string.IsNullOrEmpty(port1))
            {
                // Each port given adds its own subquery. When both ports are set, a yacht must be
                // linked in Y_YTYP to both of them for the same direction.
                cmd.AppendFormat(" and Y_Yacht.yachtid in(select yachtid from Y_YTYP where isdown='{1}' and YPID='{0}' ) ",SqlStr(port1),SqlStr(isdown));
            }
            if (!string.IsNullOrEmpty(port2))
            {
                cmd.AppendFormat(" and Y_Yacht.yachtid in(select yachtid from Y_YTYP where isdown='{1}' and YPID='{0}' ) ",SqlStr(port2),SqlStr(isdown));
            }
            cmd.Append(" order by yDAte,Y_Yacht.orderid desc,Y_Yacht.yachtid desc");
            return DA.GetDataTable(cmd.ToString());
        }

        

        /// <summary>
        /// 读取指定条件价格表
        /// </summary>
        /// <param name="yachtID">游艇ID</param>
        /// <param name="isdown">0顺游1逆游</param>
        /// <param name="nationalityID">人群ID</param>
        /// <param name="roomID">房型ID</param>
        /// <param name="month">月份</param>
        /// <returns></returns>
        public DataTable ReadPrice(string yachtID, string isdown, string nationalityID, string roomID, string month)
        {
            // Every filter after the yacht ID is optional. An empty argument simply leaves that
            // condition out.
            string strSql = "select YDate,YachtID,YNID,YRID,Price,Recommend,IsDown from Y_Price where YachtID='" + SqlStr(yachtID) + "'";
            if (!string.IsNullOrEmpty(isdown))
            {
                strSql += " and isdown='" + SqlStr(isdown) + "'";
            }
            if (!string.IsNullOrEmpty(nationalityID))
            {
                strSql += " and YNID='" + SqlStr(nationalityID) + "'";
            }
            if (!string.IsNullOrEmpty(roomID))
            {
                strSql += " and YRID='" + SqlStr(roomID) + "'";
            }
            if (!string.IsNullOrEmpty(month))
            {
                // The month filter uses the same window as GetTimetable: from the first day of the
                // month up to, but not including, the first day of the next month.
                DateTime dt = Convert.ToDateTime(month + "-1");
                strSql += " and YDate>='" + dt.ToShortDateString() + "' and YDate<'" + dt.AddMonths(1).ToShortDateString() + "'";
            }
            strSql += " order by YDate,YRID;";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 读取指定日期范围价格表
        /// </summary>
        /// <param name="yachtID">游艇ID</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns></returns>
        public DataTable ReadDatePrice(string yachtID, string startDate, string endDate)
        {
            string strSql = "select YDate,YachtID,YNID,YRID,Price,Recommend,IsDown from Y_Price where YachtID='" + SqlStr(yachtID) + "'";
            if (!string.IsNullOrEmpty(startDate))
            {
                // The start is inclusive and the end is exclusive. Both are compared as the raw
                // strings the caller passed in.
                strSql += " and YDate>='" + SqlStr(startDate) + "'";
            }
            if (!string.IsNullOrEmpty(endDate))
            {
                strSql += " and YDate<'" + SqlStr(endDate) + "'";
            }
            strSql += " order by YDate,YRID;";
            return DA.GetDataTable(strSql);
        }

        public DataTable ListTopDatePrice(string yachtID, string topNum, string isdown)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select y_Price.*,Y_Room.SellUnit,Y_Room.YRName,Y_Nationality.YPNName ");
            strSql.Append(" from y_Price,Y_Room,Y_Nationality ");
            strSql.Append(" where Y_Room.YRID=y_Price.YRID and Y_Nationality.YNID=y_Price.YNID and y_Price.yachtID='" + SqlStr(yachtID) + "' ");
            // This keeps base or recommended rows for dates after the database server's current
            // time. The results are ordered by room OrderID descending, then nationality OrderID
            // descending, then date.
            strSql.Append(" and ((Y_Room.IsBase=1 and Y_Nationality.IsBase=1) or(y_Price.Recommend=1)) and yDAte>getdate()");
            if (!string.IsNullOrWhiteSpace(isdown))
            {
                strSql.AppendFormat(" and isdown='{0}'",SqlStr(isdown));
            }
            strSql.Append(" order by  Y_Room.OrderID desc,Y_Nationality.OrderID desc,yDate");
            return DA.GetDataTable(strSql.ToString());
        }

        /// <summary>
        /// 读取游艇价格日期
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ReadDate(string yachtID, string isDown)
        {
            // The cutoff here comes from the application's local date in the current culture's
            // short format, not from getdate(). Only dates strictly after today are returned.
            string strSql= "select YDate from y_price  where YachtID='" + SqlStr(yachtID) + "' and YDate>'" + DateTime.Now.ToShortDateString() + "'";
            if (!string.IsNullOrEmpty(isDown))
            {
                strSql += " and isDown='" + SqlStr(isDown) + "'";
            }
            // Grouping by YDate returns each date once, even when several room or nationality
            // prices share it.
            strSql += " group by YDate order by YDate;";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 游艇价格最低的一期
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ReadMinPrice(string yachtID, string isDown)
        {
            // The cheapest future price above zero is chosen by sorting on Price and taking the
            // first row. When several rows share that price, the query does not fix which of them
            // is returned.
            string strSql = "select top 1 Price,YDate,YachtID,YNID,YRID, Recommend,IsDown from Y_Price where YachtID='" + SqlStr(yachtID) + "' and YDate>getdate() and Price>0 ";
            if (!string.IsNullOrWhiteSpace(isDown))
            {
                strSql += " and isDown='" + SqlStr(isDown) + "'";
            }
            strSql += "order by Price";
            return DA.GetDataTable(strSql);
        }


        /// <summary>
        /// 读取指定条件的记录
        /// </summary>
        /// <param name="shopID">分店ID</param>        
        /// <param name="topNum">取指定条数</param>
        /// <param name="catenaID">品牌ID(为空时取所有品牌)</param>
        /// <returns></returns>
        public DataTable ListTop(string shopID, string topNum, string catenaID = "")
        {
            int top;
            // If topNum is not a valid integer, top stays 0, and "select Top 0" returns no rows.
            int.TryParse(topNum, out top);
            // Yachts with a negative OrderID are excluded. Each remaining yacht is joined to its
            // brand to get CatenaName.
            string strSql = "select Top  " + top + "  y.YachtID,y.YachtName,y.CatenaID,y.PicUrl,y.StarID,y.Recommend,yc.CatenaName  from Y_Yacht y,Y_Catena yc where y.OrderID>-1 and y.shopID='" + SqlStr(shopID) + "' and y.CatenaID=yc.CatenaID";
            if (!string.IsNullOrEmpty(catenaID))
            {
                strSql += " and y.catenaID='" + SqlStr(catenaID) + "'";
            }
            strSql += " order by y.OrderID desc ,y.YachtID desc";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 根据品牌列表
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public DataTable ListByCatena(string shopID, string catenaID,string isDown)
        {
            // This returns one row holding the lowest positive price across the shop's listed
            // yachts, optionally narrowed by brand and direction. Because there is no GROUP BY, it
            // still returns a single row when nothing matches, with Price as NULL.
            string strSql = "select min(yp.Price) Price from Y_Yacht y,Y_Catena yc,Y_Price yp where y.OrderID>-1 and y.shopID='" + SqlStr(shopID) + "' and y.CatenaID=yc.CatenaID and y.YachtID=yp.YachtID and yp.Price>0  and yc.shopID='" + SqlStr(shopID) + "'";
            if (!string.IsNullOrEmpty(catenaID))
            {
                strSql += " and yc.catenaID='" + SqlStr(catenaID) + "'";
            }
            if (!string.IsNullOrWhiteSpace(isDown))
            {
                strSql += " and yp.isDown='" + SqlStr(isDown) + "'";
            }
            return DA.GetDataTable(strSql);
        }

        #endregion
    }
}
