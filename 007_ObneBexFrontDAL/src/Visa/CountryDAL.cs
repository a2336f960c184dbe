/*
 * Reads visa countries from V_Country, sometimes joined to V_Area for area names or to
 * V_CountryTag and D_Tag for tags. Lookups by id, pinyin or name pass their value as a named
 * parameter. The tag search splices a list checked by IdListPattern into an IN clause, and Checked
 * throws ArgumentException on bad input. ListPage and List share the same filters: OrderID>=0, an
 * optional quoted AreaID, and a keyword that is either a CountryID or a name fragment. Both add a
 * minprice column computed by dbo.f_v_GetMinPrice.
 */
namespace ObneBex.Front.DAL.Visa
{
    using System;
    using Obrobex.Function;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;
    using System.Text.RegularExpressions;

    public class CountryDAL : BaseDAL
    {
        /// <summary>
        /// A comma list of optionally negative integers only, such as "1,5".
        /// </summary>
        private const string IdListPattern = @"\A\s*-?\d+\s*(,\s*-?\d+\s*)*\z";
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="CountryID"></param>
        /// <returns></returns>
        public DataTable Read(string CountryID)
        {
            string sql = @"select * from V_Country where CountryID=@CountryID";
            return DA.GetDataTable(sql, DA.CreateParameter("@CountryID", "", CountryID));
        }
        /// <summary>
        /// The area's PinYin is aliased VAPinYin so it does not collide with the country's own
        /// PinYin column in the result.
        /// </summary>
        public DataTable ReadByPinYin(string PinYin)
        {
            //签证国家
            string sql = "select vc.*,va.AreaName,va.PinYin VAPinYin from V_Country vc,V_Area va where vc.AreaID=va.AreaID and vc.PinYin=@PinYin";
            return DA.GetDataTable(sql, DA.CreateParameter("@PinYin", "", PinYin));
        }

        public DataTable GetCountryTag(string CountryID)
        {
            string sql = @"select CountryID,TagID from V_CountryTag where CountryID=@CountryID;";
            return DA.GetDataTable(sql, DA.CreateParameter("@CountryID", "", CountryID));
        }
        /// <summary>
        /// 按名称读取国家
        /// </summary>
        /// <param name="CountryName"></param>
        /// <returns></returns>
        public DataTable ReadByName(string CountryName)
        {
            string sql = "select vc.*,va.AreaName,va.PinYin VAPinYin from V_Country vc,V_Area va where vc.AreaID=va.AreaID and vc.CountryName=@CountryName";
            return DA.GetDataTable(sql, DA.CreateParameter("@CountryName", "", CountryName));
        }
        public DataTable ReadByTag(string tagIDs)
        {
            // A country appears once for each matching tag, so a country holding two of the
            // requested tags comes back as two rows.
            string sql = "select vc.*,vct.TagID from V_Country vc,V_CountryTag vct where vc.CountryID=vct.CountryID and vct.TagID in(" + Checked(tagIDs, IdListPattern) + ");";
            return DA.GetDataTable(sql);
        }
        public string GetCountryName(string CountryID)
        {
            string sql = @"select CountryName from V_Country where CountryID=@CountryID";

            object obj = DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@CountryID", "", CountryID) });
            // A missing row or a NULL name both give "".
            if (obj != null && obj != DBNull.Value) return obj.ToString(); else return "";
        }
        public DataTable ListTag(string CountryID)
        {
            string sql = "select vc.*,d.tagName from V_CountryTag vc,D_Tag d where vc.tagID=d.tagID and CountryID=@CountryID";
            return DA.GetDataTable(sql, DA.CreateParameter("@CountryID", "", CountryID));
        }
        /// <summary>
        /// 签证地区
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string AreaID, string keyWord)
        {
            PaginationParameter param = new PaginationParameter();
            param.TableName = "V_Country vc";
            param.PrimaryKeyField = "";
            // minprice is computed per row by the database function dbo.f_v_GetMinPrice from
            // CountryID.
            param.ReturnFieldLists = "dbo.f_v_GetMinPrice(CountryID) minprice,vc.CountryID,vc.AreaID,vc.CountryName,vc.PinYin,vc.EName,vc.Depth,vc.OrderID,vc.PicUrl,vc.Intro";
            param.SortFieldLists = "vc.OrderID desc,vc.CountryID desc";
            param.PageSize = pageSize;
            param.PageIndex = pageIndex;
            param.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            // Countries with a negative OrderID are left out of both ListPage and List.
            strWhere.AppendFormat(" vc.OrderID>=0 ");
            if (!string.IsNullOrEmpty(AreaID))
            {//按关联分类查询
                strWhere.AppendFormat(" and (vc.[AreaID]='{0}')", AreaID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                keyWord = keyWord.Replace("'", "");
                // After apostrophes are removed, an all-digit keyword matches CountryID exactly,
                // and any other keyword is a LIKE on CountryName.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    strWhere.AppendFormat(" and (vc.[CountryID]={0})", keyWord);
                }
                else
                {
                    strWhere.AppendFormat(" and vc.[CountryName] like '%{0}%' ", keyWord);
                }
            }
            param.WhereClause = strWhere.ToString();
            return PaginationReadTable(param);
        }
        /**
        List中加入最低价格列dbo.f_v_GetMinPrice(CountryID) minprice
         */
        public DataTable List(string AreaID, string keyWord)
        {
            StringBuilder sql = new StringBuilder();
            // The left join keeps countries whose AreaID has no V_Area row; their AreaName comes
            // back NULL.
            sql.Append(@" select vc.*,va.AreaName,dbo.f_v_GetMinPrice(CountryID) minprice from V_Country vc left join V_Area va on vc.AreaID=va.AreaID ");
            sql.Append("where vc.OrderID>=0 ");
            if (!string.IsNullOrEmpty(AreaID))
            {//按关联分类查询
                sql.AppendFormat(" and (vc.[AreaID]='{0}')", AreaID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                keyWord = keyWord.Replace("'", "");
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    sql.AppendFormat(" and (vc.[CountryID]={0})", keyWord);
                }
                else
                {
                    sql.AppendFormat(" and vc.[CountryName] like '%{0}%' ", keyWord);
                }
            }
            // Sorted by OrderID descending, then CountryID ascending.
            sql.Append(" order by vc.orderID desc,vc.CountryID");
            return DA.GetDataTable(sql.ToString());
        }

        private static string Checked(string value, string pattern)
        {
            // Returns value unchanged only when the whole string matches pattern, and otherwise
            // throws ArgumentException.
            if (value == null || !Regex.IsMatch(value, pattern))
            {
                throw new ArgumentException("Invalid query value.");
            }
            return value;
        }
    }
}
