/*
 * Caches location lists fetched over HTTP, one entry per country and area pair. LocList is the
 * entry point: it builds a lower-cased key and returns the cached JSON if it has not expired.
 * Otherwise it takes a single static lock, checks the cache again and calls GetLocList. GetLocList
 * sends a GET with a token and stores the body for CacheHours when the response status is "1".
 * GetAddressOptionStr and GetAddressCodeToName then read such a JSON string, turning its val array
 * into HTML option tags or finding one entry's name by code.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text;
using ObneBex.Front.BLL.HttpUtil;
using System.Net.Json;
using Obrobex.Function;

namespace ObneBex.Front.BLL.Car
{
    /// <summary>
    /// 地点
    /// </summary>
    public class Address
    {
        /// <summary>
        /// Lifetime of a cached entry in hours: a response stored at 09:00 is served until 19:00.
        /// </summary>
        private static int CacheHours = 10;

        /// <summary>
        /// Key is the trimmed, lower-cased country followed by the area, e.g. "AU","BNE" gives
        /// "aubne". The concurrent dictionary is shared by all requests.
        /// </summary>
        private static IDictionary<String, Address> AddressDictionary = new ConcurrentDictionary<string, Address>();

        /// <summary>
        /// One lock serialises refreshes for every key, so only one outgoing request runs at a
        /// time. A thread that waited finds the fresh entry written by the thread before it.
        /// </summary>
        private static object objectlock = new object();

        /// <summary>
        /// 响应的地点
        /// </summary>
        public String json { get; set; }

        /// <summary>
        /// json失效时间
        /// </summary>
        public DateTime outDateTime { get; set; }

        public static String LocList(String country, String area)
        {
            if (string.IsNullOrWhiteSpace(country) || string.IsNullOrWhiteSpace(area))
            {
                return "country|area不能为空";
            }
            // Both parts are trimmed and lower-cased before joining, so " UK","lon" and "uk","LON"
            // share the key "uklon".
            String dataKey = country.Trim().ToLower() + area.Trim().ToLower();

            // This check runs outside the lock while other threads may write the dictionary, which
            // the concurrent dictionary supports.
            Address cached;
            if (AddressDictionary.TryGetValue(dataKey, out cached) && DateTime.Now < cached.outDateTime)
            {
                return cached.json;
            }
            else
            {
                lock (objectlock)
                {
                    try
                    {
                        // Checked again under the lock, because another thread may have refreshed
                        // the entry while this one waited.
                        if (AddressDictionary.ContainsKey(dataKey))
                        {
                            Address address = AddressDictionary[dataKey];
                            if (DateTime.Now >= address.outDateTime)
                            {
                                // The expired entry stays in place until GetLocList replaces it.
                                // If the new response's status is not "1", the old entry is kept
                                // and the new body is still returned.
                                return GetLocList(country, area);
                            }
                            else
                            {
                                return address.json;
                            }
                        }
                        else
                        {
                            return GetLocList(country, area);
                        }
                    }
                    catch (Exception ex)
                    {
                        FilesOP.WriteErrLog(ex.ToString(), COM.WebConfig.AlamoLogsDir);
                    }
                    return "";
                }
            }
        }

        /// <summary>
        /// 根据国家和地区获取对应地点的地点列表
        /// </summary>
        /// <param name="country">国家代码 如：AU，UK</param>
        /// <param name="area">地区代码，如：BNE，LON</param>
        /// <returns>响应String,以便记录日志</returns>
        private static String GetLocList(String country, String area)
        {
            if (string.IsNullOrWhiteSpace(country) || string.IsNullOrWhiteSpace(area))
            {
                return "country|area不能为空";
            }
            var http = new HttpHelper();
            var item = new HttpParameter();

            item.Method = "GET";
            // Domain and token are both taken from AlamoBLL on each call; token, country and area
            // are sent with the GET.
            item.URL = AlamoBLL.GetDomain() + "/mob/car/locList.htm";
            IDictionary<string, String> parameter = new Dictionary<string, string>();
            parameter.Add("token", AlamoBLL.GetToken());
            parameter.Add("country", country);
            parameter.Add("area", area);
            item.GetParameter = parameter;
            HttpResult response = http.GetHtml(item);

            // Same key rule as LocList, so the entry stored here is the one LocList looks up.
            var dataKey = country.Trim().ToLower() + area.Trim().ToLower();

            JsonTextParser parser = new JsonTextParser();

            JsonArrayCollection list = new JsonArrayCollection();

            JsonObjectCollection json = (JsonObjectCollection)parser.Parse(response.Html);
            string status = json["status"].String();
            // Only a status of "1" is cached; any other status still returns the body to the
            // caller, uncached.
            if (status == "1")
            {
                Address address = new Address();
                address.json = response.Html;
                address.outDateTime = DateTime.Now.AddHours(CacheHours);  //当前时间加x小时
                // Removing first lets an expired entry be replaced; Add on an existing key would
                // throw.
                if (AddressDictionary.ContainsKey(dataKey))
                {
                    AddressDictionary.Remove(dataKey);
                }
                AddressDictionary.Add(dataKey, address);
            }
            return response.Html;
        }

        /// <summary>
        /// 解析地点,如果响应的数据有异常,那么记录日志,返回""
        /// </summary>
        /// <param name="json">地点的json数据</param>
        /// <param name="selectOption">被选中的地点code</param>
        /// <returns>解析后的Option字符串</returns>
        public static string GetAddressOptionStr(String json, String selectOption = "")
        {
            var str = new StringBuilder();
            JsonTextParser parser = new JsonTextParser();

            // Placeholders: 0 code, 1 airCode, 2 name, 3 addr, 4 city, 5 airCode again, 6 cnty, 7
            // the selected attribute or nothing. An entry whose code equals selectOption gets
            // selected="selected", and its text reads name, addr, city and airCode separated by
            // spaces.
            String optionStr = "<option value=\"{0}\" airCode=\"{1}\" cnty=\"{6}\" {7}>{2} {3} {4} {5}</option>";
            String selectHTML = "selected=\"selected\"";
            try
            {
                JsonObjectCollection JSON = (JsonObjectCollection)parser.Parse(json);
                string status = JSON["status"].String();
                // For any status other than "1", the mapped status message and the raw JSON are
                // logged and no options are built.
                if (status == "1")
                {
                    JsonArrayCollection listJson = JSON["val"] as JsonArrayCollection;
                    if (listJson != null)
                    {
                        // Each element is cast to an object; if one is not, the exception is
                        // caught below and the options built so far are returned.
                        foreach (JsonObjectCollection jo in listJson)
                        {
                            str.AppendFormat(optionStr, jo["code"].String(), jo["airCode"].String(), jo["name"].String(), jo["addr"].String(), jo["city"].String(), jo["airCode"].String(), jo["cnty"].String(), jo["code"].String() == selectOption ? selectHTML : "");
                        }
                    }
                }
                else
                {
                    FilesOP.WriteErrLog(AlamoBLL.GetStatusToMsg(status) + "-解析地点-" + json, COM.WebConfig.AlamoLogsDir);
                }
            }
            catch (Exception ex)
            {
                FilesOP.WriteErrLog(json + "-解析地点-" + ex.ToString(), COM.WebConfig.AlamoLogsDir);
            }
            return str.ToString();
        }

        /// <summary>
        ///根据地点code获得地点名称
        /// </summary>
        /// <param name="json">地点Json数据</param>
        /// <param name="code">地点code</param>
        /// <returns>地点名称</returns>
        public static String GetAddressCodeToName(String json, String code)
        {
            JsonTextParser parser = new JsonTextParser();
            // There is no try/catch here, so JSON that fails to parse, or is not an object, throws
            // to the caller.
            JsonObjectCollection JSON = (JsonObjectCollection)parser.Parse(json);
            string status = JSON["status"].String();
            if (status == "1")
            {
                JsonArrayCollection listJson = JSON["val"] as JsonArrayCollection;
                if (listJson != null)
                {
                    foreach (JsonObjectCollection jo in listJson)
                    {
                        // The first entry with a matching code wins; no match, or a status other
                        // than "1", gives an empty string.
                        if (jo["code"].String() == code)
                        {
                            return jo["name"].String();
                        }
                    }
                }
            }
            else
            {
                FilesOP.WriteErrLog(AlamoBLL.GetStatusToMsg(status) + "-根据地点的code获取名称-" + json, COM.WebConfig.AlamoLogsDir);
            }
            return "";
        }
    }
}
