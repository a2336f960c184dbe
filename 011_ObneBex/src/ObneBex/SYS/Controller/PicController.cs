/*
 * Manages picture groups and single pictures for logged-in users. List pages through groups and
 * can instead return only the ids on the current page. Show, SelectPic and AddPic dispatch on the
 * "a" query value to render views or to save, delete, make thumbnails and reorder through PicBLL
 * and LineBLL. Upload accepts multipart files through SaveFile or a base64 JPEG through SaveImage,
 * writing them under ~/upfiles/ in date-based folders and recording them with SaveAddPic;
 * IsInUploadDir confines caller-supplied paths to that folder before an overwrite or delete.
 * Data-changing branches reply with plain text and return null instead of a view.
 */
using System;
using System.Data;
using System.Text;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;

using ObneBex.SYS.ViewModel;
using ObneBex.SYS.Config;

namespace ObneBex.SYS.Controller
{
    /// <summary>
    /// 图片管理
    /// </summary>
    public class PicController : BaseCtl
    {
        #region 图片组 列表

        /// <summary>
        /// 图片组 列表
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult List()
        {

            ViewPageModel<DataTable,  object,  object> model = new ViewPageModel<DataTable,  object,  object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }

            string action = Obrobex.Function.RequestParameter.QueryString("a");
            string pageIndex = Obrobex.Function.RequestParameter.QueryString("p", "1");
            string pageSize = Obrobex.Function.RequestParameter.QueryString("s", "10");

            string stateID = Obrobex.Function.RequestParameter.QueryString("stateID");
            string keyWord = Obrobex.Function.RequestParameter.QueryString("keyWord");
            string tagID = Obrobex.Function.RequestParameter.QueryString("tagID");

            ViewData["stateID"] = stateID;
            // The placeholder text is shown only for display; the raw keyWord, possibly empty, is
            // what ListPage and the pager link receive.
            ViewData["keyWord"] = (string.IsNullOrEmpty(keyWord) ? "请输入关键词、ID或编辑名" : keyWord);
            ViewData["tagID"] = tagID;

            DataSet ds = model.PicBLL.ListPage(pageSize, pageIndex, stateID, keyWord, tagID);
            // Rows exist only when ListPage returns a second table, so the getpicids shortcut
            // applies only then; otherwise the request falls through to the normal paged view.
            if (ds.Tables.Count >= 2)
            {
                model.Data1 = ds.Tables[1];

                // getpicids writes the first column of each row on this page followed by '|'. For
                // example, ids 5 and 9 give "5|9|", with the trailing separator kept.
                if (action == "getpicids")
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (DataRow d in model.Data1.Rows)
                    {
                        sb.AppendFormat("{0}|", d[0]);
                    }

                    Response.Write(sb.ToString());
                    return null;
                }
            }

            // Each user value passes through JsArg before being placed inside the quoted
            // JavaScript arguments. "{0}" is left literal for ShowPage_ReURL to replace with page
            // numbers.
            string urlStr = string.Format("javascript:pic.List('{0}','{1}','{2}','{3}')", "{0}", Obrobex.Function.WebUI.JsArg(stateID), Obrobex.Function.WebUI.JsArg(keyWord), Obrobex.Function.WebUI.JsArg(tagID));

            // Table 0, row 0, column 1 holds the total count. Non-numeric p or s values make
            // Convert.ToInt32 throw.
            int Count = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
            ViewData["showpage"] = Obrobex.Function.WebUI.ShowPage_ReURL(urlStr, Convert.ToInt32(pageIndex), Convert.ToInt32(pageSize), Count, 5);



