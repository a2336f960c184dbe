/*
 * Provides file helpers for logging and image thumbnails. Log writes are serialized by one
 * process-wide lock and go to a file named after the current date in the given directory, which is
 * created on first use. MakeThumbnail loads the source image and works out the target size and the
 * source crop rectangle from the mode. It then draws the result and saves it as JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Obrobex.Function
{
    /// <summary>
    /// 文件操作：日志、缩略图
    /// </summary>
    public static class FilesOP
    {
        /// <summary>
        /// Serializes only the writes made through this class in this process. Other processes
        /// writing the same file are not coordinated.
        /// </summary>
        private static readonly object logLock = new object();

        public static bool ExistsFile(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// 写日志，带时间，追加到当天的日志文件
        /// </summary>
        public static void WriteErrLog(string msg, string dir)
        {
            WriteErrLog(msg, dir, true, true);
        }

        /// <summary>
        /// 写日志到 dir（物理路径，如 Server.MapPath("~/App_Data/logs/")）下的 yyyy-MM-dd.log，目录不存在时创建
        /// </summary>
        /// <param name="msg">内容</param>
        /// <param name="dir">日志目录</param>
        /// <param name="writeTime">是否在内容前写入当前时间</param>
        /// <param name="append">true 追加，false 覆盖当天的文件</param>
        public static void WriteErrLog(string msg, string dir, bool writeTime, bool append)
        {
            // Each entry ends with a blank line. With writeTime the layout is the time, a newline,
            // the message, then two newlines.
            string text = (writeTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n" : "") + msg + "\r\n\r\n";
            lock (logLock)
            {
                // CreateDirectory does nothing when the directory already exists, so it can run on
                // every write.
                Directory.CreateDirectory(dir);
                string file = Path.Combine(dir, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                if (append) File.AppendAllText(file, text);
                else File.WriteAllText(file, text);
            }
        }

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalPath">原图物理路径</param>
        /// <param name="thumbnailPath">缩略图物理路径</param>
        /// <param name="width">宽</param>
        /// <param name="height">高</param>
        /// <param name="mode">HW 指定宽高（可能变形）；W 指定宽，高按比例；H 指定高，宽按比例；Cut 指定宽高，居中裁剪不变形</param>
        public static void MakeThumbnail(string originalPath, string thumbnailPath, int width, int height, string mode)
        {
            // Image.FromFile keeps the file open until the image is disposed, so the using block
            // also releases the original.
            using (Image src = Image.FromFile(originalPath))
            {
                // ow and oh start as the whole source. Only Cut narrows them to the cropped region
                // and sets x or y to centre it.
                int x = 0, y = 0, ow = src.Width, oh = src.Height;
                switch (mode)
                {
                    case "W":
                        // Integer math: a 1000x600 source at width 200 gives height 600*200/1000 =
                        // 120.
                        height = oh * width / ow;
                        break;
                    case "H":
                        width = ow * height / oh;
                        break;
                    case "Cut":
                        // A source wider than the target ratio is trimmed left and right,
                        // otherwise top and bottom. Example: a 1000x600 source into 200x200 gives
                        // 1.67 > 1, so ow = 600*200/200 = 600 and x = (1000-600)/2 = 200.
                        if ((double)ow / oh > (double)width / height)
                        {
                            ow = oh * width / height;
                            x = (src.Width - ow) / 2;
                        }
                        else
                        {
                            oh = ow * height / width;
                            y = (src.Height - oh) / 2;
                        }
                        break;
                }
                // Any other mode, including "HW" or null, keeps the given width and height and
                // stretches the whole source into them.
                using (Bitmap bmp = new Bitmap(width, height))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    // Transparent source pixels end up on white, because the JPEG output has no
                    // alpha channel.
                    g.Clear(Color.White);
                    g.DrawImage(src, new Rectangle(0, 0, width, height), new Rectangle(x, y, ow, oh), GraphicsUnit.Pixel);
                    bmp.Save(thumbnailPath, ImageFormat.Jpeg);
                }
            }
        }
    }
}
