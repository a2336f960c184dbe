// Stand-in for the two weather sites whose pages 008 WeatherBLL reads, written from the parsing there:
// GET /ip138/{city}.htm, a forecast page with the <p align="center"><table>...</table> that CaiJiTianQi cuts
// out (the page address is kept in W_Weather.IP138Url), and GET /html/weather/{CentralID}.shtml, a page with
// the <div class="todayLiving" id="index">...<div class="cleardiv"></div> part that CaiJiZhongYang cuts out.
// Pages are made for the asked city (weather-data.json) over the three days from today; unknown city: 404.
using System;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace OutsideServers
{
    static partial class Program
    {
        static readonly string[] WeekDays = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };

        static void Weather(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            string key = path.Substring(path.LastIndexOf('/') + 1).Split('.')[0];
            bool ip138 = path.StartsWith("/ip138/");
            JToken city = Load("weather-data.json")["cities"].FirstOrDefault(c => (string)c[ip138 ? "ip138" : "id"] == key);
            if (city == null || !(ip138 || path.StartsWith("/html/weather/")))
            {
                Reply(ctx, 404, "text/html; charset=utf-8", "<html><body>404</body></html>");
                return;
            }
            var sb = new StringBuilder("<html>\r\n<head><title>" + city["name"] + "天气预报</title></head>\r\n<body>\r\n");
            if (ip138)
            {
                string[] rows = { "", "", "" };
                for (int i = 0; i < 3; i++)
                {
                    DateTime d = DateTime.Today.AddDays(i);
                    rows[0] += "<td>" + d.ToString("yyyy-M-d") + " " + WeekDays[(int)d.DayOfWeek] + "</td>";
                    rows[1] += "<td><img src=\"/image/" + city["icon"][i] + ".gif\" /><br/>" + city["weather"][i] + "</td>";
                    rows[2] += "<td>" + city["high"][i] + "℃～" + city["low"][i] + "℃</td>";
                }
                // the row heads close with </td>, as on the site's page (WeatherBLL mends them to </th>)
                sb.Append("<p align=\"center\"><table width=\"600\" border=\"1\">\r\n<tr class=\"bg5\"><th>日期</td>" + rows[0] + "</tr>\r\n<tr><th>天气</td>" + rows[1]
                    + "</tr>\r\n<tr><th>气温</td>" + rows[2] + "</tr>\r\n</table></p>\r\n");
            }
            else
            {
                int low = (int)city["low"][0];
                string dress = low < 0 ? "寒冷，建议穿羽绒服、厚棉衣" : low < 15 ? "较冷，建议穿毛衣、夹克等外套" : "舒适，建议穿T恤、薄外套";
                string uv = (string)city["weather"][0] == "晴" ? "强，外出注意防晒" : "弱，可不采取防护措施";
                sb.Append("<div class=\"todayLiving\" id=\"index\">\r\n<h1>" + city["name"] + "今日生活指数</h1>\r\n<dl><dt><a href=\"/html/weather/" + key + ".shtml\"><h2>穿衣指数</h2></a></dt>\r\n<dd><b>"
                    + (low < 0 ? "寒冷" : low < 15 ? "较冷" : "舒适") + "</b><blockquote>" + dress + "</blockquote></dd></dl>\r\n<dl><dt><h2>紫外线指数</h2></dt>\r\n<dd><b>"
                    + uv.Split('，')[0] + "</b><blockquote>" + uv + "</blockquote></dd></dl>\r\n<div class=\"cleardiv\"></div>\r\n</div>\r\n");
            }
            Reply(ctx, 200, "text/html; charset=utf-8", sb.Append("</body>\r\n</html>").ToString());
        }
    }
}
