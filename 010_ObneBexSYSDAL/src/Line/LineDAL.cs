/*
 * Reads and writes tour lines and their linked rows (journey days, journey pictures, tags,
 * suppliers, degrees, date prices, comments) by building SQL text and handing it to DA. Every ID
 * spliced into SQL text goes through SqlID or SqlIDs, which throw ArgumentException unless the
 * text parses as integers, and free text placed between quotes goes through EscapeSqlText; the
 * larger record writes use DbParameter arrays instead. Link tables are rewritten replace-style:
 * the line's old rows are deleted and the new set inserted, with existing OrderID values carried
 * over where the code looks them up first. GetLineScore loads one line with its tags and journey
 * days and subtracts fixed penalties from 100 to give a quality score.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Globalization;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
namespace ObneBex.SYS.DAL.Line
{
	/// <summary>
	/// Apart from the five cached sub-objects it keeps no state between calls, so each method
	/// builds its SQL only from its own arguments.
	/// </summary>
	public class LineDAL:BaseDAL
	{
        /// <summary>
        /// Backing fields for the State, Price, Degree, Extend and Seller accessors; each stays
        /// null until its property is first read.
        /// </summary>
        private StateDAL state = null;
        private PriceDAL price = null;
        private DegreeDAL degree =null;
        private ExtendDAL extend = null;
        private SellerDAL seller = null;

        /// <summary>
        /// 行程操作
        /// </summary>
        public StateDAL State
        {
            // The first read creates the StateDAL, and every later read on this LineDAL returns
            // that same object.
            get
            {
                if (state == null)
                {
                    state = new StateDAL();
                }
                return state;
            }
        }

        /// <summary>
        /// 售价操作
        /// </summary>
        public PriceDAL Price
        {
            // Same create-on-first-read pattern as State; one PriceDAL is kept per LineDAL.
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
        /// 团期操作
        /// </summary>
        public DegreeDAL Degree
        {
            // Same create-on-first-read pattern; one DegreeDAL is kept per LineDAL.
            get
            {
                if (degree == null)
                {
                    degree = new DegreeDAL();
                }
                return degree;
            }
        }

        /// <summary>
        /// 补充说明操作
        /// </summary>
        public ExtendDAL Extend
        {
            // Same create-on-first-read pattern; one ExtendDAL is kept per LineDAL.
            get
            {
                if (extend == null)
                {
                    extend = new ExtendDAL();
                }
                return extend;
            }
        }

        /// <summary>
        /// 供应商操作
        /// </summary>
        public SellerDAL Seller
        {
            // Same create-on-first-read pattern; one SellerDAL is kept per LineDAL.
            get
            {
                if (seller == null)
                {
                    seller = new SellerDAL();
                }
                return seller;
            }
        }

        #region 常用字段
        //常用字段
        private readonly string lineFields = "LineID,LTitle,title,[keywords],[description],[IsTour],[PicUrl],[PicUrl2],[DefaultPrice],[ExtPrice],[Include],[NoInclude],[Note],[Remark],[Days],[DaysOrderID],[AddTime],[StateID],[UpDateTime],[UpDateUserName],[Subhead],[SimpleJourney],[UserName],CityID,ShopID,UrlTypeID,SeoText,Subhead2,mainTagID,PresetDay,MyRemark,SELRABEXProductID,ShowView,Additional,LineScore,topTagID,WebDescription,isConfirm";
        //常用字段
        private readonly string jouneyFields = "[Summary],[Hotel],[Dinner],[Content],[DateOrderID],[LineID]";

        /// <summary>
        /// 线路详细图片字段
        /// </summary>
        private readonly string journeyPicFields = "[PicTitle],[LineID],[DateOrderID],[PicUrl],[OrderID]";

        //常用字段
        private readonly string degreeFields = "[DegreeID],[DName],[Readme],[OrderID],[LineID]";

        /// <summary>
        /// 标签字段
        /// </summary>
        private readonly string tagFields = "[TagID],[PinYin],[TagName],[TopTagID],[OrderID],[Depth],[TFID],[ABCIndex]";
        #endregion
        #region 读取线路的详细信息:线路基本信息,行程基本信息,行程城市信息,所有线路标签信息
        /// <summary>
        /// 读取线路的详细信息:线路基本信息,行程基本信息,行程城市信息,所有线路标签信息
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataSet ReadAllInfo(string lineID)
        {
            // An empty ID is replaced by "0" so SqlID does not throw; the five queries then look
            // for rows stored under LineID 0.
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            // SqlID only checks that the text parses as a long and returns it unchanged, so the
            // same checked string is reused in all five statements.
            lineID = SqlID(lineID);
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // All five SELECTs are appended into one batch separated by semicolons, so a single
            // DA.GetDataSet call receives them together.
            strSql.AppendFormat("SELECT {1} FROM [L_Line] where [LineID]={0};", lineID, lineFields);
            strSql.AppendFormat("SELECT {1}  FROM [L_Journey] where [LineID]={0} order by DateOrderID;", lineID, jouneyFields);
            strSql.AppendFormat("SELECT {1} FROM [L_Degree] where LineID={0} order by OrderID desc;", lineID, degreeFields);
            // Tags are reached through the L_LToT link table and have no ORDER BY, unlike journey
            // days (by DateOrderID) and degrees (OrderID descending).
            strSql.AppendFormat("SELECT {1} FROM [D_Tag] where [TagID] in(select [TagID] from [L_LToT] where lineID={0});", lineID, tagFields);
            strSql.AppendFormat("SELECT {1}  FROM [L_JourneyPic] where [LineID]={0};", lineID, journeyPicFields);

            // One DataSet carries the line, its days, degrees, tags and journey pictures, so a
            // caller needing all of them makes one call.
            DataSet ds = DA.GetDataSet(strSql.ToString());
            // Tables are renamed by position, so adding, removing or reordering a SELECT above
            // shifts every later name; callers can then use names such as "L_Journey" instead of
            // indexes.
            ds.Tables[0].TableName = "L_Line";
            ds.Tables[1].TableName = "L_Journey";
            ds.Tables[2].TableName = "L_Degree";
            ds.Tables[3].TableName = "D_Tag";
            ds.Tables[4].TableName = "L_JourneyPic";
            return ds;
        }
        #endregion

        /// <summary>
        /// 列出线路的图片：PicID,GPID,PName,Pdescription,Url,PicWidth,PicHeight,OrderID,LineID
        /// lineID为空时按LineID=0查询
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataTable ListPic(string lineID)
        {
            // Same empty-to-"0" default as ReadAllInfo, so a blank ID does not reach SqlID.
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            // Comma join: only pictures with a link row for this line come back, and OrderID and
            // LineID are taken from the link table, not from P_Pic.
            string strSql = "select p.PicID, p.GPID,p.PName,p.Pdescription,p.Url,p.PicWidth,p.PicHeight,l.OrderID,l.LineID from [P_Pic] p,[L_LToP] l where p.PicID=l.PicID and l.LineID={0}";
            strSql = string.Format(strSql, SqlID(lineID));
            return DA.GetDataTable(strSql.ToString());
        }

        #region 线路图片操作
        /// <summary>
        /// 查询线路与图片的关联记录
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="picID"></param>
        /// <returns></returns>
        public DataTable Pic(string lineID, string picID)
        {
            // Starting with "where 1=1" lets each optional filter be appended with " and"; with
            // both arguments empty the whole L_LToP table is returned.
            string strSql = "select * from [L_LToP] where 1=1";
            if (!string.IsNullOrEmpty(lineID))
            {
                strSql += " and LineID=" + SqlID(lineID);
            }
            if (!string.IsNullOrEmpty(picID))
            {
                strSql += " and PicID=" + SqlID(picID);
            }
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 保存线路图片
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="picID"></param>
        /// <returns></returns>
        public string SavePic(string lineID, string picID)
        {
            // PicID is the first column, so the format arguments run in reverse of the method
            // signature: {0} is picID and {1} is lineID.
            string strSql = "insert into [L_LToP] (PicID,LineID) values({0},{1})";
            strSql = string.Format(strSql, SqlID(picID), SqlID(lineID));
            // Any count above zero yields "True" with a capital T and a failure yields lowercase
            // "false", so callers comparing the result must match the exact text.
            if (DA.ExecuteCommand(strSql) > 0)
            {
                return "True";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// 写入图片排序
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="picID"></param>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string UpdataPicOrderID(string lineID, string picID, string orderID)
        {
            // Only the link row for this line and picture is updated; orderID must parse as an
            // integer or SqlID throws before anything is sent.
            string strSql = "update [L_LToP] set OrderID={0} where LineID={1} and PicID={2}";
            strSql = string.Format(strSql, SqlID(orderID), SqlID(lineID), SqlID(picID));
            if (DA.ExecuteCommand(strSql) > 0)
            {
                return "True";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="picID"></param>
        /// <returns></returns>
        public string DelPic(string lineID, string picID)
        {
            // Only the link row is removed; the P_Pic record itself is left in place.
            string strSql = "delete from [L_LToP] where LineID={0} and PicID={1}";
            strSql = string.Format(strSql, SqlID(lineID), SqlID(picID));
            if (DA.ExecuteCommand(strSql) > 0)
            {
                return "True";
            }
            else
            {
                return "false";
            }
        }
        #endregion
        #region 线路
        /// <summary>
        /// 读取一个线路
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataTable Read(string lineID)
        {
            // Columns come from lineFields, so ztTagIDs, jtTagIDs, sxTagIDs and GoOffDateStr,
            // which are not in that list, are not returned here.
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            string strSql = "SELECT {1} FROM [L_Line] where [LineID]={0}";
            strSql = string.Format(strSql, SqlID(lineID), lineFields);
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public bool Exist(string lineID)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            string strSql = "SELECT count(*) FROM [L_Line] where [LineID]={0}";
            strSql = string.Format(strSql, SqlID(lineID));
            // count(*) always yields one value; anything above zero counts as existing, so LineID
            // 0 exists only if such a row is stored.
            if (Convert.ToInt32(DA.ExecuteScalar(strSql)) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 设置LineID=lineID的线路用户名，返回影响行数
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public int SetUserName(string lineID, string userName)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            // lineID goes through SqlIDs, so a list such as "3,5" updates both lines in one
            // statement; the name is quote-doubled, and a null name becomes empty text between the
            // quotes because string.Format writes null as empty.
            string strSql = "update [L_Line] set userName='{1}'  where [LineID] in({0})";
            strSql = string.Format(strSql, SqlIDs(lineID), EscapeSqlText(userName));
            return DA.ExecuteCommand(strSql);
        }

        #endregion
        #region 行程

        /// <summary>
        /// 读取一个线路的行程，返回数据，Summary,Hotel,Dinner,Content,DateOrderID,LineID
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataTable ListJourney(string lineID)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            // Days come back ordered by DateOrderID, which UpdateJourney numbers from 1.
            string strSql = "SELECT {1}  FROM [L_Journey] where [LineID]={0} order by DateOrderID";
            strSql = string.Format(strSql, SqlID(lineID), jouneyFields);
            return DA.GetDataTable(strSql);
        }
        #endregion
        #region 标签

        /// <summary>
        /// 列出线路ID，可按门店筛选
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public DataTable ListAll(string shopID)
        {
            // Without a shop filter every LineID is returned; the semicolon added with the filter
            // only ends the statement.
            StringBuilder strSql = new StringBuilder("SELECT LineID FROM [L_Line] where 1=1 ");
            if (!string.IsNullOrWhiteSpace(shopID))
            {
                strSql.AppendFormat(" and ShopID={0};", SqlID(shopID));
            }
            return DA.GetDataTable(strSql.ToString());
        }
        /// <summary>
        /// 列出线路的关键字
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns>TagID,PinYin,TagName,TopTagID,OrderID</returns>
        public DataTable ListTag(string lineID)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            // Same tag query as the fourth statement in ReadAllInfo, returning the tags linked to
            // the line through L_LToT.
            string strSql = "SELECT {1} FROM [D_Tag] where [TagID] in(select [TagID] from [L_LToT] where lineID={0})";
            strSql = string.Format(strSql, SqlID(lineID), tagFields);
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 返回某线路的供应商,SID,OrderID
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public DataTable ListSuppliers(string lineID)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                lineID = "0";
            }
            // Suppliers come back in the OrderID sequence that UpdateSuppliers assigns, starting
            // at 0.
            string strSql = "SELECT l.SID,l.OrderID FROM [L_SToL] l where (l.lineID={0}) order by l.OrderID";
            strSql = string.Format(strSql, SqlID(lineID));
            return DA.GetDataTable(strSql);
        }


        /// <summary>
        /// 为LineID等于参数lineID的线路删除其下所有的图片、标签、日期价格、供应商、团期、文本等信息
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public bool Delete(string lineID)
        {
            // The ID is checked once before any statement is built; a null or non-integer ID
            // throws ArgumentException here and nothing is queued.
            lineID = SqlID(lineID);
            ArrayList strSql = new ArrayList();
            // Rows in the comment, picture-link, tag-link, supplier-link, journey-picture,
            // journey, date-price and degree tables are queued for deletion before the L_Line row
            // itself, so the line row is removed last.
            strSql.Add(string.Format("delete from [L_Comment] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_LToP] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_LToT] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_SToL] where lineID={0}", lineID));

            strSql.Add(string.Format("delete from [L_JourneyPic] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_Journey] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_DatePrice] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_Degree] where lineID={0}", lineID));
            strSql.Add(string.Format("delete from [L_Line] where lineID={0}", lineID));


            // The nine statements are passed together as one list to the ArrayList overload of
            // DA.ExecuteCommand, and its bool result is returned unchanged.
            return DA.ExecuteCommand(strSql);
        }
        /// <summary>
        /// 更新一个行程的天数顺序，多个用,分开，返回影响行数
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="daysOrderID"></param>
        /// <returns></returns>
        public int UpdateDaysOrderID(string lineID, string daysOrderID, string upDateUserName)
        {
            // daysOrderID is written without quotes and must parse as one integer; a comma list
            // such as "1,2" fails SqlID and throws ArgumentException. The update also stamps
            // UpDateTime and the editor's name.
            string strSql = "update [L_Line] set DaysOrderID={1},UpDateTime=getdate(),UpDateUserName='{2}' where LineID={0}";
            strSql = string.Format(strSql, SqlID(lineID), SqlID(daysOrderID), EscapeSqlText(upDateUserName));
            return DA.ExecuteCommand(strSql);
        }
        /// <summary>
        /// 更新标签排序，成功返回true
        /// </summary>
        /// <param name="tagID"></param>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public bool UpdateTagOrderID(string upDateUserName, string orderID, string lineID, string tagID)
        {
            // Two statements go to the list overload: the link row's OrderID, then the line's
            // UpDateTime and UpDateUserName, so moving a tag also marks the line as edited.
            ArrayList strSql = new ArrayList();
            strSql.Add(string.Format("update [L_LToT] set OrderID={0} where LineID={1} and TagID={2}", SqlID(orderID), SqlID(lineID), SqlID(tagID)));
            strSql.Add(string.Format("update [L_Line] set UpDateTime=getdate(),UpDateUserName='{1}' where LineID={0}", SqlID(lineID), EscapeSqlText(upDateUserName)));
            return DA.ExecuteCommand(strSql);
        }

        /// <summary>
        /// 更新主标签排序，成功返回true
        /// </summary>
        /// <param name="upDateUserName"></param>
        /// <param name="mainOrderID"></param>
        /// <param name="lineID"></param>
        /// <param name="tagID"></param>
        /// <returns></returns>
        public bool UpdateTagMainOrderID(string upDateUserName, string mainOrderID, string lineID, string tagID)
        {
            ArrayList strSql = new ArrayList();
            // Same pair as UpdateTagOrderID, but the link row's MainOrderID is the column written.
            strSql.Add(string.Format("update [L_LToT] set MainOrderID={0} where LineID={1} and TagID={2}", SqlID(mainOrderID), SqlID(lineID), SqlID(tagID)));
            strSql.Add(string.Format("update [L_Line] set UpDateTime=getdate(),UpDateUserName='{1}' where LineID={0}", SqlID(lineID), EscapeSqlText(upDateUserName)));
            return DA.ExecuteCommand(strSql);
        }

        /// <summary>
        /// 插入一个线路，成功返回新线路线路ID
        /// title,[keywords],[description],[IsTour],[PicUrl],[PicUrl2],[DefaultPrice],[ExtPrice],[Include],[NoInclude],[Note],[Remark],[Days]
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Insert(NameValueCollection values)
        {
            // DefaultPrice is always inserted as 0, and both UpDateUserName and UserName take
            // @UserName; AddTime and UpDateTime come from the database clock. The trailing select
            // @@IDENTITY returns the new LineID from the same batch.
            string cmdText = "INSERT INTO [L_Line]([LTitle],[title],[keywords],[description],[IsTour],[PicUrl],[PicUrl2],[DefaultPrice],[ExtPrice],[Include],[NoInclude],[Note],[Remark],[Days],[AddTime],[StateID],[UpDateTime],[UpDateUserName],[Subhead],[SimpleJourney],[UserName],[CityID],[ShopID],[UrlTypeID],[SeoText],ztTagIDs,jtTagIDs,sxTagIDs,Subhead2,mainTagID,PresetDay,MyRemark,ShowView,Additional,WebDescription,isConfirm)VALUES(@LTitle,@title,@keywords,@description,@IsTour,@PicUrl,@PicUrl2,0,@ExtPrice,@Include,@NoInclude,@Note,@Remark,@Days,getdate(),@StateID,getdate(),@UserName,@Subhead,@SimpleJourney,@UserName,@CityID,@ShopID,@UrlTypeID,@SeoText,@ztTagIDs,@jtTagIDs,@sxTagIDs,@Subhead2,@mainTagID,@PresetDay,@MyRemark,@ShowView,@Additional,@WebDescription,@isConfirm);select @@IDENTITY";
            // GetDbParameter supplies all 35 parameters even though the statement names only some
            // of them; the scalar result is turned into a string, so the caller receives the new
            // ID as text.
            string LineID = DA.ExecuteScalar(cmdText, CommandType.Text, GetDbParameter(values)).ToString();
            return LineID;
        }
        /// <summary>
        /// 更新LineID=@lineID的线路
        /// 字段:title,[keywords],[description],[IsTour],[PicUrl],[PicUrl2],[DefaultPrice],[ExtPrice],[Include],[NoInclude],[Note],[Remark],[Days]
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Update(NameValueCollection values)
        {
            // [DefaultPrice] = DefaultPrice assigns the column to itself, so an update leaves the
            // stored default price unchanged, and UserName and AddTime are not touched. The batch
            // ends with select @LineID, so the returned text is the ID passed in, whether or not a
            // row matched.
            string cmdText = @"UPDATE [L_Line] SET [LTitle] = @LTitle,[title] = @title,[keywords] = @keywords,[description] = @description,[IsTour] = @IsTour,[PicUrl] = @PicUrl,[PicUrl2] = @PicUrl2,[DefaultPrice] = DefaultPrice,[ExtPrice] = @ExtPrice,[Include] = @Include,[NoInclude] = @NoInclude,[Note] = @Note,[Remark] = @Remark,[Days] = @Days,[StateID] = @StateID,[UpDateTime] = getdate(),[UpDateUserName] = @UserName,[Subhead] = @Subhead,[CityID] = @CityID,[SimpleJourney] = @SimpleJourney,[UrlTypeID] = @UrlTypeID,[SeoText]=@SeoText,[ztTagIDs]=@ztTagIDs,[jtTagIDs]=@jtTagIDs,[sxTagIDs]=@sxTagIDs,Subhead2=@Subhead2,mainTagID=@mainTagID,PresetDay=@PresetDay,MyRemark=@MyRemark,ShowView=@ShowView,Additional=@Additional,WebDescription=@WebDescription,isConfirm=@isConfirm WHERE [LineID] = @LineID;select @LineID";
            string LineID = DA.ExecuteScalar(cmdText, CommandType.Text, GetDbParameter(values)).ToString();
            return LineID;
        }

        /// <summary>
        /// 生成线路参数
        /// </summary>
        /// <returns></returns>
        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // Builds the one parameter array shared by Insert, Update and UpdateLineScore; the
            // size 35 and the indexes must stay in step, and a key absent from values reads as
            // null from NameValueCollection.
            DbParameter[] parms = new DbParameter[35];
            parms[0] = DA.CreateParameter("@LineID", "", values["LineID"]);
            parms[1] = DA.CreateParameter("@LTitle", "", values["LTitle"]);
            parms[2] = DA.CreateParameter("@title", "", values["title"]);
            parms[3] = DA.CreateParameter("@keywords", "", values["keywords"]);
            parms[4] = DA.CreateParameter("@description", "", values["description"]);
            parms[5] = DA.CreateParameter("@IsTour", "", values["IsTour"]);
            parms[6] = DA.CreateParameter("@PicUrl", "", values["PicUrl"]);
            parms[7] = DA.CreateParameter("@DefaultPrice", "", values["DefaultPrice"]);
            parms[8] = DA.CreateParameter("@ExtPrice", "", values["ExtPrice"]);
            parms[9] = DA.CreateParameter("@Include", "", values["Include"]);
            parms[10] = DA.CreateParameter("@NoInclude", "", values["NoInclude"]);
            parms[11] = DA.CreateParameter("@Note", "", values["Note"]);
            parms[12] = DA.CreateParameter("@Remark", "", values["Remark"]);
            parms[13] = DA.CreateParameter("@Days", "", values["Days"]);
            parms[14] = DA.CreateParameter("@StateID", "", values["StateID"]);
            parms[15] = DA.CreateParameter("@UserName", "", values["UserName"]);
            parms[16] = DA.CreateParameter("@Subhead", "", values["Subhead"]);
            parms[17] = DA.CreateParameter("@CityID", "", values["CityID"]);
            parms[18] = DA.CreateParameter("@SimpleJourney", "", values["SimpleJourney"]);
            parms[19] = DA.CreateParameter("@ShopID", "", values["ShopID"]);
            parms[20] = DA.CreateParameter("@UrlTypeID", "", values["UrlTypeID"]);
            parms[21] = DA.CreateParameter("@SeoText", "", values["SeoText"]);
            parms[22] = DA.CreateParameter("@ztTagIDs", "", values["ztTagIDs"]);
            parms[23] = DA.CreateParameter("@jtTagIDs", "", values["jtTagIDs"]);
            parms[24] = DA.CreateParameter("@sxTagIDs", "", values["sxTagIDs"]);
            parms[25] = DA.CreateParameter("@Subhead2", "", values["Subhead2"]);
            parms[26] = DA.CreateParameter("@mainTagID", "", values["mainTagID"]);
            parms[27] = DA.CreateParameter("@PresetDay", "", values["PresetDay"]);
            parms[28] = DA.CreateParameter("@MyRemark", "", values["MyRemark"]);
            parms[29] = DA.CreateParameter("@PicUrl2", "", values["PicUrl2"]);
            parms[30] = DA.CreateParameter("@ShowView", "", values["ShowView"]);
            parms[31] = DA.CreateParameter("@Additional", "", values["Additional"]);
            // @LineScore is filled here so UpdateLineScore can reuse this array; the Insert and
            // Update statements do not reference it.
            parms[32] = DA.CreateParameter("@LineScore", "", values["LineScore"]);
            parms[33] = DA.CreateParameter("@WebDescription", "", values["WebDescription"]);
            parms[34] = DA.CreateParameter("@isConfirm", "", values["isConfirm"]);
            return parms;
        }

        #endregion
        /// <summary>
        /// 更新线路关键字
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="tagIDArray">关键字数组</param>
        public string UpdateTags(string lineID, int[] tagIDArray)
        {
            // Returns "True" on success, otherwise a message; a blank lineID returns a message
            // before anything runs, and any exception, including ArgumentException from SqlID, is
            // caught and its message returned.
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID为空";
            }
            try
            {
                lineID = SqlID(lineID);
                ArrayList strSql = new ArrayList();
                // The delete is only queued here; it runs later together with the inserts, which
                // is why the select below still sees the line's current tag links.
                strSql.Add(string.Format("delete from [L_LToT] where LineID={0};", lineID));
                // A null tagIDArray throws here and is reported through the catch; an empty array
                // leaves only the queued delete, clearing all of the line's tags.
                if (tagIDArray.Length > 0)
                {
                    // The existing links are read before the queued delete runs, so a tag kept in
                    // the new set can keep its OrderID and MainOrderID.
                    DataTable dt = DA.GetDataTable(string.Format("select [TagID],[LineID],[OrderID],[MainOrderID] from [L_LToT] where lineID={0}", lineID));
                    string orderID = string.Empty, mainOrderID = string.Empty;
                    string strInsertSQL = "INSERT INTO [L_LToT]([TagID],[LineID],[OrderID],[MainOrderID])VALUES({0},{1},{2},{3});";
                    foreach (int tagID in tagIDArray)
                    {
                        string tagID_tr = tagID.ToString();
                        orderID = "0";
                        mainOrderID = "0";
                        foreach (DataRow dr in dt.Rows)//这里遍历数据表中的每一行
                        {

                            // Linear scan of the old links; the first row with the same TagID
                            // supplies the orders and the loop stops, while a tag not found keeps
                            // OrderID 0 and MainOrderID 0.
                            if (ReadTableField.GetString(dr["TagID"]) == tagID_tr)
                            {
                                orderID = ReadTableField.GetString(dr["OrderID"]);
                                // orderID is passed as the second argument to
                                // ReadTableField.GetString when reading MainOrderID, and whatever
                                // it returns is written.
                                mainOrderID = ReadTableField.GetString(dr["mainOrderID"], orderID);
                                break;
                            }
                        }
                        // Example: old links {TagID 5, OrderID 3, MainOrderID 1} and a new array
                        // [5, 9] queue inserts (5, line, 3, 1) and (9, line, 0, 0) after the
                        // delete.
                        strSql.Add(string.Format(strInsertSQL, tagID_tr, lineID, orderID, mainOrderID));
                    }
                }
                // The delete and all inserts go to DA.ExecuteCommand as one list; a false result
                // gives the fixed failure message.
                if (DA.ExecuteCommand(strSql))
                {
                    return "True";
                }
                return "更新Tag失败";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// 更新线路关键字
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="tagIDs">关键字数组 11,12</param>
        public string UpdateTags(string lineID, string tagIDs)
        {
            // Differs from the int[] overload by also linking each tag's ancestors from
            // ListTopTags and by leaving MainOrderID out of the insert.
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID为空";
            }
            try
            {
                lineID = SqlID(lineID);
                ArrayList strSql = new ArrayList();
                strSql.Add(string.Format("delete from [L_LToT] where LineID={0};", lineID));
                if (!string.IsNullOrEmpty(tagIDs))
                {
                    // Read before the queued delete runs, so a tag kept in the new list can keep
                    // its OrderID.
                    DataTable dt = DA.GetDataTable(string.Format("select [TagID],[LineID],[OrderID] from [L_LToT] where lineID={0}", lineID));
                    string orderID = string.Empty;
                    string[] tagIDArray = tagIDs.Split(',');
                    List<string> alltag = new List<string>();
                    foreach (string tag in tagIDArray)
                    {
                        alltag.Add(tag);
                    }

                    // ListTopTags passes the whole string through SqlIDs first, so a blank or
                    // non-integer entry such as "11,,12" throws and the catch returns its message
                    // before anything is written.
                    DataTable dtTop = ListTopTags(tagIDs);
                    foreach (DataRow drTop in dtTop.Rows)
                    {
                        string tagID = ReadTableField.GetString(drTop["tagid"]);
                        // An ancestor already named in tagIDs is blanked and skipped, so it is
                        // inserted once. Example: tagIDs "11,12" with ancestors 5 and 11 gives
                        // alltag 11, 12, 5.
                        foreach (string tag in tagIDArray)
                        {
                            if (tagID == tag)
                            {
                                tagID = "";
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(tagID))
                        {
                            alltag.Add(tagID);
                        }
                    }
                    string strInsertSQL = "INSERT INTO [L_LToT]([TagID],[LineID],[OrderID])VALUES({0},{1},{2});";
                    foreach (string tag in alltag)
                    {
                        orderID = "0";
                        // Unlike the int[] overload this scan has no break, so if several old rows
                        // share the tag the last one's OrderID is used; unmatched tags get 0.
                        foreach (DataRow dr in dt.Rows)//这里遍历数据表中的每一行
                        {
                            if (dr["TagID"].ToString() == tag)
                            {
                                orderID = dr["OrderID"].ToString();
                            }
                        }
                        // Each tag, appended ancestors included, is checked by SqlID before its
                        // insert is queued.
                        strSql.Add(string.Format(strInsertSQL, SqlID(tag), lineID, orderID));
                    }
                }
                if (DA.ExecuteCommand(strSql))
                {
                    return "True";
                }
                return "更新Tag失败";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// 获取关键词的所有父类/返回TagID,TagName,PinYin,TopTagID,TFID
        /// </summary>
        /// <param name="tagIDs">TagID1,TagID2</param>
        /// <returns>TagID</returns>
        public DataTable ListTopTags(string tagIDs)
        {
            // Every ID in the list must parse as an integer or SqlIDs throws; the checked list is
            // then spliced into three nested subqueries.
            tagIDs = SqlIDs(tagIDs);
            // Returns tags found one, two or three steps up the topTagID chain; at each step the
            // row whose topTagID is taken must not have TFID 7 or 12, and the outer topTagID<>0
            // drops any result whose own topTagID is 0. Example: chain 30→20→10→0 returns only 20
            // for input 30, since 10 has topTagID 0.
            string strSQLA = "select TagID,TagName,PinYin,TopTagID,TFID from D_Tag where topTagID<>0 and( TagID in(select topTagID from D_Tag where tagID in(" + tagIDs + ") and TFID not in(7,12)) ";
            strSQLA += " or TagID in(select topTagID from D_Tag where tagID in(select topTagID from D_Tag where tagID in(" + tagIDs + ")) and TFID not in(7,12)) ";
            strSQLA += " or TagID in(select topTagID from D_Tag where tagID in(select topTagID from D_Tag where tagID in(select topTagID from D_Tag where tagID in(" + tagIDs + ")))  and TFID not in(7,12)) ";
            strSQLA += ")";
            return DA.GetDataTable(strSQLA);
        }

        #region 更新供应商

        /// <summary>
        /// 保存线路供应商
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="sID"></param>
        /// <returns></returns>
        public string UpdateSuppliers(string lineID, string sID)
        {
            // Same queue-delete-then-insert pattern as UpdateTags; a null or empty sID leaves only
            // the delete, removing every supplier from the line.
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID为空";
            }
            try
            {
                ArrayList strSql = new ArrayList();
                lineID = SqlID(lineID);
                strSql.Add(string.Format("delete from [L_SToL] where LineID={0};", lineID));
                if (!string.IsNullOrEmpty(sID))
                {
                    string[] sIDArray = sID.Split(',');
                    int orderID = 0;
                    foreach (string sid in sIDArray)
                    {
                        // Blank entries are skipped without using an order slot, so "7,,9" queues
                        // 7 with OrderID 0 and 9 with OrderID 1; a repeated ID is queued twice.
                        if (!string.IsNullOrEmpty(sid.Trim()))
                        {
                            // SqlID checks the untrimmed entry; NumberStyles.Integer allows
                            // surrounding spaces, so " 9" passes and is written as given.
                            strSql.Add(string.Format("INSERT INTO [L_SToL]([SID],[LineID],[OrderID])VALUES({0},{1},{2});", SqlID(sid), lineID, orderID));
                            orderID++;
                        }
                    }
                }
                if (DA.ExecuteCommand(strSql))
                {
                    return "True";
                }
                return "更新供应商失败";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }


        #endregion

        #region 更新行程
        /// <summary>
        /// 更新线路的行程
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string UpdateJourney(string lineID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(lineID))
            {
                return "lineID为空";
            }
            try
            {
                // NameValueCollection.GetValues returns null for a key that was never set; the
                // Length comparison below then throws and the outer catch returns the exception
                // message.
                string[] summary = values.GetValues("Summary");
                string[] dinner = values.GetValues("Dinner");
                string[] hotel = values.GetValues("Hotel");
                string[] content = values.GetValues("Content");
                // The four day fields come one value per day and must give the same count.
                if (summary.Length == dinner.Length && dinner.Length == hotel.Length && hotel.Length == content.Length)
                {
                    string cmdText = "delete from [L_Journey] where LineID={0}";
                    cmdText = string.Format(cmdText, SqlID(lineID));
                    // Old days are deleted outside any transaction; if a day fails to insert,
                    // that day is lost while the other days are still written.
                    DA.ExecuteCommand(cmdText);

                    string result = string.Empty;
                    string firstResult = "True";
                    // Days are numbered from 1 in array order, and that number is used for
                    // DateOrderID and for the picture keys JourneyPic1, JourneyPicOrderID1,
                    // JourneyPicTitle1 and so on.
                    for (int i = 0; i < summary.Length; i++)
                    {
                        result = UpdateJourneyOneDay(lineID, (i + 1).ToString(), summary[i], hotel[i], dinner[i], content[i]);
                        try//写行程图片
                        {
                            // Picture problems are written to the error log and do not change the
                            // result, and the string returned by UpdateJourneyPic is not checked.
                            UpdateJourneyPic(lineID, (i + 1).ToString(), values["JourneyPic" + (i + 1).ToString()], values["JourneyPicOrderID" + (i + 1).ToString()], values["JourneyPicTitle" + (i + 1).ToString()]);
                        }
                        catch (Exception jpe)
                        {
                            FilesOP.WriteErrLog(jpe.ToString(), ConfigConst.logsDir);
                        }
                        // Only the first failure message is kept while later days are still
                        // written. Example: days 2 and 3 both fail, and the day-2 message is
                        // returned.
                        if ("True" != result && "True" == firstResult)
                        {
                            firstResult = result;
                        }
                    }
                    return firstResult;
                }
                return "行程数据丢失";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }


        /// <summary>
        /// 更新一天的行程
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="DateOrderID"></param>
        /// <param name="summary"></param>
        /// <param name="hotel"></param>
        /// <param name="dinner"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public string UpdateJourneyOneDay(string lineID, string DateOrderID, string summary, string hotel, string dinner, string content)
        {
            // Both keys are required; the other four texts may be null and are passed on as they
            // are.
            if (string.IsNullOrEmpty(lineID) || string.IsNullOrEmpty(DateOrderID))
            {
                return "执行UpdateJourneyOneDay()时，lineID/DateOrderID为空。";
            }
            try
            {
                // Parameters carry the day texts, so they need no quote escaping.
                DbParameter[] parms = new DbParameter[6];
                parms[0] = DA.CreateParameter("@lineID", "", lineID);
                parms[1] = DA.CreateParameter("@DateOrderID", "", DateOrderID);
                parms[2] = DA.CreateParameter("@summary", "", summary);
                parms[3] = DA.CreateParameter("@hotel", "", hotel);
                parms[4] = DA.CreateParameter("@dinner", "", dinner);
                parms[5] = DA.CreateParameter("@content", "", content);
                string cmdText = "INSERT INTO [L_Journey]([Summary],[Hotel],[Dinner],[Content],[DateOrderID],[LineID])VALUES(@Summary,@Hotel,@Dinner,@Content,@DateOrderID,@LineID)";

                if (DA.ExecuteCommand(cmdText, CommandType.Text, parms) > 0)
                {
                    return "True";
                }
                else
                {
                    return string.Format("写入第{0}天行程时失败", DateOrderID);
                }

            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        #endregion

        #region 设置线路集合为某个门店
        /// <summary>
        /// 设置线路集合为某个门店
        /// </summary>
        /// <param name="lineIDs"></param>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public int SetLineShop(string lineIDs, string shopID)
        {
            // ShopID is written as quoted, quote-doubled text, while lineIDs must be a comma list
            // of integers or SqlIDs throws ArgumentException.
            string strSQL = "update l_Line set ShopID='" + EscapeSqlText(shopID) + "' where lineID in(" + SqlIDs(lineIDs) + ")";
            return DA.ExecuteCommand(strSQL);
        }
        #endregion


        /// <summary>
        /// 设置某线路的默认售价为所有日期的最低价
        /// </summary>
        /// <param name="lineID"></param>
        public int SetDefaultPrice(string lineID)
        {
            // Calls the stored procedure P_SetLinePrice with @lineID; the ID travels as a
            // parameter rather than through SqlID.
            DbParameter[] parms = new DbParameter[1];
            parms[0] = DA.CreateParameter("@lineID", "", lineID);
            string strSQL = "P_SetLinePrice";
            return DA.ExecuteCommand(strSQL, CommandType.StoredProcedure, parms);
        }

        /// <summary>
        /// 设置线路最近出发日期的字符
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        public int SetGoOffDateStr(int lineID)
        {
            DbParameter[] parms = new DbParameter[1];
            parms[0] = DA.CreateParameter("@lineID", "", lineID.ToString());
            // dbo.GetGoOffDateStr is evaluated in the database for the same @lineID, and the
            // line's UpDateTime is refreshed in the same update.
            return DA.ExecuteCommand("update L_Line set GoOffDateStr=dbo.GetGoOffDateStr(@lineID) ,UpDateTime=getdate() where lineID=@lineID", parms);
        }

        /// <summary>
        /// 列出线路的展示广告方式
        /// </summary>
        /// <returns></returns>
        public DataTable ListShowView()
        {
            string strSQL = "select ShowView,ViewName from L_ShowView";
            return DA.GetDataTable(strSQL);
        }

        /// <summary>
        /// 取线路最低的团期价格
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="topNum">返回团队，为null表示所有>=0的团队</param>
        /// <returns>返回GoOffDate,Price,Cost,MarketPrice,RemainNum,DegreeID,LineID,IsSpecials</returns>
        public DataTable DatePrice(string lineID, string topNum)
        {
            // Joins each date price to its degree so only degrees of this line appear, and keeps
            // only GoOffDate values later than the database's current time.
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append(" select p.GoOffDate,p.Price,p.Cost,p.MarketPrice,p.RemainNum,p.DegreeID,d.LineID,p.IsSpecials,d.DName,d.OrderID ,d.DegreeID");
            strSQL.Append(" from L_DatePrice p,L_Degree d ");
            strSQL.AppendFormat(" where p.DegreeID=d.DegreeID and d.lineID={0} ", SqlID(lineID));
            strSQL.Append(" and p.GoOffDate>getdate() ");
            if (!string.IsNullOrWhiteSpace(topNum))
            {
                // For each degree the correlated subquery takes its first topNum distinct future
                // dates and uses the latest of them as a cut-off. Example: future dates on days 1,
                // 5, 9 and 12 with topNum 3 give cut-off day 9, so day 12 is dropped; with fewer
                // dates than topNum every date is kept.
                strSQL.AppendFormat(" and p.GoOffDate<=(select top 1 GoOffDate from( select distinct top {0} GoOffDate from L_DatePrice where DegreeID=d.DegreeID and GoOffDate>getdate() order by GoOffDate) g order by GoOffDate desc) ", SqlID(topNum));
            }
            // Rows come out by departure date, then higher degree OrderID first, then DegreeID.
            strSQL.Append(" order by p.GoOffDate,d.OrderID desc,d.DegreeID");
            return DA.GetDataTable(strSQL.ToString());
        }

        #region 行程详细图片读写操作
        /// <summary>
        /// 更新线路某天的行程图片，只用于管理后台
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="DateOrderID"></param>
        /// <param name="JourneyPicStr"></param>
        /// <param name="JourneyPicOrderIDStr"></param>
        /// <param name="JourneyPicTitleStr"></param>
        /// <returns></returns>
        public string UpdateJourneyPic(string lineID, string DateOrderID, string JourneyPicStr, string JourneyPicOrderIDStr, string JourneyPicTitleStr)
        {
            // Checks run in order: blank lineID, the literal "0", then a blank day, each with its
            // own message and nothing deleted.
            if (string.IsNullOrWhiteSpace(lineID))
            {
                return "LineID参数为空";
            }
            else if (lineID == "0")
            {
                return "请先保存线路";
            }
            else if (string.IsNullOrWhiteSpace(DateOrderID))
            {
                return "行程天数不能为空";
            }
            // The day's pictures are removed before the new list is read, so a blank JourneyPicStr
            // leaves the day with no pictures and still returns "True".
            this.DeleteJourneyPic(lineID, DateOrderID);//先删除所有指定线路的图片
            if (!string.IsNullOrWhiteSpace(JourneyPicStr))
            {
                // Leading and trailing commas are trimmed before splitting; once JourneyPicStr is
                // non-blank, the order and title strings must not be null because Trim is called
                // on them.
                string[] JourneyPic = JourneyPicStr.Trim(',').Split(',');
                string[] JourneyPicOrderID = JourneyPicOrderIDStr.Trim(',').Split(',');
                string[] JourneyPicTitle = JourneyPicTitleStr.Trim(',').Split(',');
                if (JourneyPic.Length > 0)
                {
                    for (int i = 0; i < JourneyPic.Length; i++)
                    {
                        // A picture without its own order value gets its zero-based index.
                        // Example: pictures "a,b,c" with orders "5,2" get 5, 2 and "2".
                        var orderID = JourneyPicOrderID.Length > i ? JourneyPicOrderID[i] : i.ToString();
                        NameValueCollection nvc = new NameValueCollection();
                        nvc["LineID"] = lineID;
                        nvc["DateOrderID"] = DateOrderID;
                        nvc["PicUrl"] = JourneyPic[i];
                        nvc["OrderID"] = orderID;
                        nvc["PicTitle"] = JourneyPicTitle.Length > i ? JourneyPicTitle[i] : "";
                        // The result of InsertJourneyPic is not checked, so an empty picture entry
                        // is refused by its PicUrl test and the method still returns "True".
                        InsertJourneyPic(nvc);
                    }
                }
            }
            return "True";
        }


        /// <summary>
        ///插入一个线路的详细图片
        /// </summary>
        /// <param name="values">values["LineID"],values["DateOrderID"],values["PicUrl"],values["OrderID"],values["PicTitle"]</param>
        /// <returns>影响的记录数</returns>
        public string InsertJourneyPic(NameValueCollection values)
        {
            // A blank URL is refused with a message instead of a count, so the return value is
            // either a number as text or that message.
            if (string.IsNullOrWhiteSpace(values["PicUrl"]))
            {
                return "PicUrl不能为空";
            }
            string cmdText = "INSERT INTO [L_JourneyPic]([PicTitle],[LineID],[DateOrderID],[PicUrl],[OrderID])VALUES(@PicTitle,@LineID,@DateOrderID,@PicUrl,@OrderID);";
            return DA.ExecuteCommand(cmdText, CommandType.Text, GetJourneyPicDbParameter(values)).ToString();
        }

        /// <summary>
        /// 删除线路DateOrderID指定天的图片
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="DateOrderID">第几天0、1、2，如果为空则删除该线路所有行程图片</param>
        /// <returns>成功的记录数</returns>
        public int DeleteJourneyPic(string lineID, string DateOrderID)
        {

            // A blank DateOrderID drops the day filter and deletes every journey picture of the
            // line.
            string cmdText = string.Format("delete from [L_JourneyPic] where LineID={0} ", SqlID(lineID));
            if (!string.IsNullOrWhiteSpace(DateOrderID))
            {
                cmdText += " and DateOrderID=" + SqlID(DateOrderID);
            }
            return DA.ExecuteCommand(cmdText);
        }

        /// <summary>
        /// 读取行程图片信息
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns>DataTable：LineID,DateOrderID,PicUrl,OrderID,PicTitle</returns>
        public DataTable ReadJourneyPic(string lineID, string DateOrderID)
        {
            // Both filters are optional; with both blank every row of L_JourneyPic is returned.
            string strReadSql = "SELECT LineID,DateOrderID,PicUrl,OrderID,PicTitle FROM L_JourneyPic WHERE 1=1 ";
            if (!string.IsNullOrWhiteSpace(lineID))
            {
                strReadSql += " and LineID=" +SqlID(lineID);
            }
            if (!string.IsNullOrWhiteSpace(DateOrderID))
            {
                strReadSql += " and DateOrderID=" + SqlID(DateOrderID);
            }
            return DA.GetDataTable(strReadSql);
        }

        /// <summary>
        /// 给DbParameter赋值
        /// </summary>
        /// <param name="values">values["LineID"],values["DateOrderID"],values["PicUrl"],values["OrderID"],values["PicTitle"]</param>
        /// <returns></returns>
        private DbParameter[] GetJourneyPicDbParameter(NameValueCollection values)
        {
            // Maps the five picture keys in values to named parameters; @OrderID is the only one
            // created with "0" instead of "" as the second argument to DA.CreateParameter.
            DbParameter[] parms = new DbParameter[5];
            parms[0] = DA.CreateParameter("@LineID", "", values["LineID"]);
            parms[1] = DA.CreateParameter("@DateOrderID", "", values["DateOrderID"]);
            parms[2] = DA.CreateParameter("@PicUrl", "", values["PicUrl"]);
            parms[3] = DA.CreateParameter("@OrderID", "0", values["OrderID"]);

            parms[4] = DA.CreateParameter("@PicTitle", "", values["PicTitle"]);
            return parms;
        }
        #endregion

        #region 线路评分
        /// <summary>
        /// 使用线路信息生成线路分数
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="detail">评分说明</param>
        public int GetLineScore(string lineID, out System.Text.StringBuilder detail)
        {
            // detail is assigned first, so it holds at least the empty builder even on the early
            // zero returns.
            detail = new System.Text.StringBuilder();
            if (string.IsNullOrWhiteSpace(lineID))
            {
                return 0;
            }
            else
            {
                // Convert.ToInt32 throws FormatException for non-numeric text; past this check
                // lineID parses as a positive integer and is appended to the later queries
                // directly.
                if (Convert.ToInt32(lineID) <= 0)
                {
                    return 0;
                }
            }
            // numSID counts the line's supplier links in the same query; a line with StateID 6 is
            // excluded and scores 0 just like a missing line.
            string strSQL = "SELECT l.*,(SELECT count(s.SID) FROM [L_SToL] s where s.lineID=l.lineID) numSID FROM L_Line l where l.StateID<>6 and l.lineID=" + lineID.ToString();
            DataTable dt = DA.GetDataTable(strSQL);
            if (dt.Rows.Count == 0)
            {
                return 0;
            }
            // score starts at 100 and only goes down; rlt is scratch space reused by every rule
            // below.
            int score = 100;
            int rlt = 0;
            // baseNum 0.35 is the visible-text ratio below which markup penalties start; it is
            // built as a decimal so the ratio arithmetic stays in decimal.
            decimal baseNum = new decimal(0.35);
            detail.Append("初始总分：100");

            //文本
            string title = ReadTableField.GetStringT1Row(dt, "LTitle");
            // Each missing text part costs a fixed amount: 12 for LTitle, 6 for Subhead, 4 for
            // Subhead2.
            if (string.IsNullOrEmpty(title))
            {
                score -= 12;
                detail.Append("\r\n无 主标题,-12分");
            }
            string subHead = ReadTableField.GetStringT1Row(dt, "Subhead");
            if (string.IsNullOrEmpty(subHead))
            {
                score -= 6;
                detail.Append("\r\n无 副标题1,-6分");
            }
            string subHead2 = ReadTableField.GetStringT1Row(dt, "Subhead2");
            if (string.IsNullOrEmpty(subHead2))
            {
                score -= 4;
                detail.Append("\r\n无 副标题2,-4分");
            }
            // Contains with an empty argument is true, so an empty title also costs 5 here and 5
            // below, and an empty Subhead adds the third 5. Example: all three empty gives 100 -
            // 12 - 6 - 4 - 5 - 5 - 5 = 63 before the other rules.
            if (subHead.Contains(title))
            {
                score -= 5;
                detail.Append("\r\n无 副标题1包含主标题,-5分");
            }
            if (subHead2.Contains(title))
            {
                score -= 5;
                detail.Append("\r\n无 副标题2包含主标题,-5分");
            }
            if (subHead2.Contains(subHead))
            {
                score -= 5;
                detail.Append("\r\n无 副标题2包含副标题1,-5分");
            }
            #region 线路特色
            string description = ReadTableField.GetStringT1Row(dt, "description");
            // replaceHtmlReg removes tags other than those beginning with img, &nbsp; and all
            // whitespace, so description1 holds the visible characters plus any img tags.
            string description1 = replaceHtmlReg.Replace(description, "");
            if (string.IsNullOrEmpty(description1))
            {
                score -= 10;
                detail.Append("\r\n无 线路特色,-10分");
            }
            else
            {
                // The ratio is visible length over raw length; description.Length cannot be zero
                // here because empty raw text strips to empty and takes the branch above. Example:
                // 200 raw characters stripping to 50 give 0.35 - 0.25 = 0.10, times 10 is 1 point.
                decimal bfb = baseNum - (Convert.ToDecimal(description1.Length) / description.Length);
                if (bfb > 0)
                {
                    // Convert.ToInt32 on a decimal rounds halves to even, so 0.05 × 10 = 0.5 gives
                    // 0, and the largest possible value, 3.5, gives 4.
                    rlt = Convert.ToInt32(bfb * 10);
                    if (rlt > 0)
                    {
                        score -= rlt;
                        detail.Append("\r\n线路特色Html占比高,-" + rlt + "分");
                    }
                }
            }

            #endregion

            #region 费用包含
            string include = ReadTableField.GetStringT1Row(dt, "Include");
            string include1 = replaceHtmlReg.Replace(include, "");
            if (string.IsNullOrEmpty(include1))
            {
                score -= 20;
                detail.Append("\r\n无 费用包含,-20分");
            }
            else
            {
                // Same ratio rule as the description; a missing fee-included text costs 20.
                decimal bfb = baseNum - (Convert.ToDecimal(include1.Length) / include.Length);
                if (bfb > 0)
                {
                    rlt = Convert.ToInt32(bfb * 10);
                    if (rlt > 0)
                    {
                        score -= rlt;
                        detail.Append("\r\n费用包含Html占比高,-" + rlt + "分");
                    }
                }
            }
            #endregion

            #region 费用不含
            string noInclude = ReadTableField.GetStringT1Row(dt, "NoInclude");
            string noInclude1 = replaceHtmlReg.Replace(noInclude, "");
            if (string.IsNullOrEmpty(noInclude1))
            {
                score -= 20;
                detail.Append("\r\n无 费用不含,-20分");
            }
            else
            {
                // Same ratio rule again; a missing fee-excluded text costs 20.
                decimal bfb = baseNum - (Convert.ToDecimal(noInclude1.Length) / noInclude.Length);
                if (bfb > 0)
                {
                    rlt = Convert.ToInt32(bfb * 10);
                    if (rlt > 0)
                    {
                        score -= rlt;
                        detail.Append("\r\n费用不含Html占比高,-" + rlt + "分");
                    }
                }
            }
            #endregion

            #region 注意事项
            string note = ReadTableField.GetStringT1Row(dt, "Note");
            string note1 = replaceHtmlReg.Replace(note, "");
            if (string.IsNullOrEmpty(note1))
            {
                score -= 15;
                detail.Append("\r\n无 注意事项,-15分");
            }
            else
            {
                // Same ratio rule; a missing note costs 15.
                decimal bfb = baseNum - (Convert.ToDecimal(note1.Length) / note.Length);
                if (bfb > 0)
                {
                    rlt = Convert.ToInt32(bfb * 10);
                    if (rlt>0)
                    {
                        score -= rlt;
                        detail.Append("\r\n注意事项Html占比高,-" + rlt + "分");
                    }
                }
            }
            #endregion

            // Unlike the four texts above, an empty additional text costs nothing; text made only
            // of tags and spaces strips to length 0, giving 0.35 × 10 = 3.5, which rounds to a
            // 4-point penalty.
            string additional = ReadTableField.GetStringT1Row(dt, "additional");
            if (!string.IsNullOrEmpty(additional))
            {
                string additional1 = replaceHtmlReg.Replace(additional, "");
                decimal bfb = baseNum - (Convert.ToDecimal(additional1.Length) / additional.Length);
                if (bfb > 0)
                {
                    rlt = Convert.ToInt32(bfb * 10);
                    if (rlt > 0)
                    {
                        score -= rlt;
                        detail.Append("\r\n附加协议Html占比高,-" + rlt + "分");
                    }
                }
            }
            //图片
            if (string.IsNullOrEmpty(ReadTableField.GetStringT1Row(dt, "PicUrl")))
            {
                score -= 20;
                detail.Append("\r\n无 首图,-20分");
            }

            //主要景点
            string mainTagID = ReadTableField.GetStringT1Row(dt, "mainTagID");
            // An empty mainTagID costs 15, just as an empty PicUrl above costs 20.
            if (string.IsNullOrEmpty(mainTagID))
            {
                score -= 15;
                detail.Append("\r\n无 主要景点,-15分");
            }
            // A line with no supplier link loses 8.
            if (ReadTableField.GetIntT1Row(dt, "numSID") <= 0)
            {
                score -= 8;
                detail.Append("\r\n没 选择供应商,-8分");
            }
            // A price counts as present if DefaultPrice is above 0 or IsTour is true; only when
            // both fail are 10 points taken off.
            if (!(ReadTableField.GetIntT1Row(dt, "DefaultPrice") > 0 || ReadTableField.GetBooleanT1Row(dt, "IsTour")))
            {
                score -= 10;
                detail.Append("\r\n没 价格,-10分");
            }
            strSQL = "SELECT * FROM [D_Tag] t,[L_LToT] lt where t.TagID=lt.TagID and lt.lineID=" + lineID.ToString();
            // The line's linked tags are loaded once and filtered in memory with DataTable.Select:
            // no tag with TFID 6 or 8 costs 20, none with TFID 7 costs 15, and none with topTagID
            // 718 costs 15.
            DataTable tdt = DA.GetDataTable(strSQL);
            //没有途径景点
            if (tdt.Select("TFID in(6,8)").Length==0)
            {
                score -= 20;
                detail.Append("\r\n无 途径景点,-20分");
            }
            //没有主题
            if (tdt.Select("TFID=7").Length == 0)
            {
                score -= 15;
                detail.Append("\r\n无 主题,-15分");
            }
            if (tdt.Select("topTagID=718").Length == 0)
            {
                score -= 15;
                detail.Append("\r\n无 交通工具,-15分");
            }


            #region 行程
            strSQL = "SELECT * FROM [L_Journey] where lineID=" + lineID.ToString() + " order by DateOrderID";
            // Journey days are loaded once and used by both the per-field counts and the per-day
            // content loop.
            DataTable jdt = DA.GetDataTable(strSQL);
            #region 行程天数
            // When SimpleJourney is true the summary, hotel and dinner counts are skipped, but the
            // content check below still runs for every day.
            if(!ReadTableField.GetBooleanT1Row(dt,"SimpleJourney"))
            {
                //没有摘要
                rlt = jdt.Select("Summary='' or Summary is null").Length;
                // Each day with the field empty or null costs 2. Example: a 4-day journey with 3
                // blank hotels loses 6 at the hotel check.
                if (rlt > 0)
                {
                    score -= rlt * 2;
                    detail.Append("\r\n无 行程摘要,-" + (rlt * 2) + "分");
                }
                //没有住宿
                rlt = jdt.Select("Hotel='' or Hotel is null").Length;
                if (rlt > 0)
                {
                    score -= rlt * 2;
                    detail.Append("\r\n无 行程住宿,-" + (rlt * 2) + "分");
                }
                //没有用餐
                rlt = jdt.Select("Dinner='' or Dinner is null").Length;
                if (rlt > 0)
                {
                    score -= rlt * 2;
                    detail.Append("\r\n无 行程用餐,-" + (rlt * 2) + "分");
                }
            }
            // Each day's Content is judged alone: blank visible text costs 3, otherwise the ratio
            // rule applies with factor 8, so one day loses at most 3 (0.35 × 8 = 2.8, rounded).
            foreach (DataRow dr in jdt.Rows)
            {
                string content = ReadTableField.GetString(dr["Content"]);
                string content1 = replaceHtmlReg.Replace(content, "");
                if (string.IsNullOrWhiteSpace(content1))
                {
                    score -= 3;
                    detail.Append("\r\n行程第" + ReadTableField.GetInt(dr["DateOrderID"]) + "天内容为空,-3分");
                }
                else
                {
                    decimal bfb = baseNum - (Convert.ToDecimal(content1.Length) / content.Length);
                    if (bfb > 0)
                    {
                        rlt = Convert.ToInt32(bfb * 8);
                        if (rlt>0)
                        {
                            score -= rlt;
                            detail.Append("\r\n行程第" + ReadTableField.GetInt(dr["DateOrderID"]) + "天Html占比高,-" + rlt + "分");
                        }
                    }
                }
            }
            #endregion

            #endregion

            #region 查找重复线路
            // Counts other lines whose LTitle contains this title, with single quotes removed; an
            // empty title makes the pattern '%%', which matches every other line with a non-null
            // LTitle.
            strSQL = "SELECT count(1) FROM L_Line AS l WHERE l.LineID<>" + lineID + " and l.LTitle LIKE '%" + title.Replace("'", "") + "%'";
            rlt = Convert.ToInt32(DA.ExecuteScalar(strSQL));
            if (rlt > 0)
            {
                int tmp = rlt;
                // MathFun.AtanScore turns the match count into the penalty using the arguments 10,
                // 20 and 4; the raw count is kept in tmp for the detail text.
                rlt = MathFun.AtanScore(rlt, 10, 20, 4);
                score -= rlt;
                detail.Append("\r\n主标题重复" + tmp + "条,-" + rlt + "分");
            }
            // Three fragments of subHead from StringOP.SubstringFMA, with length argument 10 and
            // modes 'F', 'M' and 'A', are each tried as a LIKE pattern; a line matching any one is
            // counted once.
            strSQL = "SELECT count(1) FROM L_Line AS l WHERE l.LineID<>" + lineID
            + " and (l.subhead LIKE '%" + StringOP.SubstringFMA(subHead, 10, 'F').Replace("'", "")
            + "%' or l.subhead LIKE '%" + StringOP.SubstringFMA(subHead, 10, 'M').Replace("'", "")
            + "%' or l.subhead LIKE '%" + StringOP.SubstringFMA(subHead, 10, 'A').Replace("'", "") + "%')";
            rlt = Convert.ToInt32(DA.ExecuteScalar(strSQL));
            if (rlt > 0)
            {
                int tmp = rlt;
                rlt = MathFun.AtanScore(rlt, 10, 20, 4);
                score -= rlt;
                detail.Append("\r\n副标题1相似" + tmp + "条,-" + rlt + "分");
            }
            // Same test for subHead2 with length argument 12.
            strSQL = "SELECT count(1) FROM L_Line AS l WHERE l.LineID<>" + lineID
            + " and (l.subhead2 LIKE '%" + StringOP.SubstringFMA(subHead2, 12, 'F').Replace("'", "")
            + "%' or l.subhead2 LIKE '%" + StringOP.SubstringFMA(subHead2, 12, 'M').Replace("'", "")
            + "%' or l.subhead2 LIKE '%" + StringOP.SubstringFMA(subHead2, 12, 'A').Replace("'", "") + "%')";
            rlt = Convert.ToInt32(DA.ExecuteScalar(strSQL));
            if (rlt > 0)
            {
                int tmp = rlt;
                rlt = MathFun.AtanScore(rlt, 10, 20, 4);
                score -= rlt;
                detail.Append("\r\n副标题2相似" + tmp + "条,-" + rlt + "分");
            }

            // The description test uses fragments of the stripped description1, length argument
            // 15, against other lines' raw description column.
            strSQL = "SELECT count(1) FROM L_Line AS l WHERE l.LineID<>" + lineID
            + " and (l.description LIKE '%" + StringOP.SubstringFMA(description1, 15, 'F').Replace("'", "")
            + "%' or l.description LIKE '%" + StringOP.SubstringFMA(description1, 15, 'M').Replace("'", "")
            + "%' or l.description LIKE '%" + StringOP.SubstringFMA(description1, 15, 'A').Replace("'", "") + "%')";
            rlt = Convert.ToInt32(DA.ExecuteScalar(strSQL));
            if (rlt > 0)
            {
                int tmp = rlt;
                rlt = MathFun.AtanScore(rlt, 10, 20, 4);
                score -= rlt;
                detail.Append("\r\n线路特色相似" + tmp + "条,-" + rlt + "分");
            }
            #endregion
            // The detail line shows the unclamped score, which can be negative.
            detail.Append("\r\n线路" + lineID + "最终得分：" + score);
            // The returned score is clamped at 0, so it always lies between 0 and 100.
            return score > 0 ? score : 0;
        }
        /// <summary>
        /// 更新一个线路的评分
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string UpdateLineScore(NameValueCollection values)
        {
            // Only LineScore is set, yet the full GetDbParameter array is passed, so values needs
            // just LineID and LineScore; the returned text echoes the given LineID whether or not
            // a row matched.
            string cmdText = "UPDATE [L_Line] SET [LineScore] = @LineScore WHERE [LineID] = @LineID;select @LineID";
            string LineID = DA.ExecuteScalar(cmdText, CommandType.Text, GetDbParameter(values)).ToString();
            return LineID;
        }
        #endregion

        #region 上架B端写评论

        /// <summary>
        /// 添加线路评论
        /// </summary>
        /// <param name="values">LineID,IsPraise,remark,IP</param>
        /// <returns>新的CommenID</returns>
        public string InsertComment(NameValueCollection values)
        {
            // CommentDate comes from getdate(), not from values; select @@IDENTITY hands back the
            // new CommentID as text.
            string cmdText = "INSERT INTO [L_Comment]([LineID],[IsPraise],[remark],[IP],[CommentDate])VALUES(@LineID,@IsPraise,@remark,@IP,getdate());select @@IDENTITY";
            return DA.ExecuteScalar(cmdText, GetCommenDbParameter(values)).ToString();
        }

        /// <summary>
        /// 查询相应评论
        /// </summary>
        /// <param name="CommentID">评论ID</param>
        ///<param name="LineID">线路ID</param>
        ///<param name="IP">IP</param>
        /// <returns>CommentID,LineID,IsPraise,remark,IP,CommentDate</returns>
        public DataTable ReadComment(string CommentID, string LineID, string IP)
        {
            // Each filter is added only for a non-blank argument, while all three parameters are
            // always passed.
            string cmdText = "SELECT [CommentID],[LineID],[IsPraise],[remark],[IP],[CommentDate] FROM [L_Comment] WHERE 1=1";
            if (!string.IsNullOrWhiteSpace(CommentID))
            {
                cmdText = cmdText + " and CommentID=@CommentID";
            }
            if (!string.IsNullOrWhiteSpace(LineID))
            {
                cmdText = cmdText + " and LineID=@LineID";
            }
            if (!string.IsNullOrWhiteSpace(IP))
            {
                cmdText = cmdText + " and IP=@IP";
            }
            DbParameter[] parmsUp ={
                             DA.CreateParameter("@CommentID", "", CommentID),
            DA.CreateParameter("@LineID", "", LineID), 
            DA.CreateParameter("@IP", "",IP)
                              };

            return DA.GetDataTable(cmdText, parmsUp);
        }

        /// <summary>
        /// 查询相应评论
        /// </summary>
        ///<param name="LineID">线路ID</param>
        ///<param name="IP">IP</param>
        /// <returns>CommentID,LineID,IsPraise,remark,IP,CommentDate</returns>
        public DataTable ReadComment(string LineID, string IP)
        {
            // An empty CommentID turns that filter off, so this returns the line's comments from
            // that IP.
            return this.ReadComment("", LineID, IP);
        }

        /// <summary>
        /// 查询相应评论
        /// </summary>
        ///<param name="LineID">线路ID</param>
        /// <returns>CommentID,LineID,IsPraise,remark,IP,CommentDate</returns>
        public DataTable ReadComment(string LineID)
        {
            // With IP empty as well, only the LineID filter remains; a blank LineID returns every
            // comment.
            return this.ReadComment(LineID, "");
        }

        /// <summary>
        /// 更新一个线路评论
        /// </summary>
        /// <param name="values">values["CommentID"],values["LineID"],values["IsPraise"],values["remark"],values["IP"]</param>
        /// <returns></returns>
        public string UpdateComment(NameValueCollection values)
        {
            // IsPraise and remark are overwritten and CommentDate reset to now; LineID and IP in
            // values are not written, and the echoed @CommentID is returned even if no row
            // matched.
            string cmdText = "UPDATE [L_Comment] SET [IsPraise] = @IsPraise,[remark] = @remark,[CommentDate]=getdate()  WHERE [CommentID] = @CommentID;select @CommentID";
            return DA.ExecuteScalar(cmdText, GetCommenDbParameter(values)).ToString();
        }

        /// <summary>
        /// 删除LineID=LineID的记录，此操作一定要在删除线路时触发
        /// </summary>
        /// <param name="LineID">LineID</param>
        /// <returns>本次操作共删除的记录数</returns>
        public int DeleteComment(string LineID)
        {
            // Removes every comment of the line; Delete already queues the same delete when a
            // whole line is removed.
            string cmdText = string.Format("delete from L_Comment where LineID={0};", SqlID(LineID));
            return DA.ExecuteCommand(cmdText);
        }


        /// <summary>
        ///按主键CommentID删除评论
        /// </summary>
        /// <param name="CommentID">CommentID</param>
        /// <returns>本次操作共删除的记录数,应为1</returns>
        public int DeleteCommentByCommentID(string CommentID)
        {
            // Deletes by primary key, so the returned count is 0 when the ID does not exist.
            string cmdText = string.Format("delete from L_Comment where CommentID={0};", SqlID(CommentID));
            return DA.ExecuteCommand(cmdText);
        }

        /// <summary>
        /// 线路评论分页列表
        /// </summary>
        /// <returns>CommentID,LineID,IsPraise,remark,IP,CommentDate</returns>
        public DataSet ListPageComment(string pageSize, string pageIndex, string LineID, string IsPraise, string keyWord)
        {
            // Describes the page to PaginationReadTable: table alias a, returned columns, newest
            // CommentID first, and page size and index passed through as text.
            PaginationSqlParameterModel Pagination = new PaginationSqlParameterModel();

            Pagination.TableName = "L_Comment a";
            Pagination.PrimaryKeyField = "";
            Pagination.ReturnFieldLists = "a.CommentID,a.LineID,a.IsPraise,a.remark,a.IP,a.CommentDate";
            Pagination.SortFieldLists = "a.CommentID desc,a.CommentDate desc";
            Pagination.PageSize = pageSize;
            Pagination.PageIndex = pageIndex;
            Pagination.IsTotalPage = "";

            StringBuilder strWhereClause = new StringBuilder();

            strWhereClause.Append(" 1=1");

            if (!string.IsNullOrEmpty(LineID))
            {
                strWhereClause.AppendFormat("and a.LineID ={0} ", SqlID(LineID));
            }
            if (!string.IsNullOrEmpty(IsPraise))
            {
                strWhereClause.AppendFormat("and a.IsPraise ={0} ", SqlID(IsPraise));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // The keyword is quote-doubled, but % and _ keep their LIKE meaning and act as
                // wildcards in the search.
                strWhereClause.AppendFormat(" and a.[remark] like '%{0}%'", EscapeSqlText(keyWord));
            }

            Pagination.WhereClause = strWhereClause.ToString();

            return PaginationReadTable(Pagination);

        }

        /// <summary>
        /// 用于将字段值设置为对象
        /// </summary>
        /// <param name="values">values["CommentID"],values["LineID"],values["IsPraise"],values["remark"],values["IP"]</param>
        /// <returns></returns>
        private DbParameter[] GetCommenDbParameter(NameValueCollection values)
        {
            // Maps the six comment keys to named parameters; keys absent from values are read as
            // null.
            DbParameter[] parms = new DbParameter[6];
            parms[0] = DA.CreateParameter("@CommentID", "", values["CommentID"]);
            parms[1] = DA.CreateParameter("@LineID", "", values["LineID"]);
            parms[2] = DA.CreateParameter("@IsPraise", "", values["IsPraise"]);
            parms[3] = DA.CreateParameter("@remark", "", values["remark"]);
            parms[4] = DA.CreateParameter("@IP", "", values["IP"]);
            parms[5] = DA.CreateParameter("@CommentDate", "", values["CommentDate"]);
            return parms;
        }


        /// <summary>
        /// 评论统计用户分页列表
        /// </summary>
        /// <returns>UserName,线路数,评论数,赞,踩,评论条数</returns>
        public DataTable ListPageLineStatistics(string pageSize, string pageIndex, string keyWord)
        {
            PaginationSqlParameterModel Pagination = new PaginationSqlParameterModel();
            // For each user name in L_Line, LineNum counts their lines and the four subqueries
            // count comments on those lines: all non-null IsPraise values, IsPraise 1, IsPraise
            // -1, and comments with a non-null remark.
            string cmdText = "select art.UserName,art.LineNum,";
            cmdText += "(select count(lc.IsPraise) from L_Comment lc,L_Line ll where lc.LineID=ll.LineID and ll.UserName in (select UserName from L_Line group by UserName) and ll.UserName=art.UserName) as CommentNum,";
            cmdText += "(select count(lc.IsPraise) from L_Comment lc,L_Line ll where lc.LineID=ll.LineID and ll.UserName in (select UserName from L_Line group by UserName) and lc.IsPraise=1 and ll.UserName=art.UserName) as Zan,";
            cmdText += "(select count(lc.IsPraise) from L_Comment lc,L_Line ll where lc.LineID=ll.LineID and ll.UserName in (select UserName from L_Line group by UserName) and lc.IsPraise=-1 and ll.UserName=art.UserName) as Cai,";
            cmdText += "(select count(lc.IsPraise) from L_Comment lc,L_Line ll where lc.LineID=ll.LineID and ll.UserName in (select UserName from L_Line group by UserName) and lc.remark is not null and ll.UserName=art.UserName) as PingLun";
            // The derived table art groups L_Line by UserName, and rows are sorted by LineNum,
            // then CommentNum, then Zan, all descending.
            cmdText += " from (select l.UserName as UserName, count(l.UserName) as LineNum from L_Line l group by l.UserName) art order by  LineNum desc,CommentNum desc,Zan desc";
            Pagination.PrimaryKeyField = "";
            Pagination.ReturnFieldLists = "tab.[UserName],tab.[LineNum],tab.[CommentNum],tab.[Zan],tab.[Cai],tab.[PingLun]";
            Pagination.SortFieldLists = "tab.[Zan] desc,tab.[CommentNum] desc";
            Pagination.PageSize = pageSize;
            Pagination.PageIndex = pageIndex;
            Pagination.IsTotalPage = "";

            Pagination.WhereClause = "";

            // The whole statistics result comes back as one DataTable in the ORDER BY sequence
            // above.
            return DA.GetDataTable(cmdText);
        }

        /// <summary>
        ///ListPageLineStatisticsInfo评论统计详细用户分页列表
        /// </summary>
        /// <returns>UserName,线路数,评论数,赞,踩,评论条数</returns>
        public DataSet ListPageLineStatisticsInfo(string pageSize, string pageIndex, string IsPraise, string UserName, string remark, string keyWord)
        {
            PaginationSqlParameterModel Pagination = new PaginationSqlParameterModel();

            // The table list joins each line to its main tag with a left join and to L_Comment,
            // and the where clause ties comments to lines, so a line appears once per matching
            // comment.
            Pagination.TableName = "L_Line l left join D_Tag mt on mt.tagID = l.mainTagID,L_Comment lc";
            Pagination.PrimaryKeyField = "";
            Pagination.ReturnFieldLists = "l.LineID,l.LTitle,l.title,l.keywords,l.description,l.IsTour,l.PicUrl,l.DefaultPrice,l.[ExtPrice],l.[DaysOrderID],l.[AddTime],l.[StateID],l.[UpDateTime],l.[UpDateUserName],l.[Subhead],l.[SimpleJourney],l.[UserName],l.[IsSpecials],l.[CityID],l.[ShopID],l.[UrlTypeID],l.ztTagIDs,l.jtTagIDs,l.sxTagIDs,l.Subhead2,l.mainTagID,l.LineScore,mt.TagName mainTagName,(select max(GoOffDate) from L_DatePrice where LineID=l.LineID) maxGoOffDate,l.SELRABEXProductID,l.days,(select count(1) from L_Comment as com where com.LineID=l.LineID and com.IsPraise=1) as zan,(select count(1) from L_Comment as com where com.LineID=l.LineID and com.IsPraise=-1) as cai,(select count(1) from L_Comment as com where com.LineID=l.LineID and com.remark is not null) as pinglun,(select count(1) from L_Comment as com where com.LineID=l.LineID) as comment";
            Pagination.SortFieldLists = "l.LineID desc";
            Pagination.PageSize = pageSize;
            Pagination.PageIndex = pageIndex;
            Pagination.IsTotalPage = "";
            // Later filters are appended to this base clause: IsPraise must parse as an integer,
            // and UserName is placed between quotes after quote doubling.
            Pagination.WhereClause = " lc.LineID=l.LineID and l.UserName in (select UserName from L_Line group by UserName)";
            if (!string.IsNullOrWhiteSpace(IsPraise))
            {
                Pagination.WhereClause += string.Format(" and lc.IsPraise={0}", SqlID(IsPraise));
            }
            if (!string.IsNullOrWhiteSpace(UserName))
            {
                Pagination.WhereClause += string.Format(" and l.UserName='{0}'", EscapeSqlText(UserName));
            }
            if (!string.IsNullOrWhiteSpace(remark))
            {
                // Any non-blank remark argument only adds the not-null test; its text is not
                // matched.
                Pagination.WhereClause += " and lc.remark is not null";
            }
            return PaginationReadTable(Pagination);

        }

        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubles single quotes so the value can sit between quotes in SQL text; null stays
            // null, which string.Format writes as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 校验整数ID，返回原值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlID(string value)
        {
            long id;
            // NumberStyles.Integer allows leading and trailing whitespace and a leading sign, so "
            // -5 " passes; null, empty text, decimals and values beyond the long range fail.
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                throw new ArgumentException("ID必须为整数");
            }
            // The original text is returned, not the parsed number, so surrounding spaces reach
            // the SQL as given.
            return value;
        }

        /// <summary>
        /// 校验以,分隔的整数ID串，返回原值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlIDs(string value)
        {
            // Each comma-separated part must pass SqlID, so an empty part, as in "1,,2" or a
            // trailing comma, throws ArgumentException.
            if (value == null)
            {
                throw new ArgumentException("ID必须为整数");
            }
            foreach (string part in value.Split(','))
            {
                SqlID(part);
            }
            return value;
        }

        /// <summary>
        /// Matches &amp;nbsp;, any whitespace, and any tag whose text after '&lt;' does not begin
        /// with img; \r, \n and \t are already covered by \s. Example: "&lt;p&gt;a b&lt;/p&gt;"
        /// leaves "ab", 2 of 10 characters, and spaces inside a kept img tag are removed too.
        /// </summary>
        private static Regex replaceHtmlReg = new Regex("&nbsp;|\\s|\\r|\\n|\\t|<(?!img)[^>]*>", RegexOptions.IgnoreCase);
    }
}
