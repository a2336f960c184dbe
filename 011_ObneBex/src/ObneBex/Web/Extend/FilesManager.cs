/*
 * A web page that lets a logged-in user holding role "15" browse folders under the site root and
 * view or edit files. The ViewType and Path query parameters choose between a directory listing
 * and a file view. Each listed entry links back to this page with its own path and type, and
 * CurrenPath builds a breadcrumb trail for the markup while setting parentPath. Text files are
 * loaded into a text box using their detected encoding. Image types open in a new window and a few
 * binary types are refused. Saving writes back only when the path is the settings config file.
 */
using System;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.BLL;

namespace ObneBex.Web.Extend
{
    public class FilesManager : Page
    {
        protected HtmlForm form1;
        protected HtmlGenericControl showDiv;
        protected TextBox HiddenFieldContent;
        protected Button ButtonSaveTxt;

        /// <summary>
        /// Every path is joined onto this root before MapPath, so Path is relative to the site root
        /// and carries no leading slash.
        /// </summary>
        private readonly string installDir = "/";
        public string ViewType = "";
        public string Path = "";
        public string thisUrl = "";
        /// <summary>
        /// Default parent link; DirList(string) replaces it when a trailing-slash path is at least
        /// two folders deep, e.g. "a/b/c/" sets it to the link for "a/b/".
        /// </summary>
        public string parentPath = "FilesManager.aspx";

        protected void Page_Load(object sender, EventArgs e)
        {
            ServiceBLL sbll = new ServiceBLL();

            // Response.End stops the request when access is denied, so InitializePage runs only
            // for permitted users.
            if (!sbll.WebSafe.UserIsLogin() || !sbll.WebSafe.UserIsContainRole("15"))
            {
                Response.Write("没有权限");
                Response.End();
            }
            else
                InitializePage();

        }

        /// <summary>
        /// 初始化页面数据
        /// </summary>
        private void InitializePage()
        {
            thisUrl = "FilesManager.aspx?ViewType={0}&Path={1}";
            // A missing query value is null and makes Trim throw, and the catch then falls back to
            // listing the root directory.
            try
            {
                ViewType = Request.QueryString["ViewType"].Trim().ToUpper();
                Path = Request.QueryString["Path"].Trim();
            }
            catch
            {
                ViewType = "DIR";
                Path = "";
            }

            // Any other ViewType renders neither a listing nor a file.
            if (ViewType == "DIR")
                DirList();
            else if (ViewType == "FILE")
                EditFile();
        }

