/*
 * Manages visa records in V_Visa and their per-identity document lists in V_Identity, plus
 * read-only lookups for areas, types, states and audition options. ListPage joins V_Visa with the
 * country, type and state tables, builds where text from the filters, and pages the result through
 * BaseDAL's p_Pagination call. Insert and Update bind the form fields from a NameValueCollection
 * through GetDbParameter. UpdateIdentity replaces a visa's identity rows: it deletes them all,
 * then inserts one row per comma-separated entry via UpdateIdentityOne. The identity methods
 * report "True" on success and a message string otherwise, instead of throwing.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using Obrobex.DBUtility;
using Obrobex.Function;
namespace ObneBex.SYS.DAL.Visa
{
	public class VisaDAL: BaseDAL
	{
		/// <summary>
		/// Created on the first read of Country and reused afterwards, so each VisaDAL holds at
		/// most one CountryDAL.
		/// </summary>
		private CountryDAL _country = null;

		public CountryDAL Country
		{
			get { if (_country == null)
			{ _country = new CountryDAL(); }
			return _country;}
		}
        /// <summary>
        /// 返回签证列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="CountryID"></param>
        /// <param name="TypeID"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string CountryID,string TypeID, string keyWord,string orderBy)
        {
            var pspm = new PaginationSqlParameterModel();
            // Four tables joined with commas. Their join conditions live in the where text started
            // below, so that text must always keep them.
            pspm.TableName = @"[V_Visa] v,V_Country c,V_Type t,V_State vs";
            pspm.PrimaryKeyField = "";
            // t.PinYin is aliased tPinYin so it does not collide with c.PinYin in the returned
            // columns.
            pspm.ReturnFieldLists = "v.*,c.CountryName,c.PinYin,t.TypeName,t.PinYin tPinYin,vs.StateName";
            pspm.SortFieldLists = " v.orderid desc,v.[VisaID] desc";
            pspm.PageSize = pageSize;
            pspm.PageIndex = pageIndex;
            pspm.IsTotalPage = "";
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append("v.CountryID=c.CountryID and v.TypeID=t.TypeID and v.StateID=vs.StateID ");

            if (!string.IsNullOrEmpty(keyWord))
            {
                // The literal keyword nopic switches mode rather than searching: it selects visas
                // whose ModelPicUrl is null or empty.
                if (keyWord == "nopic")//添加页，查询无图片数据
                {
                    sbWhere.Append(" and (v.[ModelPicUrl] is null or v.[ModelPicUrl]='')");
                }
                else
                {
                    keyWord = keyWord.Replace("'", "");
                    // After quotes are stripped, an all-digit keyword is treated as a VisaID and
                    // compared directly.
                    if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
                    {
                        sbWhere.AppendFormat(" and (v.[VisaID]={0})", keyWord);
                    }
                    else
                    {
                        // Otherwise the keyword is split on | and each part becomes a like test
                        // joined by or; e.g. "Japan|Korea" gives a VisaName like '%Japan%' or like
                        // '%Korea%' group.
                        string[] arrKey = keyWord.Split('|');
                        sbWhere.Append("and (");
                        for (int i = 0; i < arrKey.Length; i++)
                        {
                            keyWord = arrKey[i];
                            if (i > 0)
                                sbWhere.Append(" or ");
                            sbWhere.AppendFormat(" v.[VisaName] like '%{0}%' ", keyWord);
                        }
                        sbWhere.Append(")");
                    }
                }
            }
            if (!string.IsNullOrEmpty(CountryID))
            {
                // CountryID and TypeID are compared as quoted strings with any single quote
                // doubled; e.g. 12 gives v.CountryID ='12'.
                sbWhere.AppendFormat("and v.CountryID ='{0}'", CountryID.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(TypeID))
            {
                sbWhere.AppendFormat(" and (v.[TypeID]='{0}')", TypeID.Replace("'", "''"));
            }

            pspm.WhereClause = sbWhere.ToString();

            // A caller's orderBy replaces the default sort only if it is a list of column names
            // (letters, digits, underscore, dot, brackets), each with an optional asc or desc,
            // such as "v.Price asc, v.VisaID desc". Anything else keeps orderid desc, VisaID desc.
            if (!string.IsNullOrEmpty(orderBy) && StringOP.ExecuteRegIsMatch(orderBy, @"(?i)^\s*[\w\.\[\]]+(\s+(asc|desc))?(\s*,\s*[\w\.\[\]]+(\s+(asc|desc))?)*\s*$"))
            {
                pspm.SortFieldLists = orderBy;
            }
            return PaginationReadTable(pspm);
        }

        public string Insert(NameValueCollection values)
        {
            // select @@IDENTITY returns the identity value just generated in this session, which
            // is the new VisaID, as text. The SEO columns are not in this statement, so a new visa
            // gets them only through Update.
            string strSql = @"INSERT INTO [V_Visa]([VisaName],[CountryID],[TypeID],[ProcessTime],[Range],[Validity],[Stay],[Frequency],[AuditionID],[Price],[BasicDocument],[PropertyDocument],[OtherDocument],[Remind],[OrderID],[ModelPicUrl],[StateID])VALUES(@VisaName,@CountryID,@TypeID,@ProcessTime,@Range,@Validity,@Stay,@Frequency,@AuditionID,@Price,@BasicDocument,@PropertyDocument,@OtherDocument,@Remind,@OrderID,@ModelPicUrl,@StateID);select @@IDENTITY";
            string reValue = DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();

            return reValue;
        }

        public string Update(NameValueCollection values)
        {
            // The VisaID form field chooses the row, and that same value is returned even when no
            // row matches.
            string strSql = @"UPDATE [V_Visa] SET [VisaName] = @VisaName,[CountryID] = @CountryID,[TypeID] = @TypeID,[ProcessTime] = @ProcessTime,[Range] = @Range,[Validity] = @Validity,[Stay] = @Stay,[Frequency] = @Frequency,[AuditionID] = @AuditionID,[Price] =@Price,[BasicDocument] = @BasicDocument,[PropertyDocument] = @PropertyDocument,[OtherDocument] = @OtherDocument,[Remind] = @Remind,[OrderID] = @OrderID,[ModelPicUrl] = @ModelPicUrl,[StateID]=@StateID,[SeoTitle]=@SeoTitle,[Keywords]=@Keywords,[Description]=@Description WHERE [VisaID] = @VisaID;select @VisaID";

            return DA.ExecuteScalar(strSql, GetDbParameter(values)).ToString();
        }

        /// <summary>
        /// 执行更新资料身份的数据库操作(不支持事务，不适用于操作失败后回滚)
        /// </summary>
        /// <param name="VisaID"></param>
        /// <param name="values">表单值</param>
        /// <returns></returns>
        public string UpdateIdentity(string VisaID, NameValueCollection values)
        {
            // An empty VisaID is reported as a message string before any form field is read.
            if (string.IsNullOrEmpty(VisaID))
            {
                return "VisaID为空";
            }
            try
            {
                // All five form fields must be present: a missing key gives null, the Split call
                // throws, and the catch returns the exception message.
                string[]
                    arrIdentityName = values["IdentityName"].Split(','),
                    arrBasicDocument = values["BasicDocument"].Split(','),
                    arrIdentityDocument = values["IdentityDocument"].Split(','),
                    arrPropertyDocument = values["PropertyDocument"].Split(','),
                    arrOtherDocument = values["OtherDocument"].Split(',');

                // All five lists must have the same length, e.g. three names need three entries in
                // each document field. Otherwise nothing is deleted and the data-lost message is
                // returned.
                if (arrIdentityName.Length == arrIdentityDocument.Length && arrIdentityName.Length == arrBasicDocument.Length
                    && arrIdentityName.Length == arrPropertyDocument.Length && arrIdentityName.Length == arrOtherDocument.Length)
                {
                    string strSql = "delete from [V_Identity] where VisaID=@VisaID";
                    DbParameter[] ParamTable ={
                        DA.CreateParameter("@VisaID","",VisaID)
                         };
                    // Existing identity rows are deleted before the new ones are inserted, with no
                    // transaction. If an insert fails partway, the visa keeps only the rows
                    // written up to that point.
                    DA.ExecuteCommand(strSql, ParamTable);
                    string re = string.Empty;
                    //从1开始 的连续自然数将作为资料的显示排序值
                    for (int i = 0; i < arrIdentityName.Length; i++)
                    {
                        // The loop index plus one becomes OrderID, so the first entry gets 1 and
                        // the second gets 2, the order in which IdentityList reads them back.
                        re = UpdateIdentityOne(VisaID, (i + 1).ToString(), arrIdentityName[i],
                            arrBasicDocument[i], arrIdentityDocument[i],
                            arrPropertyDocument[i], arrOtherDocument[i]);
                        // The first result other than "True" stops the loop and is returned, so
                        // later entries are not inserted.
                        if ("True" != re)
                        {
                            return re;
                        }
                    }
                    return "True";
                }
                else
                    return "行程数据丢失";
            }
            catch (Exception ex)
            {
                // Any exception, including one from the delete, is returned as its message text
                // instead of propagating.
                return ex.Message;
            }
        }


        /// <summary>
        /// 操作更新资料身份信息的方法(不支持事务，不适用于操作失败后回滚)
        /// </summary>
        /// <returns></returns>
        public string UpdateIdentityOne(string VisaID, string OrderID, string IdentityName, string BasicDocument, string IdentityDocument, string PropertyDocument, string OtherDocument)
        {
            if (string.IsNullOrEmpty(VisaID))//签证ID是创建新行程时不确定的字段，如果为空，则直接返回
            {
                return "执行UpdateIdentityOne()时，VisaID为空。";
            }
            else
            {
                try
                {
                    DbParameter[] ParamTable ={
                        DA.CreateParameter("@VisaID","",VisaID),
                        DA.CreateParameter("@IdentityName","",IdentityName),
                        DA.CreateParameter("@BasicDocument","",BasicDocument),
                        DA.CreateParameter("@IdentityDocument","",IdentityDocument),
                        DA.CreateParameter("@PropertyDocument","",PropertyDocument),
                        DA.CreateParameter("@OtherDocument","",OtherDocument),
                        DA.CreateParameter("@OrderID","",OrderID)
                         };
                    string strSql = @"INSERT INTO [V_Identity]([VisaID],[IdentityName],[BasicDocument],[IdentityDocument],[PropertyDocument],[OtherDocument],[OrderID])VALUES(@VisaID,@IdentityName,@BasicDocument,@IdentityDocument,@PropertyDocument,@OtherDocument,@OrderID)";

                    // One or more affected rows means success. Zero produces a message naming the
                    // entry's OrderID, e.g. 写入第2条身份资料失败 for the second entry.
                    if (DA.ExecuteCommand(strSql, CommandType.Text, ParamTable) > 0)
                    {
                        return "True";
                    }
                    else
                    { return string.Format("写入第{0}条身份资料失败", OrderID); }
                }
                catch (Exception ex)
                {
                    // An exception from the insert comes back as its message, which UpdateIdentity
                    // then returns unchanged.
                    return ex.Message;
                }
            }
        }

        private DbParameter[] GetDbParameter(NameValueCollection values)
        {
            // One array serves both Insert and Update. The visa's document columns read the
            // BasicDocument_d, PropertyDocument_d and OtherDocument_d keys, while UpdateIdentity
            // reads the unsuffixed keys, so one form can carry both sets.
            DbParameter[] parms ={
                                DA.CreateParameter("@VisaID","",values["VisaID"]),
                                DA.CreateParameter("@VisaName","",values["VisaName"]),
                                DA.CreateParameter("@CountryID","",values["CountryID"]),
                                DA.CreateParameter("@TypeID","",values["TypeID"]),
                                DA.CreateParameter("@ProcessTime","",values["ProcessTime"]),
                                DA.CreateParameter("@Range","",values["Range"]),
                                DA.CreateParameter("@Validity","",values["Validity"]),
                                DA.CreateParameter("@Stay","",values["Stay"]),
                                DA.CreateParameter("@Frequency","",values["Frequency"]),
                                DA.CreateParameter("@AuditionID","",values["AuditionID"]),
                                DA.CreateParameter("@Price","",values["Price"]),
                                DA.CreateParameter("@BasicDocument","",values["BasicDocument_d"]),
                                DA.CreateParameter("@PropertyDocument","",values["PropertyDocument_d"]),
                                DA.CreateParameter("@OtherDocument","",values["OtherDocument_d"]),
                                DA.CreateParameter("@Remind","",values["Remind"]),
                                DA.CreateParameter("@OrderID","",values["OrderID"]),
                                DA.CreateParameter("@ModelPicUrl","",values["ModelPicUrl"]),
                                DA.CreateParameter("@StateID","",values["StateID"]),
                                DA.CreateParameter("@SeoTitle","",values["SeoTitle"]),                                 
                                DA.CreateParameter("@Keywords","",values["Keywords"]),
                                DA.CreateParameter("@Description","",values["Description"])
                                        };
            return parms;
        }

        /// <summary>
        /// 根据签证id读取签证信息
        /// </summary>
        /// <param name="VisaID">签证id</param>
        /// <returns></returns>
        public DataTable Read(string VisaID)
        {
            string strSql = "select * from [V_Visa] where VisaID=@VisaID";
            DbParameter[] Param ={
                              DA.CreateParameter("@VisaID","",VisaID)
            };
            // Returns every V_Visa column for the given id.
            return DA.GetDataTable(strSql, Param);
        }

        /// <summary>
        /// 查询vid 设置某签证显示顺序
        /// </summary>
        /// <param name="VisaID">id</param>
        /// <param name="orderID">排序</param>
        /// <returns></returns>
        public int SetOrderID(int VisaID, int orderID)
        {
            string strSql = "update V_Visa set orderID=@orderID where VisaID=@VisaID";
            DbParameter[] Param ={
                              DA.CreateParameter("@VisaID","",VisaID.ToString()),
                              DA.CreateParameter("@orderID","",orderID.ToString())
            };
            // Returns the affected row count, 0 when VisaID matches nothing.
            return DA.ExecuteCommand(strSql, Param);
        }

        /// <summary>
        /// 根据VisaID删除签证
        /// </summary>
        /// <param name="VisaID">签证id</param>
        /// <returns></returns>
        public int Delete(string VisaID)
        {
            // V_Identity rows are removed first, then the V_Visa row, both in one command text
            // bound to the same @VisaID.
            string strSql = "delete from V_Identity where VisaID=@VisaID ;delete from [V_Visa] where VisaID=@VisaID";
            DbParameter[] Param ={
                              DA.CreateParameter("@VisaID","",VisaID)
            };
            return DA.ExecuteCommand(strSql, Param);
        }

        /// <summary>
        /// 地区簽證分類列表
        /// </summary>
        /// <returns></returns>
        public DataTable AreaList()
        {
            // Lookup lists sort by OrderID descending, so a larger OrderID comes first, with the
            // id as tie-breaker. TypeList, StateList and AuditionList follow the same rule.
            string strSql = "select * from V_Area order by OrderID desc,AreaID";
            return DA.GetDataTable(strSql);
        }


        /// <summary>
        /// 获取签证类型列表
        /// </summary>
        /// <returns></returns>
        public DataTable TypeList()
        {
            string strSql = "select * from V_Type order by OrderID desc,TypeID";
            return DA.GetDataTable(strSql);
        }


        /// <summary>
        /// 获取签证状态枚举 列表
        /// </summary>
        /// <returns></returns>
        public DataTable StateList()
        {
            string strSql = "select * from V_State order by OrderID desc,StateID";
            return DA.GetDataTable(strSql);
        }


        /// <summary>
        ///  试听权限去枚举 列表
        /// </summary>
        /// <returns></returns>
        public DataTable AuditionList()
        {
            string strSql = "select * from V_Audition order by OrderID desc,AuditionID";
            return DA.GetDataTable(strSql);
        }

        /// <summary>
        ///  签证身份列表
        /// </summary>
        /// <returns></returns>
        public DataTable IdentityList(string VisaID)
        {
            // Rows come back in ascending OrderID, the 1-based position that UpdateIdentity
            // assigned.
            string strSql = "select * from V_Identity where  VisaID=@VisaID order by OrderID";
            DbParameter[] Param ={
                              DA.CreateParameter("@VisaID","",VisaID)
            };
            return DA.GetDataTable(strSql, Param);
        }


        #region 前台用方法
        /// <summary>
        /// 获取签证类型名
        /// </summary>
        /// <returns></returns>
        public string GetTypeName(string typeID)
        {
            string strSql = "select typeName from V_Type where typeID=@typeID";
            DbParameter[] Param ={
                              DA.CreateParameter("@typeID","",typeID)
            };
            object objv = DA.ExecuteScalar(strSql, Param);
            // Both a missing row (null) and a NULL typeName (DBNull) give an empty string.
            if (objv != null && objv != DBNull.Value)
            {
                return objv.ToString();
            }
            else return "";
        }

        #endregion
    }
}
