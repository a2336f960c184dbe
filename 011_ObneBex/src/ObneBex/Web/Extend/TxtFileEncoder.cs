/*
 * Guesses a text encoding from a file's leading bytes. The FileStream overloads look for a UTF-16
 * little-endian, UTF-16 big-endian or UTF-8 byte-order mark, otherwise return the given default
 * (Encoding.Default when none is given), and restore the stream position. The Stream overload
 * checks similar marks, and without one it scans the remaining bytes with IsUTF8Bytes to detect
 * UTF-8 that has no mark.
 */
using System;
using System.Text;
using System.IO;

namespace ObneBex.Web.Extend
{
    public class TxtFileEncoder
    {
        public static Encoding GetEncoding(string fileName)
        {
            return GetEncoding(fileName, System.Text.Encoding.Default);
        }

        public static Encoding GetEncoding(FileStream stream)
        {
            return GetEncoding(stream, System.Text.Encoding.Default);
        }


        public static Encoding GetEncoding(string fileName, Encoding defaultEncoding)
        {
            // FileShare.ReadWrite lets this open a file that another process still holds open for
            // writing.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            Encoding targetEncoding = GetEncoding(fs, defaultEncoding);
            fs.Close();
            return targetEncoding;
        }

        public static Encoding GetEncoding(FileStream stream, Encoding defaultEncoding)
        {
            Encoding targetEncoding = defaultEncoding;
            // A stream shorter than two bytes cannot hold a mark, so it keeps the default.
            if (stream != null && stream.Length >= 2)
            {
                //保存文件流的前4个字节
                byte byte1 = 0;
                byte byte2 = 0;
                byte byte3 = 0;
                byte byte4 = 0;

                //保存当前Seek位置
                long origPos = stream.Seek(0, SeekOrigin.Current);
                stream.Seek(0, SeekOrigin.Begin);

                int nByte = stream.ReadByte();
                byte1 = Convert.ToByte(nByte);
                byte2 = Convert.ToByte(stream.ReadByte());
                // byte3 and byte4 stay 0 when the stream is too short. A two-byte stream FF FE
                // therefore still counts as UTF-16 little-endian.
                if (stream.Length >= 3)
                {
                    byte3 = Convert.ToByte(stream.ReadByte());
                }
                if (stream.Length >= 4)
                {
                    byte4 = Convert.ToByte(stream.ReadByte());
                }

                //根据文件流的前4个字节判断Encoding
                //Unicode {0xFF, 0xFE};
                //BE-Unicode {0xFE, 0xFF};
                //UTF8 {0xEF, 0xBB, 0xBF};
                if (byte1 == 0xFE && byte2 == 0xFF)//UnicodeBe
                {
                    targetEncoding = Encoding.BigEndianUnicode;
                }
                // A third byte of 0xFF stops FF FE from being taken as UTF-16 little-endian.
                if (byte1 == 0xFF && byte2 == 0xFE && byte3 != 0xFF)//Unicode
                {
                    targetEncoding = Encoding.Unicode;
                }
                // These are separate ifs, but the first two bytes of each mark differ, so at most
                // one of them matches.
                if (byte1 == 0xEF && byte2 == 0xBB && byte3 == 0xBF)//UTF8
                {
                    targetEncoding = Encoding.UTF8;
                }

                //恢复Seek位置       
                stream.Seek(origPos, SeekOrigin.Begin);
            }
            return targetEncoding;
        }

        public static Encoding GetEncoding(Stream fs)
        {
            Byte[] Unicode = new Byte[] { 0xFF, 0xFE, 0x41 };
            Byte[] BEunicode = new Byte[] { 0xFE, 0xFF, 0x00 };
            Byte[] UTF8 = new Byte[] { 0xEF, 0xBB, 0xBF }; //带BOM
            Encoding targetEncoding = Encoding.Default;
            // BinaryReader reads from the stream's current position, not necessarily its start.
            BinaryReader br = new BinaryReader(fs, Encoding.Default);
            Byte[] buffer = br.ReadBytes(4);
            if (buffer[0] == 0xFE && buffer[1] == 0xFF && buffer[2] == 0x00)
            {
                targetEncoding = Encoding.BigEndianUnicode;
            }
            else if (buffer[0] == 0xFF && buffer[1] == 0xFE && buffer[2] == 0x41)
            {
                targetEncoding = Encoding.Unicode;
            }
            else if (buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
            {
                targetEncoding = Encoding.UTF8;
            }
            else
            {
                int length;
                // Length is used only as a byte count. ReadBytes stops at the end, so this reads
                // everything after the first four bytes, and those four bytes are not part of the
                // UTF-8 check.
                int.TryParse(fs.Length.ToString(), out length);
                buffer = br.ReadBytes(length);
                if (IsUTF8Bytes(buffer))
                    targetEncoding = Encoding.UTF8;
            }
            // Closing the BinaryReader also closes fs, so the caller cannot use the stream
            // afterwards.
            br.Close();
            return targetEncoding;
        }

        private static bool IsUTF8Bytes(byte[] data)
        {
            // 1 means no multi-byte character is pending. After a lead byte the counter holds the
            // sequence length and counts down as continuation bytes arrive.
            int charByteCounter = 1;　 //计算当前正分析的字符应还有的字节数
            byte curByte; //当前分析的字节.

            for (int i = 0; i < data.Length; i++)
            {
                curByte = data[i];
                if (charByteCounter == 1)
                {
                    if (curByte >= 0x80)
                    {
                        //判断当前
                        while (((curByte <<= 1) & 0x80) != 0)
                        {
                            charByteCounter++;
                        }
                        //标记位首位若为非0 则至少以2个1开始 如:110XXXXX...........1111110X　
                        if (charByteCounter == 1 || charByteCounter > 6)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    //若是UTF-8 此时第一位必须为1
                    if ((curByte & 0xC0) != 0x80)
                    {
                        return false;
                    }
                    charByteCounter--;
                }
            }
            // A sequence cut off at the end throws instead of returning false, and
            // GetEncoding(Stream) lets that exception through.
            if (charByteCounter > 1)
            {
                throw new Exception("非预期的byte格式!");
            }
            return true;
        }
    }
}
