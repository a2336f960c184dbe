/*
 * Reads visa products from V_Visa together with their country, area, type, validity and
 * requirement data. Paged search uses the inherited PaginationReadTable. The other reads build SQL
 * for DA.GetDataTable, or for DA.ExecuteScalar when a single name is needed, where a missing or
 * NULL value becomes "". Country lookups go through the Country property, which creates one
 * CountryDAL on first access. Lists, counts and sort clauses spliced into SQL pass Checked, which
 * throws ArgumentException on mismatch. Single ids are named parameters, except in ListPage, which
 * quotes them with apostrophes doubled.
 */
namespace ObneBex.Front.DAL.Visa
{
    using System;
    using Obrobex.Function;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;
    public class VisaDAL : BaseDAL
    {
        /// <summary>
        /// IdListPattern allows comma lists of optionally negative integers, NumberPattern allows
        /// digits with surrounding spaces, and OrderByPattern allows word characters, dots,
        /// brackets, spaces and commas.
        /// </summary>
        private const string IdListPattern = @"\A\s*-?\d+\s*(,\s*-?\d+\s*)*\z";
        private const string NumberPattern = @"\A\s*\d+\s*\z";
        private const string OrderByPattern = @"\A[\w\.\[\]\s,]+\z";

        /// <summary>
        /// Backing field for Country, filled on first access.
        /// </summary>
        private CountryDAL _country = null;

