/*
 * Data access for visa countries in V_Country and their tag links in V_CountryTag. It reads a
 * country or just its name, lists and pages countries with area and keyword filters, and sets sort
 * order. It also inserts, updates and deletes countries and counts name or pinyin clashes with
 * other countries. UpdateTag replaces a country's tag set by deleting all its links, then
 * inserting one per id from a comma-separated list. Insert and Update build their parameters from
 * a NameValueCollection through GetDbParameter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using Obrobex.DBUtility;

namespace ObneBex.SYS.DAL.Visa
{
    public class CountryDAL : BaseDAL
    {
        /// <summary>
        /// 得到签证国家表数据
        /// </summary>
        public DataTable Read(string CountryID)
        {

            string strSql = "select * from V_Country where CountryID=@CountryID";

            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@CountryID", "", CountryID)
            };

            DataTable dt=DA.GetDataTable(strSql, prams);
            
            return dt;
        }

        /// <summary>
        /// 转换为国家名称
        /// </summary>
        public string GetCountryName(string CountryID)
        {
            string strSql = "select CountryName from V_Country where CountryID=@CountryID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@CountryID", "", CountryID ?? "")
            };
            return DA.ExecuteScalar(strSql, prams).ToString();
        }

        /// <summary>
        /// 列出国家标签信息
        /// </summary>
        public DataTable ListTag(string CountryID)
        {
            // Tag names come from D_Tag through tagID, so links whose tag id has no D_Tag row are
            // not listed.
            string strSql = "select vc.*,d.tagName from V_CountryTag vc,D_Tag d where vc.tagID=d.tagID and CountryID=@CountryID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@CountryID", "", CountryID ?? "")
            };
            DataTable dt=DA.GetDataTable(strSql, prams);
            return dt;
        }

        /// <summary>
        /// 更新国家标签信息
        /// </summary>
        public string UpdateTag(string CountryID, NameValueCollection values)
        {

            // Existing links are deleted first so the submitted list becomes the complete new set;
            // a blank subTagID leaves the country with no tags.
            string strSql = "delete from [V_CountryTag] where CountryID=@CountryID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@CountryID", "", CountryID ?? "")
            };

            DA.ExecuteCommand(strSql, prams);

            string[] subTagIDArray;
            if (!string.IsNullOrWhiteSpace(values["subTagID"]))
            {
                // Split on commas without trimming. For example, "3,7,9" yields three inserts
                // using @TagID0, @TagID1 and @TagID2 in one command, all sharing the single
                // @CountryID parameter.
                subTagIDArray = values["subTagID"].Split(',');
                strSql = "";
                List<System.Data.Common.DbParameter> tagPrams = new List<System.Data.Common.DbParameter>();
                tagPrams.Add(DA.CreateParameter("@CountryID", "", CountryID ?? ""));
                int index = 0;
                foreach (string subTagID in subTagIDArray)
                {
                    strSql += "insert into V_CountryTag(CountryID,TagID)values(@CountryID,@TagID" + index + ")";
                    tagPrams.Add(DA.CreateParameter("@TagID" + index, "", subTagID));
                    index++;
                }
               
                DA.ExecuteCommand(strSql, tagPrams.ToArray());
            } 

            // "True" is returned whatever the two commands report.
            return "True";
        }

        /// <summary>
        /// 得到签证国家列表
        /// </summary>
        public DataTable List(string AreaID,string keyWord)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            List<System.Data.Common.DbParameter> prams = new List<System.Data.Common.DbParameter>();
            // The left join keeps countries whose AreaID has no V_Area row, with AreaName null.
            sb.Append(" select vc.*,va.AreaName from V_Country vc left join V_Area va on vc.AreaID=va.AreaID "); 
            sb.Append("where 1=1");
            if (!string.IsNullOrEmpty(AreaID))
            {
                sb.Append(" and (vc.[AreaID]=@AreaID)");
                prams.Add(DA.CreateParameter("@AreaID", "", AreaID));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                // Single quotes are removed, not doubled. An all-digit keyword is compared
                // numerically to the Country column; any other keyword matches CountryName by
                // substring. For example, "12" gives Country=12, while "Fr" gives LIKE '%Fr%'.
                keyWord = keyWord.Replace("'", "");
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))//数字
                {
                    sb.AppendFormat(" and (vc.[Country]={0})", keyWord);
                }
                else
                {
                    sb.AppendFormat(" and vc.[CountryName] like '%{0}%' ", keyWord);
                }
            }
            sb.Append(" order by vc.orderID desc,vc.CountryID");
            DataTable dt = DA.GetDataTable(sb.ToString(), prams.ToArray());
            return dt;
        }

        /// <summary>
        /// 获得分页数据
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string AreaID,string keyWord)
        {
            PaginationSqlParameterModel psp = new PaginationSqlParameterModel();

            // Same tables and filters as List, but AreaID is written into the where text with its
            // quotes doubled, for PaginationReadTable.
            psp.TableName = " V_Country vc left join V_Area va on vc.AreaID=va.AreaID ";
            psp.PrimaryKeyField = "";
            psp.ReturnFieldLists = "vc.*,va.AreaName";
            psp.SortFieldLists = " vc.orderID desc,vc.CountryID";
            psp.PageSize = pageSize;
            psp.PageIndex = pageIndex;
            psp.IsTotalPage = "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(" 1=1 ");
            if (!string.IsNullOrEmpty(AreaID))
            {
                sb.AppendFormat(" and (vc.[AreaID]='{0}')", AreaID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(keyWord))
            {
                keyWord = keyWord.Replace("'", "");
                if (Obrobex.Function.StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))//数字
                {
                    sb.AppendFormat(" and (vc.[Country]={0})", keyWord);
                }
                else
                {
                    sb.AppendFormat(" and vc.[CountryName] like '%{0}%' ", keyWord);
                }
            }
            psp.WhereClause = sb.ToString();
            return this.PaginationReadTable(psp);
        }

        /// <summary>
        /// 设置签证国家的排序号
        /// </summary>
        public int SetOrderID(int CountryID, int orderID)
        {
            // Both ints are passed as their string form.
            string strSql = "update V_Country set orderID=@orderID where CountryID=@CountryID";
            System.Data.Common.DbParameter[] parameters = {
					DA.CreateParameter("@CountryID","",CountryID.ToString()),
                    DA.CreateParameter("@orderID","",orderID.ToString())
			};
            return DA.ExecuteCommand(strSql,parameters);
        }

        /// <summary>
        /// 插入一个签证国家
        /// </summary>
        public string Insert(NameValueCollection values)
        {
            // The trailing select @@IDENTITY returns the identity value of the inserted row as
            // text.
            string strSql=@"INSERT INTO [V_Country]([AreaID],[CountryName],[PinYin],[EName],[Depth],[OrderID],[PicUrl],[Intro],[SeoTitle],[Keywords],[Description])VALUES(@AreaID,@CountryName,@PinYin,@EName,@Depth,@OrderID,@PicUrl,@Intro,@SeoTitle,@Keywords,@Description);select @@IDENTITY";
            string id =DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
            return id;
        }

        /// <summary>
        /// 更新签证国家
        /// </summary>
        public string Update(NameValueCollection values)
        {
            // The trailing select @CountryID makes the result the id the caller passed in values.
            string strSql=@"UPDATE [V_Country] SET [AreaID] = @AreaID,[CountryName] = @CountryName,[PinYin] = @PinYin,[EName] = @EName,[Depth] = @Depth,[OrderID] = @OrderID,[PicUrl] = @PicUrl ,[Intro] = @Intro,[SeoTitle]=@SeoTitle,[Keywords]=@Keywords,[Description]=@Description WHERE [CountryID] = @CountryID;select @CountryID";
            return DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
        }

        private System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
        {

            // values must contain a PinYin key, because Trim is called on it and a missing key
            // throws; the other keys may be absent and are passed as null.
            System.Data.Common.DbParameter[] parameters = {
					DA.CreateParameter("@AreaID","",values["AreaID"]),
					DA.CreateParameter("@CountryName","",values["CountryName"]),
					DA.CreateParameter("@PinYin","",values["PinYin"].Trim()),
					DA.CreateParameter("@EName","",values["EName"]),
					DA.CreateParameter("@Depth","",values["Depth"]),
					DA.CreateParameter("@OrderID","",values["OrderID"]),
					DA.CreateParameter("@PicUrl","",values["PicUrl"]),
					DA.CreateParameter("@CountryID","",values["CountryID"])
					,
					DA.CreateParameter("@Intro","",values["Intro"])
					,
					DA.CreateParameter("@SeoTitle","",values["SeoTitle"])
					,
					DA.CreateParameter("@Keywords","",values["Keywords"])
					,
					DA.CreateParameter("@Description","",values["Description"])
					};
            return parameters;
        }

        /// <summary>
        /// 删除签证国家表中的一行
        /// </summary>
        public int Delete(string CountryID)
        {
            // Only the V_Country row is deleted; its V_CountryTag links are not touched by this
            // statement.
            string strSql = "delete from [V_Country] where CountryID=@CountryID";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@CountryID", "", CountryID)
            };
            return DA.ExecuteCommand(strSql, prams);
        }

        /// <summary>
        /// 获得签证国家名称的个数
        /// </summary>
        public int GetCountryCountByName(string CountryID,string CountryName)
        {
            // CountryID<>@CountryID leaves out the country being edited, so a result above 0 means
            // another country already has this name.
            string strSql = "select count(*) from V_Country where CountryName=@CountryName and CountryID<>@CountryID ";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@CountryName", "", CountryName ?? ""),
                DA.CreateParameter("@CountryID", "", CountryID ?? "")
            };
            return System.Convert.ToInt32(DA.ExecuteScalar(strSql, prams));
        }

        /// <summary>
        /// 获得签证国家拼音的个数
        /// </summary>
        public int GetCountryCountByPinYin(string CountryID, string PinYin)
        {
            // Same check as GetCountryCountByName, applied to PinYin.
            string strSql = "select count(*) from V_Country where PinYin=@PinYin and CountryID<>@CountryID ";
            System.Data.Common.DbParameter[] prams ={
                DA.CreateParameter("@PinYin", "", PinYin ?? ""),
                DA.CreateParameter("@CountryID", "", CountryID ?? "")
            };
            return System.Convert.ToInt32(DA.ExecuteScalar(strSql, prams));
        }
    }
}
