/*
 * Data access for sub-sites held in S_Shop. ListAll takes the table from StaticTables.GetSTable,
 * and Read filters that table in memory, while ReadShop and ListPage query the database through
 * DA. Insert and Update share GetDbParameter, which turns 41 keys of a NameValueCollection into
 * parameters. Insert returns the new identity and Update echoes the ShopID it was given, both as
 * strings. The View property creates a ViewDAL the first time it is read and reuses it afterwards.
 * ReadDataBaseUpdateDate lists D_Update rows, newest first.
 */
using System.Data;
using System.Collections.Specialized;
using Obrobex.DBUtility;
namespace ObneBex.SYS.DAL.Shop
{
    /// <summary>
    /// 分站数据层
    /// </summary>
    public class ShopDAL : BaseDAL
    {
        /// <summary>
        /// Stays null until View is first read, then holds the ViewDAL reused by that instance.
        /// </summary>
        private ViewDAL viewDAL = null;

        /// <summary>
        /// 网站模板
        /// </summary>
        public ViewDAL View
        {
            get
            {
                if (viewDAL == null)
                {
                    viewDAL = new ViewDAL();
                }
                return viewDAL;
            }
        }

        /// <summary>
        /// 读取分站
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public DataTable ListAll()
        {
            // No SQL is issued here; the rows are whatever StaticTables.GetSTable returns for
            // "S_Shop". Read depends on this table.
            DataTable dt = StaticTables.GetSTable("S_Shop");
            return dt;
        }
        /// <summary>
        /// 读取ShopID的单个分站配置信息。
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public DataTable Read(int shopID)
        {
            // Builds a row filter such as "ShopID=5" from the int. It passes that filter and null
            // to ReadTableField.GetNewDataTable over the ListAll table, so it does not query the
            // database directly.
            DataTable dt = ReadTableField.GetNewDataTable((DataTable)ListAll(), "ShopID=" + shopID.ToString(), null);
            return dt;
        }

        /// <summary>
        /// 插入分站
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Insert(NameValueCollection values)
        {
            // The column list and the VALUES list are in the same order, and each placeholder is
            // filled by GetDbParameter. Adding a column means editing both lists and that method.
            // The trailing "select @@IDENTITY" makes the same batch return the new row's identity.
            string strSql = "INSERT INTO S_Shop (ShopName,ShopDomain,ViewID,MobileDomain,MobileViewID,GroupID,TitleName,Mobile,Mail,CityID,UrlTypeID,TopShopID,SeoText,HeadWord,BrandName,DefaultPhone,CJPhone,License,Advantage,FullName,LicensePic,PermitPic,Address,LYMsgUser,HotelPageSize,ArticlePageSize,LinePageSize,UrlCityTypeID,ViewTagIDs,LineSiteMap,YachtSiteMap,HotelSiteMap,ArticleSiteMap,VisaSiteMap,FlightSiteMap,ICOUrl,AreaCode,VisaPhone,OrderID,ATiTles)" +
                                "VALUES(@ShopName,@ShopDomain,@ViewID,@MobileDomain,@MobileViewID,@GroupID,@TitleName,@Mobile,@Mail,@CityID,@UrlTypeID,@TopShopID,@SeoText,@HeadWord,@BrandName,@DefaultPhone,@CJPhone,@License,@Advantage,@FullName,@LicensePic,@PermitPic,@Address,@LYMsgUser,@HotelPageSize,@ArticlePageSize,@LinePageSize,@UrlCityTypeID,@ViewTagIDs,@LineSiteMap,@YachtSiteMap,@HotelSiteMap,@ArticleSiteMap,@VisaSiteMap,@FlightSiteMap,@ICOUrl,@AreaCode,@VisaPhone,@OrderID,@ATiTles);select @@IDENTITY";
            // ExecuteScalar's result, the identity from the batch, is returned as a string, e.g.
            // "57".
            string shopID = DA.ExecuteScalar(strSql, CommandType.Text, GetDbParameter(values)).ToString();
            return shopID;
          

        }

