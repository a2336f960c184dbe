/*
 * Computes the great-circle distance between two points given in degrees, using the haversine
 * formula on a sphere of EARTH_RADIUS kilometres, and returns metres.
 */
using System;
using System.Web;

namespace ObneBex.Front.Web.Controllers.Help
{
    public static class GoogleMapHelper
    {

        #region 经纬度计算距离

        private static double rad(double d)
        {
            return d * Math.PI / 180.0;
        }
        private static double EARTH_RADIUS = 6378.137;
        /// <summary>
        /// 经纬度计算距离计算
        /// </summary>
        /// <param name="lat1">纬度1</param>
        /// <param name="lng1">经度1</param>
        /// <param name="lat2">纬度2</param>
        /// <param name="lng2">经度2</param>
        /// <returns>单位(米)</returns>
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            double radLat1 = rad(lat1);
            double radLat2 = rad(lat2);
            double a = radLat1 - radLat2;
            double b = rad(lng1) - rad(lng2);

            // a and b are the latitude and longitude differences in radians, and the formula gives
            // the central angle. Example: two points one degree apart on one meridian give about
            // 0.0174533 rad.
            double result = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2) + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            result = result * EARTH_RADIUS;
            // Rounds the kilometres to four decimals before converting. The one-degree example
            // gives 111.3195 km, which is returned as 111319.5 m.
            result = Math.Round(result * 10000) / 10000;
            return result * 1000;
        }

        #endregion
    }
}
