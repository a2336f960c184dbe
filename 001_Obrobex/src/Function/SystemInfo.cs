/*
 * Reads details of the local Windows machine. WMI supplies the first processor's ProcessorId and a
 * logical disk's volume serial number. The registry supplies the Windows install date, converted
 * from Unix seconds. DriveInfo supplies a drive's total and free bytes. The lookup methods return
 * an empty string or 0 when nothing matches.
 */
using System;
using System.Management;
using Microsoft.Win32;
using System.IO;

namespace Obrobex.Function
{
    /// <summary>
    /// 系统信息
    /// </summary>
    public class SystemInfo
    {

        /// <summary>
        /// 获取CPU序列号
        /// </summary>
        public static string GetProcessorId()
        {
            string processorId = string.Empty;

            ManagementClass wmi = new ManagementClass("win32_processor");
            ManagementObjectCollection wmiObjects = wmi.GetInstances();
            foreach (ManagementObject wmiObject in wmiObjects)
            {
                // Only the first processor instance is read.
                processorId = wmiObject["ProcessorId"].ToString();
                break;
            }

            return processorId;
        }

        /// <summary>
        /// 获取硬盘卷标号
        /// </summary>
        public static string GetVolumeSerialNumber(string deviceID)
        {
            string vol_serial_num = string.Empty;

            // Both sides are lowercased, so "c:" and "C:" match the WMI DeviceID in the same way.
            deviceID = deviceID.ToLower();

            ManagementClass wmi = new ManagementClass("win32_logicaldisk");
            ManagementObjectCollection wmiObjects = wmi.GetInstances();
            foreach (ManagementObject wmiObject in wmiObjects)
            {
                if (wmiObject["DeviceID"].ToString().ToLower() == deviceID)
                {
                    vol_serial_num = wmiObject["VolumeSerialNumber"].ToString();
                    break;
                }
            }

            return vol_serial_num;
        }

        /// <summary>
        /// 获取windows安装日期
        /// </summary>
        public static DateTime GetInstallDate()
        {
            RegistryKey d = Registry.LocalMachine;
            // The key HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion is opened read-only at
            // each level.
            RegistryKey e = d.OpenSubKey(@"SOFTWARE", false).OpenSubKey(@"Microsoft", false).OpenSubKey(@"Windows NT", false).OpenSubKey(@"CurrentVersion", false);

            string str = e.GetValue(@"InstallDate").ToString();


            return UnixTimestampToDate(str);
        }

        /// <summary>
        /// 由Unix时间戳转换成公历时间
        /// </summary>
        /// <param name="timeStamp">Unix时间戳(秒)</param>
        /// <returns>公历时间</returns>
        public static DateTime UnixTimestampToDate(string timeStamp)
        {
            // The 1970-01-01 epoch is shifted into local time before the offset is added.
            System.DateTime time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // Appending seven zeros multiplies the seconds by 10^7, turning them into 100-ns
            // ticks. For example, "86400" gives 864000000000 ticks, which is one day after the
            // epoch.
            long lTime = long.Parse(timeStamp + "0000000");
            System.TimeSpan toNow = new TimeSpan(lTime);
            DateTime toTime = time.Add(toNow);

            return toTime;
        }


        /// <summary>
        /// 获取硬盘总量
        /// </summary>
        public static long GetHardDiskSpace(string str_HardDiskName)
        {
            long totalSize = 0;

            // A drive letter such as "C" becomes "C:\", the format of DriveInfo.Name. The
            // comparison is case-sensitive, so "c" finds no drive and the method returns 0.
            str_HardDiskName = str_HardDiskName + ":\\";
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    totalSize = drive.TotalSize;
                    break;

                }
            }

            return totalSize;

        }

        /// <summary>
        /// 获取硬盘可用空间
        /// </summary>
        public static long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long totalFree = 0;

            str_HardDiskName = str_HardDiskName + ":\\";
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.Name == str_HardDiskName)
                {
                    // TotalFreeSpace counts all free bytes on the volume, regardless of per-user
                    // quotas.
                    totalFree = drive.TotalFreeSpace;
                    break;

                }
            }

            return totalFree;

        }

    }
}
