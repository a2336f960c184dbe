using System.Web.Configuration;

namespace Com.AliPayCyberBank
{
	/// <summary>
	/// 配置文件信息类
	/// </summary>
	public class Config
	{
		/// <summary>
		/// 合作身份者ID，以2088开头16位纯数字
		/// </summary>
		private static string partner = WebConfigurationManager.AppSettings["AliPayPID"];
		/// <summary>
		/// 以2088开头16位纯数字
		/// </summary>
		public static string Partner
		{
			// Partner, Seller_email and Key are static fields. They are read from AppSettings
			// once, when the type is first used, and are null if the key is absent.
			get
			{
				return partner;
			}
			set
			{
				
				// Assigning here replaces the configured value for every later caller in the
				// process, not just the current request.
				partner = value;
			}
		}
		
		/// <summary>
		/// 收款支付宝帐号，一般情况下收款账号就是签约账号
		/// </summary>
		private static string seller_email = WebConfigurationManager.AppSettings["AliPayEmail"];
		/// <summary>
		/// 收款支付宝帐号，一般情况下收款账号就是签约账号
		/// </summary>
		public static string Seller_email
		{
			
			get
			{
				
				return seller_email;
			}
			
			set
			{
				
				seller_email = value;
			}
		}
		
		/// <summary>
		/// 合作者密钥
		/// </summary>
		private static string key = WebConfigurationManager.AppSettings["AliPayKey"];
		/// <summary>
		/// 安全效验码，以数字和字母组成的32位字符
		/// </summary>
		public static string Key
		{
			set
			{
				key = value;
			}
			get
			{
				return key;
			}
		}
		
		/// <summary>
		/// 字符编码格式 目前支持 gbk 或 utf-8
		/// </summary>
		private static string input_charset = "utf-8";
		/// <summary>
		/// 字符编码格式 目前支持 gbk 或 utf-8
		/// </summary>
		public static string Input_charset
		{
			
			get
			{
				
				// There is no setter, so the charset stays utf-8 for the life of the process.
				return input_charset;
			}
			
		}
		
		/// <summary>
		/// 签名方式 不需修改
		/// </summary>
		private static string sign_type = "MD5";
		/// <summary>
		/// 签名方式 不需修改
		/// </summary>
		public static string Sign_type
		{
			
			get
			{
				
				// There is no setter, so every signature uses MD5.
				return sign_type;
			}
			
		}
	}
}
