/*
 * Builds and runs the SQL for articles, their tag links, keyword-overlap similarity and reader
 * comments. Paged lists fill a PaginationSqlParameterModel and pass it to PaginationReadTable.
 * Top-N lists and counts pass table, field, sort and where pieces to InnerJoinReadTable, and the
 * rest run through DA calls directly. Row values from callers travel as named parameters built by
 * GetDbParameter or GetCommenDbParameter, and most integer inputs pass through SqlInt or
 * SqlIntList, which throw ArgumentException on text that is not an integer. GetArticleScore starts
 * from 100, checks the stored fields, and counts similar titles, descriptions and shared keys
 * through SimilarityCount; UpdateArticleScore then writes that score back.
 */
namespace ObneBex.SYS.DAL.Article
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Globalization;
	using System.Text;
	using System.Text.RegularExpressions;
	using ObneBex.SYS.DAL.Tag;
	using Obrobex.Function;
	using Obrobex.DBUtility;
	///<summary>
	///业务说明:文章数据访问层
	///</summary>
	public class ArticleDAL : BaseDAL
	{ 
		/// <summary>
		///Class
		/// </summary>		
		private ClassDAL _class=null;
		/// <summary>
		/// Created on the first read, and the same instance is returned on every later read.
		/// </summary>
		public ClassDAL Class
		{
			get
			{
				if (_class == null)
				{
					_class = new ClassDAL();
				}
				return _class;
			}
		}

		/// <summary>
		///State
		/// </summary>		
		private State state=null;
		/// <summary>
		/// Built lazily on the first read, like Class, and then reused.
		/// </summary>
		public State State
		{
			get
			{
				if (state == null)
				{
					state = new State();
				}
				return state;
			}
		}

		/// <summary>
		///获取文章列表(带分页功能)
		/// </summary>
		public DataSet ListPage( string pageSize, string pageIndex, string shopID, string classID, string stateID,string keyWord,string tagID,string allShop,string orderBy)
		{
			// Besides the article and class columns, each row carries four correlated counts from
			// A_Comment. zan counts IsPraise=1, cai counts IsPraise=-1, pinglun counts rows whose
			// remark is not null, and comment counts every row.
			PaginationSqlParameterModel paginationModel = new PaginationSqlParameterModel();
			paginationModel.TableName = "[A_Article] a,A_Class c";
			paginationModel.PrimaryKeyField = "";
			paginationModel.ReturnFieldLists = "a.[ArticleID],a.[ClassID],a.[ATitle],a.[title],a.[keywords],a.[description],a.[PicUrl],a.[StateID],a.[Hits],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[remark1],a.[remark2],a.[TitleColor],a.[InfoFrom],a.[Editor],a.[GoToUrl],a.[Author],a.[tagID],a.ArticleScore,a.SimHash,a.Similarity,c.[CName],c.[ShopID],(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID and com.IsPraise=1) as zan,(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID and com.IsPraise=-1) as cai,(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID and com.remark is not null) as pinglun,(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID) as comment";
			paginationModel.SortFieldLists = "a.[ArticleID] desc";
			paginationModel.PageSize = pageSize;
			paginationModel.PageIndex = pageIndex;
			paginationModel.IsTotalPage = "";

			StringBuilder whereTerm = new StringBuilder();
			whereTerm.Append("a.classID=c.classid ");

			// Only allShop "1" lists every shop. Any other value, null included, filters on shopID
			// with single quotes doubled, so a null shopID matches the empty string.
			if (allShop != "1")
			{
				whereTerm.Append(" and shopID='"+(shopID ?? "").Replace("'", "''")+"'");
			}

			if (!string.IsNullOrEmpty(keyWord))
			{
                // The keyword "nopic" is reserved: it lists articles without a thumbnail instead
                // of searching text.
                if (keyWord == "nopic")
                {
                    whereTerm.Append(" and (a.[PicUrl] is null or a.[PicUrl]='')");
                }else
                {
                // Quotes are dropped rather than doubled before the keyword is placed inside the
                // like patterns below.
                keyWord = keyWord.Replace("'", "");
				// An all-digit keyword is taken as an article ID and no text search is done. For
				// example, "1024" becomes a.[ArticleID]=1024.
				if (StringOP.ExecuteRegIsMatch(keyWord, @"^\d+$"))
				{
					whereTerm.AppendFormat(" and (a.[ArticleID]={0})", keyWord);
				}
				else
				{
					// Alternatives are separated by '|'. For example, "beach|hotel" gives two
					// groups joined by or, and each group tests ATitle, title, keywords,
					// description and Editor with like '%word%'.
					string[] strArr=keyWord.Split('|');
					whereTerm.Append("and (");
					for (int i = 0; i < strArr.Length; i++)
					{
						keyWord = strArr[i];
						if (i > 0)
						{
							whereTerm.Append(" or ");
						}
						whereTerm.AppendFormat(" a.[ATitle] like '%{0}%' or a.[title] like '%{0}%' or a.[keywords] like '%{0}%' or a.[description] like '%{0}%' or a.[Editor] like '%{0}%'", keyWord);
					}
				    whereTerm.Append(")");
                }
                }
            }

			if (!string.IsNullOrEmpty(classID))
			{
				// Matches the class itself and every class whose TopClassID equals it.
				whereTerm.AppendFormat("and a.classID in(select classID from A_Class where TopClassID={0} or classid={0})", SqlInt(classID));
			}

			// A given stateID selects exactly that state; when it is empty, only rows with StateID
			// 5 are left out.
			if (!string.IsNullOrEmpty(stateID))
			{
				whereTerm.AppendFormat(" and (a.[StateID]={0})", SqlInt(stateID));
			}
			else
			{
				whereTerm.Append(" and (a.[StateID]<>5)");
			}
            
            // A tagID of "0" means no tag filter. Otherwise it is a comma list of integers, so "3,
            // 7" becomes in(3,7), and any non-integer part throws.
            if (!string.IsNullOrEmpty(tagID) && tagID != "0")
			{
                whereTerm.Append(" and (a.tagID in(" + SqlIntList(tagID) + ")) ");
			}
            paginationModel.WhereClause = whereTerm.ToString();

            // A non-empty orderBy replaces the default newest-ID-first sort as written.
            if (!string.IsNullOrEmpty(orderBy))
            {
                paginationModel.SortFieldLists = orderBy;
            }
			return this.PaginationReadTable(paginationModel);
		}

		/// <summary>
		///文章添加
		/// </summary>
		public string Insert(NameValueCollection values)
		{
            // Hits starts at 0, UpdateTime takes the server time and TitleColor is null. The
            // trailing select @@IDENTITY makes the scalar the new ArticleID, which is returned as
            // text.
            string sql = "INSERT INTO [A_Article]([ClassID],[ATitle],[title],[keywords],[description],[Content],[PicUrl],[StateID],[Hits],[AddTime],[UpdateTime],[OrderID],[remark1],[remark2],[remark3],[TitleColor],[InfoFrom],[Editor],[GoToUrl],[Author],[tagID],[UrlTypeID],[SimHash],[Similarity])VALUES(@ClassID,@ATitle,@title,@keywords,@description,@Content,@PicUrl,@StateID,0,@AddTime,getdate(),@OrderID,@remark1,@remark2,@remark3,null,@InfoFrom,@Editor,@GoToUrl,@Author,@tagid,@UrlTypeID,@SimHash,@Similarity);select @@IDENTITY";
            return DA.ExecuteScalar(sql, this.GetDbParameter(values)).ToString();
		}

		/// <summary>
		///文章更新
		/// </summary>
		public string Update(NameValueCollection values)
		{
            // Hits is kept and ArticleScore is not touched. Editor is written only while the
            // stored value is null, so the first editor stays. The final select echoes @ArticleID
            // whether or not a row matched.
            string sql = "UPDATE [A_Article] SET [ClassID] = @ClassID,[ATitle] = @ATitle,[title] = @title,[keywords] = @keywords,[description] = @description,[Content] = @Content,[PicUrl] = @PicUrl,[StateID] = @StateID,[Hits] = [Hits],[AddTime] =@AddTime,[UpdateTime] = getdate(),[OrderID] = @OrderID,[remark1] = @remark1,[remark2] = @remark2,[remark3] = @remark3,[TitleColor] = null,[InfoFrom] = @InfoFrom,[Editor] = (CASE when [Editor] is null then @Editor else [Editor] end),[GoToUrl] = @GoToUrl,[Author] = @Author,[tagid]=@tagid,SimHash=@SimHash,Similarity=@Similarity  WHERE [ArticleID] = @ArticleID;select @ArticleID";
            return DA.ExecuteScalar(sql, this.GetDbParameter(values)).ToString();
		}

		/// <summary>
		///获取Article表参数
		/// </summary>
		private System.Data.Common.DbParameter[] GetDbParameter(NameValueCollection values)
		{
			// One array of 23 parameters serves Insert, Update and UpdateArticleScore, and each
			// statement refers only to the names it needs. The values come from the
			// NameValueCollection indexer, which gives null for an absent key. Its default
			// comparer ignores case, so "articleID" and "TagID" find the keys however the caller
			// cased them.
			System.Data.Common.DbParameter[] sqlParas = new System.Data.Common.DbParameter[23];
			///<summary>
            ///文章ID
            ///</summary>
			sqlParas[0] = DA.CreateParameter("@ArticleID", "", values["articleID"]);
			///<summary>
            ///栏目编号
            ///</summary>
			sqlParas[1] = DA.CreateParameter("@ClassID", "", values["ClassID"]);
			///<summary>
            ///文章标题
            ///</summary>
			sqlParas[2] = DA.CreateParameter("@ATitle", "", values["ATitle"]);
			///<summary>
            ///网页标题
            ///</summary>
			sqlParas[3] = DA.CreateParameter("@title", "", values["title"]);
			///<summary>
            ///关键字
            ///</summary>
			sqlParas[4] = DA.CreateParameter("@keywords", "", values["keywords"]);
			///<summary>
            ///描述
            ///</summary>
			sqlParas[5] = DA.CreateParameter("@description", "", values["description"]);
			///<summary>
            ///文章缩略图片地址
            ///</summary>
			sqlParas[6] = DA.CreateParameter("@PicUrl", "", values["PicUrl"]);
			///<summary>
            ///文章状态
            ///</summary>
			sqlParas[7] = DA.CreateParameter("@StateID", "", values["StateID"]);
			///<summary>
            ///顺序
            ///</summary>
			sqlParas[8] = DA.CreateParameter("@OrderID", "", values["OrderID"]);
			///<summary>
            ///备用字段1
            ///</summary>
			sqlParas[9] = DA.CreateParameter("@remark1", "", values["remark1"]);
			///<summary>
            ///备用字段2
            ///</summary>
			sqlParas[10] = DA.CreateParameter("@remark2", "", values["remark2"]);
			///<summary>
            ///备用字段3
            ///</summary>
			sqlParas[11] = DA.CreateParameter("@remark3", "", values["remark3"]);
			///<summary>
            ///信息来源
            ///</summary>
			sqlParas[12] = DA.CreateParameter("@InfoFrom", "", values["InfoFrom"]);
			///<summary>
            ///编辑
            ///</summary>
			sqlParas[13] = DA.CreateParameter("@Editor", "", values["Editor"]);
			///<summary>
            ///转向超链接
            ///</summary>
			sqlParas[14] = DA.CreateParameter("@GoToUrl", "", values["GoToUrl"]);
			///<summary>
            ///作者
            ///</summary>
			sqlParas[15] = DA.CreateParameter("@Author", "", values["Author"]);

            sqlParas[16] = DA.CreateParameter("@Content", "", values["Content"]);
            sqlParas[17] = DA.CreateParameter("@tagid", "", values["TagID"]);
            sqlParas[18] = DA.CreateParameter("@AddTime", "", values["AddTime"]);
            sqlParas[19] = DA.CreateParameter("@UrlTypeID", "", values["UrlTypeID"]);
            sqlParas[20] = DA.CreateParameter("@ArticleScore", "", values["ArticleScore"]);
            sqlParas[21] = DA.CreateParameter("@SimHash", "", values["SimHash"]);
            sqlParas[22] = DA.CreateParameter("@Similarity", "", values["Similarity"]);
            return sqlParas;
		}

		/// <summary>
		///文章删除
		/// </summary>
		public int Delete(string articleID)
		{
			// The article's A_ArticleKey rows are removed first, then the article row, in one
			// batch. The ID is checked by SqlInt before anything runs.
			string sql = "delete from  A_ArticleKey where ArticleID={0};delete from [A_Article] where articleID={0};";
			sql = string.Format(sql, SqlInt(articleID));
			return DA.ExecuteCommand(sql);
		}
       
		/// <summary>
		///文章Tag更新
		/// </summary>
		public string UpdateTags(string articleID, string TagIDs)
		{
            // The whole statement list is built before anything executes. A non-integer tag ID
            // therefore throws in SqlInt before the old links are deleted.
            ArrayList sql = new ArrayList();
			sql.Add(string.Format("delete from [A_AToT] where articleID={0}", SqlInt(articleID)));
			if (!string.IsNullOrEmpty(TagIDs))
			{
                string[] strArr = TagIDs.Split(',');
				// Tag IDs are comma-separated, and each one becomes its own INSERT into A_AToT.
				foreach (string value in strArr)
				{
					sql.Add(string.Format("INSERT INTO [A_AToT]([TagID],[ArticleID])VALUES({0},{1})", SqlInt(value), SqlInt(articleID)));
				}
			}
			// Returns the literal "True" on success, or a failure message in the files' own
			// language.
			if (DA.ExecuteCommand(sql))
			{
				return "True";
			}
			return "更新文章Tag失败";
		}

        /// <summary>
        ///文章列表
        /// </summary>
        public DataTable ListAll(string shopID)
        {
            string sql="";
            // The two branches return different columns. With a shop, rows hold only ArticleID for
            // that shop's classes; without a shop, every article comes back with its SimHash.
            if (!string.IsNullOrWhiteSpace(shopID))
            {
                sql= "SELECT a.ArticleID FROM [A_Article] a,A_Class c where a.ClassID=c.ClassID ";
                sql += " and c.ShopID=@ShopID order by ArticleID ;";
            }else
            {
                sql = "SELECT ArticleID,SimHash FROM [A_Article] order by ArticleID ";
            }
            // @ShopID is always supplied, even when the chosen query does not use it.
            System.Data.Common.DbParameter[] dbPar = new System.Data.Common.DbParameter[1];
            dbPar[0] = DA.CreateParameter("@ShopID", "", shopID);
            return DA.GetDataTable(sql, dbPar);
        }
	/// <summary>
		///最大文章ID
		/// </summary>
		public object ListMaxArticleID()
		{
            // Only scored articles (ArticleScore>0) count; MAX yields NULL when there are none.
            string sql = "select max(ArticleID) maxArticleID from A_Article where ArticleScore>0;";
			return DA.ExecuteScalar(sql);
		}
		/// <summary>
		///获取文章列表(带Top n行功能)
		/// </summary>
		public DataTable ListTop(string topNum, string classID, string tagID, string stateID)
		{
			string tableTerm = "";
			string showFieldTermTemp = "";
			string sortFieldTerm = "";
			string whereTerm = "";
            // topNum is checked by SqlInt and placed directly after top.
            showFieldTermTemp = "top " + SqlInt(topNum) + " a.ArticleID,a.ClassID,a.ATitle,a.PicUrl,a.Hits,a.GoToUrl,a.Author,a.description,a.[remark1],a.[remark2],a.UpdateTime";
            tableTerm = "[a_Article] a";

            // Higher OrderID values come first, and newer UpdateTime breaks ties.
            sortFieldTerm = "a.OrderID desc,a.UpdateTime desc";
			if (string.IsNullOrEmpty(stateID))
			{
				whereTerm = "(a.[StateID]<>5)";
			}
			else
			{
				whereTerm = "(a.[StateID]=" + SqlInt(stateID) + ")";
			}
			if (classID != "0" && !string.IsNullOrEmpty(classID))
			{
				// Class 27 also takes in the classes whose TopClassID is 27; any other class is
				// matched exactly.
				if (classID == "27")
				{
					whereTerm += " and a.classID in(select classID from A_Class where TopClassID=27 or classid=27) ";
				}
				else
				{
					whereTerm += string.Format(" and (a.[ClassID]={0}) ", SqlInt(classID));
				}
			}
			if (!string.IsNullOrEmpty(tagID))
			{
                        // A single numeric tagID joins the rows of f_d_TagCidsAndID(tagID,4,'a')
                        // on t.ID and adds t.TagID to the output. A comma list instead joins the
                        // A_AToT link table and filters with in(...).
                        if (StringOP.ExecuteRegIsMatch(tagID, @"^\d+$"))
				{
                    showFieldTermTemp += " ,t.TagID";
                    tableTerm += ",f_d_TagCidsAndID(" + tagID + ",4,'a') t ";
					whereTerm += " and (a.ArticleID=t.ID) ";
				}
				else
				{
							   tableTerm += ",[A_AToT] t";
					whereTerm += string.Format(" and (a.ArticleID=t.ArticleID) and (t.[TagID] in({0}))", SqlIntList(tagID));
				}
			}

			// The four pieces are combined by the inherited InnerJoinReadTable.
			return this.InnerJoinReadTable(tableTerm, showFieldTermTemp, sortFieldTerm, whereTerm);
		}

		/// <summary>
		///获取最新目的地
		/// </summary>
		public DataTable ListTopDestination(string topNum,string tagID, string tagFlagID)
		{
			string tableTerm = "";
			string showFieldTermTemp = "";
			string sortFieldTerm = "";
			string whereTerm = "";

			// Ties articles of ClassID 435 to tags through A_AToT and the rows of
			// f_d_TagCids(tagID,4). The result is sorted by the tag's OrderID and TagID, not by
			// the article.
			showFieldTermTemp = "top " + SqlInt(topNum) + " a.ArticleID,a.ClassID,a.ATitle,a.PicUrl,a.description,t.TagID,t.PinYin,t.TagName,t.TopTagID,t.TFID,t.ABCIndex,t.Depth";
			tableTerm = "[a_Article] a,A_AToT at,f_d_TagCids("+SqlInt(tagID)+",4) t";
			sortFieldTerm = "t.OrderID desc,t.tagID desc";
			whereTerm = "(a.[StateID]<>5) and (a.ClassID = 435)";
			// When tagFlagID is given, only tags with that TFID are kept.
			if (!string.IsNullOrEmpty(tagFlagID))
			{
				whereTerm += " and t.TFID="+SqlInt(tagFlagID);
			}
			whereTerm += " and t.tagID=at.tagID and at.ArticleID=a.ArticleID ";

			return this.InnerJoinReadTable(tableTerm, showFieldTermTemp, sortFieldTerm, whereTerm);
		}

		/// <summary>
		///获取文章信息
		/// </summary>
		public DataSet PReadInfo(string platFromID, string articleID, string lineNum, string artNum)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// The batch starts with the article itself; rows with StateID 5 are left out. Table 0
			// can then be empty while the later statements, the hit update included, still run.
			sql.AppendFormat("SELECT a.[ArticleID],a.[ClassID],a.[ATitle],a.[title],a.[keywords],a.[description],a.[Content],a.[PicUrl],a.[StateID],a.[Hits],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[remark1],a.[remark2],a.[remark3],a.[TitleColor],a.[InfoFrom],a.[Editor],a.[GoToUrl],a.[Author],c.CName FROM [A_Article] a,A_Class c  where a.ClassID=c.ClassID and ArticleID={0}  and a.[StateID]<>5 ;", SqlInt(articleID));
			// Table 1 holds every D_Tag row linked to the article through A_AToT.
			sql.AppendFormat("select t.* from D_Tag t,A_AToT a where t.tagID=a.tagID and a.ArticleID={0};", SqlInt(articleID));
			if (!string.IsNullOrEmpty(lineNum))
			{
				// Lines come from f_ListPlatformLine for the platform and are linked through
				// L_LToT to any tag of the article. They are sorted by the link's orderid and then
				// by newest update.
				sql.AppendFormat("select top {0} l.* from f_ListPlatformLine({1},DEFAULT,DEFAULT) l,(select * from L_LToT where TagID in(select TagID from A_AToT where ArticleID={2})) t where l.LineID=t.lineid order by t.orderid DESC,l.UpDateTime DESC;", SqlInt(lineNum), SqlInt(platFromID), SqlInt(articleID));
			}
			if (!string.IsNullOrEmpty(artNum))
			{
				// Related articles share the first tag row A_AToT yields for this article. They
				// sit under TopClassID 27, exclude the article itself, and are capped at artNum.
				sql.AppendFormat("SELECT TOP {0} a.ArticleID, a.ClassID, a.ATitle, a.PicUrl, a.Hits, a.GoToUrl, a.Author,ac.CName, at.tagID FROM A_Article a ,A_Class ac ,A_AToT at where a.ClassID = ac.ClassID AND a.articleid =at.articleid and ac.TopClassID = 27 AND   at.tagid IN (SELECT top 1 tagid FROM A_AToT WHERE articleid = {1}) and a.articleid<>'{1}' ORDER BY a.OrderID DESC, a.UpdateTime DESC;", SqlInt(artNum), SqlInt(articleID));
			}
			// Each call adds one hit. An UPDATE gives no result set, so it does not shift the
			// table indexes that follow.
			sql.AppendFormat("update [A_Article] set Hits=Hits+1 where ArticleID={0};", SqlInt(articleID));

			DataSet ds = DA.GetDataSet(sql.ToString());
			ds.Tables[0].TableName = "A_Article";
			ds.Tables[1].TableName = "D_Tag";
			// Table positions depend on which optional statements were added. For example, an
			// empty lineNum with artNum "5" puts the related articles at index 2, named
			// "_Article".
			if (!string.IsNullOrEmpty(lineNum))
			{
				ds.Tables[2].TableName = "L_Line";
				if (!string.IsNullOrEmpty(artNum))
				{
					ds.Tables[3].TableName = "_Article";
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(artNum))
				{
					ds.Tables[2].TableName = "_Article";
				}
			}
			return ds;
		}

		/// <summary>
		///读取上下篇
		/// </summary>
		public DataSet ReadUpNext(string articleID, string classID)
		{
			// Table 0 holds the previous article, the nearest lower ID in the same class. Table 1
			// holds the next article, the nearest higher ID. Either can be empty at the ends of
			// the class.
			string sql = "SELECT top 1 a.[ArticleID],a.[ClassID],a.[ATitle],a.[title],a.[keywords],a.[description],a.[PicUrl],a.[StateID],a.[Hits],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[remark1],a.[remark2],a.[remark3],a.[TitleColor],a.[InfoFrom],a.[Editor],a.[GoToUrl],a.[Author],c.CName FROM [A_Article] a,A_Class c  where a.ClassID=c.ClassID and ArticleID<{0} and a.classID={1} and a.[StateID]<>5  order by a.ArticleID desc;";
			sql += "SELECT top 1 a.[ArticleID],a.[ClassID],a.[ATitle],a.[title],a.[keywords],a.[description],a.[PicUrl],a.[StateID],a.[Hits],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[remark1],a.[remark2],a.[remark3],a.[TitleColor],a.[InfoFrom],a.[Editor],a.[GoToUrl],a.[Author],c.CName FROM [A_Article] a,A_Class c  where a.ClassID=c.ClassID and ArticleID>{0} and a.classID={1}  and a.[StateID]<>5  order by a.ArticleID asc;";
			// Both statements share the {0} and {1} placeholders, so one Format call fills them.
			sql = string.Format(sql, SqlInt(articleID), SqlInt(classID));
			return DA.GetDataSet(sql);
		}

        /// <summary>
		///统计指定分类,标签的文章数量
		/// </summary>
		public int Count(string classID, string tagID)
		{
			string tableTerm = "";
			string showFieldTermTemp = "";
			string sortFieldTerm = "";
			string whereTerm = "";

			showFieldTermTemp = "count(*)";
			tableTerm = "[a_Article] a";
			sortFieldTerm = "";
			// Rows with StateID 5 are never counted.
			whereTerm = "(a.[StateID]<>5)";
			if (!string.IsNullOrEmpty(classID))
			{
				// A class is widened to the rows of f_a_ClassCids(classID,4), joined on classID.
				tableTerm += ",f_a_ClassCids(" + SqlInt(classID) + ",4) c";
				whereTerm += " and a.classID=c.classID";
			}

			if (!string.IsNullOrEmpty(tagID))
			{
				// Only the article's own tagID column is compared here, not the A_AToT links.
				whereTerm += " and a.tagID=" + SqlInt(tagID);
			}

		// The single count(*) cell is read from the first row and converted to int.
		return Convert.ToInt32(InnerJoinReadTable(tableTerm, showFieldTermTemp, sortFieldTerm, whereTerm).Rows[0][0]);
		}

        /// <summary>
		///读取指定ID文章的分类,标签
		/// </summary>
		public DataTable Read(string articleID, string fields)
		{
			// fields is placed into the select list as given. The default list also brings ShopID,
			// CName and PinYin from the class.
			if (string.IsNullOrEmpty(fields))
			{
				fields = "a.[ArticleID],a.[ClassID],a.[ATitle],a.[title],a.[tagID],a.[keywords],a.[description],a.[Content],a.[PicUrl],a.[StateID],a.[Hits],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[remark1],a.[remark2],a.[remark3],a.[TitleColor],a.[InfoFrom],a.[Editor],a.[GoToUrl],a.[Author],a.[ArticleScore],c.[ShopID],c.[CName],c.[PinYin]";
			}
			string sql = "SELECT {0} FROM [A_Article] a,[A_Class] c where a.ClassID=c.ClassID and a.ArticleID=@ArticleID";
			sql = string.Format(sql, fields);
			System.Data.Common.DbParameter[] dbPar = new System.Data.Common.DbParameter[1];
			dbPar[0] = DA.CreateParameter("@ArticleID", "", articleID);
			return DA.GetDataTable(sql, dbPar);
		}

		/// <summary>
		///读取指定Tag的文章
		/// </summary>
		public DataTable ListByTag(string tagID, string classID)
		{
			// @classID is always created, even when classID is empty and the clause is not added.
			string sql = "select a.* from[a_Article] a where a.tagID=@tagID ";
			if (!string.IsNullOrEmpty(classID))
			{
			  sql += " and a.classID=@classID";
			}
			System.Data.Common.DbParameter[] dbPar = new System.Data.Common.DbParameter[2];
			dbPar[0] = DA.CreateParameter("@tagID", "", tagID);
			dbPar[1] = DA.CreateParameter("@classID", "", classID);
			return DA.GetDataTable(sql, dbPar);
		}

		/// <summary>
		///获取文章得分
		/// </summary>
		public float GetArticleScore(string articleID, out StringBuilder detail)
		{
			// detail is assigned first, so the out value exists on every early return.
			detail = new StringBuilder();

			if (string.IsNullOrWhiteSpace(articleID))
			{
				return 0;
			}
			else if(Convert.ToInt32(articleID) <= 0)
			{
				return 0;
			}

			// A missing article, or one with StateID 5, scores 0. The tag name comes through a
			// left join, so an article without a tag still returns a row.
			string sql = "SELECT a.*,t.tagName FROM A_Article AS a left join D_Tag t on a.tagID=t.tagID where a.StateID<>5 and a.ArticleID =" + articleID.ToString();
			DataTable dt = DA.GetDataTable(sql);

			if (dt.Rows.Count == 0)
			{
				return 0;
			}

			float artScore = 100;
			int deductScore=0;
			// Half the raw length is the limit: once markup makes up more than half of a field,
			// points are taken in proportion.
			Decimal maxHtmlLenPercent = 0.5M;
			detail.Append("初始总分：100");

			string title = ReadTableField.GetStringT1Row(dt, "ATitle");
			string webTitle = ReadTableField.GetStringT1Row(dt, "title");
			string titleImg = ReadTableField.GetStringT1Row(dt, "PicUrl");
			string keywords = ReadTableField.GetStringT1Row(dt, "keywords");
			string description = ReadTableField.GetStringT1Row(dt, "description");
			// replaceHtmlReg removes whitespace, &nbsp; and every tag except those beginning with
			// img. Stripped lengths therefore count visible text plus img tags.
			string descriptionNoHtml = replaceHtmlReg.Replace(description, "");
			string content = ReadTableField.GetStringT1Row(dt, "Content");
            string contentNoHtml = replaceHtmlReg.Replace(content, "");
			string tag = ReadTableField.GetStringT1Row(dt, "tagName");

			if (string.IsNullOrEmpty(title))
			{
				artScore -= 12;
				detail.Append("\r\n无 文章标题,-12分");
			}

			if (string.IsNullOrEmpty(webTitle))
			{
				artScore -= 10;
				detail.Append("\r\n无 网页标题,-10分");
			}

			if (string.IsNullOrEmpty(titleImg))
			{
				artScore -= 3;
				detail.Append("\r\n无 首图,-3分");
			}

			string[] keywordArr = new string[0];

			if (string.IsNullOrEmpty(keywords))
			{
				artScore -= 10;
				detail.Append("\r\n无 关键字,-10分");
			}
			else
			{
				// Keywords are split on both the ASCII comma and the full-width comma.
				keywordArr = keywords.Split(new char[2]{',','，'});
				foreach (string value in keywordArr)
				{
					// A keyword found in neither title costs 1 point. An empty piece, as in
					// "a,,b", always passes, because Contains("") is true.
					if (!title.Contains(value) && !webTitle.Contains(value))
					{
						artScore -= 1;
						detail.Append("\r\n文章标题或网页标题都不包含关键词“"+value+"”,-1分");
					}

					// Body occurrences are counted in the stripped text: none costs 12 points, one
					// costs 6, and two or more cost nothing. For example, one keyword missing from
					// the body and another found once cost 18 together.
					deductScore = StringOP.SubstringCount(contentNoHtml,value);
					if (deductScore <= 1)
					{
						deductScore = (deductScore == 0 ? 12:6);
						artScore -= deductScore;
						detail.Append("\r\n文章正文包含关键词“" + value + "”不足2次,-" + deductScore + "分");
					}
				}
			}

			if (string.IsNullOrEmpty(descriptionNoHtml))
			{
				artScore -= 10;
				detail.Append("\r\n无 网页描述/导读,-10分");
			}
			else
			{
				// The decimal division keeps the fraction. For example, a 200-character
				// description with 40 left after stripping gives 0.5-0.2=0.3, which costs 3
				// points. Convert.ToInt32 rounds halves to even, so a 0.25 gap gives 2.5 and costs
				// 2. The stripped text is non-empty here, so the raw length cannot be zero.
				Decimal htmlPercent = maxHtmlLenPercent - Convert.ToDecimal(descriptionNoHtml.Length) / description.Length;
				if (htmlPercent > 0)
				{
					deductScore = Convert.ToInt32(htmlPercent * 10);
					if (deductScore > 0)
					{
						artScore -= deductScore;
						detail.Append("\r\n网页描述/导读Html占比高,-"+deductScore+"分");
					}
				}
			}

			if (string.IsNullOrEmpty(contentNoHtml))
			{
				artScore -= 40;
				detail.Append("\r\n无 文章正文,-40分");
			}
			else
			{
				// The same markup rule applies to the body: a 2000-character body with 600
				// stripped characters gives 0.5-0.3=0.2 and costs 2 points.
				Decimal htmlPercent = maxHtmlLenPercent - Convert.ToDecimal(contentNoHtml.Length) / content.Length;
				if (htmlPercent > 0)
				{
					deductScore = Convert.ToInt32(htmlPercent * 10);
					if (deductScore > 0)
					{
						artScore -= deductScore;
						detail.Append("\r\n文章正文Html占比高,-" + deductScore + "分");
					}
				}

				// Fewer than 1000 stripped characters costs a flat 20 points.
				if (contentNoHtml.Length < 1000)
				{
					artScore -= 20;
					detail.Append("\r\n文章正文字数不足1000字,-20分");
				}

				// "<img " is counted in the raw body: no images cost 2 points and one image costs
				// 1.
				deductScore = StringOP.SubstringCount(content, "<img ");
				if (deductScore < 2)
				{
					deductScore = 2 - deductScore;
					artScore -= deductScore;
					detail.Append("\r\n文章正图片只有" + StringOP.SubstringCount(content, "<img ") + "个,少于2个,-" + deductScore + "分");
				}

                // Groups[0] is the whole match: the opening tag with its attributes plus the text
                // up to the next '<'. Each heading earns at most one point for containing any
                // keyword and one more for containing the web title. When webTitle is empty,
                // IndexOf("") returns 0, so every heading earns the title point.
                MatchCollection mcH23 = h2_3Reg.Matches(content);
                deductScore = 0;
                foreach (Match ma in mcH23)
                {
                    foreach (string value in keywordArr)
					{
                        if (ma.Groups[0].Value.IndexOf(value)>-1)
                        {
                            deductScore++;
                            break;
                        }
					}
                    if (ma.Groups[0].Value.IndexOf(webTitle) > -1)
                    {
                        deductScore++;
                    }
                }
                // Fewer than 2 points costs at most 6 points. With no headings the cost is 6. One
                // heading with no hits costs 3 plus 1.5 = 4.5. Two or more headings with one hit
                // cost 1.5.
                if (deductScore < 2)
                {
                    if (mcH23.Count < 2)
                    {
                        float deduct = (2 - mcH23.Count) * 3;
                        artScore -= deduct;
                        detail.Append("\r\n文章正h2/h3只有" + mcH23.Count + "个,少于2个,-" + deduct + "分");
                        if (mcH23.Count == 1 && deductScore == 0)
                        {
                            deduct = 1.5F;
                            artScore -= deduct;
                            detail.Append("\r\n文章正h2/h3包含非关键字或标题0个,-" + deduct + "分") ;
                        }
                    }
                    else
                    {
                        float deduct = (2 - deductScore) * 1.5F;
                        artScore -= deduct;
                        detail.Append("\r\n文章正h2/h3包含非关键字或标题" + deductScore + "个,少于2个,-" + deduct + "分");
                    }
                }

                // The h4-h6 check uses the same counting with lighter weights. No headings cost 2
                // points, one heading with no hits costs 1.5, and two or more headings with one
                // hit cost 0.5.
                MatchCollection mcH456 = h4_6Reg.Matches(content);
                deductScore = 0;
                foreach (Match ma in mcH456)
                {
                    foreach (string value in keywordArr)
                    {
                        if (ma.Groups[0].Value.IndexOf(value)>-1)
                        {
                            deductScore++;
                            break;
                        }
                    }
                    if (ma.Groups[0].Value.IndexOf(webTitle) > -1)
                    {
                        deductScore++;
                    }
                }
                if (deductScore < 2)
                {
                    if (mcH456.Count < 2)
                    {
                        float deduct = 2-mcH456.Count;
                        artScore -= deduct;
                        detail.Append("\r\n文章正h4/h5/h6只有" + mcH456.Count + "个,少于2个,-" + deduct + "分");
                        if (mcH456.Count == 1 && deductScore == 0)
                        {
                            deduct = 0.5F;
                            artScore -= deduct;
                            detail.Append("\r\n文章正h4/h5/h6包含非关键字或标题0个,-" + deduct + "分");
                        }
                    }
                    else
                    {
                        float deduct = (2 - deductScore) * 0.5F;
                        artScore -= deduct;
                        detail.Append("\r\n文章正h4/h5/h6包含非关键字或标题" + deductScore + "个,少于2个,-" + deduct + "分");
                    }
                }
			}

			// A missing tag name costs 15 points. Otherwise the tag is checked against each title,
			// the keywords and the body.
			if (string.IsNullOrEmpty(tag))
			{
				artScore -= 15;
				detail.Append("\r\n无 tag,-15分");
			}
			else
			{
				if (!title.Contains(tag))
				{
					artScore -= 2;
					detail.Append("\r\n文章标题不包含Tag“"+tag+"”,-2分");
				}

				if (!webTitle.Contains(tag))
				{
					artScore -= 2;
					detail.Append("\r\n网页标题不包含Tag“" + tag + "”,-2分");
				}

				if (!keywords.Contains(tag))
				{
					artScore -= 1;
					detail.Append("\r\n网页关键词不包含Tag“" + tag + "”,-1分");
				}

                // Fewer than 4 body occurrences cost 12 divided by the count, using integer
                // division: 0 or 1 costs 12, 2 costs 6 and 3 costs 4.
                deductScore = StringOP.SubstringCount(contentNoHtml, tag);
				if (deductScore <= 3)
				{
					deductScore = (deductScore == 0 ? 12 : 12/deductScore);
					artScore -= deductScore;
					detail.Append("\r\n文章正文包含Tag“" + tag + "”不足4次,-"+deductScore+"分");
				}
			}

			//文章标题相似
			sql = "SELECT count(1) FROM A_Article AS a where a.StateID<>5 and a.ArticleID<>" + articleID + " and (a.ATitle LIKE '%" + StringOP.SubstringFMA(title, 8, 'F').Replace("'", "") + "%' or a.ATitle LIKE '%" + StringOP.SubstringFMA(title, 8, 'M').Replace("'", "") + "%' or a.title LIKE '%" + StringOP.SubstringFMA(webTitle, 8, 'F').Replace("'", "") + "%' or a.title LIKE '%" + StringOP.SubstringFMA(webTitle, 8, 'M').Replace("'", "") + "%')";
			// Counts other articles, excluding StateID 5, whose titles contain the pieces
			// StringOP.SubstringFMA cuts from this title and web title (length 8, modes 'F' and
			// 'M'). MathFun.AtanScore(count,10,20,4) turns that count into the points taken, while
			// detail records the raw count.
			deductScore = Convert.ToInt32(DA.ExecuteScalar(sql));
			if (deductScore > 0)
			{
				int deductScore2 = deductScore;
				deductScore = MathFun.AtanScore(deductScore, 10, 20, 4);
				artScore -= deductScore;
				detail.Append("\r\n文章标题或网页标题相似" + deductScore2 + "条,-" + deductScore + "分");
			}

			//导读相似
			sql = "SELECT count(1) FROM A_Article AS a where a.StateID<>5 and a.ArticleID<>" + articleID + " and (a.description LIKE '%" + StringOP.SubstringFMA(description, 15, 'M').Replace("'", "") + "%' or a.description LIKE '%" + StringOP.SubstringFMA(description, 15, 'M').Replace("'", "") + "%' or a.description LIKE '%" + StringOP.SubstringFMA(description, 15, 'M').Replace("'", "") + "%')";
			// The description check follows the same pattern, using pieces of length 15 in mode
			// 'M'.
			deductScore = Convert.ToInt32(DA.ExecuteScalar(sql));
			if (deductScore > 0)
			{
				int deductScore2 = deductScore;
				deductScore = MathFun.AtanScore(deductScore, 10,20, 4);
				artScore -= deductScore;
                detail.Append("\r\n文章导读相似" + deductScore2 + "条,-" + deductScore + "分");
			}

            //文章相似
            float maxSimilarity = 0.7f;
            float powK = 1.2f;
            float artSimilarity = 0;
            // totalLen is the summed wordLength of this article's key rows. A NULL sum, when the
            // article has no keys, becomes 0.
            sql = "select sum(wordLength) from A_ArticleKey where articleID='"+articleID+"'";
            Object totalLenObj = DA.ExecuteScalar(sql);
            int totalLen = totalLenObj == DBNull.Value ? 0 : Convert.ToInt32(totalLenObj);
            // Each row gives an overlap size c and the number num of other articles with that
            // size. Without key rows for this article the join yields no rows, so the division
            // below is never reached with totalLen 0.
            DataTable simTable = SimilarityCount(ReadTableField.GetString(articleID));
            for (int i = 0; i < simTable.Rows.Count; i++)
            {
                // The overlap share is scaled by 0.7, so a value of 1 or more means at least 70%
                // of this article's key length is shared. Such a row costs a flat 100 points, not
                // multiplied by num.
                Double similarity = ReadTableField.GetDouble(simTable.Rows[i]["c"]) / totalLen / maxSimilarity;
                //两篇文章相似度很高，返回相似度100%
                float rowSimilarity = 100f;
                if (similarity < 1)
                {
                    // Below that point the cost follows a curve. For example, s=0.5 gives the
                    // exponent 1.5^1.2≈1.63, and 0.5^1.63≈0.32, so the cost is about 32.4 points
                    // for each article in num.
                    rowSimilarity = (float)Math.Pow(similarity, Math.Pow(2 - similarity, powK)) * 100f * ReadTableField.GetInt(simTable.Rows[i]["num"]);
                }
                artSimilarity += rowSimilarity;
            }
            artScore -= artSimilarity;
            detail.AppendFormat("\r\n文章内容相似,-{0}分",artSimilarity);

			detail.Append("\r\n文章" + articleID + "最终得分：" + artScore);
            // The returned score is never below 0, but detail records the unclamped total.
            return artScore > 0 ? artScore : 0;
		}
        
		/// <summary>
		///文章评分更新
		/// </summary>
		public string UpdateArticleScore(NameValueCollection values)
		{
			string sql = "UPDATE [A_Article] SET [ArticleScore] = @ArticleScore WHERE [ArticleID] = @ArticleID;select @ArticleID";
            // The full parameter set from GetDbParameter is reused, but only @ArticleScore and
            // @ArticleID appear in the statement. The select echoes the ID.
            return DA.ExecuteScalar(sql, CommandType.Text, this.GetDbParameter(values)).ToString();
		}

		/// <summary>
		///文章Key更新
		/// </summary>
		public void UpdateArticleKey(ArrayList sql)
		{
			// The caller builds the statements; this method only passes the list on as given.
			DA.ExecuteCommand(sql);
		}
		/// <summary>
		///相似文章列表
		/// </summary>
        public DataTable SimilarityList(string ArticleID)
        {
            // Lists the 10 articles whose distinct key rows share the most summed wordLength with
            // the given article, matched by wordCode. Unlike SimilarityCount, the given article is
            // not filtered out of a1.
            string sql = "select top 10 sum(a1.wordLength) c ,a1.ArticleID from (select DISTINCT wordCode,wordLength,ArticleID from A_ArticleKey  ) a1,A_ArticleKey a2   where  a1.wordCode=a2.wordCode   and a2.ArticleID=@ArticleID ";
            sql += "group by a1.ArticleID order by c desc";

            System.Data.Common.DbParameter[] dbPar = new System.Data.Common.DbParameter[1];
            dbPar[0] = DA.CreateParameter("@ArticleID", "", ArticleID);
         return DA.GetDataTable(sql, dbPar);
        }
        
        /// <summary>
        /// The inner query sums, for each other article, the wordLength of its distinct key rows
        /// whose wordCode also appears in the given article. The outer query groups those sums, so
        /// num is how many articles share each overlap c. For example, two articles at 300 and one
        /// at 120 give the rows (2,300) and (1,120).
        /// </summary>
        public DataTable SimilarityCount(string ArticleID)
        {
            string sql = " select count(aa.c) num,aa.c from (select  sum(a1.wordLength) c ,a1.ArticleID from (select DISTINCT wordCode,wordLength,ArticleID from A_ArticleKey where ArticleID<>@ArticleID ) a1,A_ArticleKey a2   where  a1.wordCode=a2.wordCode   and a2.ArticleID=@ArticleID";
            sql += " group by a1.ArticleID ) aa ";
            sql += " group by aa.c order by aa.c desc ";

            System.Data.Common.DbParameter[] dbPar = new System.Data.Common.DbParameter[1];
            dbPar[0] = DA.CreateParameter("@ArticleID", "", ArticleID);
         return DA.GetDataTable(sql, dbPar);
        }

        #region 评论统计
        /// <summary>
        ///评论添加
        /// </summary>
        public string InsertComment(NameValueCollection values)
        {
            // CommentDate is always the server time, so the @CommentDate value is not used. select
            // @@IDENTITY returns the new CommentID.
            string sql = "INSERT INTO [A_Comment]([ArticleID],[IsPraise],[remark],[IP],[CommentDate])VALUES(@ArticleID,@IsPraise,@remark,@IP,getdate());select @@IDENTITY";
            return DA.ExecuteScalar(sql, this.GetCommenDbParameter(values)).ToString();
        }
        /// <summary>
        /// 评论读取
        /// </summary>
        public DataTable ReadComment(string CommentID,string ArticleID,string IP)
        {
            // The 1=1 lets each optional filter begin with "and". Null, empty or whitespace values
            // skip their filter, yet all three parameters are still sent.
            string sql = "SELECT [CommentID],[ArticleID],[IsPraise],[remark],[IP],[CommentDate] FROM [A_Comment] WHERE 1=1";
            if (!string.IsNullOrWhiteSpace(CommentID))
            {
                sql += " and CommentID=@CommentID";
            }
            if (!string.IsNullOrWhiteSpace(ArticleID))
            {
                sql += " and ArticleID=@ArticleID";
            }
            if (!string.IsNullOrWhiteSpace(IP))
            {
                sql += " and IP=@IP";
            }
            System.Data.Common.DbParameter[] dbPar = new System.Data.Common.DbParameter[3];
            dbPar[0] = DA.CreateParameter("@CommentID", "", CommentID);
            dbPar[1] = DA.CreateParameter("@ArticleID", "", ArticleID);
            dbPar[2] = DA.CreateParameter("@IP", "", IP);
            return DA.GetDataTable(sql,dbPar);
        }

        /// <summary>
        /// An empty CommentID skips that filter, so this overload matches by article and IP only.
        /// </summary>
        public DataTable ReadComment(string ArticleID, string IP)
        {
            return ReadComment("", ArticleID, IP);
        }

        /// <summary>
        /// Filters by article alone; when ArticleID is also blank, every comment comes back.
        /// </summary>
        public DataTable ReadComment(string ArticleID)
        {
            return ReadComment(ArticleID, "");
        }
        /// <summary>
        ///评论更新
        /// </summary>
        public string UpdateComment(NameValueCollection values)
        {
            // Each update resets CommentDate to the server time and echoes @CommentID back.
            string sql = "UPDATE [A_Comment] SET [IsPraise] = @IsPraise,[remark] = @remark,[CommentDate]=getdate()  WHERE [CommentID] = @CommentID;select @CommentID";
            return DA.ExecuteScalar(sql, this.GetCommenDbParameter(values)).ToString();
        }

        /// <summary>
        ///评论删除
        /// </summary>
        public int DeleteComment(string articleID)
        {
            // Removes every comment of the article, not a single comment.
            string sql = string.Format("delete from A_Comment where ArticleID={0};", SqlInt(articleID));
            return DA.ExecuteCommand(sql);
        }
        /// <summary>
        ///评论删除
        /// </summary>
        public int DeleteCommentByCommentID(string CommentID)
        {
            // Removes one comment by its ID, checked by SqlInt.
            string sql = string.Format("delete from A_Comment where CommentID={0};", SqlInt(CommentID));
            return DA.ExecuteCommand(sql);
        }
        /// <summary>
        ///获取评论列表(带分页功能)
        /// </summary>
        public DataSet ListPageComment(string pageSize, string pageIndex, string ArticleID, string IsPraise, string keyWord)
        {
            PaginationSqlParameterModel paginationModel = new PaginationSqlParameterModel();
            paginationModel.TableName = "A_Comment a";
            paginationModel.PrimaryKeyField = "";
            paginationModel.ReturnFieldLists = "a.CommentID,a.ArticleID,a.IsPraise,a.remark,a.IP,a.CommentDate";
            paginationModel.SortFieldLists = "a.CommentID desc,a.CommentDate desc";

            paginationModel.PageSize = pageSize;
            paginationModel.PageIndex = pageIndex;
            paginationModel.IsTotalPage = "";

            StringBuilder whereTerm = new StringBuilder();
            whereTerm.Append(" 1=1");
            // ArticleID and IsPraise must be integers or SqlInt throws. IsPraise values seen
            // elsewhere in this class are 1 and -1.
            if (!string.IsNullOrEmpty(ArticleID))
            {
                whereTerm.AppendFormat("and a.ArticleID ={0} ", SqlInt(ArticleID));
            }

            if (!string.IsNullOrEmpty(IsPraise))
            {
                whereTerm.AppendFormat("and a.IsPraise ={0} ", SqlInt(IsPraise));
            }
            if (!string.IsNullOrEmpty(keyWord))
                {
                        // Single quotes in the keyword are doubled before it goes into the like
                        // pattern.
                        whereTerm.AppendFormat(" and a.[remark] like '%{0}%'", keyWord.Replace("'", "''"));

                }
            paginationModel.WhereClause = whereTerm.ToString();

            return this.PaginationReadTable(paginationModel);
        }

        /// <summary>
        ///获取Comment表参数
        /// </summary>
        private System.Data.Common.DbParameter[] GetCommenDbParameter(NameValueCollection values)
        {
            System.Data.Common.DbParameter[] sqlParas = new System.Data.Common.DbParameter[6];
            ///<summary>
            ///评论ID
            ///</summary>
            sqlParas[0] = DA.CreateParameter("@CommentID", "", values["CommentID"]);
            ///<summary>
            ///文章ID
            ///</summary>
            sqlParas[1] = DA.CreateParameter("@ArticleID", "", values["ArticleID"]);
            ///<summary>
            ///是否顶文章
            ///</summary>
            sqlParas[2] = DA.CreateParameter("@IsPraise", "", values["IsPraise"]);
            ///<summary>
            ///评论内容
            ///</summary>
            sqlParas[3] = DA.CreateParameter("@remark", "", values["remark"]);
            ///<summary>
            ///IP
            ///</summary>
            sqlParas[4] = DA.CreateParameter("@IP", "", values["IP"]);
            ///<summary>
            ///评论时间
            ///</summary>
            sqlParas[5] = DA.CreateParameter("@CommentDate", "", values["CommentDate"]);
            return sqlParas;
        }
        #endregion

        #region 统计

        /// <summary>
        ///获取编辑文章统计列表
        /// </summary>
        public DataTable ListPageArticleStatistics(string pageSize, string pageIndex,string keyWord)
        {
            PaginationSqlParameterModel paginationModel = new PaginationSqlParameterModel();
            // Builds one row per Editor value with its article count, all comments on its
            // articles, and the Zan (IsPraise=1), Cai (IsPraise=-1) and PingLun (remark not null)
            // counts. Rows sort by article count, then comments, then Zan.
            string sql = "select art.Editor,art.ArticleNum,";
            sql += "(select count(ac.IsPraise) from A_Comment ac,A_Article aa where ac.ArticleID=aa.ArticleID and aa.Editor in (select Editor from A_Article group by Editor) and aa.Editor=art.Editor) as CommentNum,";
            sql += "(select count(ac.IsPraise) from A_Comment ac,A_Article aa where ac.ArticleID=aa.ArticleID and aa.Editor in (select Editor from A_Article group by Editor) and ac.IsPraise=1 and aa.Editor=art.Editor) as Zan,";
            sql += "(select count(ac.IsPraise) from A_Comment ac,A_Article aa where ac.ArticleID=aa.ArticleID and aa.Editor in (select Editor from A_Article group by Editor) and ac.IsPraise=-1 and aa.Editor=art.Editor) as Cai,";
            sql += "(select count(ac.IsPraise) from A_Comment ac,A_Article aa where ac.ArticleID=aa.ArticleID and aa.Editor in (select Editor from A_Article group by Editor) and ac.remark is not null and aa.Editor=art.Editor) as PingLun";
            sql += " from (select a.Editor as Editor, count(a.Editor) as ArticleNum from A_Article a group by a.Editor) art order by  art.ArticleNum desc,CommentNum desc,Zan desc";
            paginationModel.PrimaryKeyField = "";
            paginationModel.ReturnFieldLists = "tab.[Editor],tab.[ArticleNum],tab.[CommentNum],tab.[Zan],tab.[Cai],tab.[PingLun]";
            paginationModel.SortFieldLists = "tab.[ArticleNum] desc,tab.[Zan] desc,tab.[CommentNum] desc";
            paginationModel.PageSize = pageSize;
            paginationModel.PageIndex = pageIndex;
            paginationModel.IsTotalPage = "";
            return DA.GetDataTable(sql);
        }

        /// <summary>
        ///获取某人文章统计详细信息列表(带分页功能)
        /// </summary>
        public DataSet ListPageArticleStatisticsInfo(string pageSize, string pageIndex,string IsPraise,string Editor,string remark,string keyWord)
        {
            PaginationSqlParameterModel paginationModel = new PaginationSqlParameterModel();
            // Joining A_Comment gives one row per comment, so an article appears once for each
            // matching comment.
            paginationModel.TableName = "A_Comment ac,A_Article a,A_Class c";
            paginationModel.PrimaryKeyField = "";
            paginationModel.ReturnFieldLists = "a.[ArticleID],a.[ClassID],a.[ATitle],a.[title],a.[keywords],a.[description],a.[PicUrl],a.[StateID],a.[Hits],a.[AddTime],a.[UpdateTime],a.[OrderID],a.[remark1],a.[remark2],a.[TitleColor],a.[InfoFrom],a.[Editor],a.[GoToUrl],a.[Author],a.[tagID],a.ArticleScore,a.SimHash,a.Similarity,c.[CName],c.[ShopID],(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID and com.IsPraise=1) as zan,(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID and com.IsPraise=-1) as cai,(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID and com.remark is not null) as pinglun,(select count(1) from A_Comment as com where com.ArticleID=a.ArticleID) as comment";
            paginationModel.SortFieldLists = "a.[ArticleID] desc";
            paginationModel.PageSize = pageSize;
            paginationModel.PageIndex = pageIndex;
            paginationModel.IsTotalPage = "";
            paginationModel.WhereClause = " ac.ArticleID=a.ArticleID and a.classID=c.classid and a.Editor in (select Editor from A_Article group by Editor)";
            if (!string.IsNullOrWhiteSpace(IsPraise))
            {
                paginationModel.WhereClause += string.Format(" and ac.IsPraise={0}", SqlInt(IsPraise));
            }
            if (!string.IsNullOrWhiteSpace(Editor))
            {
                // Single quotes in Editor are doubled before it is placed in the literal.
                paginationModel.WhereClause += string.Format(" and a.Editor='{0}'", Editor.Replace("'", "''"));
            }
            if (!string.IsNullOrWhiteSpace(remark))
            {
                // Any non-blank remark argument only restricts the rows to comments with text; the
                // value itself is not used.
                paginationModel.WhereClause += " and ac.remark is not null";
            }
            return this.PaginationReadTable(paginationModel);
        }
        #endregion
        /// <summary>
        /// Parses with the invariant culture and NumberStyles.Integer, which allows surrounding
        /// spaces and a leading sign. " +42 " becomes "42", while "4.2", "" or null throw
        /// ArgumentException.
        /// </summary>
        private static string SqlInt(string value)
        {
            long number;
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                throw new ArgumentException("Value must be an integer: " + value);
            }
            return number.ToString(CultureInfo.InvariantCulture);
        }

        private static string SqlIntList(string value)
        {
            // null is treated like "", which splits to one empty part, so an empty list throws.
            // "3, 7" becomes "3,7".
            string[] parts = (value ?? "").Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = SqlInt(parts[i]);
            }
            return string.Join(",", parts);
        }
        /// <summary>
        /// Removes &amp;nbsp;, whitespace and every tag not beginning with "img", so
        /// GetArticleScore can measure text length and count keywords.
        /// </summary>
        static Regex replaceHtmlReg = new Regex("&nbsp;|\\s|\\r|\\n|\\t|<(?!img)[^>]*>", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches an opening h2 or h3 tag and captures its text up to the next '&lt;'; the match
        /// ignores case.
        /// </summary>
        static Regex h2_3Reg = new Regex("<h[2,3][^>]*>([^<]*)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches h4, h5 or h6 headings the same way as h2_3Reg.
        /// </summary>
        static Regex h4_6Reg = new Regex("<h[4,5,6][^>]*>([^<]*)", RegexOptions.IgnoreCase);
	}
}
