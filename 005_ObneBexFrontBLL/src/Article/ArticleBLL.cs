/*
 * Serves article lists, article details, previous/next neighbours and comments for the front end.
 * Each method reshapes its arguments and then forwards them to serviceDAL.ArticleDAL. The list
 * methods pass SQL subquery text to the data layer in place of a class ID. For ShopID "1", that
 * subquery covers the class and the rows whose mainClassID equals it. In ListTop, an empty ID
 * covers every class of the current shop whose OrderID is not negative. SaveComment keeps one
 * comment row per article and IP: it inserts the row the first time, and later fills in whichever
 * of praise or remark is still blank.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using Obrobex;
using Obrobex.DBUtility;

namespace ObneBex.Front.BLL.Article
{
    public class ArticleBLL : BaseBLL
    {
        private ClassBLL _class = null;
        /// <summary>
        /// Created on first access from the same serviceBLL, then cached in _class and returned on
        /// every later read.
        /// </summary>
        public ClassBLL Class
        {
            get
            {
                if (_class == null)
                {
                    _class = new ClassBLL(this.serviceBLL);
                }

                return _class;
            }
        }

        public ArticleBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            this.tbName = "A_Article";
            this.pk = "ArticleID";
        }

        /// <summary>
        /// Normalises a class ID by trimming it, parsing it as a 64-bit integer with invariant
        /// culture and printing it back, so only a plain number reaches the SQL text; for example "
        /// 0042 " becomes "42". Non-numeric input throws FormatException and out-of-range input
        /// throws OverflowException, and the callers here let both propagate.
        /// </summary>
        private static string ParseClassID(string classID)
        {
            long id = long.Parse(classID.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
            return id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 得到设定条数的最新信息，根据accID，classID
        /// </summary>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string classID)
        {
            //查询该栏目及其下所有子栏目
            if (ShopID == "1" && !string.IsNullOrEmpty(classID))
            {
                // Example: for classID "42" the DAL receives "select classID from a_class where
                // mainClassID=42 or classID=42" instead of the bare ID.
                classID =
                    string.Format(
                        "select classID from a_class where mainClassID={0} or classID={0}",
                        ParseClassID(classID)
                        );
            }
            // Depending on ShopID, the same parameter carries either the raw ID (any shop but "1")
            // or the subquery text.
            return serviceDAL.ArticleDAL.ListPage(pageSize, pageIndex, classID);
        }

        /// <summary>
        /// 按关键词，固定模块，固定排序，分页列表
        /// </summary>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string classID, string keyWord, string tagID = null, string orderBy = null)
        {
            //查询该栏目及其下所有子栏目
            if (ShopID == "1" && !string.IsNullOrEmpty(classID))
            {
                // Same expansion as the shorter overload. keyWord, tagID and orderBy pass through
                // unchanged, and tagID and orderBy are null when omitted.
                classID =
                    string.Format(
                        "select classID from a_class where mainClassID={0} or classID={0}",
                        ParseClassID(classID)
                        );
            }
            return serviceDAL.ArticleDAL.ListPage(pageSize, pageIndex, classID, keyWord, tagID, orderBy);
        }

        /// <summary>
        /// 得到设定条数的最新信息，根据classId
        /// </summary>
        /// <returns></returns>
        public DataTable ListTop(string classID, string topNum, string tagID = "", string isPic = "")
        {
            // An empty class ID selects every class of the current shop with a non-negative
            // OrderID. ShopID is inserted as it stands, without the numeric parsing applied to
            // class IDs.
            if (string.IsNullOrEmpty(classID))
            {//新闻中心下所有顶级栏目
                classID = string.Format(
                    " select classID from a_class where ShopID={0} and OrderID>=0 ",
                    ShopID
                    );
            }
            else
            {
                //查询该栏目及其下所有子栏目
                if (ShopID == "1" && !string.IsNullOrEmpty(classID))
                {
                    // Non-empty IDs are expanded only for shop "1"; for other shops the ID is
                    // forwarded exactly as given.
                    classID =
                        string.Format(
                            "select classID from a_class where mainClassID={0} or classID={0}",
                            ParseClassID(classID)
                            );
                }
            }
            return serviceDAL.ArticleDAL.ListTop(classID, topNum, tagID, isPic);
        }

        /// <summary>
        /// 得到设定条数的最新信息，根据classId
        /// </summary>
        /// <returns></returns>
        public DataTable ListTop(string classID, string topNum, string tagID, string isPic, string state, string shopID = null)
        {
            // Class handling is the same as in the four-argument ListTop. state and the optional
            // shopID are forwarded, while the subquery itself always uses this object's ShopID.
            if (string.IsNullOrEmpty(classID))
            {//新闻中心下所有顶级栏目
                classID = string.Format(
                    " select classID from a_class where ShopID={0} and OrderID>=0 ",
                    ShopID
                    );
            }
            else
            {
                //查询该栏目及其下所有子栏目
                if (ShopID == "1" && !string.IsNullOrEmpty(classID))
                {
                    classID =
                        string.Format(
                            "select classID from a_class where mainClassID={0} or classID={0}",
                            ParseClassID(classID)
                            );
                }
            }
            return serviceDAL.ArticleDAL.ListTop(classID, topNum, tagID, isPic, state, shopID);
        }

        /// <summary>
        /// 得到设定条数的最新信息，根据栏目拼音
        /// </summary>
        /// <returns></returns>
        public DataTable ListTopByPinYin(string PinYin, string topNum, string tagID, string isPic, string state, string shopID = null)
        {
            // A null PinYin becomes empty. Backslashes and single quotes are doubled before the
            // value goes inside the quoted literal, so "o'x" becomes "o''x".
            string classID = string.Format(
                " select classID from a_class where ShopID={0} and PinYin='{1}' and OrderID>=0 ",
                ShopID,
                (PinYin ?? "").Replace("\\", "\\\\").Replace("'", "''")
                );

            return serviceDAL.ArticleDAL.ListTop(classID, topNum, tagID, isPic, state, shopID);
        }

        /// <summary>
        /// ListUp and ListDown differ only in the last argument: "desc" here and empty in ListDown.
        /// Both pass the current ShopID and the fixed value "1".
        /// </summary>
        public DataTable ListUp(string classID, string articleID)
        {
            return serviceDAL.ArticleDAL.ListUpDown(ShopID, classID, "1", articleID, "desc");
        }

        public DataTable ListDown(string classID, string articleID)
        {
            return serviceDAL.ArticleDAL.ListUpDown(ShopID, classID, "1", articleID, "");
        }
        /// <summary>
        /// Passes null as the field list; the two-argument overload forwards a field list chosen by
        /// the caller instead.
        /// </summary>
        public DataTable Read(string articleID)
        {
            return serviceDAL.ArticleDAL.Read(articleID, null);
        }


        public DataTable Read(string articleID, string fields)
        {
            return serviceDAL.ArticleDAL.Read(articleID, fields);
        }

        public DataTable ClassParents(string classID)
        {
            return serviceDAL.ArticleDAL.Class.ListParents(classID, ShopID);
        }

        /// <summary>
        /// Returns a message string. Each check below returns a fixed error text, and the final
        /// step returns whatever UpdateComment or InsertComment returns. Because the first failing
        /// check decides the message, the order of the checks matters.
        /// </summary>
        public string SaveComment(NameValueCollection values)
        {
            if (string.IsNullOrWhiteSpace(values["IP"]))
            {
                return "IP不能为空";
            }
            if (string.IsNullOrWhiteSpace(values["ArticleID"]))
            {
                return "请选择对应的文章进行评论";
            }
            // At least one of IsPraise or remark must be non-blank. A supplied IsPraise must be
            // exactly "1" or "-1", so values such as "0" or "yes" are rejected.
            if (string.IsNullOrWhiteSpace(values["IsPraise"])
                && string.IsNullOrWhiteSpace(values["remark"]))
            {
                return "请点赞或评论";
            }
            if (!string.IsNullOrWhiteSpace(values["IsPraise"])
                && values["IsPraise"] != "1" && values["IsPraise"] != "-1")
            {
                return "请点赞";
            }

            // Only the ArticleID column is requested, since this read just confirms that the
            // article exists.
            DataTable dtArticle = serviceDAL.ArticleDAL.Read(values["ArticleID"], "ArticleID");
            if (dtArticle.Rows.Count <= 0)
            {
                return "文章不存在";
            }


            // Looks up an earlier comment from the same IP on this article; only the first
            // returned row is consulted below.
            DataTable dtComment = serviceDAL.ArticleDAL.ReadComment(values["ArticleID"], values["IP"]);

            if (dtComment.Rows.Count > 0)
            {
                // Once a stored row has both praise and remark, further submissions from this IP
                // are refused.
                if (!string.IsNullOrWhiteSpace(
                        ReadTableField.GetStringT1Row(dtComment, "IsPraise")
                        ) &&
                    !string.IsNullOrWhiteSpace(
                        ReadTableField.GetStringT1Row(dtComment, "remark")
                        ))
                {
                    return "已点赞或评论";
                }
                else
                {
                    // Works on a copy so the caller's collection stays unchanged while blanks are
                    // filled from the stored row. Example: with IsPraise "1" stored and no remark,
                    // a request with remark "good" and no IsPraise yields IsPraise "1" and remark
                    // "good". A non-blank incoming value overwrites the stored one.
                    NameValueCollection valuesUpdate = new NameValueCollection(values);
                    if (string.IsNullOrWhiteSpace(valuesUpdate["IsPraise"]))
                    {
                        if (!string.IsNullOrWhiteSpace(
                            ReadTableField.GetStringT1Row(dtComment, "IsPraise")
                            ))
                        {
                            valuesUpdate["IsPraise"] =
                                ReadTableField.GetStringT1Row(dtComment, "IsPraise");
                        }
                    }

                    if (string.IsNullOrWhiteSpace(valuesUpdate["remark"]))
                    {
                        if (!string.IsNullOrWhiteSpace(
                            ReadTableField.GetStringT1Row(dtComment, "remark")
                            ))
                        {
                            valuesUpdate["remark"] =
                                ReadTableField.GetStringT1Row(dtComment, "remark");
                        }
                    }

                    // Carries the stored row's CommentID along with the merged values.
                    valuesUpdate["CommentID"] =
                        ReadTableField.GetStringT1Row(dtComment, "CommentID");

                    return serviceDAL.ArticleDAL.UpdateComment(valuesUpdate);
                }
            }
            else
            {
                // With no earlier comment, the caller's values are inserted unchanged.
                return serviceDAL.ArticleDAL.InsertComment(values);
            }
        }

        /// <summary>
        /// Blank arguments become "0" before the lookup, so the DAL never receives an empty ID or
        /// IP.
        /// </summary>
        public DataTable ReadComment(string ArticleID, string IP)
        {
            if (string.IsNullOrWhiteSpace(ArticleID))
            {
                ArticleID = "0";
            }
            if (string.IsNullOrWhiteSpace(IP))
            {
                IP = "0";
            }
            return serviceDAL.ArticleDAL.ReadComment(ArticleID, IP);
        }
    }
}
