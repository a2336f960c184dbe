/*
 * Business logic for articles: paged lists, reading, saving and deleting articles and their
 * comments, plus statistics passed through to ArticleDAL. Saving tokenises the content into
 * distinct words and builds a 64-bit SimHash from each word's MD5 hash, weighted by word length.
 * That hash is compared with every stored SimHash to record the highest similarity percentage, and
 * the words are written to A_ArticleKey. Scores are recomputed for one article, or for a whole
 * shop on a background thread guarded by a static flag. Most methods return the string "True" on
 * success and an error message otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.BLL.Article
{
    /// <summary>
    /// 文章业务逻辑
    /// </summary>
    public class ArticleBLL : BaseBLL
    {
        private ObneBex.SYS.DAL.Article.ArticleDAL articleDAL = ClassFactory.GetArticleDAL();

        /// <summary>
        /// Built on the first read of Class and reused by this instance afterwards.
        /// </summary>
        private ClassBLL _class = null;
        /// <summary>
        /// 文章分类
        /// </summary>
        public ClassBLL Class
        {
            get
            {
                if (_class == null)
                {
                    _class = new ClassBLL();
                }
                return _class;
            }
        }

        /// <summary>
        /// AddUserLog uses tbName and pk to label its entries. Save needs ServiceBLL to read the
        /// shop's URL type.
        /// </summary>
        public ArticleBLL(ServiceBLL _serviceBLL)
        {
            this.tbName = "A_Article";
            this.pk = "ArticleID";
            this.ServiceBLL = _serviceBLL;
        }

        /// <summary>
        /// 文章列表(带分页),只列当前网店的文章,allShop=1时列所有网店
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string classID, string stateID, string keyWord, string tagID, string allShop, string orderBy)
        {
            return articleDAL.ListPage(pageSize, pageIndex, ShopID, classID, stateID, keyWord, tagID, allShop, orderBy);
        }

        /// <summary>
        /// 读取文章
        /// </summary>
        public DataTable Read(string articleID)
        {
            return articleDAL.Read(articleID, null);
        }

        /// <summary>
        /// 保存文章 articleID=0时新建
        /// </summary>
        /// <param name="articleID">保存后的文章ID</param>
        /// <param name="userName">编辑</param>
        /// <param name="values"></param>
        /// <returns>True 或错误信息</returns>
        public string Save(ref string articleID, string userName, NameValueCollection values)
        {
            // ArticleID must be present because "0" is what selects an insert. Missing fields
            // return a message before any database call.
            if (string.IsNullOrEmpty(values["ArticleID"]) || string.IsNullOrEmpty(values["ClassID"]) || string.IsNullOrEmpty(values["ATitle"]))
            {
                return "ArticleID/ClassID/ATitle参数不能为空";
            }
            try
            {
                // The copy keeps the caller's collection unchanged. Editor is always overwritten,
                // OrderID defaults to "0", and AddTime defaults to the current time.
                NameValueCollection nv = new NameValueCollection(values);
                nv["Editor"] = userName;
                nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                if (string.IsNullOrEmpty(values["AddTime"]))
                {
                    nv["AddTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                nv["UrlTypeID"] = this.ServiceBLL.ShopBLL.GetUrlTypeID().ToString();

                //内容分词,SimHash及与其它文章的最高相似度
                List<string> words = GetWords(values["Content"]);
                long simHash = GetSimHash(words);
                nv["SimHash"] = simHash.ToString(CultureInfo.InvariantCulture);
                // The article's own row is skipped, so an update is not compared with its previous
                // hash. If the closest other hash differs in 8 bits, the stored value is
                // (64-8)*100/64 = 87.5.
                nv["Similarity"] = GetMaxSimilarity(values["ArticleID"], simHash).ToString(CultureInfo.InvariantCulture);

                if ("0" == values["ArticleID"])
                {
                    articleID = articleDAL.Insert(nv);
                }
                else
                {
                    articleID = articleDAL.Update(nv);
                }

                // A TagID of "0" clears the tags. If UpdateTags fails, its message is returned
                // after the article has already been inserted or updated, and the key-table update
                // and log entry are skipped.
                string rs = articleDAL.UpdateTags(articleID, "0" == values["TagID"] ? "" : values["TagID"]);
                if ("True" != rs)
                {
                    return rs;
                }
                // Rewrites the article's rows in A_ArticleKey with the same distinct words that
                // produced the SimHash.
                UpdateArticleKey(articleID, words);
                AddUserLog(("0" == values["ArticleID"] ? "添加" : "更新") + "文章", tbName, pk, articleID);
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 删除文章(及其评论)
        /// </summary>
        public string Delete(string articleID)
        {
            if (string.IsNullOrEmpty(articleID))
            {
                return "文章articleID不能为空";
            }
            try
            {
                // Comments are deleted only when the article delete affected at least one row.
                if (articleDAL.Delete(articleID) > 0)
                {
                    articleDAL.DeleteComment(articleID);
                    return "True";
                }
                return "删除0条记录";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        #region 文章评分
        /// <summary>
        /// 计算并保存文章评分
        /// </summary>
        /// <returns>评分明细</returns>
        public string SaveArticleScore(string articleID)
        {
            // Errors are written to the log, not passed to the caller. The caller then gets
            // whatever text detail holds, which is empty if scoring was never reached.
            StringBuilder detail = new StringBuilder();
            try
            {
                //先更新文章分词,内容相似度按分词计算
                UpdateArticleKey(articleID, GetWords(ReadTableField.GetStringT1Row(articleDAL.Read(articleID, "a.[Content]"), "Content")));
                float score = articleDAL.GetArticleScore(articleID, out detail);
                NameValueCollection nv = new NameValueCollection();
                nv["ArticleID"] = articleID;
                nv["ArticleScore"] = score.ToString(CultureInfo.InvariantCulture);
                articleDAL.UpdateArticleScore(nv);
            }
            catch (Exception err)
            {
                FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
            }
            return detail.ToString();
        }

        /// <summary>
        /// Static, so one flag is shared by all instances. It is true while no shop-wide recompute
        /// is running.
        /// </summary>
        private static bool isUpdate = true;

        /// <summary>
        /// 后台重新计算当前网店所有文章的评分
        /// </summary>
        public void UpdateALLArticleScore()
        {
            string shopID = this.ShopID;//线程中没有HttpContext,先取网店ID
            Thread t = new Thread(() =>
            {
                // A call made while a run is active returns at once without scoring anything.
                if (!isUpdate)
                {
                    return;
                }
                isUpdate = false;
                try
                {
                    DateTime dtStar = DateTime.Now;
                    // Articles are scored one after another. SaveArticleScore catches its own
                    // errors, so one failing article does not stop the loop.
                    foreach (DataRow dr in articleDAL.ListAll(shopID).Rows)
                    {
                        SaveArticleScore(ReadTableField.GetString(dr["ArticleID"]));
                    }
                    FilesOP.WriteErrLog("文章统计开始时间：" + dtStar.ToString("yyyy-MM-dd HH:mm:ss") + "  结束时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ConfigConst.logsDir, true, true);
                }
                catch (Exception err)
                {
                    FilesOP.WriteErrLog(err.ToString(), ConfigConst.logsDir, true, true);
                }
                // Reached after both success and a caught error, so the flag is always released
                // for the next run.
                isUpdate = true;
            });
            t.Start();
        }
        #endregion

        #region 分词与相似度
        /// <summary>
        /// 文章内容分词(去重)
        /// </summary>
        private static List<string> GetWords(string content)
        {
            // Duplicates are dropped and first-seen order is kept. Null content is treated as
            // empty and gives an empty list.
            List<string> words = new List<string>();
            foreach (string token in new MyTokeniser().Tokenise(content ?? ""))
            {
                if (!words.Contains(token))
                {
                    words.Add(token);
                }
            }
            return words;
        }

        /// <summary>
        /// 分词的64位哈希(MD5前8字节)
        /// </summary>
        private static long WordHash(string word)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Reads the first 8 bytes of the MD5 digest of the UTF-8 word as an Int64, in the
                // machine's byte order. The same word always gives the same value.
                return BitConverter.ToInt64(md5.ComputeHash(Encoding.UTF8.GetBytes(word)), 0);
            }
        }

        /// <summary>
        /// SimHash：各分词哈希按位加权(权重为分词长度)
        /// </summary>
        private static long GetSimHash(List<string> words)
        {
            int[] v = new int[64];
            foreach (string word in words)
            {
                long h = WordHash(word);
                for (int i = 0; i < 64; i++)
                {
                    // Each bit position adds the word's length when that bit of its hash is set
                    // and subtracts it otherwise. For "ab" with bit 0 set and "xyz" with it clear,
                    // v[0] = 2 - 3 = -1.
                    v[i] += ((h >> i) & 1) == 1 ? word.Length : -word.Length;
                }
            }
            long simHash = 0;
            for (int i = 0; i < 64; i++)
            {
                // Only a positive total sets the bit, so a total of 0 or below gives 0. An empty
                // word list gives a SimHash of 0.
                if (v[i] > 0)
                {
                    // The 1L matters: an int 1 would have its shift count masked to 5 bits, so
                    // bits 32 to 63 could never be set.
                    simHash |= 1L << i;
                }
            }
            return simHash;
        }

        /// <summary>
        /// 与其它文章SimHash的最高相似度(相同位数的百分比)
        /// </summary>
        private float GetMaxSimilarity(string articleID, long simHash)
        {
            float max = 0;
            // Every row that ListAll returns for an empty shop ID is checked. Rows whose SimHash
            // is not a parseable long are skipped. With no other rows the result is 0.
            foreach (DataRow dr in articleDAL.ListAll("").Rows)
            {
                long other;
                if (ReadTableField.GetString(dr["ArticleID"]) == articleID || !long.TryParse(ReadTableField.GetString(dr["SimHash"]), out other))
                {
                    continue;
                }
                int diff = 0;
                // Counts the bits that differ between the two hashes. Each x &= x - 1 clears the
                // lowest set bit, so the loop runs once per differing bit.
                for (long x = simHash ^ other; x != 0; x &= x - 1)
                {
                    diff++;
                }
                max = Math.Max(max, (64 - diff) * 100f / 64);
            }
            return max;
        }

        /// <summary>
        /// 更新文章分词表A_ArticleKey
        /// </summary>
        private void UpdateArticleKey(string articleID, List<string> words)
        {
            // Convert.ToInt32 throws on an ID that is not numeric, which happens before any SQL is
            // built.
            int id = Convert.ToInt32(articleID);
            ArrayList sql = new ArrayList();
            // Old keys are deleted first, so the table ends up holding only the current words. An
            // empty list leaves no rows.
            sql.Add(string.Format("delete from A_ArticleKey where ArticleID={0};", id));
            foreach (string word in words)
            {
                // The (int) cast keeps the low 32 bits of the 64-bit word hash, stored alongside
                // the word length.
                sql.Add(string.Format("insert into A_ArticleKey(ArticleID,wordCode,wordLength)values({0},{1},{2});", id, (int)WordHash(word), word.Length));
            }
            articleDAL.UpdateArticleKey(sql);
        }
        #endregion

        #region 评论
        /// <summary>
        /// 评论列表(带分页)
        /// </summary>
        public DataSet ListPageComment(string pageSize, string pageIndex, string articleID, string isPraise, string keyWord)
        {
            return articleDAL.ListPageComment(pageSize, pageIndex, articleID, isPraise, keyWord);
        }

        /// <summary>
        /// 删除一条评论
        /// </summary>
        public string DeleteCommentByCommentID(string commentID)
        {
            if (string.IsNullOrEmpty(commentID))
            {
                return "CommentID不能为空";
            }
            try
            {
                // If no row was deleted, the method returns a failure message rather than
                // throwing.
                if (articleDAL.DeleteCommentByCommentID(commentID) > 0)
                {
                    return "True";
                }
                return "删除失败";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region 统计
        /// <summary>
        /// 编辑文章统计
        /// </summary>
        public DataTable ListPageArticleStatistics(string pageSize, string pageIndex, string keyWord)
        {
            return articleDAL.ListPageArticleStatistics(pageSize, pageIndex, keyWord);
        }

        /// <summary>
        /// 编辑文章统计明细(带分页)
        /// </summary>
        public DataSet ListPageArticleStatisticsInfo(string pageSize, string pageIndex, string isPraise, string editor, string remark, string keyWord)
        {
            return articleDAL.ListPageArticleStatisticsInfo(pageSize, pageIndex, isPraise, editor, remark, keyWord);
        }
        #endregion
    }
}
