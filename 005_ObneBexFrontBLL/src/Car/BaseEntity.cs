/*
 * Base class for the car query entities. It orders them by sSort and pulls a named array out of
 * the val object of a JSON response whose status is "1". On any other status or error it logs the
 * problem and returns an empty array.
 */
using System;
using System.Net.Json;
using Obrobex.Function;

namespace ObneBex.Front.BLL.Car
{
    /// <summary>
    /// 查询条件实体基类，按sSort排序
    /// </summary>
    public class BaseEntity : IComparable
    {
        /// <summary>
        /// 排序
        /// </summary>
        public int sSort { get; set; }

        /// <summary>
        /// Throws when obj's runtime type differs from this one's, so only lists of a single entity
        /// type can be sorted; a null obj throws at GetType. Returns the sSort difference, e.g. 5
        /// against 2 gives 3, so the lower sSort sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!obj.GetType().Equals(GetType()))
            {
                throw new Exception("");
            }
            BaseEntity entity = obj as BaseEntity;
            return sSort - entity.sSort;
        }

        /// <summary>
        /// 根据标准输出json数据获取指定名称的数组
        /// </summary>
        /// <param name="json">json数据</param>
        /// <param name="name">数组名称，如：country，area</param>
        /// <returns>数组集合</returns>
        public static JsonArrayCollection GetJsonArrayCollectionByName(string json, string name)
        {
            JsonTextParser parser = new JsonTextParser();
            // Starts empty so every failure path returns an empty collection that callers can loop
            // over, never null.
            JsonArrayCollection list = new JsonArrayCollection();
            try
            {
                JsonObjectCollection JSON = (JsonObjectCollection)parser.Parse(json);
                string status = JSON["status"].String();
                if (status == "1")
                {
                    JsonObjectCollection val = JSON["val"] as JsonObjectCollection;
                    if (val != null)
                    {
                        // If the named key is missing or is not an array, the empty list is kept.
                        list = (val[name] as JsonArrayCollection) ?? list;
                    }
                }
                else
                {
                    // A status other than "1" is logged with the message AlamoBLL maps it to,
                    // together with the raw JSON.
                    FilesOP.WriteErrLog(AlamoBLL.GetStatusToMsg(status) + "-查询条件-" + json, COM.WebConfig.AlamoLogsDir);
                }
            }
            catch (Exception ex)
            {
                FilesOP.WriteErrLog(json + "-查询条件-" + ex.ToString(), COM.WebConfig.AlamoLogsDir);
            }
            return list;
        }
    }
}
