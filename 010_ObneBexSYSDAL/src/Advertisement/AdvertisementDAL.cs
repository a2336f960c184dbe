/*
 * Reads and writes advertisements, their picture items, and the groups and places that organize
 * them, each method building one SQL statement or a batch and running it through the inherited DA
 * accessor. An advertisement is identified by the trio of shop, place and tag. SaveAd writes one,
 * looks its ADID back up by that trio, then replaces its AD_Item rows. Groups hold places and
 * places hold advertisements, and two methods move places or advertisements to another parent by
 * ID list. Wherever IDs are spliced into SQL text instead of bound as parameters, they first pass
 * through ToIdList, which rebuilds them from parsed integers.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;

namespace ObneBex.SYS.DAL.Advertisement
{
    /// <summary>
    /// 广告数据操作类
    /// </summary>
    public class AdvertisementDAL : BaseDAL
    {
        /// <summary>
        /// 保存广告
        /// </summary>
        /// <param name="type">insert新增，其他修改</param>
        /// <param name="values"></param>
        public string SaveAd(string type, NameValueCollection values)
        {
            string sql = string.Empty;
            DbParameter[] parameters;
            // The match is exact and case-sensitive: only the string "insert" adds a row, and any
            // other value, null included, runs the update.
            if (type == "insert")
            {
                sql = @"INSERT INTO AD_Advertisement(shopID,PlaceID,tagID,[Content],IsLock,UpdateUser,OrderID)
            VALUES(@shopID,@PlaceID,@tagID,@Content,@IsLock,@UpdateUser,@OrderID)";
            }
            else
            {
                // The update never changes shopID, PlaceID or tagID, because those three columns
                // locate the row; it stamps UpdateTime with the server clock, while the insert
                // leaves UpdateTime out.
                sql = @"UPDATE AD_Advertisement SET [Content]=@Content,IsLock=@IsLock,UpdateUser=@UpdateUser,OrderID=@OrderID,UpdateTime=getdate() WHERE shopID=@shopID and PlaceID=@PlaceID and tagID=@tagID";
            }

            // Both statements share these seven parameters, so the caller must supply placeID,
            // shopID, tagID, Content, IsLock, UpdateUser and OrderID under those keys whichever
            // branch runs.
            parameters = new DbParameter[] {
				DA.CreateParameter("@placeID", "", values["placeID"]),
				DA.CreateParameter("@shopID", "", values["shopID"]),
				DA.CreateParameter("@tagID", "", values["tagID"]),
				DA.CreateParameter("@Content","",values["Content"]),
				DA.CreateParameter("@IsLock", "", values["IsLock"]),
                DA.CreateParameter("@UpdateUser", "", values["UpdateUser"]),
                DA.CreateParameter("@OrderID", "", values["OrderID"])
            };
            DA.ExecuteCommand(sql, parameters);
            // Neither statement returns the ADID, so it is read back by the same shop, place and
            // tag trio; top 1 yields a single value even if several rows share the trio.
            sql = "select top 1 ADID from AD_Advertisement where shopID=@shopID and placeID=@placeID and tagID=@tagID";
            DbParameter[] keyParameters = new DbParameter[] {
                DA.CreateParameter("@shopID", "", values["shopID"]),
                DA.CreateParameter("@placeID", "", values["placeID"]),
                DA.CreateParameter("@tagID", "", values["tagID"])
            };
            string adID = DA.ExecuteScalar(sql, keyParameters).ToString();

            //保存广告最大图片
            if (values["ItemName"] != null) //首先判断是否有大图片
            {
                ArrayList bigpics = new ArrayList();
                // All items of this advertisement are deleted first, so the batch replaces the
                // whole item set instead of appending to it.
                bigpics.Add(string.Format("delete from [AD_Item] where  ADID ={0};", adID));
                // ItemName, URL and PicUrl are parallel comma-separated lists. A comma inside a
                // name or URL splits it into two entries.
                string[] ItemNames = values["ItemName"].Split(',');
                string[] Pics = values["URL"].Split(',');
                string[] PicUrl = values["PicUrl"].Split(',');
                // The loop runs once per URL entry, so ItemName and PicUrl need at least as many
                // entries as URL, and both URL and PicUrl must be present whenever ItemName is.
                for (int j = 0; j < Pics.Length; j++)
                {
                    // Each text value has its single quotes doubled so it stays inside its quoted
                    // SQL literal (it's becomes it''s). OrderID is the zero-based position j: URL
                    // "a.jpg,b.jpg" stores OrderID 0 and 1, keeping the posted order.
                    bigpics.Add(string.Format("insert into AD_Item(ADID,ItemName,URL,PicUrl,OrderID)values('{0}','{1}','{2}','{3}','{4}');", adID, ItemNames[j].Replace("'", "''"), Pics[j].Replace("'", "''"), PicUrl[j].Replace("'", "''"), j));
                }
                // The delete and all inserts go to DA.ExecuteCommand as one list. Its bool result
                // chooses between the string "True" and a failure message, so callers compare
                // against text, not a bool.
                if (DA.ExecuteCommand(bigpics))
                {
                    return "True";
                }
                else
                {
                    return "更新大图片失败";
                }
            }
            else
            {
                return "True";
            }
        }

        /// <summary>
        /// 获取广告数
        /// </summary>
        /// <param name="shopID">店铺ID</param>
        /// <param name="placeID">广告位置ID</param>
        /// <param name="tagID">主题ID</param>
        public int CountAd(int shopID,int placeID,int tagID)
        {
            // count(1) without grouping yields a row even when nothing matches, so the scalar
            // converted below is 0 rather than missing.
            string sql = "select count(1) from AD_Advertisement where shopID=@shopID and placeID=@placeID and tagID=@tagID";

            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@shopID", "", shopID.ToString()),
                DA.CreateParameter("@placeID", "", placeID.ToString()),
                 DA.CreateParameter("@tagID", "", tagID.ToString())
            };

            return Convert.ToInt32(DA.ExecuteScalar(sql, parameters));
        }
        /// <summary>
        /// 获取该广告下的图片项
        /// </summary>
        /// <param name="adid">广告ID</param>
        /// <returns></returns>
        public DataTable ListItem(string adid) {
            // There is no ORDER BY, so row order is up to the database; the OrderID column holds
            // the position SaveAd gave each item.
            string sql = "select * from AD_Item where ADID=@ADID";
            DbParameter[] parameters = new DbParameter[] {
                DA.CreateParameter("@ADID", "", adid)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 读取某一条广告
        /// </summary>
        /// <param name="shopID">店铺ID</param>
        /// <param name="placeID">广告位置ID</param>
        /// <param name="tagID">主题ID</param>
        public DataTable ReadAd(int shopID, int placeID, int tagID)
        {
            // The left join keeps an advertisement whose tagID has no D_Tag row, with tagName then
            // null. ADID is selected so callers can pass it to ListItem.
            string sql = @"select a.ADID, a.shopID,a.PlaceID,a.TagID,a.[Content],a.IsLock,a.UpdateUser,a.UpdateTime,a.OrderID,t.tagName from AD_Advertisement a left join D_Tag t on a.tagID=t.tagID 
                            where a.shopID=@shopID and a.PlaceID=@PlaceID and a.TagID=@TagID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@shopID", "", shopID.ToString()),
                DA.CreateParameter("@placeID", "", placeID.ToString()),
				DA.CreateParameter("@TagID", "", tagID.ToString())
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 列出店铺下某一位置所有广告
        /// </summary>
        /// <param name="shopID">店铺ID</param>
        /// <param name="placeID">广告位置ID</param>
        /// <returns></returns>
        public DataTable ListAd(int shopID, int placeID)
        {
            // Higher OrderID comes first and ADID breaks ties. ADID is used for sorting but is not
            // in the select list.
            string sql = @"select a.shopID,a.PlaceID,a.TagID,a.IsLock,t.tagName from AD_Advertisement a left join D_Tag t on a.tagID=t.tagID 
                            where a.shopID=@shopID and a.PlaceID=@PlaceID order by a.OrderID desc, ADID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@shopID", "", shopID.ToString()),
                DA.CreateParameter("@placeID", "", placeID.ToString())
				
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 列出某个位置及全部广告
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public DataTable ListAd(string placeID)
        {
            // Unlike the other overload, this one covers every shop at the place and has no tag
            // join, so the result has no tagName column.
            string sql = @"select a.shopID,a.PlaceID,a.TagID,a.IsLock from AD_Advertisement a where a.PlaceID=@placeID order by a.OrderID desc,a.ADID";
            DbParameter[] parameters = new DbParameter[] {
                DA.CreateParameter("@placeID", "", placeID)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 获取广告位置名称
        /// </summary>
        /// <param name="placeID"></param>
        /// <returns></returns>
        public string GetPlaceName(int placeID)
        {
            string sql = "select PlaceName from AD_Place where placeID=@placeID";

            DbParameter[] parameters = new DbParameter[] {
                DA.CreateParameter("@placeID", "", placeID.ToString())
            };

            object str = DA.ExecuteScalar(sql, parameters);

            // A place with no row gives an empty string instead of null.
            return str == null ? "" : str.ToString();
        }
        /// <summary>
        /// 根据位置、店铺和主题删除广告
        /// </summary>
        /// <param name="placeID">广告位置ID</param>
        /// <param name="shopID">店铺ID</param>
        /// <param name="tagID">主题ID</param>
        public int DelAd(int placeID, int shopID, int tagID)
        {
            // Only AD_Advertisement rows are deleted by this statement; AD_Item rows keyed by
            // their ADID are not part of it.
            string sql = @"delete from AD_Advertisement where placeID=@placeID and shopID=@shopID and tagID=@tagID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@placeID", "", placeID.ToString()),
                DA.CreateParameter("@shopID", "", shopID.ToString()),
                 DA.CreateParameter("@tagID", "", tagID.ToString())
            };

            return DA.ExecuteCommand(sql, parameters);
        }
        /// <summary>
        /// 删除某一位置的全部广告
        /// </summary>
        /// <param name="placeID">广告位置ID</param>
        public int DelAd(string placeID)
        {
            // This removes the advertisements of every shop and tag at the place.
            string sql = @"delete from AD_Advertisement where placeID=@placeID;";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@placeID", "", placeID.ToString())
            };
            return DA.ExecuteCommand(sql, parameters);
        }
        /// <summary>
        /// 根据广告位置Id,获取前台视图Id
        /// </summary>
        /// <param name="placeID">广告位置Id</param>
        /// <returns>前台视图Id</returns>
        public int GetViewIDByPlaceID(int placeID)
        {
            // The lookup follows the place to its group and returns that group's ViewID, or 0 when
            // no row is found.
            string sql = "select g.ViewID from AD_Place p,AD_Group g where p.GroupID=g.GroupID and p.placeID=@placeID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@placeID", "", placeID.ToString())
            };
            object obj = DA.ExecuteScalar(sql, parameters);
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 列出广告分组
        /// </summary>
        /// <returns></returns>
        public DataTable ListGroup(string viewID)
        {
            // "where 1=1" lets each later condition start with "and".
            string sql = "select GroupID,GroupName,ViewID from AD_Group where 1=1 ";
            // The IN list is built as text because one parameter cannot carry several IDs.
            // ToIdList turns viewID " 3, 5" into "3,5".
            sql += " and viewID in(" + ToIdList(viewID) + ")";
            return DA.GetDataTable(sql);
        }

        /// <summary>
        /// 列出广告位置
        /// </summary>
        public DataTable ListPlace(string groupID)
        {
            // Places are sorted by IsTagID first, then by name, with PlaceID as the final
            // tie-breaker.
            string sql = @"select p.PlaceID,p.PlaceName,p.GroupID,p.IsTagID,p.TypeID from AD_Place p where p.GroupID=@GroupID order by p.IsTagID,p.PlaceName,p.PlaceID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@groupID", "", groupID)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 读取广告分组
        /// </summary>
        /// <param name="groupID">广告分组ID</param>
        /// <returns></returns>
        public DataTable ReadGroup(string groupID)
        {
            string sql = @"select GroupID,GroupName,ViewID from AD_Group where GroupID=@GroupID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@groupID", "", groupID)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 读取广告位置
        /// </summary>
        /// <param name="placeID">广告位置ID</param>
        /// <returns></returns>
        public DataTable ReadPlace(string placeID)
        {
            string sql = @"select PlaceID,PlaceName,GroupID,IsTagID,TypeID from AD_Place where placeID=@placeID";
            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@placeID", "", placeID)
            };
            return DA.GetDataTable(sql, parameters);
        }

        /// <summary>
        /// 新增广告分组
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string InsertGroup(System.Collections.Specialized.NameValueCollection values)
        {
            // GroupID is supplied by the caller rather than generated. The text of the trailing
            // select @@IDENTITY is what the method returns.
            string sql = @"INSERT INTO [AD_Group]([GroupID],[GroupName],[ViewID])VALUES(@GroupID,@GroupName,@ViewID);select @@IDENTITY";

            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@GroupID", "", values["GroupID"]),
				DA.CreateParameter("@GroupName", "", values["GroupName"]),
				DA.CreateParameter("@ViewID", "", values["ViewID"])
			};
            string id = DA.ExecuteScalar(sql, CommandType.Text, parameters).ToString();
            return id;
        }

        /// <summary>
        /// 更新广告分组
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string UpdateGroup(System.Collections.Specialized.NameValueCollection values)
        {
            // GroupID itself can be changed: the row is found by oldGroupID, and the new GroupID
            // is echoed back as the result. Places that still hold the old GroupID are not changed
            // by this statement.
            string sql = @"UPDATE [AD_Group] SET [GroupID] = @GroupID,[GroupName]=@GroupName,[ViewID]=@ViewID WHERE [GroupID] = @oldGroupID;select @GroupID";

            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@GroupID", "", values["GroupID"]),
				DA.CreateParameter("@GroupName", "", values["GroupName"]),
				DA.CreateParameter("@ViewID", "", values["ViewID"]),
				DA.CreateParameter("@oldGroupID", "", values["oldGroupID"])
			};
            return DA.ExecuteScalar(sql, parameters).ToString();
        }

        /// <summary>
        /// 删除广告分组
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public int DelGroup(string groupID)
        {
            string sql = "delete from AD_Group where groupID=@groupID";
            DbParameter[] parameters = new DbParameter[] {
                DA.CreateParameter("@groupID", "", groupID)
            };
            return DA.ExecuteCommand(sql, parameters);
        }

        /// <summary>
        /// 新增广告位置
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string InsertPlace(System.Collections.Specialized.NameValueCollection values)
        {
            // As with groups, PlaceID comes from the caller, and the method returns the text of
            // select @@IDENTITY.
            string sql = @"INSERT INTO [AD_Place]([PlaceID],[PlaceName],[GroupID],[IsTagID],[TypeID])VALUES(@PlaceID,@PlaceName,@GroupID,@IsTagID,@TypeID);select @@IDENTITY";

            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@PlaceID", "", values["PlaceID"]),
				DA.CreateParameter("@PlaceName", "", values["PlaceName"]),
                DA.CreateParameter("@GroupID", "", values["GroupID"]),
				DA.CreateParameter("@IsTagID", "", values["IsTagID"]),
                DA.CreateParameter("@TypeID", "", values["TypeID"])
			};
            string id = DA.ExecuteScalar(sql, CommandType.Text, parameters).ToString();
            return id;
        }

        /// <summary>
        /// 更新广告位置
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string UpdatePlace(System.Collections.Specialized.NameValueCollection values)
        {
            // The row is found by oldPlaceID, so PlaceID can be renamed, and the new PlaceID is
            // returned. Advertisements still pointing at the old PlaceID are not touched here.
            string sql = @"UPDATE [AD_Place] SET [PlaceID] = @PlaceID,[PlaceName]=@PlaceName,[GroupID]=@GroupID,[IsTagID]=@IsTagID,[TypeID]=@TypeID WHERE [PlaceID] = @oldPlaceID;select @PlaceID";

            DbParameter[] parameters = new DbParameter[] {
				DA.CreateParameter("@PlaceID", "", values["PlaceID"]),
				DA.CreateParameter("@PlaceName", "", values["PlaceName"]),
                DA.CreateParameter("@GroupID", "", values["GroupID"]),
				DA.CreateParameter("@IsTagID", "", values["IsTagID"]),
                DA.CreateParameter("@TypeID", "", values["TypeID"]),
				DA.CreateParameter("@oldPlaceID", "", values["oldPlaceID"])
			};
            return DA.ExecuteScalar(sql, parameters).ToString();
        }

        /// <summary>
        /// 改变广告分组
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="PlaceIDs"></param>
        /// <returns></returns>
        public string UpdatePlaceGroupID(string GroupID, string PlaceIDs)
        {
            string sql = @"UPDATE [AD_Place] SET [GroupID]={0} WHERE [PlaceID] in ({1});";
            // Trim(',') drops leading and trailing commas before ToIdList parses the list, so
            // ",4,9," becomes "4,9". GroupID is also rebuilt by ToIdList before it is spliced into
            // the SET clause.
            sql = string.Format(sql, ToIdList(GroupID), ToIdList(PlaceIDs.Trim(',')));
            // The result of ExecuteCommand is returned as text rather than as a number.
            return DA.ExecuteCommand(sql).ToString();
        }

        /// <summary>
        /// 改变广告位置
        /// </summary>
        /// <param name="PlaceID"></param>
        /// <param name="adIDs"></param>
        /// <returns></returns>
        public string UpdateAdPlaceID(string PlaceID, string adIDs)
        {
            string sql = @"UPDATE [AD_Advertisement] SET [PlaceID]={0} WHERE [ADID] in ({1});";
            // The same normalization applies to the target place and the ADID list; for example,
            // adIDs "12,15," becomes "12,15".
            sql = string.Format(sql, ToIdList(PlaceID), ToIdList(adIDs.Trim(',')));
            return DA.ExecuteCommand(sql).ToString();
        }

        /// <summary>
        /// 删除广告位置
        /// </summary>
        /// <param name="PlaceID"></param>
        /// <returns></returns>
        public int DelPlace(string PlaceID)
        {
            string sql = "delete from AD_Place where PlaceID=@PlaceID";
            DbParameter[] parameters = new DbParameter[] {
                DA.CreateParameter("@PlaceID", "", PlaceID)
            };
            return DA.ExecuteCommand(sql, parameters);
        }

        /// <summary>
        /// 广告分组数量
        /// </summary>
        /// <returns></returns>
        public string GetGroupCount(string viewID)
        {
            // The count is built with the same 1=1 and IN-list pattern as ListGroup and is
            // returned as text.
            string sql = "select count(*) c from AD_Group where 1=1 ";
            sql += " and viewID in(" + ToIdList(viewID) + ")";
            return DA.ExecuteScalar(sql).ToString();
        }

        /// <summary>
        /// 广告位置数量
        /// </summary>
        /// <returns></returns>
        public string GetPlaceCount(string groupID)
        {
            // This counts places across every group in the list; for example, groupID "2,7" counts
            // the places of both groups together.
            string sql = "select count(*) c from AD_Place where 1=1 ";
            sql += " and GroupID in(" + ToIdList(groupID) + ")";
            return DA.ExecuteScalar(sql).ToString();
        }

        /// <summary>
        /// 将逗号分隔的ID串规范为整数列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToIdList(string ids)
        {
            List<string> list = new List<string>();
            // A null ids makes Split throw, so callers must pass a string.
            foreach (string item in ids.Split(','))
            {
                // Blank entries, such as those left by doubled or trailing commas, are skipped: "
                // 7, ,12" keeps only " 7" and "12".
                if (item.Trim().Length > 0)
                {
                    // NumberStyles.Integer accepts surrounding whitespace and a leading sign, so "
                    // 7" becomes "7" and "+12" becomes "12". Non-numeric text throws
                    // FormatException, and values beyond the long range throw OverflowException,
                    // before any SQL is built.
                    list.Add(long.Parse(item, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                }
            }
            // If no entry survives, the result is an empty string, which leaves the caller's IN
            // list empty.
            return string.Join(",", list.ToArray());
        }
    }
}