        /// <summary>
        /// 签证国家管理
        /// </summary>
        public CountryDAL Country
        {
            get
            {
                // The first read creates the CountryDAL, and later reads return the same instance.
                if (_country == null)
                {
                    _country = new CountryDAL();
                }
                return _country;
            }
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="CountryID"></param>
        /// <param name="TypeID"></param>
        /// <param name="keyWord"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string CountryID, string TypeID,string keyWord, string orderBy)
        {
            PaginationParameter param = new PaginationParameter();
            // The tables are comma-joined, and the WHERE clause below supplies
            // v.CountryID=c.CountryID.
            param.TableName = "[V_Visa] v,V_Country c";
            param.PrimaryKeyField = "";
            param.ReturnFieldLists = "v.*,c.CountryName";
            param.SortFieldLists = " v.orderid desc,v.[VisaID] desc";
            param.PageSize = pageSize;
            param.PageIndex = pageIndex;
            param.IsTotalPage = "";
            StringBuilder strWhere = new StringBuilder();
            // Only visas with stateID above 0 are listed.
            strWhere.Append("v.CountryID=c.CountryID and stateID>0 ");
            if (!string.IsNullOrEmpty(keyWord))
            {//按关键词查询
                keyWord = keyWord.Replace("'", "");
                // After apostrophes are removed, an all-digit keyword matches VisaID exactly, and
                // any other keyword is a LIKE on VisaName.
                if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                {
                    strWhere.AppendFormat(" and (v.[VisaID]={0})", keyWord);
                }
                else
                {
                    strWhere.Append("and (");
                    strWhere.AppendFormat(" v.[VisaName] like '%{0}%' ", keyWord);
                    strWhere.Append(")");
                }
            }
            //国家
            if (!(string.IsNullOrEmpty(CountryID)))
            {
                strWhere.AppendFormat("and v.CountryID ='{0}'", CountryID.Replace("'", "''"));
            }
            //类型
            if (!string.IsNullOrEmpty(TypeID))
            {
                strWhere.AppendFormat(" and (v.[TypeID]='{0}')", TypeID.Replace("'", "''"));
            }
            param.WhereClause = strWhere.ToString();
            if (!(string.IsNullOrEmpty(orderBy)))
            {
                // A non-empty orderBy replaces the default sort, and an invalid one throws
                // ArgumentException.
                param.SortFieldLists = Checked(orderBy, OrderByPattern);
            }
            return PaginationReadTable(param);
        }

        /// <summary>
        /// 读取信息(包含国家信息)
        /// </summary>
        /// <param name="VisaID"></param>
        /// <returns></returns>
        public DataTable Read(string VisaID)
        {
            // These are inner joins, so a visa whose country, area or type row is missing returns
            // no row at all. Country columns are aliased (VCPinYin, VAPinYin) where names would
            // clash.
            string sql = @"select v.*,vc.CountryName,vc.CountryID,vc.PinYin VCPinYin,vc.PicUrl,vc.ename,vc.SeoTitle,vc.Keywords,vc.Description,va.AreaID,va.AreaName,va.PinYin VAPinYin,vt.TypeName from [V_Visa] v,V_Country vc,V_Area va,V_Type vt where v.CountryID=vc.CountryID and vc.AreaID=va.AreaID and v.TypeID=vt.TypeID and v.VisaID=@VisaID";
            return DA.GetDataTable(sql, DA.CreateParameter("@VisaID", "", VisaID));
        }
        /// <summary>
        /// 按拼音读取签证信息
        /// </summary>
        /// <param name="CountryPinYin"></param>
        /// <param name="TypePinYin"></param>
        /// <returns></returns>
        public DataTable ReadByPinYin(string CountryPinYin, string TypePinYin)
        {
            // Both pinyin values must match, and expired visas (stateID 0 or below) are excluded.
            // The result is empty when either the country or the type pinyin is unknown.
            string sql = @"select v.VisaID,v.VisaName,v.CountryID,v.TypeID,v.ProcessTime,v.Range,v.Validity,v.Stay,v.Frequency,v.AuditionID,v.Price,v.OrderID,v.ModelPicUrl,v.BasicDocument,v.PropertyDocument,v.OtherDocument,v.Remind,vc.SeoTitle,vc.Keywords,vc.Description,vc.CountryName,vc.AreaID,vc.PinYin,vc.Depth,vc.PicUrl,vc.OrderID VCOrderID,vt.TypeName,vt.PinYin VTPinYin ";
            sql += " from V_Visa v,V_Country vc,V_Type vt ";
            sql += " where v.CountryID=vc.CountryID and v.TypeID=vt.TypeID and v.stateID>0  ";
            sql += " and vc.PinYin=@CountryPinYin and vt.PinYin=@TypePinYin";
            DbParameter[] dbp = {
                                    DA.CreateParameter("@CountryPinYin", "", CountryPinYin),
                                    DA.CreateParameter("@TypePinYin", "", TypePinYin)
                                };
            return DA.GetDataTable(sql, dbp);
        }
        /// <summary>
        /// 签证地区列表
        /// </summary>
        /// <returns></returns>
        public DataTable AreaList()
        {
            // Areas with a negative OrderID are hidden. The rest are sorted by OrderID descending,
            // then AreaID ascending.
            string sql = @"select * from V_Area where  OrderID>=0   order by OrderID desc,AreaID";
            return DA.GetDataTable(sql);
        }
        /// <summary>
        /// 签证类型列表
        /// </summary>
        /// <returns></returns>
        public DataTable TypeList()
        {
            string sql = "select * from V_Type order by OrderID desc,TypeID";
            return DA.GetDataTable(sql);
        }
        /// <summary>
        /// 签证有效期列表
        /// </summary>
        /// <returns></returns>
        public DataTable AuditionList()
        {
            string sql = "select * from V_Audition order by OrderID desc,AuditionID";
            return DA.GetDataTable(sql);
        }
        /// <summary>
        /// 签证要求列表
        /// </summary>
        /// <returns></returns>
        public DataTable IdentityList(string VisaID)
        {
            // Requirement rows for one visa, sorted by OrderID ascending.
            string sql = "select * from V_Identity where  VisaID=@VisaID order by OrderID";
            return DA.GetDataTable(sql, DA.CreateParameter("@VisaID", "", VisaID));
        }
        /// <summary>
        /// 签证类型
        /// </summary>
        /// <param name="typeID"></param>
        /// <returns></returns>
        public string GetTypeName(string typeID)
        {
            string sql = "select typeName from V_Type where typeID=@typeID";
            object obj = DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@typeID", "", typeID) });
            // A missing row or a NULL name gives "".
            if (obj != null && obj != DBNull.Value) return obj.ToString(); else return "";
        }
        /// <summary>
        /// 签证地区名
        /// </summary>
        /// <param name="AreaID"></param>
        /// <returns></returns>
        public string GetAreaName(string AreaID)
        {
            string sql = "select AreaName from V_Area where AreaID=@AreaID";
            object obj = DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@AreaID", "", AreaID) });
            if (obj != null && obj != DBNull.Value) return obj.ToString(); else return "";
        }
        /// <summary>
        /// 签证有效期名
        /// </summary>
        /// <param name="AuditionID"></param>
        /// <returns></returns>
        public string GetAuditionName(string AuditionID)
        {
            string sql = "select AuditionName from V_Audition where AuditionID=@AuditionID";
            object obj = DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@AuditionID", "", AuditionID) });
            if (obj != null && obj != DBNull.Value) return obj.ToString(); else return "";
        }
        /// <summary>
        /// 签证列表
        /// </summary>
        /// <param name="topNum">返回指定条数，0返回全部</param>
        /// <param name="CountryID"></param>
        /// <param name="TypeID"></param>
        /// <param name="tagID">国家标签</param>
        /// <param name="areaID">地区，可多个</param>
        /// <param name="stateID">如果为空表示未过期的签证，0表示过期的，其他状态请指定状态ID</param>
        /// <returns></returns>
        public DataTable List(string topNum, string CountryID, string TypeID, string tagID = null, string areaID = null, string stateID = null)
        {
            // topNum is required and must be digits. After trimming, a value made only of zeros,
            // such as "0" or "00", drops TOP so every row is returned, while " 12 " becomes "top
            // 12".
            string top = Checked(topNum, NumberPattern).Trim();
            string sql = "select " + (top.TrimStart('0').Length == 0 ? "" : "top " + top) + " v.VisaID,v.VisaName,v.CountryID,v.TypeID,v.ProcessTime,v.Range,v.Validity,v.Stay,v.Frequency,v.AuditionID,v.Price,v.OrderID,v.ModelPicUrl,vc.CountryName,v.StateID,vc.AreaID,vc.PinYin,vc.Depth,vc.PicUrl,vc.OrderID VCOrderID,vt.TypeName,vt.PinYin VTPinYin  ";
            // V_State is joined only so that its OrderID can lead the sort order.
            sql += " from V_Visa v,V_Country vc,V_Type vt,V_State vs ";
            sql += " where v.CountryID=vc.CountryID and v.TypeID=vt.TypeID and  vs.StateID=v.StateID  ";

            // areaID may hold several ids, such as "2,3", and is spliced in after Checked.
            if (!string.IsNullOrWhiteSpace(areaID)) { sql += string.Format(" and vc.AreaID in({0})", Checked(areaID, IdListPattern)); }
            if (!string.IsNullOrWhiteSpace(CountryID)) { sql += " and v.CountryID=@CountryID"; }
            if (!string.IsNullOrWhiteSpace(TypeID)) { sql += " and v.TypeID=@TypeID"; }
            // Keeps visas whose country carries the given tag, looked up through V_CountryTag.
            if (!string.IsNullOrWhiteSpace(tagID)) { sql += " and vc.CountryID in(select vct.CountryID from V_CountryTag vct where vct.TagID=@TagID)"; }
            // A given stateID list replaces the default filter, so expired states can be
            // requested. A blank value keeps only stateID above 0.
            if (!string.IsNullOrWhiteSpace(stateID)) { sql += string.Format(" and v.stateID in({0}) ", Checked(stateID, IdListPattern)); } else { sql += " and v.stateID>0 "; }
            sql += "order by vs.OrderID desc,v.OrderID desc,v.VisaID desc";
            // All three parameters are always created, even when their filters were skipped.
            DbParameter[] dbp = {
                                    DA.CreateParameter("@CountryID", "", CountryID),
                                    DA.CreateParameter("@TypeID", "", TypeID),
                                    DA.CreateParameter("@TagID", "", tagID)
                                };
            return DA.GetDataTable(sql, dbp);
        }

        private static string Checked(string value, string pattern)
        {
            if (value == null || !Regex.IsMatch(value, pattern))
            {
                throw new ArgumentException("Invalid query value.");
            }
            return value;
        }
    }
}
