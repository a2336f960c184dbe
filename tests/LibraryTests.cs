/*
 * Checks the helper library through its public static members. These cover field reading with
 * conversion and defaults, request parameters read from a fake HttpContext, a Rijndael round trip,
 * the pager HTML and DataTable-to-JSON output, parsing of the car API's country answer, conversion
 * between simplified and traditional Chinese, and the web cache. The request test is the only one
 * that sets shared state, and it clears HttpContext.Current in a finally block so later tests do
 * not see it.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using Obrobex.DBUtility;
using Obrobex.Function;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// 001 帮助库与第三方替代实现的规则：字段读取的转换与缺省、请求参数缺省、加解密往返、分页条与 Json、
    /// 租车接口应答解析、简繁转换、缓存
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void ReadTableFieldConvertsAndFallsBackToDefaults()
        {
            // All three columns are strings, so each getter has to convert the text to int,
            // DateTime or bool.
            var dt = new DataTable();
            dt.Columns.Add("n"); dt.Columns.Add("d"); dt.Columns.Add("b");
            dt.Rows.Add("12", "2024-05-01", "True");
            // The T1Row getters read the named column of the first row.
            Assert.Equal(12, ReadTableField.GetIntT1Row(dt, "n"));
            Assert.Equal(new DateTime(2024, 5, 1), ReadTableField.GetDateTime(dt.Rows[0]["d"]));
            Assert.True(ReadTableField.GetBooleanT1Row(dt, "b"));
            // DBNull gives the supplied default 7.
            Assert.Equal(7, ReadTableField.GetInt(DBNull.Value, 7));
            // Text that does not parse gives 0 when no default is passed.
            Assert.Equal(0, ReadTableField.GetInt("abc"));
            // A table with no rows gives the supplied default rather than failing.
            Assert.Equal("x", ReadTableField.GetStringT1Row(new DataTable(), "n", "x"));
            // Null gives an empty string.
            Assert.Equal("", ReadTableField.GetString(null));
        }

        [Fact]
        public void RequestParameterGivesDefaultsForMissingValues()
        {
            // The third HttpRequest argument is the query string, so a=1 is present only in the
            // query and the request has no form values.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/?a=1&e=", "a=1&e="), new HttpResponse(new StringWriter()));
            try
            {
                Assert.Equal("1", RequestParameter.QueryString("a", "9"));
                Assert.Equal("9", RequestParameter.QueryString("missing", "9"));
                // Without a default, a missing key gives an empty string.
                Assert.Equal("", RequestParameter.QueryString("missing"));
                // QueryStringForm finds a in the query even though the form is empty.
                Assert.Equal("1", RequestParameter.QueryStringForm("a"));
                // The form has no a, so the default is returned.
                Assert.Equal("d", RequestParameter.Form("a", "d"));
            }
            finally { HttpContext.Current = null; }
        }

        [Fact]
        public void RijndaelRoundTripWithTheMemberKeyForm()
        {
            var r = new Obrobex.Safe.Rijndael("<RIJNDAEL_KEY>", "<RIJNDAEL_IV>");
            string secret = r.Encrypto("1234567|2024-05-01");
            Assert.NotEqual("1234567|2024-05-01", secret);
            Assert.Equal("1234567|2024-05-01", r.Decrypto(secret));
            // Decrypting with another key and IV is expected to give an empty string rather than
            // throw.
            Assert.Equal("", new Obrobex.Safe.Rijndael("other", "iv").Decrypto(secret));
        }

        [Fact]
        public void PagerAndJson()
        {
            // With 10 rows per page and 35 rows, the page count is 35 / 10 rounded up, which is 4,
            // so page 2 links to page 3 as next and to page 4 as last, each put into the {0} slot
            // of the URL.
            string pager = WebUI.ShowPage_ReURL("/list?p={0}", 2, 10, 35, 5);
            Assert.Contains("共35条 第2/4页", pager);
            Assert.Contains("href=\"/list?p=3\">下一页", pager);
            Assert.Contains("href=\"/list?p=4\">尾页", pager);
            var dt = new DataTable();
            dt.Columns.Add("name"); dt.Columns.Add("t", typeof(DateTime));
            dt.Rows.Add("a\"b", new DateTime(2024, 5, 1, 8, 0, 0));
            // The JSON is parsed back so that escaping is checked by value: the quote inside the
            // name must survive, and the DateTime column must come out as a plain date-and-time
            // string.
            var back = Newtonsoft.Json.Linq.JArray.Parse(WebUI.ToJson(dt));
            Assert.Equal("a\"b", (string)back[0]["name"]);
            Assert.Equal("2024-05-01 08:00:00", (string)back[0]["t"]);
        }

        [Fact]
        public void CarApiResponseParsing()
        {
            string json = "{\"status\":\"1\",\"val\":{\"country\":[{\"sVal\":\"US\",\"sTxt\":\"美国\",\"desc\":\"US,1,11\",\"isDefault\":\"1\"},{\"sVal\":\"GB\",\"sTxt\":\"英国\",\"desc\":\"GB,44,10\",\"isDefault\":\"0\"}]}}";
            // GetsValToTxt maps a country's sVal to its sTxt.
            Assert.Equal("英国", ObneBex.Front.BLL.Car.Country.GetsValToTxt(json, "GB"));
            string options = ObneBex.Front.BLL.Car.Country.GetOptionStr(json, "US");
            // The option for the chosen value carries its desc attribute and selected="selected".
            Assert.Contains("<option value=\"US\" desc=\"US,1,11\" selected=\"selected\">美国</option>", options);
            // An empty country list gives an empty string.
            Assert.Equal("", ObneBex.Front.BLL.Car.Country.GetsValToTxt("{\"status\":\"1\",\"val\":{\"country\":[]}}", "GB"));
        }

        [Fact]
        public void TraditionalAndSimplifiedConversion()
        {
            var e = new EncodeMy.EncodeRobert();
            Assert.Equal("欧洲旅游", e.SCTCConvert(EncodeMy.ConvertType.Traditional, EncodeMy.ConvertType.Simplified, "歐洲旅遊"));
            Assert.Equal("歐洲旅遊", e.SCTCConvert(EncodeMy.ConvertType.Simplified, EncodeMy.ConvertType.Traditional, "欧洲旅游"));
        }

        [Fact]
        public void WebCacheKeepsAndDropsValues()
        {
            string key = "k" + Guid.NewGuid().ToString("n");
            Assert.Null(Obrobex.CacheCls.WebCache.GetCache(key));
            Obrobex.CacheCls.WebCache.SetCache(key, "v");
            Assert.Equal("v", Obrobex.CacheCls.WebCache.GetCache(key));
            Obrobex.CacheCls.WebCache.DelCache(key);
            Assert.Null(Obrobex.CacheCls.WebCache.GetCache(key));
        }
    }
}
