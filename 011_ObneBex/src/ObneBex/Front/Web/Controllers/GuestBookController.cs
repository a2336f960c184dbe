/*
 * Serves the shop's guest book. List and TagList page through messages from GuestBookBLL.ListPage,
 * whose first table holds the total row count and whose second holds the rows, and build two
 * pagination strings for the view. Show either saves a posted message and sends WeChat, OA and
 * mail notices, or displays one message with links to its previous and next neighbours. GetJson
 * dispatches on an action parameter to list HTML, CKEditor image upload, or the UpFile view, whose
 * POST runs UpFile. UpFile uses IsInGuestBookImg to keep saved and deleted files under
 * upfiles/GuestBookImg. Each public action returns null when no shop is resolved.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Mvc;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.Front.COM;
using ObneBex.Front.Web.Controllers.Help;
using WebUI = ObneBex.Front.Web.Controllers.Help.WebUI;

namespace ObneBex.Front.Web.Controllers
{
    /// <summary>
    /// 留言簿
    /// </summary>
    public class GuestBookController : BaseCtl
    {
        /// <summary>
        /// 留言簿列表
        /// </summary>
        /// <param name="page">第几页</param>
        /// <returns></returns>
        public ActionResult List(string page)
        {
            // GetModel supplies the shop, its URL helper and the service layer used below.
            ViewModel<DataTable> model = GetModel<DataTable>();
            // Without a resolved shop the action returns null, giving an empty response instead of
            // a view.
            if (model.ShopEntity == null) return null;
            int pagesize = 10;
            // The page is passed through as a string, unchecked. The later Convert.ToInt32(page)
            // throws on non-numeric text and gives 0 for null.
            DataSet ds = model.serviceBLL.GuestBookBLL.ListPage(pagesize.ToString(), page, "2");
            // The second table holds the message rows shown by the view.
            model.Data = ds.Tables[1];
            // The "{0}" placeholder is what Pagination fills with each page number.
            string pageurl = model.ShopUrl.GuestBookList("{0}");
            // Reads the total row count from column 1 of the first row of the first table.
            int totalrow = System.Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            // pagestr and pagestr2 differ only in the extra trailing argument passed to
            // Pagination.
            ViewData["pagestr"] = WebUI.Pagination(pageurl, model.ShopUrl.GuestBookList(1), System.Convert.ToInt32(page), pagesize,
                totalrow, 3);
            ViewData["pagestr2"] = WebUI.Pagination(pageurl, model.ShopUrl.GuestBookList(1), System.Convert.ToInt32(page), pagesize,
                totalrow);
            // These flags tell the view to show the menu with the guest book entry selected.
            ViewData["menushow"] = true;
            ViewData["toolsmenu"] = "guestbook";
            return View(model);
        }

        /// <summary>
        /// 留言簿列表
        /// </summary>
        /// <param name="page">第几页</param>
        /// <returns></returns>
        public ActionResult TagList(string tagPinYin, string page)
        {
            ViewModel<DataTable> model = GetModel<DataTable>();
            // Without a resolved shop the action returns null, giving an empty response instead of
            // a view.
            if (model.ShopEntity == null) return null;
            string tagId = "";
            // An unknown tag pinyin returns a 404 before any database query.
            TagEntity tag = TagEntity.Get(tagPinYin);
            if (tag != null)
            {
                tagId = tag.TagID.ToString();
            }
            else
            {
                return View404("");
            }
            int pagesize = 10;
            // Same listing as List, but filtered by the tag id passed as the fifth argument, with
            // an empty fourth argument.
            DataSet ds = model.serviceBLL.GuestBookBLL.ListPage(pagesize.ToString(), page, "2", "", tagId);
            model.Data = ds.Tables[1];
            // The pagination pattern is this page-1 URL with "/{0}" appended.
            var url = model.ShopUrl.GuestBookTagList(tagPinYin, 1);
            // Reads the total row count from column 1 of the first row of the first table.
            int totalrow = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["pagestr"] = WebUI.Pagination(url + "/{0}",
                model.ShopUrl.GuestBookTagList(tagPinYin, 1),
                Convert.ToInt32(page), pagesize, totalrow, 3);
            ViewData["pagestr2"] = WebUI.Pagination(url + "/{0}",
                model.ShopUrl.GuestBookTagList(tagPinYin, 1),
                Convert.ToInt32(page), pagesize,
                totalrow);
            ViewData["menushow"] = true;
            ViewData["toolsmenu"] = "guestbook";
            // Passed through so the view can build links for the same tag.
            ViewData["tagPinYin"] = tagPinYin;
            return View(model);
        }

        /// <summary>
        /// 留言簿内容
        /// </summary>
        /// <param name="gbid">留言ID</param>
        /// <returns></returns>
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult Show(string gbid)
        {
            // Request validation is off for this action through ValidateInput(false), so posted
            // fields can contain markup.
            ViewModel<DataTable> model = GetModel<DataTable>();
            if (model.ShopEntity == null) return null;
            // A POST saves a new message and writes the save result as the whole response. Any
            // other request type displays message gbid.
            if (Request.RequestType == "POST")
            {
                // Request.Form is read-only, so it is copied before the IP and referrer fields are
                // added.
                var formCol = new System.Collections.Specialized.NameValueCollection(Request.Form);
                formCol["BookIP"] = Request.UserHostAddress;
                // 留言页面地址
                formCol["FromUrl"] = Request.UrlReferrer == null ? "" : Request.UrlReferrer.ToString();
                // The save happens before the notifications, so a notification failure does not
                // undo it.
                string result = model.serviceBLL.GuestBookBLL.Save(formCol);
                // The notices below sit inside a try, so their failures are only logged and the
                // save result is still written.
                try
                {
                    string content = formCol["Content"];

                    // The WeChat notice goes to the shop's LYMsgUser and is tagged with
                    // WebConfig.productNumber.
                    if (WebConfig.IsSendWeiXinMessage)
                    {

                        Obrobex.Message.MessageModel wxMsgModel = new Obrobex.Message.MessageModel();
                        wxMsgModel.Title = "【" + model.ShopEntity.ShopName + "】" + model.ShopEntity.BrandName + "有新留言！";
                        wxMsgModel.Content = content;
                        wxMsgModel.SysName = WebConfig.productNumber;
                        wxMsgModel.Receiver = model.ShopEntity.LYMsgUser;
                        Obrobex.Message.Client.ClientSingle.Send(wxMsgModel);
                    }
                    OAService.PublicService oaSVR = new OAService.PublicService(
                        WebConfig.InvokeUserName, WebConfig.InvokeUserPwd);
                    string msg = "【" + model.ShopEntity.ShopName + "】" +
                        model.ShopEntity.BrandName
                        + "有新留言！ 姓名：" + formCol["Name"] + "  " + content;
                    // Long messages are cut to 500 characters plus "...", so at most 503
                    // characters are sent.
                    if (msg.Length > 500)
                    {
                        msg = msg.Substring(0, 500) + "...";
                    }
                    if (WebConfig.IsSendWeiXinMessage)
                    {
                        // The OA message is sent only if a group list or a user list is
                        // configured. The group placeholder is replaced with the shop's GroupID.
                        if (!string.IsNullOrWhiteSpace(WebConfig.WeiXinMsgGroups)
                            || !string.IsNullOrWhiteSpace(WebConfig.WeiXinMsgUsers))
                        {
                            oaSVR.SendWeiXinMsg(WebConfig.WeiXinMsgGroups
                                .Replace("{当前部门}", model.ShopEntity.GroupID.ToString()),
                                WebConfig.WeiXinMsgUsers,
                                msg);
                        }
                    }

                    // The referrer and IP are added after the WeChat and OA texts were built, so
                    // only the mail carries them.
                    content += "\r\n\r\n留言地址:" + formCol["FromUrl"];
                    content += "\r\n留言客户IP:" + formCol["BookIP"];
                    // The mail goes to the shop's configured address, with the brand name in the
                    // subject argument.
                    Help.MailSend.SendMailGuestBook("(" + model.ShopEntity.BrandName + ")", content, model.ShopEntity.Mail);
                }
                catch(Exception ex)
                {
                    Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(), Server.MapPath("~/App_Data/logs/"));
                }
                // The action returns null after writing the result directly, so no view is
                // rendered for a POST.
                Response.Write(result);
                return null;
            }
            // An unknown message id returns a 404.
            DataTable dt = model.serviceBLL.GuestBookBLL.Read(gbid);
            if (dt.Rows.Count == 0) return View404("");
            model.Data = dt;

            //留言上一页/下一页
            DataSet upNextDs = model.serviceBLL.GuestBookBLL.ReadUpNext(gbid);
            // ReadUpNext returns the previous message in its first table and the next one in its
            // second.
            DataTable upDT = upNextDs.Tables[0];
            if (upDT.Rows.Count > 0)
            {
                string strTrim = ReadTableField.GetString(upDT.Rows[0]["Content"]);
                // The neighbour's content is shortened to 30 characters with ".." as its link
                // text.
                strTrim = StringOP.SubstringMy(strTrim, 30, "..");
                string url = model.ShopUrl.GuestBookShow(upDT.Rows[0]["GBID"]);
                ViewData["dtp"] = string.Format("<a href=\"{0}\">{1}</a>", url, strTrim);
            }
            else
            {
                // With no previous message, a "none" placeholder span is shown instead of a link.
                ViewData["dtp"] = "<span class=\"none\">没有了</span>";
            }
            // The next-message link is built the same way as the previous one.
            DataTable nextDT = upNextDs.Tables[1];
            if (nextDT.Rows.Count > 0)
            {
                string strTrim = ReadTableField.GetString(nextDT.Rows[0]["Content"]);
                strTrim = StringOP.SubstringMy(strTrim, 30, "..");
                string url = model.ShopUrl.GuestBookShow(nextDT.Rows[0]["GBID"]);
                ViewData["dtn"] = string.Format("<a href=\"{0}\">{1}</a>", url, strTrim);
            }
            else
            {
                ViewData["dtn"] = "<span class=\"none\">没有了</span>";
            }

            ViewData["menushow"] = true;
            ViewData["toolsmenu"] = "guestbook";
            return View(model);
        }

        /// <summary>
        /// 获取json
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult GetJson()
        {
            // Without a resolved shop the action returns null, giving an empty response instead of
            // a view.
            ViewModel<DataSet> model = GetModel<DataSet>();
            if (model.ShopEntity == null)
            {
                return null;
            }
            // The action is lowercased, so "GuestBookList" and "guestbooklist" both match.
            string action = RequestParameter.QueryString("action", "").ToLower();
            string page = RequestParameter.QueryString("pageIndex", "1");
            if (action == "guestbooklist")
            {
                // pageIndex and pageSize default to 1 and 10 when absent.
                string pagesize = RequestParameter.QueryString("pageSize", "10");
                DataSet ds = model.serviceBLL.GuestBookBLL.ListPage(pagesize.ToString(), page, "2");
                // Writes the list HTML only when the result has at least two tables. Otherwise the
                // response stays empty.
                if (!(ds.Tables.Count < 2))
                {
                    Response.Write(WebUI.GuestBookListhtml(ds.Tables[1], model));
                }
            }
            else if (action == "ckeditorupload") // ckeditor 上传图片
            {
                // CKEditor sends the callback number in CKEditorFuncNum. If it is missing,
                // ToString throws on null.
                string callback = Request.QueryString["CKEditorFuncNum"]
                    .ToString();
                HttpFileCollectionBase files = Request.Files;
                // Each posted file is checked and answered on its own, so one response can hold
                // several scripts.
                for (int i = 0; i < files.Count; i++)
                {
                    HttpPostedFileBase file = files[i];
                    string filename = Path.GetFileName(file.FileName);
                    string contentType = file.ContentType.ToString();
                    // Both the MIME type and the lowercased extension must be allowed. "a.PNG"
                    // sent as image/png passes, while "a.png" sent as text/plain is rejected.
                    if ((contentType == "image/bmp"
                        || contentType == "image/gif"
                        || contentType == "image/png"
                        || contentType == "image/x-png"
                        || contentType == "image/jpeg"
                        || contentType == "image/pjpeg"
                        )
                        && Array.IndexOf(new[] { ".bmp", ".gif", ".png", ".jpg", ".jpeg" },
                            Path.GetExtension(file.FileName).ToLower()) >= 0)
                    {
                        // The limit is 1 MiB (1048576 bytes). A larger file gets an alert and is
                        // skipped without saving.
                        if (file.ContentLength > 1024 * 1024) // 1048576
                        {
                            Response.Write("<script type=\"text/javascript\">alert('上传文件不能大于1M！')</script>");
                            continue;
                        }
                        string fileStart = file.FileName;
                        // 图片保存路径
                        string path = Server.MapPath("~/upfiles/GuestBookImg/");
                        // The target folder is created on first use.
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        // The new name is a timestamp down to milliseconds plus the original
                        // extension. The client's file name is not used on disk.
                        filename = DateTime.Now.ToString("yyyyMMddHHmmssfff")
                            + Path.GetExtension(file.FileName);
                        string serverPath = path + filename;
                        file.SaveAs(serverPath);
                        // 图片路径
                        string url = WebConfig.SiteUrl.TrimEnd('/')
                            + "/upfiles/GuestBookImg/" + filename;
                        Response.Write("<script type=\"text/javascript\">");
                        // The callback number is converted with ReadTableField.GetInt before it is
                        // written into the script. CKEditor then receives the public image URL.
                        Response.Write("window.parent.CKEDITOR.tools.callFunction("
                            + ReadTableField.GetInt(callback)
                            + ",'"
                            + url
                            + "','')"
                            );
                        Response.Write("</script>");
                    }
                    else
                    {
                        Response.Write("<script type=\"text/javascript\">alert('只支持BMP、GIF、JPG、PNG格式的图片！')</script>");
                    }


                }
            }
            else if (action == "upfile") // 上传图片
            {
                // A POST processes the upload and then shows the same UpFile view that a GET
                // shows.
                if (Request.RequestType == "POST")
                {
                    UpFile();
                    return View("UpFile", model);
                }
                return View("UpFile", model);
            }
            // An unknown action returns null with whatever has been written, usually nothing.
            return null;
        }

        #region 上传有关
        private void UpFile()
        {
            // folder and filename are read through Request's indexer, so they may come from the
            // query string or the form.
            string folder = Request["folder"];
            string filename = Request["filename"];
            try
            {
                HttpPostedFileBase file = Request.Files["Filedata"] as HttpPostedFileBase; //根据控件name获取对应上传控件 
                if (file != null)
                {
                    string suffix = ".jpg,.gif,.png,.jpeg";//获取允许格式 
                    // The extension keeps its dot, such as ".png". A name with no dot makes
                    // Substring(-1) throw, and the catch below reports the error.
                    string fileType = file.FileName.Substring(file.FileName
                        .LastIndexOf('.'));
                    // Strips any client-side directory from the name. The result is only echoed
                    // back to the page.
                    string fileInfo = file.FileName.Replace("\\", "/");// 替换"\\"
                    fileInfo = fileInfo.Substring(fileInfo.LastIndexOf('/') + 1);
                    // The lowercased extension is looked up as a substring of the suffix list, so
                    // ".JPG" passes.
                    if (suffix.Contains(fileType.ToLower())) // 是否为规定格式 
                    {
                        if (String.IsNullOrEmpty(folder))
                        {
                            folder = "~/upfiles/GuestBookImg/";
                        }
                        else
                        {
                            // 上传目录要在 GuestBookImg 下面
                            if (folder.ToLower().IndexOf("upfiles/guestbookimg") == -1)
                            {
                                Response.Write("<script language=\"javascript\">"
                                    + "alert('上传目录错误！');"
                                    + "parent.upfile.Normal();"
                                    + "</script>");
                                return;
                            }
                            // Normalises the folder to begin and end with "/" and nests it under
                            // GuestBookImg. "upfiles/GuestBookImg/a" becomes
                            // "~/upfiles/GuestBookImg/upfiles/GuestBookImg/a/".
                            folder = folder.EndsWith("/") ? folder : folder + "/";
                            folder = folder.StartsWith("/") ? folder : "/" + folder;
                            folder = "~/upfiles/GuestBookImg" + folder;
                        }
                        string savePath = string.Empty;
                        // A given filename names the previous image, which is deleted before the
                        // new one is saved.
                        if (!string.IsNullOrEmpty(filename)) // 删除旧图片
                        {
                            filename = filename.ToLower();
                            if (filename.IndexOf("upfiles/guestbookimg") == -1)
                            {
                                Response.Write("<script language=\"javascript\">"
                                    + "alert('上传路径错误！');"
                                    + "parent.upfile.Normal();"
                                    + "</script>");
                                return;
                            }
                            // Removes the site URL prefix so a full image URL becomes a
                            // site-relative path that MapPath can resolve.
                            filename = filename.Replace(WebConfig.SiteUrl.TrimEnd('/').ToLower(), "");
                            string oldFilePath = Server.MapPath(filename);
                            // The resolved path must still lie under GuestBookImg before anything
                            // is deleted.
                            if (!IsInGuestBookImg(oldFilePath))
                            {
                                Response.Write("<script language=\"javascript\">"
                                    + "alert('上传路径错误！');"
                                    + "parent.upfile.Normal();"
                                    + "</script>");
                                return;
                            }
                            // A missing old file is ignored.
                            if (System.IO.File.Exists(oldFilePath))
                            {
                                System.IO.File.Delete(oldFilePath);
                            }
                        }
                        // The new name is HHmmssfff, for example nine digits followed by ".png".
                        // The old filename value is no longer needed.
                        filename = DateTime.Now.ToString("HHmmssfff");
                        savePath = folder + filename + fileType;
                        string serverFilePath = Server.MapPath(savePath);
                        // The save path includes the request-supplied folder, so it is checked
                        // again after mapping.
                        if (!IsInGuestBookImg(serverFilePath))
                        {
                            Response.Write("<script language=\"javascript\">"
                                + "alert('上传目录错误！');"
                                + "parent.upfile.Normal();"
                                + "</script>");
                            return;
                        }
                        // The folder is reset to the physical directory of the save path and
                        // created if it is missing.
                        folder = serverFilePath.Substring(0, serverFilePath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        if (!System.IO.Directory.Exists(folder)) //根据点击上传控件不同，附件保存不同文件夹 
                        {
                            System.IO.Directory.CreateDirectory(folder);
                        }
                        //文件真实路径 
                        file.SaveAs(serverFilePath);
                        // The public URL is the site URL plus the save path without its leading
                        // "~". The original name is JavaScript-encoded.
                        Response.Write("<script language=\"javascript\">"
                            + "parent.upfile.CallBack('" + WebConfig.SiteUrl.TrimEnd('/')
                            + savePath.Substring(1)
                            + "','" + HttpUtility.JavaScriptStringEncode(fileInfo) + "');</script>");
                    }
                    else
                    {
                        Response.Write("<script language=\"javascript\">"
                            + "alert('禁止上传非法格式！');"
                            + "parent.upfile.Normal();"
                            + "</script>");
                    }
                }
                else
                {
                    // Written when no file arrives in the Filedata field.
                    Response.Write("<script language=\"javascript\">"
                        + "alert('上传文件为空！');"
                        + "parent.upfile.Normal();"
                        + "</script>");
                }
            }
            catch (Exception ex)
            {
                // The exception message has its quotes removed so it stays inside the alert
                // string.
                Response.Write("<script language=\"javascript\">"
                            + "alert('上传文件出错！" + HttpUtility.JavaScriptStringEncode(filename) + " "
                            + ex.Message.Replace("'", "").Replace("\"", "")
                            + "');parent.upfile.Normal();history.back()</script>");
            }
        }

        /// <summary>
        /// 物理路径是否位于 GuestBookImg 目录下
        /// </summary>
        private bool IsInGuestBookImg(string physicalPath)
        {
            // The root is normalised to end in exactly one separator. This keeps a sibling such as
            // GuestBookImg2 from passing the prefix test.
            string root = Path.GetFullPath(Server.MapPath("~/upfiles/GuestBookImg/"))
                .TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves "." and ".." segments, so ".../GuestBookImg/../x.png" ends up
            // outside the root and fails.
            string fullPath = Path.GetFullPath(physicalPath);
            // Windows paths are case-insensitive, so the prefix test ignores case.
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
