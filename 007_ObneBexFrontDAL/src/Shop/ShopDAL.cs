//**********默认引用*************Start****

using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

using Obrobex.DBUtility;
using System.Collections.Specialized;

//********默认引用***************End****


namespace ObneBex.Front.DAL.Shop
{
    /// <summary>
    /// Reads and writes shop data: the S_Shop list, S_Book orders keyed by session ID, and shop
    /// contacts. ExistsBook lets a caller choose between SaveBook's insert and update paths. A shop
    /// ID of "1" means all shops in BookListTop and GetCount. Numeric inputs go through
    /// ToNumberText before being placed into SQL text.
    /// </summary>
    public class ShopDAL : BaseDAL
    {
        /// <summary>
        /// 读取全部
        /// </summary>
        /// <returns></returns>
        public DataTable ListAll()
        {
            // dbo.f_s_GetViewDir is applied to both ViewID and MobileViewID, adding the ViewDir
            // and MobileViewDir columns.
            string strSql = "select *,dbo.f_s_GetViewDir(ViewID) as ViewDir,dbo.f_s_GetViewDir(MobileViewID) as MobileViewDir from S_Shop order by ShopID";
            return DA.GetDataTable(strSql);
        }
        /// <summary>
        /// 是否存在购物单
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public bool ExistsBook(string sessionID)
        {
            string strSql = "select count(1) from S_Book where sessionID=@sessionID";
            DbParameter[] param = new DbParameter[1];
            param[0] = DA.CreateParameter("@sessionID", "", sessionID);
            // A count above zero means at least one S_Book row carries this session ID.
            return Convert.ToInt32(DA.ExecuteScalar(strSql, param)) > 0;
        }

        /// <summary>
        /// 保存购物单
        /// </summary>
        /// <param name="type"></param>
        /// <param name="bookNV"></param>
        /// <returns></returns>
        public int SaveBook(string type, NameValueCollection bookNV)
        {
            string strSql = string.Empty;
            // Only the exact text "insert" inserts. Any other type, including null, updates the
            // rows matching SessionID. BookDate comes from getdate() in both cases.
            if ("insert" == type)
            {
                strSql = @"INSERT INTO S_Book(SessionID,ShopID,BookDate,Product,ProductUrl,CName,CPhone,Number,StartOff,PriceCount,BsnID,IP)VALUES(@SessionID,@ShopID,getdate(),@Product,@ProductUrl,@CName,@CPhone,@Number,@StartOff,@PriceCount,@BsnID,@IP)";
            }
            else
            {
                strSql = "UPDATE S_Book SET BookDate = getdate(),Product = @Product,ProductUrl = @ProductUrl,CName = @CName,CPhone =@CPhone,Number = @Number,StartOff = @StartOff,PriceCount = @PriceCount,BsnID = @BsnID,IP=@IP WHERE SessionID=@SessionID";
            }
            // A BookDate parameter is supplied, but neither statement uses it, since getdate()
            // sets the date.
            DbParameter[] param = new DbParameter[12];
            param[0] = DA.CreateParameter("@sessionID", "", bookNV["sessionID"]);
            param[1] = DA.CreateParameter("@ShopID", "", bookNV["ShopID"]);
            param[2] = DA.CreateParameter("@BookDate", "", bookNV["BookDate"]);
            param[3] = DA.CreateParameter("@Product", "", bookNV["Product"]);
            param[4] = DA.CreateParameter("@ProductUrl", "", bookNV["ProductUrl"]);
            param[5] = DA.CreateParameter("@CName", "", bookNV["CName"]);
            param[6] = DA.CreateParameter("@CPhone", "", bookNV["CPhone"]);
            param[7] = DA.CreateParameter("@Number", "", bookNV["Number"]);
            param[8] = DA.CreateParameter("@StartOff", "", bookNV["StartOff"]);
            param[9] = DA.CreateParameter("@PriceCount", "", bookNV["PriceCount"]);
            param[10] = DA.CreateParameter("@BsnID", "", bookNV["BsnID"]);
            param[11] = DA.CreateParameter("@IP", "", bookNV["IP"]);
            return DA.ExecuteCommand(strSql, param);
        }
        /// <summary>
        /// 按预订时间倒序取条数.shopID为1取所有
        /// </summary>
        /// <param name="shopID"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public DataTable BookListTop(string shopID, string num)
        {
            string strSql = "select top " + ToNumberText(num) + " * from S_Book where 1=1 ";
            // Shop "1" skips the shop filter and lists orders from every shop. num must parse as a
            // long, or the call throws. Example: num "5" and shopID "3" give shop 3's five newest
            // orders.
            if (shopID != "1")
            {
                strSql = strSql + " and shopID=" + ToNumberText(shopID);
            }
            strSql += " order by bookdate desc";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        /// 当前门店共购买人数。
        /// </summary>
        /// <param name="shopID"></param>
        /// <returns></returns>
        public int GetCount(string shopID)
        {
            DbParameter[] param = new DbParameter[1];
            param[0] = DA.CreateParameter("@shopID", "", shopID ?? "");
            string strSql = "select sum(number) from S_Book ";
            // The parameter is always passed, but for shop "1" the SQL has no where clause, so the
            // sum covers every shop.
            if (shopID != "1")
            {
                strSql = strSql + " where shopID=@shopID";
            }
            object data = DA.ExecuteScalar(strSql, param);
            // A sum over no rows gives NULL, which is returned as 0.
            if (data != null && data != DBNull.Value)
            {
                return Convert.ToInt32(data);
            }
            return 0;
        }

        /// <summary>
        /// 根据门店。获取门店的联系方式列表
        /// </summary>
        /// <param name="shopID">门店Id</param>
        /// <param name="CTypeID">读取单个选中</param>
        /// <returns></returns>
        public DataTable ContactList(string shopID, string CTypeID)
        {
            string strSql = "select sc.*,sct.CTypeName from S_Contact sc,S_ContactType sct where sc.CTypeID=sct.CTypeID and shopID=" + ToNumberText(shopID);
            if (!string.IsNullOrWhiteSpace(CTypeID))
            {
                // shopID must be numeric, while CTypeID is quoted with its single quotes doubled.
                strSql = strSql + " and sc.CTypeID='" + CTypeID.Replace("'", "''") + "' ";
            }
            return DA.GetDataTable(strSql);
        }

        private static string ToNumberText(string value)
        {
            // Parsing with the invariant culture and printing the long back gives plain digits,
            // e.g. " 42" becomes "42". Null or non-numeric input throws.
            return long.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
