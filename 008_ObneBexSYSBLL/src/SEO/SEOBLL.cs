/*
 * Business layer for SEO records that passes list, read, delete, save and tag requests to the
 * data-access object obtained from ClassFactory. It scopes listing and saving to the inherited
 * ShopID. Delete and Save report their outcome as a string, either "True" or the DAL result on
 * success, or a message; they catch exceptions and return the exception's message instead of
 * rethrowing.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.SEO;

namespace ObneBex.SYS.BLL.SEO
{
    /// <summary>
    /// SEO业务逻辑
    /// </summary>
    public class SEOBLL : BaseBLL
    {
        /// <summary>
        /// Each SEOBLL instance gets its own data-access object when it is constructed.
        /// </summary>
        SEODAL seoDAL = ClassFactory.GetSEODAL() ;

        public SEOBLL()
        { 

        }

        /// <summary>
        /// 分页列表
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="keyWord"></param>
        /// <param name="tagID"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord, string tagID, string order)
        {
            // ShopID is inserted after the paging arguments, so only the current shop's records
            // are listed.
            return seoDAL.ListPage(pageSize, pageIndex, ShopID,keyWord, tagID, order);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="SEOID"></param>
        /// <returns></returns>
        public string Delete(string SEOID)
        {
            // An empty id returns a message without touching the database.
            if (string.IsNullOrEmpty(SEOID))
            {
                return "SEOID不能为空";
            }
            try
            { 
                // A false result from the DAL becomes a "0 records deleted" message rather than an
                // exception.
                if(seoDAL.Delete(SEOID))
                    return "True";
                else return "删除0条记录";
            }
            catch (Exception error)
            {
                return error.Message;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="SEOID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string SEOID,NameValueCollection values)
        {
            // The id is read from values, not from the ref parameter, which only receives the
            // saved id.
            if (string.IsNullOrEmpty(values["SEOID"] ))
            {
                return "SEOID参数不能为空";
            }
            try
            { 
                // The working copy keeps the TagID and ShopID entries added below out of the
                // caller's collection.
                NameValueCollection nvc=new NameValueCollection(values);
                if (string.IsNullOrWhiteSpace(nvc["subTagID"]))
                {
                    nvc["TagID"] = "0";//总类型为0
                }
                else nvc["TagID"] = nvc["subTagID"].Split(',')[0];//获取第一个位总类型
                nvc["ShopID"] = ShopID;
                // The id "0" marks a new record to insert; any other id updates that record, and
                // both paths store the returned id in SEOID.
                if ("0" == values["SEOID"])
                {
                    SEOID=seoDAL.Insert(nvc);
                }
                else
                {
                    SEOID = seoDAL.Update(nvc);
                }
                // Whatever UpdateSubTag returns becomes Save's result, and the raw subTagID is
                // passed even when it is blank.
                return seoDAL.UpdateSubTag(SEOID, nvc["subTagID"]);
            }
            catch (Exception error)
            {
                // If UpdateSubTag throws, SEOID already holds the inserted or updated id while the
                // error message is returned.
                return error.Message;
            }
        }

        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="SEOID"></param>
        /// <returns></returns>
        public DataTable Read(string SEOID)
        {
            return seoDAL.Read(SEOID);
        }

        public DataTable TypeList()
        {
            return seoDAL.TypeList();
        }

         /// <summary>
        /// 返回分类的Json
        /// </summary>
        /// <param name="seoID"></param>
        /// <returns></returns>
        public string GetTagJson(string seoID)
        {
            DataTable dt = seoDAL.ListTag(seoID);
            string[] fields = new string[]{"tagid","tagname"};
            // Serialises every row of the tag table, keeping only the tagid and tagname columns.
            return Obrobex.Function.WebUI.ToJson(dt.Select(),fields);
        }
    }
}
