using System.Net.Http;
using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// 经 start 脚本启动的网站 http://localhost:8080/ 的任务测试
    /// </summary>
    public class SiteTests
    {
        [Fact]
        public void UnknownHostGets404()
        {
            var client = new HttpClient();
            var req = new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1:8080/");
            req.Headers.Host = "nosuchsite";
            var resp = client.SendAsync(req).Result;
            Assert.Equal(404, (int)resp.StatusCode);
        }
    }
}
