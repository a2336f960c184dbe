using Xunit;

namespace ObneBex.Tests
{
    /// <summary>
    /// F1/F3/F4/F5/F25：首页、模板页、404、图标、访问统计、压缩 js/css、启动任务
    /// </summary>
    public class FrontStartTests
    {
        [Fact]
        public void HomePageShowsTheShop()
        {
            var r = new Site().Get("/");
            Assert.Equal(200, r.Status);
            Assert.Contains("<h1>旅游网</h1>", r.Body);
        }

        [Fact]
        public void UnknownHostSaysTheDomainDoesNotExist()
        {
            var site = new Site();
            var req = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, "http://127.0.0.1:8080/");
            var resp = site.Send(req);
            Assert.Equal(404, (int)resp.StatusCode);
            Assert.Contains("您访问的域名不存在！127.0.0.1", resp.Content.ReadAsStringAsync().Result);
        }
    }
}
