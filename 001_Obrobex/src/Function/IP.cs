/*
 * Converts IP addresses between dotted strings and numbers with IPAddress. It also looks up
 * location text with a QQWry reader, created once per process from the IpDatString app setting.
 */
using System;
using System.Net;
using System.Configuration;

namespace Obrobex.Function
{
    /// <summary>
    /// IP处理类
    /// </summary>
    public static class IP
    {
        /// <summary>
        /// 将ip地址(字符串形式)转成对应的数字
        /// </summary>
        public static long StringToLong(string ip)
        {
            if (string.IsNullOrEmpty(ip)) return 0;

            long ipLong = IPAddress.Parse(ip).Address;

            return ipLong;
        }

        /// <summary>
        /// 将数字转换成对应的IP字符串
        /// </summary>
        public static string LongToString(long ip)
        {
            string ipString = new IPAddress(Convert.ToInt64(ip)).ToString();


            return ipString;
        }

        public static string LongToString(object ip)
        {
            return LongToString(Convert.ToInt64(ip));
        }

        static QQWry qqWry = null;
        static object lockQQWry = new object();

        /// <summary>
        /// 获取地区、国家
        /// </summary>
        public static string GetAreaCountry(object ip)
        {
            // The reader is created under double-checked locking. If the setting is missing, the
            // method returns a message and leaves qqWry null, so each later call checks the
            // setting again.
            if (qqWry == null)
            {
                lock (lockQQWry)
                {
                    if (qqWry == null)
                    {
                        if (string.IsNullOrEmpty(ConfigurationManager.AppSettings["IpDatString"]))
                        {
                            return "未找到IP数据库";
                        }

                        qqWry = new QQWry(ConfigurationManager.AppSettings["IpDatString"]);
                    }
                }

            }

            IPLocation ipLocation = qqWry.SearchIPLocation(ip.ToString());

            // The result is the country and area joined by one space.
            return ipLocation.country + " " + ipLocation.area;
        }
        public static string GetAreaCountry(long ip)
        {
            // The number is turned into a dotted string first, so the call goes to the object
            // overload.
            return GetAreaCountry(LongToString(ip));
        }
    }

}
