/*
 * Makes short random check codes and draws them as images. MakeCode builds a code of digits and
 * uppercase letters from a cryptographic random generator. The two shorter CreateCodeImg overloads
 * work out the bitmap size from the code length and a font size, then pass it on to the
 * four-argument overload. That overload draws noise lines, the text in a red gradient, random
 * pixels and a border, and returns the picture GIF-encoded in a new MemoryStream. Save leaves the
 * stream's position at the end of the data, so a reader must seek to 0 or call ToArray.
 */
using System;
using System.IO;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace Obrobex.Function
{
    /// <summary>
    /// 验证码类
    /// </summary>
    public static class CheckCode
    {
        /// <summary>
        /// 生成随机的验证码
        /// </summary>
        /// <param name="codeLen">验证码长度</param>
        /// <returns>验证码字符串</returns>
        public static string MakeCode(int codeLen)
        {
            // A zero or negative length gives an empty string rather than an exception.
            if (codeLen < 1)
                return string.Empty;

            int randomNumber;
            string resultCode = string.Empty;
            byte[] randomBytes = new byte[4];

            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                // 生成验证码字符串
                for (int i = 0; i < codeLen; i++)
                {
                    rnd.GetBytes(randomBytes);
                    // Masking with int.MaxValue clears the sign bit, so both remainders below are
                    // non-negative. For example, the bytes of -5 become 2147483643.
                    randomNumber = BitConverter.ToInt32(randomBytes, 0) & int.MaxValue; // 生成一个随机数
                    // The parity of the number decides between a digit and a letter for each
                    // position.
                    if (randomNumber % 2 == 0) // 数字
                    {
                        // Adding the remainder (0–9) to '0' gives the digit's character code. The
                        // letter branch below does the same with 'A' and 0–25.
                        resultCode += (char)('0' + (char)(randomNumber % 10));
                    }
                    else // 大写字母
                    {
                        resultCode += (char)('A' + (char)(randomNumber % 26));
                    }
                }
            }
            // The result has exactly codeLen characters.
            return resultCode;
        }
       
        /// <summary>
        /// 用验证码字符串生成一张图片
        /// </summary>
        public static MemoryStream CreateCodeImg(string checkCode)
        {
            if (string.IsNullOrEmpty(checkCode))
                return null;

            // Each character gets 12.5 px, rounded up: 4 characters give 50 px and 5 give 63 px.
            // The height is fixed at 22 px to suit the 12-point font below.
            int imgWidth = (int)Math.Ceiling(checkCode.Length * 12.5);
            int imgHeight = 22;

            Font font = new Font("Arial", 12, (FontStyle.Bold));

            return CreateCodeImg(checkCode, imgWidth, imgHeight, font);
        }

        /// <summary>
        /// 用验证码字符串生成一张图片
        /// </summary>
        public static MemoryStream CreateCodeImg(string checkCode, float emSize)
        {
            if (string.IsNullOrEmpty(checkCode))
                return null;

            // The width grows with the font size: 4 characters at emSize 16 give ceil(4 × 16.5) =
            // 66 px, and the height is 32 px.
            int imgWidth = (int)Math.Ceiling(checkCode.Length * (emSize + 0.5));
            int imgHeight = (int)(emSize * 2);

            Font font = new Font("Arial", emSize, (FontStyle.Bold));

            return CreateCodeImg(checkCode, imgWidth, imgHeight, font);
        }

        /// <summary>
        /// 用验证码字符串生成一张图片
        /// </summary>
        public static MemoryStream CreateCodeImg(string checkCode,int imgWidth, int imgHeight,Font font)
        {
            if (string.IsNullOrEmpty(checkCode))
                return null;

            // imgWidth and imgHeight must be positive, or the Bitmap constructor throws.
            Bitmap image = new Bitmap(imgWidth, imgHeight);

            Graphics g = Graphics.FromImage(image);

            try
            {
                //生成随机生成器
                Random random = new Random();

                //清空图片背景色
                g.Clear(Color.White);

                //画图片的背景噪音线
                int x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                // The 25 silver lines are drawn before the text, so the characters sit on top of
                // them.
                for (int i = 0; i < 25; i++)
                {
                    x1 = random.Next(image.Width);
                    x2 = random.Next(image.Width);
                    y1 = random.Next(image.Height);
                    y2 = random.Next(image.Height);


                    g.DrawLine(new Pen(Color.Silver), x1, y1, x2, y2);
                }

                // The gradient runs from red to dark red across the whole image at 1.2 degrees.
                LinearGradientBrush textbrush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.Red, Color.DarkRed, 1.2f, true);

                // The text starts 2 px in from the top-left corner; anything wider than the bitmap
                // is clipped.
                g.DrawString(checkCode, font, textbrush, 2, 2);

                //产生随机点
                int num1 = 0, num2 = 0;
                // The 100 random pixels come after the text, so they also fall on the characters.
                // random.Next() is non-negative, so the packed alpha byte is always 0–127.
                for (int i = 0; i < 100; i++)
                {
                    num1 = random.Next(image.Width);
                    num2 = random.Next(image.Height);

                    image.SetPixel(num1, num2, Color.FromArgb(random.Next()));


                }


                // Using Width-1 and Height-1 keeps the right and bottom edges of the border inside
                // the bitmap.
                g.DrawRectangle(new Pen(Color.Silver), 0, 0, image.Width - 1, image.Height - 1);


                MemoryStream ms = new MemoryStream();
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);

                return ms;
            }
            finally
            {
                // The Graphics and Bitmap are released only after Save has written the bytes, so
                // the returned stream stays usable.
                g.Dispose();
                image.Dispose();
            }
        }
    }
}
