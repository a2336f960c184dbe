/*
 * Returns the car search-condition JSON from a remote endpoint and keeps one copy in static fields
 * for CacheHours hours. CondList makes callers take a shared lock in turn. It then either returns
 * the cached text or calls GetCondList, which fetches the data, checks the status field and
 * refreshes the cache only on success.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using Obrobex.Function;
using ObneBex.Front.DAL;
using ObneBex.Front.COM;
using System.Web.UI.WebControls;
using System.Web.Caching;
using Obrobex.DBUtility;
using System.Net.Json;
using System.Net.NetworkInformation;



namespace ObneBex.Front.BLL.Car
{
   public class QueryParameters
    {
       private static string ConditionStr = "";
       private static int CacheHours = 10;
       private static object objectlock = new object();
       /// <summary>
       /// Set when the type initialises, but the first call still fetches because ConditionStr
       /// starts empty.
       /// </summary>
       private static DateTime OutDateTime = DateTime.Now.AddHours(CacheHours);
       /// <summary>
       /// 查询条件
       ///Class表示车型编码列表，详细返回请参考"mob/sits/searchCars"方法(本站的车型类型标签)
       /// </summary>
       /// <returns></returns>
       public static string CondList()
       {
           // The HTTP fetch runs inside this lock, so concurrent callers wait for one request
           // instead of each issuing their own.
           lock (objectlock)
           {
               try 
               {
                   if (string.IsNullOrWhiteSpace(ConditionStr) || OutDateTime < DateTime.Now)
                   {
                       return GetCondList();
                   }
                   else
                   {
                       return ConditionStr;
                   }
               }
               catch (Exception ex)
               {
                   // Clearing the text and moving the expiry to now makes the next call fetch
                   // again rather than serve the failed state.
                   OutDateTime = DateTime.Now;
                   ConditionStr="";
                   FilesOP.WriteErrLog(ex.ToString(), WebConfig.AlamoLogsDir, true, true);
               }
               return "";
           }
       }


       private static string GetCondList() 
       {
           ObneBex.Front.BLL.HttpUtil.HttpHelper HttpManager = new ObneBex.Front.BLL.HttpUtil.HttpHelper();
           ObneBex.Front.BLL.HttpUtil.HttpParameter objParameter = new ObneBex.Front.BLL.HttpUtil.HttpParameter();
           objParameter.Method = "GET";
           objParameter.URL = AlamoBLL.GetDomain() + "/mob/car/condList.htm";

           ObneBex.Front.BLL.HttpUtil.HttpResult htmlResult = HttpManager.GetHtml(objParameter);

           //解析json
           JsonTextParser parser = new JsonTextParser();
           JsonArrayCollection obj = new JsonArrayCollection();
           JsonObjectCollection o = (JsonObjectCollection)parser.Parse(htmlResult.Html);
           string returnCode = o["status"].String();

           // A body whose status is not "1" is logged and still returned, but nothing is cached,
           // so the next call fetches again.
           if (returnCode == "1")
           {
               ConditionStr = htmlResult.Html;
               OutDateTime = DateTime.Now.AddHours(CacheHours);
           }
           else
           {
               FilesOP.WriteErrLog(htmlResult.Html, WebConfig.AlamoLogsDir, true, true);
           }
           return htmlResult.Html;
       }
    }
}
