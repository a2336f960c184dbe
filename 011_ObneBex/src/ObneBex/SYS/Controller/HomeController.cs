/*
 * Back-office MVC controller. Every action builds a fresh view model and, where required, checks
 * the login through its WebSafe member. It then either renders a view or writes plain text, JSON,
 * script or image bytes straight to Response and returns null. Login goes through GoLogin, which
 * hooks AddLoginLog onto the login event before calling Login. Record editing and log paging read
 * a table's structure first and only go on when it is found. UpFile saves posted files beneath the
 * upfiles folder, and MapUpfilesPath checks each target path before anything is deleted or
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data;
using Obrobex.Function;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// Keeps no fields; each action makes its own view model, so nothing is shared between actions
    /// or requests.
    /// </summary>
    public class HomeController : BaseCtl
    {
        /// <summary>
        /// 首页
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Index()
        {
            // A visitor who is not logged in gets the Login view instead of the home page.
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("Login");
            }
            string a = RequestParameter.QueryString("a").ToLower();
            return View(vM);

        }

        /// <summary>
        /// 更新采购部商品价格
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult PriceControl()
        {

            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("Login");
            }
            string a = RequestParameter.QueryString("a").ToLower();
            // Only a="pricecontrol" runs an update; any other value, including none, renders the
            // page.
            switch (a)
            {
                case "pricecontrol":
                    string strProductTypeID = RequestParameter.QueryString("ProductTypeID");
                    string strWProductID = RequestParameter.QueryString("WProductID");

                    // With no ProductTypeID every price is updated; with one, that type and the
                    // given WProductID are passed on, and WProductID is not checked so it may be
                    // empty.
                    if (string.IsNullOrEmpty(strProductTypeID))
                    {
                        string msg = vM.PriceControlBLL.UpDatePrice();
                        Response.Write(msg);
                    }
                    else
                    {
                        string msg = vM.PriceControlBLL.UpDateProductPrice(strProductTypeID, strWProductID);
                        Response.Write(msg);
                    }
                    // The message is already in Response, so returning null sends only that text.
                    return null;
                default:
                    return View(vM);
            }
        }

        /// <summary>
        /// 系统主页
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Main()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                // Here a missing login yields the NoPurview view rather than Login.
                return View("NoPurview");
            }
            return View(vM);
        }

        /// <summary>
        /// 菜单
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Menu()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                // A missing login returns null, so the menu request gets an empty response.
                return null;
            }
            return View(vM);
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <returns></returns>
        public ActionResult Login()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            string a = RequestParameter.QueryString("action");
            // Without an action the login page is rendered; with one, the answer is plain UTF-8
            // text.
            if (string.IsNullOrEmpty(a))
            {
                return View("Login");
            }
            else
            {
                a = a.ToLower();
                Response.ContentType = "text/plain";
                Response.Charset = "utf-8";
                switch (a)
                {
                    // Only "exit" is handled; any other action falls through and returns an empty
                    // text/plain response.
                    case "exit":
                        // Writes "True" on success, the same token GoLogin writes, otherwise an
                        // error message.
                        if (vM.WebSafe.ExitLogin())
                            Response.Write("True");
                        else
                            Response.Write("退出失败");
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// 登录处理
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GoLogin()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            string userName = RequestParameter.Form("name");
            string pw = RequestParameter.Form("pw");
            string checkCode = RequestParameter.Form("checkCode");
            // rb defaults to "0", and only the exact value "1" turns qz on before it is handed to
            // Login.
            string rb = RequestParameter.Form("rb", "0");
            bool qz = false;
            if (rb == "1") { qz = true; }

            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(pw))
            {
                Response.Write("用户或密码为空");
                return null;
            }
            // The password's difficulty is checked before any login attempt, so a weak password is
            // refused even when correct; the helper's result is compared as the string "True".
            if (DorroDex.Help.CheckPassWordDifficulty(pw) != "True")
            {
                Response.Write("密码过于简单，请联系网络部修改密码！");
                return null;
            }

            string loginMsg = "";
            // Subscribed before Login so that log data raised during the attempt reaches
            // AddLoginLog; the handler is attached only to this request's view model.
            vM.WebSafe.OnRawDataRecordedEvent += AddLoginLog;
            // Login fills loginMsg, which is written back as the error text when it returns false.
            if (vM.WebSafe.Login(userName, pw, checkCode, qz, ref loginMsg))
            {
                Response.Write("True");
            }
            else
            {
                Response.Write(loginMsg);
            }
            return null;
        }

        /// <summary>
        /// 登录验证码
        /// </summary>
        /// <returns></returns>
        public ActionResult LoginCodeImg()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            // ClearContent drops anything already buffered so the body holds only the image bytes.
            Response.ClearContent();
            Response.ContentType = "image/Gif";
            Response.BinaryWrite(vM.WebSafe.CreateCodeImg().ToArray());
            return null;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddLoginLog(object sender, DorroDex.LogEventArgs e)
        {
            // A separate view model is made for the log write; the entry carries only the event's
            // text, with user ID "0" and the other fields empty.
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            vM.ItemBLL.AddUserLog(e.LogIntro, "", "", "", "0", "");
        }


        /// <summary>
        /// 表记录处理
        ///  str操作表=OneRecord&tb=系统所有的表&
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        [ValidateInput(false)]
        public ActionResult OneRecord()
        {
            ViewModel.ViewPageModel<DataTable, DataTable, object> vM = new ViewModel.ViewPageModel<DataTable, DataTable, object>();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            // a="save" stores the posted record; any other value shows the first row for editing,
            // and ValidateInput(false) lets markup through in the posted fields.
            string a = RequestParameter.QueryString("a");
            string table = RequestParameter.QueryString("tb");
            ViewData["tbname"] = table;
            vM.Data2 = vM.ItemBLL.TbStructure(table);
            // An empty structure table means the name in tb matched no table.
            if (vM.Data2.Rows.Count == 0)
            {
                Response.Write("数据表" + HttpUtility.HtmlEncode(table) + "不存在");
                return null;
            }
            // Tables edited as a single record must have no primary key, so any structure row
            // flagged pk=1 stops the request.
            if (vM.Data2.Select("pk=1").Length > 0)
            {
                Response.Write("数据表" + table + "不应该设计主键");
                return null;
            }
            if (a == "save")
            {
                string msg = "";
                // OneRecord receives the structure so it can match posted fields to columns, and
                // msg holds the reason on failure.
                if (vM.ItemBLL.OneRecord(table, vM.Data2, ref msg))
                {
                    Response.Write("true");
                    // The user log and ClearStaticTable run only after a successful save.
                    vM.ItemBLL.AddUserLog("修改保存数据", table, "", "", vM.WebSafe.UserLoginCookes.UserID, vM.WebSafe.UserLoginCookes.UserName);
                    vM.ItemBLL.ClearStaticTable(table);
                }
                else
                    Response.Write(msg);
                return null;
            }
            // ListTop1Row supplies the single row whose values fill the edit form.
            vM.Data1 = vM.ItemBLL.ListTop1Row(table);

            return View(vM);
        }

        /// <summary>
        /// 区域json
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Region()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            // Answers without a login check, writing the region JSON from RegionBLL directly.
            Response.ContentType = "json";
            Response.Charset = "utf-8";
            Response.Write(vM.RegionBLL.RegionOutJsn());
            return null;
        }

        /// <summary>
        /// 操作日志
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult LogsList()
        {
            ViewModel.ViewPageModel<DataTable, DataTable, object> vM = new ViewModel.ViewPageModel<DataTable, DataTable, object>();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            //当前页数
            string pageindex = RequestParameter.QueryString("p", "1");
            //每页显示记录数
            string pagesize = RequestParameter.QueryString("s", "10");
            // classid narrows the list; contentid is only carried into the paging links.
            string classid = RequestParameter.QueryString("classid");
            string contentid = RequestParameter.QueryString("contentid");
            string table = "u_logs";
            ViewData["tbname"] = table;
            if (string.IsNullOrEmpty(table)) return null;
            vM.Data2 = vM.ItemBLL.TbStructure(table);
            if (vM.Data2.Rows.Count == 0)
            {
                Response.Write("数据库中，可能不存在表:" + table);
                return null;
            }
            //主键
            string pk = vM.ItemBLL.GetPK(vM.Data2);
            // Paging needs a primary key, so a table without one stops here.
            if (string.IsNullOrEmpty(pk))
            {
                Response.Write(string.Format("数据库表:{0} 没有主键。", table));
                return null;
            }
            ViewData["pk"] = pk;
            string fieldlist = vM.ItemBLL.GetFieldList(vM.Data2);
            //过滤分类
            if (!string.IsNullOrEmpty(classid))
            {
                //处理排序条件、统计条件、表字段列表
                table = string.Format("(select * from {1} where classid='{0}') as log", classid.Replace("'", "''"), table);
            }
            // When classid is set, table has become a subquery aliased log with single quotes
            // doubled, e.g. classid a'b gives where classid='a''b'.
            DataSet ds = vM.ItemBLL.List(pagesize, pageindex, table, fieldlist, pk, false, "");
            // The second table holds the page's rows; the first table's first row carries the
            // total count in its second column, read below.
            if (ds.Tables.Count >= 2)
            {
                vM.Data1 = ds.Tables[1];
            }
            // "{0}" is passed as a format argument, so the link keeps a literal {0} for the page
            // number, e.g. javascript:index.LogsList({0},'c','k','10').
            string url = string.Format("javascript:index.LogsList({0},'{1}','{2}','{3}')", "{0}", WebUI.JsArg(contentid), WebUI.JsArg(classid), WebUI.JsArg(pagesize));
            //记录总数
            int AllRecord = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            // Page index and size are converted from the query-string text here, and the pager
            // builds its links from url.
            ViewData["showpage"] = WebUI.ShowPage_ReURL(url, Convert.ToInt32(pageindex), Convert.ToInt32(pagesize), AllRecord, 5);
            return View(vM);
        }

        /// <summary>
        /// 编辑区
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult Print()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            string templateName = RequestParameter.QueryString("template");
            string strTitle = RequestParameter.Form("print_title");
            // The title falls back from form to query string and then to a default caption; the
            // content does the same but has no default.
            strTitle = string.IsNullOrEmpty(strTitle) ? RequestParameter.QueryString("print_title") : strTitle;
            strTitle = string.IsNullOrEmpty(strTitle) ? "打印编辑窗口" : strTitle;

            string strContend = RequestParameter.Form("print_content");
            strContend = string.IsNullOrEmpty(strContend) ? RequestParameter.QueryString("print_content") : strContend;

            ViewData["title"] = strTitle;
            ViewData["print_content"] = strContend;

            // A template parameter names the view to render; otherwise PrintHtml is used.
            if (!string.IsNullOrEmpty(templateName)) return View(templateName);
            return View("PrintHtml");
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        public ActionResult UpFile()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }
            // folder and filename are read through Request's indexer, so they may come from the
            // query string or the form.
            string fileFolder = Request["folder"];
            string newfilename = Request["filename"];
            // Only POST saves a file; any other request just renders the upload view.
            if (Request.RequestType == "POST")
            {
                try
                {
                    //文件介绍
                    var postFile = Request.Files["Filedata"];
                    if (postFile != null)
                    {
                        string filtetype = ".rar,.jpg,.gif,.png,.tif,.swf,.txt,.wav,.doc,.xls,.ppt,.jpeg,.ico";
                        // The extension is taken from the last dot; a name with no dot makes
                        // Substring throw, which the catch below reports as an upload error.
                        string fileExt = postFile.FileName.Substring(postFile.FileName.LastIndexOf('.'));
                        // newfielname is the bare client file name, with either slash style
                        // handled, and is sent back to the page at the end.
                        string newfielname = postFile.FileName.Replace("\\", "/");
                        newfielname = newfielname.Substring(newfielname.LastIndexOf('/') + 1);
                        // The lowercased extension must appear in the allowed list string.
                        if (!filtetype.Contains(fileExt.ToLower()))
                        {
                            Response.Write("<script language=\"javascript\">alert('禁止上传非法格式！');parent.upfile.Normal();</script>");
                        }
                        else
                        {
                            // The folder is normalised to ~/upfiles/<folder>/, e.g. "img" and
                            // "/img/" both become ~/upfiles/img/.
                            if (string.IsNullOrEmpty(fileFolder))
                            {
                                fileFolder = "~/upfiles/";
                            }
                            else
                            {
                                fileFolder = fileFolder.EndsWith("/") ? fileFolder : fileFolder + "/";
                                fileFolder = fileFolder.StartsWith("/") ? fileFolder : "/" + fileFolder;
                                fileFolder = "~/upfiles" + fileFolder;
                            }
                            string newfilepath = string.Empty;
                            // Without a filename, a time-stamped name with date subfolders is
                            // built inside the chosen folder.
                            if (string.IsNullOrEmpty(newfilename))
                            {
                                //建立文件夹
                                newfilename = System.DateTime.Now.ToString("yyyy\\/MM\\/dd\\/HHmmssfff");//.Net将反斜杠作为转义符使用，因此需要写成：yyyy\\/MM\\/dd\\/HHmmssfff才行  
                                newfilepath = fileFolder + newfilename + fileExt;
                            }
                            else
                            {
                                //保留源文件
                                newfilename = newfilename.ToLower();
                                // filename is forced under ~/upfiles/: "upfiles/a.jpg" and
                                // "/upfiles/a.jpg" become ~/upfiles/a.jpg, while "/img/a.jpg" and
                                // "img/a.jpg" become ~/upfiles/img/a.jpg; the folder parameter is
                                // not used on this path.
                                newfilename = newfilename.StartsWith("upfiles/") ? "~/" + newfilename : newfilename;
                                newfilename = newfilename.StartsWith("/upfiles/") ? "~" + newfilename : newfilename;
                                newfilename = newfilename.StartsWith("/") ? newfilename.TrimStart(new char[] { '/' }) : newfilename;
                                newfilename = newfilename.StartsWith("~/upfiles/") ? newfilename : "~/upfiles/" + newfilename;
                                // The stored extension follows the upload, e.g. ~/upfiles/a.gif
                                // with a .png upload becomes ~/upfiles/a.png; a name with no dot
                                // makes Substring throw into the catch.
                                if (!newfilename.EndsWith(fileExt))
                                {
                                    newfilename = newfilename.Substring(0, newfilename.LastIndexOf('.')) + fileExt;
                                }
                                newfilepath = newfilename;
                                // Runs before the deletes below so they only act on a path under
                                // upfiles; an outside path throws into the catch.
                                MapUpfilesPath(newfilepath);

                                //删除缩略图目录下原有文件
                                vM.PicBLL.DelThumbnailFile(newfilepath, false);
                                // Substring(1) drops the leading "~", giving the /upfiles/... form
                                // used as the picture URL.
                                vM.PicBLL.DelPicByUrl(newfilepath.Substring(1));
                            }
                            string path = MapUpfilesPath(newfilepath);
                            // The directory is cut from the physical path up to the last separator
                            // and created if missing, which covers new date subfolders.
                            fileFolder = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                            if (!System.IO.Directory.Exists(fileFolder))
                            {
                                System.IO.Directory.CreateDirectory(fileFolder); //建立文件夹
                            }
                            postFile.SaveAs(path);//保存文件
                            // Only image extensions get a picture record, named after the client
                            // file name without its extension.
                            if (".jpg,.gif,.png,.jpeg".Contains(fileExt.ToLower()))
                            {
                                vM.PicBLL.SaveAddPic(postFile.FileName.Substring(0, postFile.FileName.LastIndexOf('.')), newfilepath.Substring(1));
                            }
                            // The parent frame receives the stored URL and the original name
                            // through upfile.CallBack, both JavaScript-string encoded.
                            Response.Write("<script language=\"javascript\">parent.upfile.CallBack('" + HttpUtility.JavaScriptStringEncode(newfilepath.Substring(1)) + "','" + HttpUtility.JavaScriptStringEncode(newfielname) + "');</script>");
                        }
                    }
                    else
                    {
                        Response.Write("<script language=\"javascript\">alert('上传文件为空！');parent.upfile.Normal();</script>");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including a refused path, ends in an alert with quotes
                    // stripped from the message, then resets the parent uploader.
                    Response.Write("<script language=\"javascript\">alert('上传文件出错！" + HttpUtility.JavaScriptStringEncode(newfilename) + " " + ex.Message.Replace("'", "").Replace("\"", "") + "');parent.upfile.Normal();history.back()</script>");
                }
            }
            return View();
        }

        /// <summary>
        /// 将虚拟路径映射为物理路径，且必须位于 upfiles 目录之下
        /// </summary>
        private string MapUpfilesPath(string virtualPath)
        {
            // The root ends with exactly one separator, so a sibling folder such as upfiles2
            // cannot pass the prefix test.
            string root = System.IO.Path.GetFullPath(Server.MapPath("~/upfiles/")).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // GetFullPath resolves segments such as "..", so ~/upfiles/../web.config maps outside
            // the root and is refused.
            string path = System.IO.Path.GetFullPath(Server.MapPath(virtualPath));
            if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("非法路径");
            }
            return path;
        }

        /// <summary>
        /// 系统版本
        /// </summary>
        /// <returns></returns>
        public ActionResult Version()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            // Writes, as plain text, the Version column of the config table's first row.
            Response.Write(Obrobex.DBUtility.ReadTableField.GetStringT1Row(vM.ItemBLL.ReadConfig(), "Version"));
            return null;
        }

        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult SearchUser()
        {
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            if (!vM.WebSafe.UserIsLogin())
            {
                return View("Login");
            }
            Response.ContentType = "application/x-javascript";
            string kws = RequestParameter.QueryString("term");
            // The autocomplete term is passed as the keyword, and the resulting JSON is the whole
            // body.
            Response.Write(vM.UserBLL.AutoCompleteUserJson(kws));
            return null;
        }

        /// <summary>
        /// 记录JS代码报错
        /// </summary>
        [HttpPost]
        public ActionResult JsErrorLog()
        {
            // No login is required; the user name is added only when a login is present.
            ViewModel.ViewOpModel vM = new ViewModel.ViewOpModel();
            string msg = "错误:" + RequestParameter.Form("msg") + "\r\nURL:" + RequestParameter.Form("url") + "  行号:" + RequestParameter.Form("line");
            msg += "\r\n客户端信息:\r\n" + Request.UserAgent;
            msg += "\r\nIP:" + Request.UserHostAddress.Trim();
            msg += "\r\n来源地址:" + (Request.UrlReferrer != null ? Request.UrlReferrer.AbsoluteUri : "");
            msg += "\r\n用户:" + (vM.WebSafe.UserIsLogin() ? vM.WebSafe.UserLoginCookes.UserName : "未登录");
            // The message is written under the configured JS log folder, mapped to a physical path
            // first.
            Obrobex.Function.FilesOP.WriteErrLog(msg, Server.MapPath("~/" + ObneBex.SYS.Config.ConfigConst.JsLogsDir), true, true);
            return null;
        }
    }
}