        /// <summary>
        /// 编辑文件内容
        /// </summary>
        private void EditFile()
        {
            ButtonSaveTxt.Attributes.Add("onclick", "return confirm('你确认修改文件么，注意不可恢复?')");

            // On postback nothing is reloaded, so the edited text in HiddenFieldContent reaches
            // ButtonSaveTxt_Click unchanged.
            if (IsPostBack)
            {
                
            }
            else
            {
                try
                {
                    // The extension is the text after the last dot, uppercased, e.g.
                    // "css/site.css" gives "CSS"; a path with no dot gives index 0, so the whole
                    // path is compared as the type.
                    int df = Path.LastIndexOf(".") + 1;
                    string type = Path.Substring(df, Path.Length - df);
                    type = type.ToUpper();
                    if (type == "DLL" || type == "EXE" || type == "DB" || type == "SCC")
                    {
                        Response.Write(WebUI.JsOutPrint("alert('非文本文件，不能在线修改。');history.back();"));
                        Response.Flush();
                        Response.End();
                        return;
                    }

                    if (type == "JPG" || type == "GIF" || type == "PNG" || type == "BMP" || type == "SWF" || type == "ICO")
                    {
                        Response.Write(WebUI.JsOutPrint("window.open('" + HttpUtility.JavaScriptStringEncode(installDir + Path) + "', '','toolbar=no,location=yes,width=700,height=500,scrollbars=yes,resizable=yes');history.back();"));
                        Response.Flush();
                        Response.End();
                        return;
                    }

                    string path = MapPath(installDir + Path);
                    // The encoding is detected from the file itself so that the save handler can
                    // write the text back in the same encoding.
                    Encoding fencorder = TxtFileEncoder.GetEncoding(path);
                    string atext = File.ReadAllText(path, fencorder);
                    HiddenFieldContent.Text = atext;
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
            }
        }

        /// <summary>
        /// 遍历目录
        /// </summary>
        private void DirList()
        {
            try
            {
                showDiv.InnerHtml = "";
                // Folders go into one div and files into a second; any IO error replaces the whole
                // listing with the function name and the message.
                string[] dirList = Directory.GetDirectories(MapPath(installDir + Path));
                string sCurrenDirectory = "";
                foreach (string d in dirList)
                {
                    sCurrenDirectory += ShowOneDir(d);
                }
                showDiv.InnerHtml = "<div>" + sCurrenDirectory + "</div>";

                string[] filesList = Directory.GetFiles(MapPath(installDir + Path));
                sCurrenDirectory = "";
                foreach (string file in filesList)
                {
                    sCurrenDirectory += ShowOneFile(file);
                }
                showDiv.InnerHtml += "<div>" + sCurrenDirectory + "</div>";
            }
            catch (Exception ex)
            {
                showDiv.InnerHtml = "<div>函数：DirList() <br/> " + ex.Message + "</div>";
            }
        }

        /// <summary>
        /// 列出文件信息
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private string ShowOneFile(string file)
        {
            // Cuts the physical path down to the name after the last separator and links it with
            // type "file"; InitializePage uppercases the type, so "file" matches "FILE".
            int df = file.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            df++;
            file = file.Substring(df, file.Length - df);

            string url = string.Format(thisUrl, "file", HttpUtility.UrlEncode(Path + file));
            file = "<a href=\"" + url + "\"><img  border=\"0\" src=\"" + installDir + "Themes/sys/themes1/file.jpg\" />" + file + "</a>";
            file = "<span>" + file + "</span>";

            return file;
        }

        /// <summary>
        /// 列出文件夹信息
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private string ShowOneDir(string dir)
        {
            int df = dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            df++;
            dir = dir.Substring(df, dir.Length - df);

            // Directory links end with "/", so the next listing can append a child name to Path
            // directly.
            string url = string.Format(thisUrl, "dir", HttpUtility.UrlEncode(Path + dir + "/"));

            dir = "<a href=\"" + url + "\"><img  border=\"0\" src=\"" + installDir + "Themes/sys/themes1/dir.jpg\" />" + dir + "</a>";

            dir = "<span>" + dir + "</span>";

            return dir;
        }

        /// <summary>
        /// 列出当前目录名称
        /// </summary>
        /// <returns></returns>
        public string CurrenPath()
        {
            // Starts with a root link. For a folder it appends the trail for Path. For a file it
            // appends the trail of its folder and then the encoded file name as plain text, so
            // "css/site.css" links root and css but not site.css.
            string path = "";

            string url = string.Format(thisUrl, "dir", "");

            path = "&nbsp;&nbsp;<a href=\"" + url + "\" style=\"text-decoration:underline;\">根目录</a>";
            if (ViewType == "DIR")
                path += DirList(Path);

            if (ViewType == "FILE")
            {
                if (Path.LastIndexOf("/") > 0)
                {
                    url = Path.Substring(0, Path.LastIndexOf("/"));
                    path += DirList(url);

                    int df = Path.LastIndexOf("/");
                    df++;
                    url = Path.Substring(df, Path.Length - df);

                    path = path + "/" + HttpUtility.HtmlEncode(url);
                }
                else
                {
                    path = path + "/" + HttpUtility.HtmlEncode(Path);
                }
            }
            return path;
        }

        /// <summary>
        /// 列出多级目录
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        private string DirList(string dir)
        {
            // Walks the segments from last to first, prepending for each one a link to the
            // cumulative path up to that segment; a single name with no inner slash gets one link
            // to that name plus "/".
            string dirList = "";
            string url = "";
            if (dir.LastIndexOf("/") > 0)
            {
                var dirs = dir.Split('/');
                string choccerDir = "";
                for (int i = dirs.Length - 1; i >= 0; i--)
                {
                    choccerDir = "";
                    for (int j = 0; j <= i; j++)
                        choccerDir += dirs[j] + "/";
                    url = string.Format(thisUrl, "dir", HttpUtility.UrlEncode(choccerDir));
                    dirList = "/<a href=\"" + url + "\" style=\"text-decoration:underline;\">" + HttpUtility.HtmlEncode(dirs[i]) + "</a>" + dirList;
                    // Directory paths end in "/", so the last split segment is empty and
                    // dirs.Length - 3 is the parent folder, e.g. "a/b/" splits into "a", "b", ""
                    // and i = 0 points at "a/".
                    if (i == dirs.Length - 3)
                        parentPath = url;
                }
            }
            else
            {
                url = string.Format(thisUrl, "dir", HttpUtility.UrlEncode(dir + "/"));
                dirList = "/<a href=\"" + url + "\" style=\"text-decoration:underline;\">" + HttpUtility.HtmlEncode(dir) + "</a>";
            }

            return dirList;
        }

        protected void ButtonSaveTxt_Click(object sender, EventArgs e)
        {
            try
            {
                // Only app_data/config/settings.config, compared case-insensitively, is written;
                // any other path just gets an alert, and both cases end the response.
                if ("app_data/config/settings.config" == Path.ToLower())
                {
                    string path = MapPath(installDir + Path);
                    Encoding fencorder = TxtFileEncoder.GetEncoding(path);
                    File.WriteAllText(path, HiddenFieldContent.Text, fencorder);
                    Response.Write(WebUI.JsOutPrint("alert('保存成功！');this.location=this.location;"));
                }
                else
                {
                    Response.Write(WebUI.JsOutPrint("alert('为了系统安全考虑，不能修改本文件！');this.location=this.location;"));
                }

                Response.Flush();
                Response.End();
            }
            catch (Exception)
            {

                throw;
            }

        }
    }
}
