/*
 * An HTTP handler that renders a tag's top hotels as an HTML block and wraps it in a JavaScript
 * document.write statement, so a page can embed it with a script include. Query value "t" names
 * the tag, TagEntity.Get resolves it, and HotelBLL.ListTop supplies the rows that a StringBuilder
 * turns into markup. An unknown or blank tag, or an empty result, leaves the response body empty.
 */
using System;
using System.Linq;
using System.Web;
using ObneBex.Front.Web.Controllers;
using ObneBex.Front.COM;
using Obrobex.DBUtility;
using Obrobex.Function;
using System.Data;
using System.Text;

namespace ObneBex.Front.Web.Inc
{
    /// <summary>
    /// GetHotelTopList 的摘要说明
    /// </summary>
    public class GetHotelTopList : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            var tagName = RequestParameter.QueryString("t");

            if (!string.IsNullOrWhiteSpace(tagName))
            {
                var tag = TagEntity.Get(tagName);
                if (tag != null)
                {

                    var vModel = ViewModel.CreateModel();
                    // Passes "5" and the tag's ID. The rows must have the hotelName, hotelID,
                    // picUrl and price columns that are read below.
                    DataTable dt = vModel.serviceBLL.HotelBLL.ListTop("5", tag.TagID.ToString());
                    if (dt.Rows.Count > 0)
                    {

                        StringBuilder builder = new StringBuilder();
                        // Text is HTML-encoded first and then JavaScript-string-encoded. It shows
                        // as text, and a quote in it cannot end the single-quoted literal given to
                        // document.write.
                        string tagText = HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(tag.TagName));
                        builder.Append("<div class=\"mores\"><div class=\"title\">");
                        builder.AppendFormat("<span class=\"h2\">{0}酒店预订</span>", tagText);
                        // The "more" link is the shop index with the tag's ID as its t query
                        // value.
                        builder.AppendFormat("<span class=\"more\"><a href=\"{0}\" target=\"_blank\" title=\"更多{1}酒店\">更多&gt;&gt;</a></span>", vModel.ShopUrl.Index(null) + "?t=" + tag.TagID.ToString(), tagText);
                        builder.Append("</div><div class=\"border_side hotel\"><ul>");
                        // index counts rows from 1, so only the first two hotels get a 200x150
                        // thumbnail above their name.
                        int index = 0;
                        foreach (DataRow row in dt.Rows)
                        {
                            index++;
                            string hotelName = HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(ReadTableField.GetString(row["hotelName"])));

                            builder.AppendFormat(" <li>");
                            if (index <= 2)
                            {
                                builder.AppendFormat("<div><a href=\"{0}\"  target=\"_blank\" rel=\"nofollow\"><img src=\"{2}\" alt=\"{1}\" /></a></div>",
                                                          vModel.ShopUrl.HotelShow(ReadTableField.GetString(row["hotelID"])), hotelName
                                                          , WebUrl.PicUrl(row["picUrl"], 200, 150));
                            }
                            builder.AppendFormat("<div><a href=\"{0}\"  target=\"_blank\">{1}</a> <span class=\"price\">{2}元</span>起</div>",
                                                vModel.ShopUrl.HotelShow(ReadTableField.GetString(row["hotelID"])), hotelName, ReadTableField.GetString(row["price"])
                                                );

                            builder.AppendFormat(" </li>");



                        }
                        builder.Append("</ul></div><div class=\"border_bottom\"></div></div>");



                        // The whole block becomes one single-quoted string literal. The markup
                        // written above uses double quotes only, so its own attributes don't close
                        // the literal.
                        context.Response.Write("document.write('" + builder.ToString() + "')");

                    }


                }
            }

        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request instead of
        /// reusing one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
