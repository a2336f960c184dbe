/*
 * Manages cruise yachts in Y_Yacht and the rows that hang off them by yachtID: tags, suppliers,
 * prices, rooms, pictures and others. Child data-access objects are exposed through properties
 * that create each one on first use. Tag and supplier updates delete the yacht's current links and
 * re-insert the new list in one batch passed to DA.ExecuteCommand. Delete clears the related
 * tables before the yacht row itself. IDs that are formatted into SQL text pass through ToId
 * first, so non-numeric input throws before anything runs.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Collections;
using System.Globalization;

namespace ObneBex.SYS.DAL.Yacht
{
    /// <summary>
    /// 邮轮管理数据库操作
    /// </summary>
    public class YachtDAL : BaseDAL
    {

        #region 子类对象实例化

        /// <summary>
        /// Each of these nine fields starts null and is filled by its property's getter on first
        /// use. One YachtDAL therefore hands out the same child object on every later access; the
        /// getters take no lock.
        /// </summary>
        private CatenaDAL catena = null;
        private Room room = null;
        private TravelDAL travel = null;
        private PriceDAL price = null;
        private PortDAL port = null;
        private PicDAL pic = null;
        private FacilityDAL facility = null;
        private NationalityDAL nationality = null;
        private Star star = null;

        /// <summary>
        /// 邮轮-航线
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
        /// <summary>
        /// 邮轮-房间级别
        /// </summary>
        public Room Room
        {
            get
            {
                if (room == null)
                {
                    room = new Room();
                }

                return room;
            }
        }
        /// <summary>
        /// 邮轮-线路行程页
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
        /// <summary>
        /// 邮轮-线路价格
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
        /// <summary>
        /// 邮轮-线路抵达港口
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
        /// 邮轮-线路图片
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
        /// <summary>
        /// 邮轮-游轮设施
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

        /// <summary>
        /// 邮轮-线路国家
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
        /// 邮轮-游轮星级
        /// </summary>
        public Star Star
        {
            get
            {
                if (star == null)
                {
                    star = new Star();
                }

                return star;
            }
        }
        #endregion



        /// <summary>
        /// 获取主题列表
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="isDown"></param>
        /// <returns></returns>
        public DataTable ListTag(string yachtID, string isDown)
        {
            // The two tables are listed together, and the join condition on TagID lives in
            // filterString rather than in a JOIN clause.
            string tableName = "[D_Tag] t,[Y_YToT] y";
            string fields = "t.[TagID],t.[PinYin],t.[TagName],t.[TopTagID],t.[OrderID],t.[Depth],t.[TFID],t.[ABCIndex]";
            string where = "";
            // yachtID and isDown are rebuilt by ToId before being formatted in, so " 12" becomes
            // "12" and non-numeric text throws. An empty isDown drops the isDown condition
            // altogether.
            string filterString = "(t.[TagID]=y.[TagID]) and (y.yachtID={0})";
            filterString = string.Format(filterString, ToId(yachtID));
            if (!string.IsNullOrEmpty(isDown))
            {
                filterString += string.Format(" and (y.isDown={0})", ToId(isDown));
            }
            // The where argument is passed empty; all filtering is carried by filterString.
            return InnerJoinReadTable(tableName, fields, where, filterString);


        }

        /// <summary>
        /// 查询邮轮
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable Read(string yachtID)
        {
            // An empty or null yachtID becomes "0", so the query runs with 0 instead of an empty
            // value.
            if (string.IsNullOrEmpty(yachtID))
            {
                yachtID = "0";
            }
            string sql = @"SELECT [YachtID],[YachtName],[SubTitle1],[SubTitle2],[keywords],[CatenaID],[PicUrl],[StarID],[Tonnage],[Decks],[Length],[Width],[DecorationT],[FullSize],[description],[Service],[Activity],[UpstreamTime],[DownstreamTime],[PriceReadMe],[OrderID],[Recommend],[title],Dinner FROM [Y_Yacht] where [YachtID]=@YachtID";
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[] {
                DA.CreateParameter("@YachtID", "", yachtID)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 新增邮轮
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Insert(NameValueCollection values)
        {

            // YachtID is not inserted, and the text of select @@IDENTITY is returned as the new
            // ID. ShopID is written only here; Update does not change it.
            string sql = @"INSERT INTO [Y_Yacht]([YachtName],[SubTitle1],[SubTitle2],[keywords],[CatenaID],[PicUrl],[StarID],[Tonnage],[Decks],[Length],[Width],[DecorationT],[FullSize],[description],[Service],[Activity],[UpstreamTime],[DownstreamTime],[PriceReadMe],[OrderID],[Recommend],[title],[ShopID],Dinner)VALUES(@YachtName,@SubTitle1,@SubTitle2,@keywords,@CatenaID,@PicUrl,@StarID,@Tonnage,@Decks,@Length,@Width,@DecorationT,@FullSize,@description,@Service,@Activity,@UpstreamTime,@DownstreamTime,@PriceReadMe,@OrderID,@Recommend,@title,@ShopID,@Dinner);select @@IDENTITY";

            string id = DA.ExecuteScalar(sql, CommandType.Text, GetDbParameter(values)).ToString();
            return id;
        }
        /// <summary>
        /// 修改邮轮
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Update(NameValueCollection values)
        {
            // Every column except ShopID is overwritten from values, so keys the caller omits
            // still get parameters. The row is found by @YachtID, which is also returned.
            string sql = @"UPDATE [Y_Yacht] SET [YachtName] = @YachtName,[SubTitle1] = @SubTitle1,[SubTitle2] = @SubTitle2,[keywords] = @keywords,[CatenaID] = @CatenaID,[PicUrl] = @PicUrl,[StarID] = @StarID,[Tonnage] = @Tonnage,[Decks] = @Decks,[Length] = @Length,[Width] = @Width,[DecorationT] = @DecorationT,[FullSize] = @FullSize,[description] = @description,[Service] = @Service,[Activity] = @Activity,[UpstreamTime] = @UpstreamTime,[DownstreamTime] = @DownstreamTime,[PriceReadMe] = @PriceReadMe,[OrderID] = @OrderID,[Recommend] = @Recommend,[title] = @title,Dinner=@Dinner WHERE [YachtID] = @YachtID;select @YachtID";

            return DA.ExecuteScalar(sql, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// 邮轮参数
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // The fixed array of 25 parameters serves both Insert and Update. Adding a column
            // means giving it a slot here and enlarging the array, or the new index falls outside
            // it.
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[25];
            parameters[0] = DA.CreateParameter("@YachtID", "", values["YachtID"]);
            parameters[1] = DA.CreateParameter("@YachtName", "", values["YachtName"]);
            parameters[2] = DA.CreateParameter("@keywords", "", values["keywords"]);
            parameters[3] = DA.CreateParameter("@CatenaID", "", values["CatenaID"]);
            parameters[4] = DA.CreateParameter("@PicUrl", "", values["PicUrl"]);
            parameters[5] = DA.CreateParameter("@StarID", "", values["StarID"]);
            parameters[6] = DA.CreateParameter("@Tonnage", "", values["Tonnage"]);
            parameters[7] = DA.CreateParameter("@Decks", "", values["Decks"]);
            parameters[8] = DA.CreateParameter("@Length", "", values["Length"]);
            parameters[9] = DA.CreateParameter("@Width", "", values["Width"]);
            parameters[10] = DA.CreateParameter("@DecorationT", "", values["DecorationT"]);
            parameters[11] = DA.CreateParameter("@FullSize", "", values["FullSize"]);
            parameters[12] = DA.CreateParameter("@description", "", values["description"]);
            parameters[13] = DA.CreateParameter("@Service", "", values["Service"]);
            parameters[14] = DA.CreateParameter("@Activity", "", values["Activity"]);
            parameters[15] = DA.CreateParameter("@UpstreamTime", "", values["UpstreamTime"]);
            parameters[16] = DA.CreateParameter("@DownstreamTime", "", values["DownstreamTime"]);
            parameters[17] = DA.CreateParameter("@PriceReadMe", "", values["PriceReadMe"]);
            parameters[18] = DA.CreateParameter("@OrderID", "", values["OrderID"]);
            parameters[19] = DA.CreateParameter("@Recommend", "", values["Recommend"]);
            parameters[20] = DA.CreateParameter("@title", "", values["title"]);
            parameters[21] = DA.CreateParameter("@ShopID", "", values["ShopID"]);
            parameters[22] = DA.CreateParameter("@Dinner", "", values["Dinner"]);
            parameters[23] = DA.CreateParameter("@SubTitle1", "", values["SubTitle1"]);
            parameters[24] = DA.CreateParameter("@SubTitle2", "", values["SubTitle2"]);
            return parameters;
        }

        /// <summary>
        /// 更新邮轮主题
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="TagIDs"></param>
        /// <returns></returns>
        public bool UpdateTags(string yachtID, string TagIDs, string isDown)
        {
            // Both IDs are normalized once, up front, and reused in every statement. A null or
            // non-numeric yachtID or isDown throws here, before any SQL is sent.
            yachtID = ToId(yachtID);
            isDown = ToId(isDown);
            ArrayList list = new ArrayList();
            // Only the links with this isDown value are removed, so links stored under the other
            // isDown value survive the replacement.
            list.Add(string.Format("delete from [Y_YToT] where yachtID={0} and isDown={1}", yachtID, isDown));

            // An empty TagIDs leaves just the delete, which clears this yacht's tags for the given
            // isDown.
            if (!string.IsNullOrEmpty(TagIDs))
            {
                string[] tagItems = TagIDs.Split(',');
                foreach (var item in tagItems)
                {
                    // Each entry goes through ToId, so a blank entry, such as one left by a
                    // trailing comma, throws FormatException instead of being skipped.
                    list.Add(string.Format("INSERT INTO [Y_YToT]([TagID],[yachtID],[isDown])VALUES({0},{1},{2})", ToId(item), yachtID, isDown));
                }
            }

            // The delete and all inserts go to DA.ExecuteCommand as one list, and its bool result
            // is returned unchanged.
            return DA.ExecuteCommand(list);

        }


        /// <summary>
        /// 删除邮轮
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public bool Delete(string yachtID)
        {
            // The yacht's rows in eight related tables are deleted first, and the Y_Yacht row
            // comes last in the batch.
            yachtID = ToId(yachtID);
            ArrayList list = new ArrayList();
            list.Add(string.Format("delete from [Y_YToT] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_Pic] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_YTYP] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_Price] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_Room] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_Nationality] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_DTravel] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_YTOYF] where yachtID={0};", yachtID));
            list.Add(string.Format("delete from [Y_Yacht] where yachtID={0};", yachtID));
            return DA.ExecuteCommand(list);
        }



        /// <summary>
        /// 查询邮轮供应商
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable ListSuppliers(string yachtID)
        {
            if (string.IsNullOrEmpty(yachtID))
            {
                yachtID = "0";
            }
            // Suppliers come back in their stored OrderID order, which UpdateSuppliers assigns
            // from the posted list position.
            string sql = @"SELECT y.SID,y.OrderID FROM [Y_SToL] y where (y.YachtID=@YachtID) order by y.OrderID";
            System.Data.Common.DbParameter[] parameters = new System.Data.Common.DbParameter[] {
                DA.CreateParameter("@YachtID", "", yachtID)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 更新供应商
        /// </summary>
        /// <param name="yachtID"></param>
        /// <param name="sID"></param>
        /// <returns></returns>
        public string UpdateSuppliers(string yachtID, string sID)
        {
            if (string.IsNullOrEmpty(yachtID))
            {
                // An empty yachtID returns a message instead of throwing.
                return "yachtID为空";
            }
            // Any exception below, including a FormatException from ToId, is caught and its
            // message returned. Callers must therefore treat any result other than "True" as an
            // error text.
            try
            {
                yachtID = ToId(yachtID);
                ArrayList list = new ArrayList();
                list.Add(string.Format("delete from [Y_SToL] where yachtID={0};", yachtID));
                if (!string.IsNullOrEmpty(sID))
                {
                    string[] items = sID.Split(',');
                    // index advances only for kept entries, so OrderID stays contiguous: "4, ,9"
                    // stores supplier 4 at 0 and supplier 9 at 1.
                    int index = 0;
                    foreach (var item in items)
                    {
                        if (!string.IsNullOrEmpty(item.Trim()))
                        {
                            list.Add(string.Format("INSERT INTO [Y_SToL]([SID],[yachtID],[OrderID])VALUES({0},{1},{2});", ToId(item), yachtID, index));
                            index++;
                        }
                    }
                }
                if (DA.ExecuteCommand(list))
                {
                    return "True";
                }
                return "更新供应商失败";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }




        /// <summary>
        /// 获取默认价格
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable GetDefaultPrice(string yachtID)
        {
            // The query picks the earliest future date whose room and nationality are both marked
            // IsBase=1 and whose price row has IsDown=1. It returns at most one row and an empty
            // table when none qualifies.
            string sql = @"select top 1 r.YRID,r.YRName,SellUnit,p.YDate,p.YachtID,p.Price,p.Recommend,n.YNID,n.YPNName from Y_Room r,Y_Price p,Y_Nationality n where r.YRID=p.YRID and p.YNID=n.YNID and p.yachtid=@yachtID and r.IsBase=1 and n.IsBase=1 and p.IsDown=1 and YDate>getdate() order by YDate";
            return DA.GetDataTable(sql, new System.Data.Common.DbParameter[] { DA.CreateParameter("@yachtID", "", yachtID) });
        }

        /// <summary>
        /// 将ID规范为整数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private static string ToId(string id)
        {
            // NumberStyles.Integer accepts surrounding whitespace and a leading sign, so " 42"
            // becomes "42" and "+7" becomes "7". Non-numeric text throws FormatException, null
            // throws ArgumentNullException, and values beyond the long range throw
            // OverflowException.
            return long.Parse(id, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

    }
}