            return View(model);
        }

        #endregion

        #region 图片组

        /// <summary>
        /// 图片组
        /// </summary>
        /// <returns></returns>
        [ValidateInput(false)]
        [CompressFilter]
        public ActionResult Show()
        {
           
            // For show, Data1 receives the group record from ReadGPic and Data2 the list from
            // ListGPic, which is why both type parameters are DataTable here.
            ViewPageModel<DataTable, DataTable, object> model = new ViewPageModel<DataTable, DataTable, object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }

            string action = Obrobex.Function.RequestParameter.QueryString("a");
            string gpID = Obrobex.Function.RequestParameter.QueryStringForm("gpID");

            string picID = Obrobex.Function.RequestParameter.QueryString("picID", "");


            ViewData["gpID"] = gpID;
            ViewData["picID"] = picID;

            string tableName = "P_GPic";
            string tableKeyName = "GPID";

            switch (action)
            {
                #region case "show":
                case "show":
                    model.Data1 = model.PicBLL.ReadGPic(gpID);

                    model.Data2 = model.PicBLL.ListGPic(gpID);

                    return View(model);
                #endregion
                #region case "save":
                case "save":
                    // gpID is passed by ref, so the key Save leaves in it is the one logged. The
                    // logged-in user name is passed to Save along with the whole form.
                    string objectStr = model.PicBLL.Save(ref gpID, model.WebSafe.UserLoginCookes.UserName, Request.Form);
                    if ("True" == objectStr)
                    {
                        model.TagBLL.AddUserLog("添加或更新图片", tableName, tableKeyName, gpID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                    }
                    Response.Write(objectStr);
                    return null;
                #endregion
                #region case "del":
                case "del":
                    {
                        //权限处理
                        DataTable dt = model.PicBLL.ReadGPic(gpID);
                        string userName = Obrobex.DBUtility.ReadTableField.GetStringT1Row(dt, "UserName");
                        if ((userName.ToLower() == model.WebSafe.UserLoginCookes.UserName.ToLower()) || model.WebSafe.UserIsContainRole("15|36"))
                        {
                            string delObjStr = model.PicBLL.Delete(gpID);

                            if (delObjStr == "True")
                            {
                                model.PicBLL.AddUserLog("删除图片", tableName, tableKeyName, gpID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);
                            }

                            Response.Write(delObjStr);
                        }
                        else
                        {
                            Response.Write("没有权限删除图片组");
                        }

                    }
                    return null;
                #endregion
                #region case "minpic":

                case "minpic":
                    string picurl = Obrobex.Function.RequestParameter.QueryString("picurl");
                    // MakeThumbnail may rewrite picurl through ref. On "True", that rewritten url
                    // is logged and written back to the caller; any other result is written as the
                    // error text.
                    string minRes = model.PicBLL.MakeThumbnail(ref picurl, null);
                    if (minRes == "True")
                    {
                        model.PicBLL.AddUserLog("生成缩略图" + picurl, tableName, tableKeyName, gpID, model.WebSafe.UserLoginCookes.UserID, model.WebSafe.UserLoginCookes.UserName);

                        Response.Write(picurl);
                    }
                    else
                    {
                        Response.Write(minRes);
                    }
                    return null;
                #endregion


                #region case "editpic":
                case "editpic":
                    // editpic renders the EditPic view with the single picture read by the picID
                    // query value, not by gpID.
                    model.Data1 = model.PicBLL.ReadPicInfo(picID);
                    return View("EditPic", model);
                #endregion
                #region case "savepic":
                case "savepic":

                    // savepic writes UpdatePic's result directly and adds no user-log entry,
                    // unlike save and del.
                    Response.Write(model.PicBLL.UpdatePic(Request.Form));



                    return null;
                #endregion
                
            }

            return null;
        }

        #endregion



        /// <summary>
        /// 选择图片
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult SelectPic()
        {
            
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }

            string action = Obrobex.Function.RequestParameter.QueryString("a");


            // Lower-casing lets the switch match any letter case, so for example a=ListPic selects
            // the listpic branch.
            action = action.ToLower();

            string pageIndex = Obrobex.Function.RequestParameter.QueryString("p", "1");
            string pageSize = Obrobex.Function.RequestParameter.QueryString("s", "12");


            string lineID = Obrobex.Function.RequestParameter.QueryString("lineID");
            string picID = Obrobex.Function.RequestParameter.QueryString("picID");
            string picUrl = Obrobex.Function.RequestParameter.QueryString("picUrl");

            string keyWord = Obrobex.Function.RequestParameter.QueryString("keyWord");
            string orderID = Obrobex.Function.RequestParameter.QueryString("orderID");
            string stateID = Obrobex.Function.RequestParameter.QueryString("stateID");
            string tagID = Obrobex.Function.RequestParameter.QueryString("tagID");
            string picSize = Obrobex.Function.RequestParameter.QueryString("picSize");

            ViewData["stateID"] = stateID;
            ViewData["tagID"] = tagID;
            ViewData["keyWord"] = keyWord;
            ViewData["action"] = action;
            ViewData["lineID"] = lineID;

            ViewData["picSize"] = picSize;


            switch (action)
            {
                #region case "selectpic":
                
                // listpic shows the pictures LineBLL holds for lineID in the PicList view.
                case "listpic":
                    model.Data1 = model.LineBLL.ListPic(lineID);

                    return View("PicList", model);
                    

                case "selectpic":
                    ViewData["lineID"] = lineID;

                    return View("SelectPic", model);
                #endregion
                #region case "selectpicshow":
                case "selectpicshow":
                    // selectpicshow pages through selectable pictures filtered by keyword and
                    // picSize, defaulting to 12 per page, and builds a pager that calls
                    // pic.SelectPicSearch.
                    DataSet ds = model.PicBLL.SelectPicPage(pageSize, pageIndex, keyWord, picSize);

                    string url = string.Format("javascript:pic.SelectPicSearch('{0}','{1}','{2}')", "{0}", Obrobex.Function.WebUI.JsArg(keyWord), Obrobex.Function.WebUI.JsArg(picSize));

                    // The count comes from table 0, row 0, column 1, and the rows from table 1,
                    // which is read without a table-count check.
                    int Count = Convert.ToInt32(ds.Tables[0].Rows[0][1]);
                    ViewData["showpage"] = Obrobex.Function.WebUI.ShowPage_ReURL(url, Convert.ToInt32(pageIndex), Convert.ToInt32(pageSize), Count, 5);

                    model.Data1 = ds.Tables[1];

                    ViewData["lineID"] = lineID;

                    return View("SelectPicShow", model);
                #endregion

                #region case "savepic":
                case "savepic":
                    // savepic attaches the picture picID to lineID and writes LineBLL's result.
                    Response.Write(model.LineBLL.SavePic(lineID, picID));

                    return null;
                #endregion
                #region case "del":
                case "del":

                    // The permission rule matches group deletion. The record is read before
                    // deleting, so its Url is still available to remove thumbnail files once
                    // DelPic succeeds.
                    DataTable dt = model.PicBLL.ReadPicInfo(picID);
                    string userName = Obrobex.DBUtility.ReadTableField.GetStringT1Row(dt, "UserName");
                    if ((userName.ToLower() == model.WebSafe.UserLoginCookes.UserName.ToLower()) || model.WebSafe.UserIsContainRole("15|36"))
                    {
                        string delRes = model.PicBLL.DelPic(picID, picUrl);
                        if (delRes == "True")
                        {
                            //模糊删除
                            model.PicBLL.DelThumbnailFile(Obrobex.DBUtility.ReadTableField.GetStringT1Row(dt, "Url"), true);
                        }
                        Response.Write(delRes);
                    }
                    else
                    {
                        Response.Write("没有权限删除图片");
                    }

                    return null;
                #endregion
                #region case "saveorder":
                case "saveorder":

                    // saveorder stores orderID as the position of picID within lineID and writes
                    // the result.
                    Response.Write(model.LineBLL.UpdataPicOrderID(lineID, picID, orderID));
                    return null;
                #endregion




            }

            return null;
        }


        /// <summary>
        /// 新增或编辑图片
        /// </summary>
        /// <returns></returns>
        [CompressFilter]
        public ActionResult AddPic()
        {
            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }

            string action = Obrobex.Function.RequestParameter.QueryString("a");


            action = action.ToLower();

            switch (action)
            {
                #region case "show":
                case "show":
                    return View(model);
                #endregion

                #region case "save":
                case "save":
                    // save passes the whole form to SaveAddPic and writes its result; any other
                    // action falls through to an empty response.
                    Response.Write(model.PicBLL.SaveAddPic(Request.Form));

                    break;
                #endregion
               

            }

            return null;
        }



        /// <summary>
        /// 图片上传 
        /// </summary>
        [CompressFilter]
        public ActionResult Upload()
        {

            ViewPageModel<DataTable, object, object> model = new ViewPageModel<DataTable, object, object>();

            if (!model.WebSafe.UserIsLogin())
            {
                return View("NoPurview");
            }

            string action = Obrobex.Function.RequestParameter.QueryString("a");

            action = action.ToLower();



            switch (action)
            {
                #region case "show":
                case "show":
                    return View(model);
                #endregion

                #region case "up":
                case "up":
                    // SaveFile writes one line to the response for each stored file, so a request
                    // with several files gets several lines.
                    this.SaveFile(model);
                    break;
                #endregion

                #region case "imgbase":
                case "imgbase":
                    // The cropped image arrives as a form field holding a data URL. UploadUrl,
                    // when given, names an existing file to overwrite instead of creating a new
                    // one.
                    string ImgBase64 = Obrobex.Function.RequestParameter.Form("ImgBase64Data");
                    string PName = Obrobex.Function.RequestParameter.Form("PName", "裁剪图片");
                    string UploadUrl = Obrobex.Function.RequestParameter.QueryString("UploadUrl", "");

                    // On failure the error text is written and the method returns at once; on
                    // success the reply is exactly "True".
                    if (!SaveImage(model, ImgBase64, UploadUrl, PName))
                    {
                        Response.Write("保存图片失败");
                        return null;
                    }
                    else
                    {
                        Response.Write("True");
                    }

                    break;
                #endregion

                #region case "getwebimg":
                case "getwebimg":
                    string webUrl =  Obrobex.Function.RequestParameter.QueryString("WebUrl", "");
                    //获取网络图片
                    Response.Write(model.PicBLL.GetNetworkImage(webUrl));
                    break;
                #endregion

                #region case "delcacheimg":
                case "delcacheimg":
                    string cacheImg = Obrobex.Function.RequestParameter.QueryString("CacheUploadUrl", "");
                    //删除 模糊文件 
                    if (IsInUploadDir(cacheImg))
                    {
                        model.PicBLL.DelThumbnailFile(cacheImg,true);
                    }
                    
                    break;
                #endregion

            }

            return null;
        }


        /// <summary>
        /// 保存图片
        /// </summary>
        /// <param name="model"></param>
        private void SaveFile(ViewPageModel<DataTable,  object,  object> model)
        {
            // Every posted file is handled in turn; a null entry or an extension outside the list
            // is skipped without any reply line.
            if (Request.Files != null && Request.Files.Count > 0)
            {
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    var file = Request.Files[i];

                    if (file != null)
                    {
                        string extension = ".rar,.jpg,.gif,.png,.tif,.swf,.txt,.wav,.doc,.xls,.ppt,.jpeg"; //限制扩展名

                        string fileType = file.FileName.Substring(file.FileName.LastIndexOf('.'));

                        string fileName = file.FileName.Replace("\\", "/");
                        fileName = fileName.Substring(fileName.LastIndexOf('/') + 1);

                        // The extension, including its dot and lower-cased, must appear in the
                        // comma-separated list. For example, ".PNG" becomes ".png", which is
                        // found; ".exe" is not, so that file is skipped.
                        if (!extension.Contains(fileType.ToLower()))
                        {
                            continue;
                        }

                        string dir = "~/upfiles/"; //保存目录

                        string url = string.Empty;

                        //文件名
                        string date = System.DateTime.Now.ToString("yyyy\\/MM\\/dd\\/HHmmssfff");

                        Random ran = new Random();

                        // The stored name is the time stamp, then the byte length, then a random
                        // number from 0 to 999. For example, time stamp 142501123 with 2048 bytes
                        // and random 7 gives 14250112320487.
                        string radom = date + file.ContentLength.ToString() + ran.Next(0, 1000).ToString();


                        url = dir + radom + fileType;

                        string filePath = Server.MapPath(url);

                        // The folder part of the mapped path is cut at the last separator and
                        // created if missing, because SaveAs does not create folders.
                        string tempdir = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                        if (!System.IO.Directory.Exists(tempdir)) System.IO.Directory.CreateDirectory(tempdir);



                        file.SaveAs(filePath); //保存文件


                        // The reply line is the site-relative url, with the leading "~" dropped,
                        // followed by a space and the original client file name.
                        Response.Write(url.Substring(1) + " " + file.FileName);


                        //保存图片信息

                        model.PicBLL.SaveAddPic(file.FileName.Substring(0, file.FileName.LastIndexOf('.')), url.Substring(1));

                    }
                }
            }
        }


        /// <summary>
        /// 保存Base64图片
        /// </summary>
        /// <param name="model"></param>
        /// <param name="ImgBase64"></param>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool SaveImage(ViewPageModel<DataTable, object, object> model, string ImgBase64, string path = "", string name = "")
        {
            try
            {
                // Only JPEG data URLs are handled; any other input skips everything and returns
                // false.
                if (ImgBase64.StartsWith("data:image/jpeg;base64,"))
                {
                    #region 生成路径
                    string dir = "";

                    string fileUrl = "";

                    // Without a path a new date-based file name is made, as in SaveFile but
                    // without the byte length. With a path, the existing file is overwritten, but
                    // only after IsInUploadDir accepts it.
                    if (string.IsNullOrWhiteSpace(path))
                    {
                        dir = "~/upfiles/"; //保存目录

                        //文件名
                        string date = System.DateTime.Now.ToString("yyyy\\/MM\\/dd\\/HHmmssfff");

                        Random ran = new Random();

                        string radom = date + ran.Next(0, 1000).ToString();


                        fileUrl = dir + radom + ".jpg";
                    }
                    else
                    {
                        if (!IsInUploadDir(path))
                        {
                            return false;
                        }
                        fileUrl = path;
                    }
                    
                    string filePath = Server.MapPath(fileUrl);

                    // Before an overwrite, DelThumbnailFile is called on the old path with true,
                    // so files derived from the previous image are removed first.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        model.PicBLL.DelThumbnailFile(path,true);
                    }


                    dir = filePath.Substring(0, filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                    if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);
                    #endregion

                    #region 保存图片
                    // The decoded image is drawn onto a new Bitmap and the source is disposed
                    // before the copy is saved as JPEG at filePath.
                    System.Drawing.Image img = Base64StringToBitmap(ImgBase64.Replace("data:image/jpeg;base64,", ""));


                    System.Drawing.Image saveImg = new System.Drawing.Bitmap(img);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(saveImg);
                    g.DrawImage(img, 0, 0);
                    img.Dispose();

                    saveImg.Save(filePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                    saveImg.Dispose();

                    #endregion

                    #region 入库

                    // A new file is recorded through SaveAddPic with the "~" dropped from its url.
                    // An overwritten file is reloaded from disk so its stored width and height are
                    // updated by url.
                    if (string.IsNullOrWhiteSpace(path))
                    {
                        string urlStr = fileUrl;

                        if (fileUrl.StartsWith("~/"))
                        {
                            urlStr = fileUrl.Substring(1);
                        }
                        else
                        {
                            urlStr = fileUrl;
                        }

                        model.PicBLL.SaveAddPic(name, urlStr);
                    }
                    else
                    {
                        System.Drawing.Image img2 = System.Drawing.Image.FromFile(Server.MapPath(path));
 
                        //更新
                        model.PicBLL.UpdatePicWidthHeightByUrl(path, (img2.Width).ToString(), img2.Height.ToString());
                        img2.Dispose();
                    }

                    return true;

                    #endregion

                }
            }
            catch (Exception e)
            {
                // Any exception in decoding, file access or recording is written to the error log
                // and leads to the false return below.
                Obrobex.Function.FilesOP.WriteErrLog(e.ToString(), ObneBex.SYS.Config.ConfigConst.logsDir, true, true);

            }

            return false;
        }

        private bool IsInUploadDir(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return false;
            }
            try
            {
                string baseDir = System.IO.Path.GetFullPath(Server.MapPath("~/upfiles/"));
                if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    baseDir += System.IO.Path.DirectorySeparatorChar;
                }
                string fullPath = System.IO.Path.GetFullPath(Server.MapPath(url));
                return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private System.Drawing.Image Base64StringToBitmap(string base64String)
        {
            System.Drawing.Image image = null;



            // The data-URL prefix is removed again here, which changes nothing when the caller
            // already removed it.
            byte[] imageBytes = Convert.FromBase64String(base64String.Replace("data:image/jpeg;base64,", ""));

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(imageBytes))
            {
                ms.Position = 0;
                // Image.FromStream needs its stream for the image's lifetime, so a Bitmap copy is
                // returned and the stream can be disposed when the using block ends.
                using (System.Drawing.Image srcImg = System.Drawing.Image.FromStream(ms))
                {
                    image = new System.Drawing.Bitmap(srcImg);
                }

                ms.Close();
                ms.Dispose();

                imageBytes = null;

            }

            return image;

        }



    }
}
