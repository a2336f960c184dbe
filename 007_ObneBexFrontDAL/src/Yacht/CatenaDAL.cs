/*
 * Reads yacht brand records from Y_Catena by shop, id or directory name, and gets a brand's name
 * and its count of yachts in Y_Yacht. Every value is passed to DA as a named parameter.
 */
namespace ObneBex.Front.DAL.Yacht
{
    using System;
    using Obrobex.Function;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.Common;

    public class CatenaDAL : BaseDAL
    {
        /// <summary>
        /// 帆船品牌列表
        /// </summary>
        /// <returns></returns>
        public DataTable List(string shopID)
        {
            // Brands with a negative OrderID are hidden, and the rest are sorted by OrderID, then
            // CatenaID, both descending.
            string sql = "SELECT [CatenaID],[DirName],[CatenaName],[EName],[keywords],[description],[Content],[PicUrl],[OrderID],[title] FROM [Y_Catena] where shopID=@shopID and OrderID>=0  order by OrderID desc,[CatenaID] desc";
            return DA.GetDataTable(sql, DA.CreateParameter("@shopID", "", shopID));
        }
        /// <summary>
        /// 读取帆船品牌
        /// </summary>
        /// <returns></returns>
        public DataTable Read(string catenaID)
        {
            // An empty catenaID is replaced by "0" before the lookup.
            if (string.IsNullOrEmpty(catenaID)) catenaID = "0";
            string sql = "SELECT [CatenaID],[DirName],[CatenaName],[keywords],[description],[Content],[PicUrl],[OrderID],[title] FROM [Y_Catena] where CatenaID=@CatenaID";
            return DA.GetDataTable(sql, DA.CreateParameter("@CatenaID", "", catenaID));
        }
        /// <summary>
        /// 读取帆船品牌
        /// </summary>
        /// <returns></returns>
        public DataTable ReadByDir(string catenaDir, string shopID)
        {
            string sql = "SELECT [CatenaID],[DirName],[CatenaName],[keywords],[description],[Content],[PicUrl],[OrderID],[title] FROM [Y_Catena] where shopID=@shopID";
            // With no catenaDir, the filter is shopID alone, so every brand of the shop is
            // returned.
            if (!string.IsNullOrEmpty(catenaDir))
            {
                sql += " and DirName=@DirName";
            }
            DbParameter[] dbp = {
                                    DA.CreateParameter("@shopID", "", shopID),
                                    DA.CreateParameter("@DirName", "", catenaDir)
                                };
            return DA.GetDataTable(sql, dbp);
        }
        /// <summary>
        /// 某个船系的信息
        /// </summary>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public string GetCatenaName(string catenaID)
        {
            string sql = "select  CatenaName from Y_Catena where catenaID=@catenaID";
            object obj = DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@catenaID", "", catenaID) });
            // A missing row or a NULL name gives "".
            if (obj == null || obj == DBNull.Value)
            {
                return "";
            }
            else
            {
                return obj.ToString();
            }
        }
        /// <summary>
        /// 统计帆船数量
        /// </summary>
        /// <param name="catenaID"></param>
        /// <returns></returns>
        public int CountYacht(string catenaID)
        {
            string sql = "select count(1) from [Y_Yacht] where catenaID=@catenaID";
            // count(1) always yields one value, so a brand with no yachts returns 0.
            return Convert.ToInt32(DA.ExecuteScalar(sql, new DbParameter[] { DA.CreateParameter("@catenaID", "", catenaID) }));
        }
    }
}
