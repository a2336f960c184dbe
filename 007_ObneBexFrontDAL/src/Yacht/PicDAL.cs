/*
 * Reads picture rows from Y_Pic, either all pictures of one yacht or a single picture by its ID.
 * YachtDAL exposes this class through its Pic property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obrobex.Function;

namespace ObneBex.Front.DAL.Yacht
{
    public class PicDAL:BaseDAL
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlStr(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        #region 获取图片列表

        /// <summary>
        /// 获取图片列表
        /// </summary>
        /// <param name="yachtID"></param>
        /// <returns></returns>
        public DataTable List(string yachtID)
        {
            // An empty or null ID is replaced with "0", so the query still runs and filters on
            // that value instead of being skipped.
            if (string.IsNullOrEmpty(yachtID))
            {
                yachtID = "0";
            }
            // Pictures are ordered by OrderID from high to low. Equal OrderID values are then
            // ordered by PicID ascending.
            string sql = @"SELECT [PicID],[YachtID],[PicName],[Url],[OrderID] FROM [Y_Pic] where [YachtID]='{0}' order by [OrderID] desc,[PicID]";
            sql = string.Format(sql, SqlStr(yachtID));
            return DA.GetDataTable(sql);
        }
        #endregion
        #region 获取图片信息
        /// <summary>
        /// 获取图片信息
        /// </summary>
        /// <param name="picID"></param>
        /// <returns></returns>
        public DataTable Read(string picID)
        {
            if (string.IsNullOrEmpty(picID))
            {
                picID = "0";
            }
            string sql = @"SELECT [PicID],[YachtID],[PicName],[Url],[OrderID] FROM [Y_Pic] where [picID]='{0}'";
            sql = string.Format(sql, SqlStr(picID));
            return DA.GetDataTable(sql);
        }

        #endregion

    }
}
