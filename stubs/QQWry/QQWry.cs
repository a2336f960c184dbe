// Stand-in for the third-party QQWry (纯真IP库) reader, written from its callers in this project
// (001 Function/IP.cs). Reads the QQWry.dat file format from the path it is given; no data file ships.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Obrobex.Function
{
    /// <summary>
    /// IP所在地
    /// </summary>
    public class IPLocation
    {
        public string country { get; set; }
        public string area { get; set; }
    }

    /// <summary>
    /// 读取 QQWry.dat：文件头为首末索引偏移；索引每条7字节（起始IP 4字节 + 记录偏移 3字节）；
    /// 记录为结束IP 4字节，其后是国家、地区字符串（GBK，以0结尾），模式字节 1/2 表示重定向。
    /// </summary>
    public class QQWry
    {
        private readonly byte[] data;
        private readonly long firstIndex;
        private readonly long lastIndex;
        private static readonly Encoding gbk = Encoding.GetEncoding("GB18030");

        public QQWry(string dataPath)
        {
            data = File.ReadAllBytes(dataPath);
            firstIndex = ReadInt(0, 4);
            lastIndex = ReadInt(4, 4);
        }

        /// <summary>
        /// 查找IP所在地
        /// </summary>
        public IPLocation SearchIPLocation(string ip)
        {
            byte[] b = IPAddress.Parse(ip).GetAddressBytes();
            long value = ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
            long low = 0, high = (lastIndex - firstIndex) / 7;
            while (low < high)
            {
                long mid = (low + high + 1) / 2;
                if (ReadInt(firstIndex + mid * 7, 4) <= value) low = mid; else high = mid - 1;
            }
            long record = ReadInt(firstIndex + low * 7 + 4, 3);
            IPLocation loc = new IPLocation();
            long pos = record + 4;
            if (data[pos] == 1)
            {
                pos = ReadInt(pos + 1, 3);
            }
            long areaPos;
            if (data[pos] == 2)
            {
                loc.country = ReadString(ReadInt(pos + 1, 3));
                areaPos = pos + 4;
            }
            else
            {
                loc.country = ReadString(pos);
                areaPos = pos;
                while (data[areaPos++] != 0) { }
            }
            loc.area = ReadArea(areaPos);
            return loc;
        }

        private string ReadArea(long pos)
        {
            if (data[pos] == 1 || data[pos] == 2)
            {
                pos = ReadInt(pos + 1, 3);
                if (pos == 0) return "";
            }
            return ReadString(pos);
        }

        private string ReadString(long pos)
        {
            long end = pos;
            while (data[end] != 0) end++;
            return gbk.GetString(data, (int)pos, (int)(end - pos));
        }

        private long ReadInt(long pos, int length)
        {
            long v = 0;
            for (int i = length - 1; i >= 0; i--) v = (v << 8) | data[pos + i];
            return v;
        }
    }
}
