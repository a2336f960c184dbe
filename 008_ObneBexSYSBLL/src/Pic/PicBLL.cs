/*
 * Manages picture groups and single pictures. Database work goes through the PicDAL from
 * ClassFactory, while this class handles the files on disk under the upfiles folder. Saving a
 * group updates its picture list, and then SetAllPicSize measures every stored picture the DAL
 * reports as lacking width and height. Deleting a picture removes the record first, then the
 * source file and each thumbnail with the same relative path. Methods report success as
 * Boolean.TrueString and failure as a message, and most file-level errors are written to the error
 * log rather than thrown.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using Obrobex.Function;
using ObneBex.SYS.DAL.Pic;
using System.Web;
using System.IO;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Drawing.Imaging;
using System.Net;
using System.Drawing;

namespace ObneBex.SYS.BLL.Pic
{
    public class PicBLL : BaseBLL
    {
        /// <summary>
        /// 查询分页图库
        /// </summary>
        public DataSet ListPage(string pageSize, string pageIndex, string stateID, string keyWord, string tagID, string orderBy)
        {
            return picDAL.ListPage(pageSize, pageIndex, stateID, keyWord, tagID, orderBy);
        }
        public DataSet ListPage(string pageSize, string pageIndex, string stateID, string keyWord, string tagID)
        {
            // Passing null for orderBy leaves the ordering to the DAL.
            return this.ListPage(pageSize, pageIndex, stateID, keyWord, tagID, null);
        }
        private ObneBex.SYS.DAL.Pic.PicDAL picDAL = ClassFactory.GetPicDAL();
        /// <summary>
        /// 分页查询图片
        /// </summary>
        public DataSet SelectPicPage(string pageSize, string pageIndex, string keyWord, string picSize)
        {
            // Width and height default to empty, so with no size filter the DAL receives two empty
            // strings.
            string[] size = new string[2] { "", "" };
            if (!string.IsNullOrWhiteSpace(picSize))
            {
                // The size is written as width*height, so "200*150" gives size[0] "200" and
                // size[1] "150".
                size = picSize.Split('*');
            }
            return picDAL.SelectPicPage(pageSize, pageIndex, keyWord, size[0], size[1]);
        }
        /// <summary>
        /// 保存图片宽高
        /// </summary>
        public string UpdatePicWidthHeight(string picID, string width, string height)
        {
            return picDAL.UpdatePicWidthHeight(picID, width, height);
        }
        /// <summary>
        /// 保存图片宽高
        /// </summary>
        public string UpdatePicWidthHeightByUrl(string picUrl, string width, string height)
        {
            return picDAL.UpdatePicWidthHeightByUrl(picUrl, width, height);
        }
        /// <summary>
        /// 读图片信息
        /// </summary>
        public DataTable ReadPicInfo(string picID)
        {
            return picDAL.ReadPicInfo(picID);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public string Delete(string gpID)
        {
            // An empty id returns a message at once, and DAL exceptions are returned as their
            // message.
            if (string.IsNullOrEmpty(gpID))
            {
                return "gpID为空";
            }
            else
            {
                try
                {
                    if (picDAL.Delete(gpID))
                    {
                        return Boolean.TrueString;
                    }
                    else
                    {
                        return "删除失败";
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }
        /// <summary>
        /// 获得状态名
        /// </summary>
        public string GetStateName(string stateID)
        {
            if (string.IsNullOrEmpty(stateID))
            {
                return "";
            }
            return picDAL.State.GetStateName(stateID);
        }
        /// <summary>
        /// 状态下拉菜单
        /// </summary>
        public string GetStateOption(string selectedID)
        {
            if (string.IsNullOrEmpty(selectedID))
            {
                selectedID = "0";
            }
            return Obrobex.Function.WebUI.GetOption(selectedID, "StateID", "StateName", picDAL.State.List());
        }
        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="picurl">图片的url地址，必须是上传目录以下的图片，可用相对地址，或绝对地址，如果生成成功地址将做相应修改</param>
        /// <param name="mode">生成方式，可选"HW"或"WH"。HW指定高度，WH指定宽度</param>
        /// <returns>返回生成结果，True表示成功</returns>
        public string MakeThumbnail(ref string picurl, string mode)
        {
            // These fixed 160 by 120 bounds are used for every thumbnail, and the chosen mode is
            // passed along with them to FilesOP.MakeThumbnail.
            int width = 160;
            int height = 120;
            try
            {
                if (string.IsNullOrEmpty(picurl))
                {
                    return "请传入原图片地址";
                }
                // The URL is lowercased first, so every check below ignores case and the ref
                // result comes back in lower case.
                picurl = picurl.ToLower();
                if (picurl.StartsWith("http://") || picurl.StartsWith("../") || picurl.StartsWith("./"))
                {
                    return "http://或../开头的图片地址，不能生成缩略图。";
                }
                if (!picurl.Contains("upfiles/"))
                {
                    return "非上传目录[upfiles]的图片，不能生成缩略图。";
                }
                // A name holding "_s." is treated as a thumbnail already, which stops a thumbnail
                // being made from a thumbnail.
                if (picurl.Contains("_s."))
                {
                    return "此图已经生成过。";
                }
                if (picurl.StartsWith("/"))
                {
                    // A rooted URL is cut back to start at "upfiles/" before Installdir is put in
                    // front. For example, "/site/upfiles/a.jpg" becomes "upfiles/a.jpg".
                    picurl = picurl.Substring(picurl.IndexOf("upfiles/"));
                }
                string picname = Context.Server.MapPath(Installdir + picurl);
                if (!FilesOP.ExistsFile(picname))
                {
                    return "原图片文件不存在。";
                }
                // The suffix goes before the last dot, so "upfiles/a.jpg" becomes
                // "upfiles/a_s.jpg".
                string newpicurl = picurl.Insert(picurl.LastIndexOf("."), "_s");
                if (string.IsNullOrEmpty(mode))
                {
                    // When no mode is given, the image is opened only to read its size, and it is
                    // disposed before the thumbnail is written.
                    System.Drawing.Image img = System.Drawing.Image.FromFile(picname);
                    float oldw = img.Width;
                    int oldh = img.Height;
                    img.Dispose();
                    // oldw is a float, so the division keeps fractions. An image 600 wide and 800
                    // high gives 1.33 and mode "H", while 800 by 600 gives exactly 0.75 and mode
                    // "W".
                    if ((oldh / oldw) > 0.75)
                    {
                        mode = "H";
                    }
                    else
                    {
                        mode = "W";
                    }
                }
                FilesOP.MakeThumbnail(Context.Server.MapPath(Installdir + picurl), Context.Server.MapPath(Installdir + newpicurl), width, height, mode);
                // The caller's URL is replaced only after the thumbnail call returns without
                // throwing.
                picurl = newpicurl;
                return Boolean.TrueString;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// 保存　新增或更新方法
        /// </summary>
        /// <param name="gpID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string gpID, string UserName, NameValueCollection values)
        {
            // An empty gpID or GPName is refused before any database work; gpID "0" with a GPName
            // creates a new group.
            if (string.IsNullOrEmpty(gpID) || string.IsNullOrEmpty(values["GPName"]))
            {
                return "gpID/GPName参数不能为";
            }
            else
            {
                try
                {
                    // Works on a copy, so gpID and the user fields can be set without touching the
                    // caller's collection. Editor and UserName both receive the given name.
                    NameValueCollection nameValues = new NameValueCollection(values);
                    nameValues["gpID"] = gpID;
                    nameValues["Editor"] = UserName;
                    nameValues["UserName"] = UserName;
                    if ("0" == gpID)
                    {
                        // The DAL's returned id replaces gpID, so after an insert the caller sees
                        // the new id.
                        gpID = this.picDAL.Insert(nameValues);
                    }
                    else
                    {
                        gpID = this.picDAL.Update(nameValues);
                    }

                    // The picture list is saved from the original values under the possibly new
                    // gpID. Only a "True" result triggers measuring unsized pictures, and this
                    // result is what Save returns.
                    string result = this.picDAL.UpdatePics(gpID, values);
                    if (result == Boolean.TrueString)
                    {
                        this.SetAllPicSize();
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }
        /// <summary>
        /// 保存添加的图片
        /// </summary>
        public string SaveAddPic(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["Url"]) || string.IsNullOrEmpty(values["PName"]))
            {
                return "Url/PName参数不能为";
            }
            else
            {
                try
                {
                    NameValueCollection nameValues = new NameValueCollection(values);
                    // Both user fields are taken from the current login cookie held by
                    // ServiceBLL.WebSafe.
                    nameValues["UserName"] = ServiceBLL.WebSafe.UserLoginCookes.UserName;
                    nameValues["UploadUserName"] = ServiceBLL.WebSafe.UserLoginCookes.UserName;
                    return picDAL.InsertAddPic(nameValues);
                }
                catch (Exception ex)
                {
                    // The full exception is logged, and its message is returned instead of an id.
                    FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true, true);
                    return ex.Message;
                }
            }
        }
        /// <summary>
        /// 保存添加的图片
        /// </summary>
        public string SaveAddPic(string PName, string Url)
        {
            // Builds the values with an empty description and reuses the collection overload. That
            // overload still requires PName and Url to be non-empty.
            NameValueCollection values = new NameValueCollection();
            values.Add("PName", PName);
            values.Add("Pdescription", "");
            values.Add("Url", Url);
            return SaveAddPic(values);
        }
        /// <summary>
        /// 更新图片
        /// </summary>
        public string UpdatePic(NameValueCollection values)
        {
            // Both picID and Url must be non-blank, and whitespace counts as blank here.
            if (string.IsNullOrWhiteSpace(values["picID"]) || string.IsNullOrWhiteSpace(values["Url"]))
            {
                return "PicID|Url不能为空";
            }

            NameValueCollection nameValues = new NameValueCollection(values);
            nameValues["UploadUserName"] = ServiceBLL.WebSafe.UserLoginCookes.UserName;

            try
            {
                // The file is opened to record its real pixel size. If opening fails, the error is
                // logged and the update still runs without setting PicWidth and PicHeight.
                Image curImage = Image.FromFile(Context.Server.MapPath(nameValues["Url"]));
                nameValues["PicWidth"] = curImage.Width.ToString();
                nameValues["PicHeight"] = curImage.Height.ToString();
                curImage.Dispose();
            }
            catch (Exception ex)
            {
                FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true, true);
            }

            return picDAL.UpdatePic(nameValues);
        }
        public DataTable ReadGPic(string gpID)
        {
            return picDAL.ReadGPic(gpID);
        }
        public DataTable ListGPic(string gpID)
        {
            return picDAL.ListGPic(gpID);
        }

        /// <summary>
        /// 计算未计算宽高的图片
        /// </summary>
        public string SetAllPicSize()
        {
            // Each row the DAL returns as lacking a size is measured from the file its Url maps
            // to.
            DataTable dt = picDAL.GetNotSizePic();
            string phyDir;
            Image img;
            foreach (DataRow dr in dt.Rows)
            {
                // Errors are caught per row, so one unreadable file is logged and the loop goes on
                // with the rest.
                try
                {
                    phyDir = HttpContext.Current.Server.MapPath(ReadTableField.GetString(dr["Url"]));
                    if (System.IO.File.Exists(phyDir))
                    {
                        img = Image.FromFile(phyDir);
                        // The using block disposes the image after its size is saved, which
                        // releases the file.
                        using (img)
                        {
                            this.UpdatePicWidthHeight(ReadTableField.GetString(dr["PicID"]), img.Width.ToString(), img.Height.ToString());
                        }
                    }
                    else
                    {
                        // A missing file is only logged, together with its PicID.
                        FilesOP.WriteErrLog(ReadTableField.GetString(dr["PicID"]) + " 图片不存在：" + phyDir, ConfigConst.logsDir, true, true);
                    }
                }
                catch (Exception ex)
                {
                    FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true, true);
                }
            }

            // The return value is always empty, so outcomes can be seen only in the log.
            return "";
        }

        public DataTable GetPicSize()
        {
            return picDAL.GetPicSize();
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        public string DelPic(string picID, string picUrl)
        {
            if (string.IsNullOrEmpty(picID))
            {
                return "picID为空";
            }
            else
            {
                try
                {
                    // The record is deleted first and file removal follows only on success. A
                    // failure while removing files is logged, and the result stays "True".
                    if (picDAL.DelPic(picID))
                    {
                        try
                        {
                            //删除文件
                            string fileName = HttpContext.Current.Server.MapPath(picUrl);
                            // Passing true also deletes the source picture, not only its
                            // thumbnails.
                            this.DelThumbnailFile(picUrl, true);
                        }
                        catch (Exception ex)
                        {
                            Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(), HttpContext.Current.Server.MapPath("~/App_Data/logs/"), true, true);
                        }

                        return Boolean.TrueString;
                    }
                    else
                    {
                        return "删除失败";
                    }
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        public string DelPicByUrl(string picUrl)
        {
            try
            {
                // Follows the same order as DelPic, but the record is found by its URL.
                if (picDAL.DelPicByUrl(picUrl))
                {
                    try
                    {
                        //删除文件
                        string fileName = HttpContext.Current.Server.MapPath(picUrl);
                        this.DelThumbnailFile(picUrl, true);
                    }
                    catch (Exception ex)
                    {
                        Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(), HttpContext.Current.Server.MapPath("~/App_Data/logs/"), true, true);
                    }

                    return Boolean.TrueString;
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// 删除图片的缩略图
        /// </summary>
        public void DelThumbnailFile(string FullPathName, bool isSourcePic = false)
        {
            try
            {
                // Only paths containing "/upfiles" are handled; any other path leaves the disk
                // untouched.
                if (FullPathName.IndexOf("~/upfiles") >= 0 || FullPathName.IndexOf("/upfiles") >= 0)
                {
                    // Stripping the prefix leaves the path relative to upfiles. For example,
                    // "/upfiles/img/a.jpg" becomes "/img/a.jpg", which is then appended to each
                    // thumbnail subfolder, such as "thumbnail/small", to form
                    // "thumbnail/small/img/a.jpg".
                    string compare = FullPathName.Replace("~/upfiles", "").Replace("/upfiles", "");
                    string UpfilesDir = Context.Server.MapPath("~/upfiles/");
                    string ThumbnailDir = Context.Server.MapPath("~/upfiles/thumbnail/");
                    // Each subfolder of upfiles/thumbnail holds one set of thumbnails. If the
                    // thumbnail folder is absent, the exception is caught and logged below, and
                    // nothing is deleted, including the source.
                    string[] ThumbnailTypes = System.IO.Directory.GetDirectories(ThumbnailDir);
                    string ThumbnailFile = "";
                    foreach (string tmp in ThumbnailTypes)
                    {
                        ThumbnailFile = tmp + compare;
                        // A file is deleted only when its resolved path stays inside that
                        // subfolder and the file exists.
                        if (IsUnderFolder(ThumbnailFile, tmp) && System.IO.File.Exists(ThumbnailFile))
                        {
                            System.IO.File.Delete(ThumbnailFile);
                        }
                    }

                    //删除生成图片的原图
                    if (isSourcePic)
                    {
                        string sourcePicFile = Context.Server.MapPath(FullPathName);
                        // The source file must resolve inside upfiles itself before it is deleted.
                        if (IsUnderFolder(sourcePicFile, UpfilesDir) && System.IO.File.Exists(sourcePicFile))
                        {
                            System.IO.File.Delete(sourcePicFile);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true, true);
            }
        }
        private static bool IsUnderFolder(string path, string folder)
        {
            // Both paths are resolved with GetFullPath, so "." and ".." segments are applied
            // before comparing.
            string full = Path.GetFullPath(path);
            // The trailing separator stops a sibling such as "upfiles2" from matching the root
            // "upfiles", and the comparison ignores case.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 保存从网络下载的临时图片(url应以"http://" 开头)
        /// </summary>
        /// <returns>/upfiles/2015/02/13/181130558298.jpg，操作失败返回空string</returns>
        public string GetNetworkImage(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                try
                {
                    string picName = "~/upfiles/";
                    // The escaped slashes stay literal, so the date parts become three folder
                    // levels followed by a HHmmssfff name. A random number from 0 to 999 is then
                    // appended to separate files made in the same millisecond.
                    string dirName = DateTime.Now.ToString(@"yyyy\/MM\/dd\/HHmmssfff");
                    string fileName = dirName + new Random().Next(0, 1000).ToString();
                    ImageFormat imageFormat = ImageFormat.Jpeg;
                    // The extension is taken from the last dot in the URL and lowercased. ".gif"
                    // and ".ico" or ".icon" pick those encoders, and every other extension, ".jpg"
                    // included, is encoded as JPEG while the file keeps the URL's extension.
                    string fileType = url.Trim().Substring(url.LastIndexOf('.')).ToLower();

                    if (".jpg" == fileType || ".jpeg" == fileType)
                        imageFormat = ImageFormat.Jpeg;
                    else if (".gif" == fileType)
                        imageFormat = ImageFormat.Gif;
                    else if (".icon" == fileType || ".ico" == fileType)
                        imageFormat = ImageFormat.Icon;

                    //文件名
                    picName += fileName + fileType;
                    string saveName = Context.Server.MapPath(picName);
                    // Creates the date folders before saving, since Image.Save does not create
                    // missing directories.
                    Directory.CreateDirectory(Path.GetDirectoryName(saveName));
                    WebClient client = new WebClient();

                    byte[] imgBytes = client.DownloadData(url.Trim());
                    using (MemoryStream mStream = new MemoryStream(imgBytes))
                    {
                        // The downloaded bytes are decoded as an image and encoded again, so the
                        // saved file is written by GDI+ rather than copied byte for byte.
                        Image img = Image.FromStream(mStream);
                        img.Save(saveName, imageFormat);
                        img.Dispose();
                    }

                    // Dropping the leading "~" gives a site-rooted path that begins with
                    // "/upfiles/".
                    return picName.Substring(1);
                }
                catch (Exception ex)
                {
                    // Any failure in the download, decode or save is logged and yields an empty
                    // string.
                    FilesOP.WriteErrLog(ex.ToString(), ConfigConst.logsDir, true, true);
                    return "";
                }
            }
            else
            {
                return "";
            }
        }
    }
}
