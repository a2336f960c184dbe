/*
 * Exposes three raw AppSettings values as static fields; a missing key leaves its field null, with
 * no default.
 */
using System.Configuration;

namespace ObneBex.SYS.Config
{
    public abstract class ConfigMsm
    {
        protected ConfigMsm()
        {
        }
        // Fields
        public static string MsmPwd = ConfigurationManager.AppSettings["MsmPwd"];
        public static string MsmSN = ConfigurationManager.AppSettings["MsmSN"];
        public static string SetKey = ConfigurationManager.AppSettings["SetKey"];
    }
}