        /// <summary>
        /// 读取一行数据
        /// </summary>
        public DataTable ReadShop(string shopID)
        {
            string sql = @"SELECT s.* FROM [S_Shop] s where s.ShopID={0}";
            long id;
            // A non-numeric shopID leaves id at 0, so the query asks for ShopID=0. Unlike Read,
            // this goes to the database rather than the StaticTables copy.
            long.TryParse(shopID, out id);
            sql = string.Format(sql, id);
            return DA.GetDataTable(sql);
        }

        /// <summary>
        /// 修改分站
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Update(NameValueCollection values)
        {

            // The text ends with "select @ShopID", so ExecuteScalar returns the ShopID value that
            // was passed in, whether or not a row matched. Every column set here has to be
            // supplied by GetDbParameter.
            string strCmd = "UPDATE [S_Shop] SET [ShopName] = @ShopName,[ShopDomain] = @ShopDomain,[ViewID] = @ViewID,[MobileDomain] = @MobileDomain,[MobileViewID] = @MobileViewID,[GroupID] = @GroupID,[TitleName] = @TitleName,[Mobile] = @Mobile,[Mail] = @Mail,[CityID] = @CityID,[UrlTypeID] = @UrlTypeID,[TopShopID] = @TopShopID,[SeoText]=@SeoText,[HeadWord]=@HeadWord,[BrandName]=@BrandName,DefaultPhone=@DefaultPhone,CJPhone=@CJPhone,License=@License,Advantage=@Advantage,FullName=@FullName,LicensePic=@LicensePic,PermitPic=@PermitPic,Address=@Address," +
                "LYMsgUser=@LYMsgUser,HotelPageSize=@HotelPageSize,ArticlePageSize=@ArticlePageSize,LinePageSize=@LinePageSize,UrlCityTypeID=@UrlCityTypeID,ViewTagIDs=@ViewTagIDs,LineSiteMap=@LineSiteMap,YachtSiteMap=@YachtSiteMap,HotelSiteMap=@HotelSiteMap,ArticleSiteMap=@ArticleSiteMap,VisaSiteMap=@VisaSiteMap,FlightSiteMap=@FlightSiteMap,ICOUrl=@ICOUrl,AreaCode=@AreaCode,VisaPhone=@VisaPhone,OrderID=@OrderID,ATiTles=@ATiTles WHERE [ShopID] = @ShopID;select @ShopID";
            return DA.ExecuteScalar(strCmd, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// Pages through all sub-sites with no filter, sorted by ShopID ascending. The returned
        /// fields leave out TopShopID, HeadWord, ICOUrl, AreaCode, VisaPhone and ATiTles, which
        /// Insert and Update do write.
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex)
        {
            PaginationSqlParameterModel model = new PaginationSqlParameterModel();
            model.TableName = "[S_Shop] s";
            model.PrimaryKeyField = "";
            model.ReturnFieldLists = "s.[ShopID],s.[ShopName],s.[ShopDomain],s.[ViewID],s.[MobileDomain],s.[MobileViewID],s.[GroupID],s.[TitleName],s.[Mobile],s.[Mail],s.[CityID],s.[UrlTypeID],s.[SeoText],s.[BrandName],s.[DefaultPhone],s.[CJPhone],s.[License],s.[Advantage],s.[FullName],s.[LicensePic],s.[PermitPic],s.[Address],s.[LYMsgUser],s.[HotelPageSize],s.[ArticlePageSize],s.[LinePageSize],s.[UrlCityTypeID],s.[ViewTagIDs],s.[LineSiteMap],s.[YachtSiteMap],s.[HotelSiteMap],s.[ArticleSiteMap],s.[VisaSiteMap],s.[FlightSiteMap],s.[OrderID]";
            model.SortFieldLists = "s.[ShopID]";
            model.PageSize = pageSize;
            model.PageIndex = pageIndex;
            model.WhereClause = "(1=1)";
            return PaginationReadTable(model);
        }

        /// <summary>
        /// Shared by Insert and Update. It reads each key from values by name, and a missing key
        /// gives null from the NameValueCollection indexer.
        /// </summary>
        System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // The length 41 must match the number of assignments below; a new field needs a larger
            // array, or the extra assignment will throw IndexOutOfRangeException.
            System.Data.Common.DbParameter[] param = new System.Data.Common.DbParameter[41];
            param[0] = DA.CreateParameter("@ShopID", "", values["ShopID"]);
            param[1] = DA.CreateParameter("@ShopName", "", values["ShopName"]);
            param[2] = DA.CreateParameter("@ShopDomain", "", values["ShopDomain"]);
            param[3] = DA.CreateParameter("@ViewID", "", values["ViewID"]);
            param[4] = DA.CreateParameter("@MobileDomain", "", values["MobileDomain"]);
            param[5] = DA.CreateParameter("@MobileViewID", "", values["MobileViewID"]);
            param[6] = DA.CreateParameter("@GroupID", "", values["GroupID"]);
            param[7] = DA.CreateParameter("@TitleName", "", values["TitleName"]);
            param[8] = DA.CreateParameter("@Mobile", "", values["Mobile"]);
            param[9] = DA.CreateParameter("@Mail", "", values["Mail"]);
            param[10] = DA.CreateParameter("@CityID", "", values["CityID"]);
            param[11] = DA.CreateParameter("@UrlTypeID", "", values["UrlTypeID"]);
            param[12] = DA.CreateParameter("@SeoText", "", values["SeoText"]);
            param[13] = DA.CreateParameter("@BrandName", "", values["BrandName"]);
            param[14] = DA.CreateParameter("@DefaultPhone", "", values["DefaultPhone"]);
            param[15] = DA.CreateParameter("@CJPhone", "", values["CJPhone"]);
            param[16] = DA.CreateParameter("@License", "", values["License"]);
            param[17] = DA.CreateParameter("@Advantage", "", values["Advantage"]);
            param[18] = DA.CreateParameter("@FullName", "", values["FullName"]);
            param[19] = DA.CreateParameter("@LicensePic", "", values["LicensePic"]);
            param[20] = DA.CreateParameter("@PermitPic", "", values["PermitPic"]);
            param[21] = DA.CreateParameter("@Address", "", values["Address"]);
            param[22] = DA.CreateParameter("@LYMsgUser", "", values["LYMsgUser"]);
            param[23] = DA.CreateParameter("@HotelPageSize", "", values["HotelPageSize"]);
            param[24] = DA.CreateParameter("@ArticlePageSize", "", values["ArticlePageSize"]);
            param[25] = DA.CreateParameter("@LinePageSize", "", values["LinePageSize"]);
            param[26] = DA.CreateParameter("@UrlCityTypeID", "", values["UrlCityTypeID"]);
            param[27] = DA.CreateParameter("@ViewTagIDs", "", values["ViewTagIDs"]);
            param[28] = DA.CreateParameter("@LineSiteMap", "", values["LineSiteMap"]);
            param[29] = DA.CreateParameter("@YachtSiteMap", "", values["YachtSiteMap"]);
            param[30] = DA.CreateParameter("@HotelSiteMap", "", values["HotelSiteMap"]);
            param[31] = DA.CreateParameter("@ArticleSiteMap", "", values["ArticleSiteMap"]);
            param[32] = DA.CreateParameter("@VisaSiteMap", "", values["VisaSiteMap"]);
            param[33] = DA.CreateParameter("@FlightSiteMap", "", values["FlightSiteMap"]);
            // HeadWord and TopShopID sit here at the end instead of following the column order of
            // the SQL text. The parameter name, not its position in this array, is what names the
            // placeholder.
            param[34] = DA.CreateParameter("@HeadWord", "", values["HeadWord"]);
            param[35] = DA.CreateParameter("@TopShopID", "", values["TopShopID"]);
            param[36] = DA.CreateParameter("@ICOUrl", "", values["ICOUrl"]);
            param[37] = DA.CreateParameter("@AreaCode", "", values["AreaCode"]);
            param[38] = DA.CreateParameter("@VisaPhone", "", values["VisaPhone"]);
            param[39] = DA.CreateParameter("@OrderID", "", values["OrderID"]);
            param[40] = DA.CreateParameter("@ATiTles", "", values["ATiTles"]);
            return param;
        }


        /// <summary>
        /// 读取数据库更新时间
        /// </summary>
        /// <returns></returns>
        public DataTable ReadDataBaseUpdateDate()
        {
            // Returns every D_Update row, newest UpdateTime first, so a caller wanting the latest
            // update reads the first row.
            string sql = @"SELECT * FROM D_Update ORDER BY UpdateTime DESC;";
            return DA.GetDataTable(sql);
        }


    }
}
