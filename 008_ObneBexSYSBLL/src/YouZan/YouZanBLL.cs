/*
 * Mirrors a tour line as a product in a YouZan shop through the KDTApiKit client, on a background
 * thread. YouZanCogradient starts the thread only when the YouZan config switch is on. The thread
 * finds any product whose outer_id is the line ID and deletes it. It then re-adds the product only
 * if the line carries the sync tag and the action is save or update. Log and image paths and the
 * tag mapping are static and shared by every instance. The constructor fills them from the current
 * HTTP request, so it must run on a request thread before any sync starts. Failures during a sync
 * are written to the log directory and are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Threading;
using System.Text;
using System.IO;
using System.Data;
using Obrobex.Function;
using Obrobex.DBUtility;
using ObneBex.SYS.Config;
using System.Net.Json;

namespace ObneBex.SYS.BLL.YouZan {
    /// <summary>
    /// save and update are handled the same way, because both delete and then re-add the product.
    /// </summary>
    public enum CogradientType {
        save, update, delete
    };

    public  class YouZanBLL:BaseBLL {
        //有赞日志存储目录
        static string logDir = "App_Data/YouZanlogs/";
        /// <summary>
        /// The constructor replaces this with the physical path of the log folder; the value
        /// written here is not used once an instance exists.
        /// </summary>
        static string YouZanLogsDir = "~/App_Data/YouZanlogs/";
        //线路图片
        static string ImgUrl = "/upfiles";
        /// <summary>
        /// The constructor replaces this with the physical path of ImgUrl; cover image file paths
        /// are built on it.
        /// </summary>
        static string YouZanImgUrl = "~/upfiles";
        /// <summary>
        /// Guards the one-time filling of the static tagMapping dictionary, which maps system tag
        /// IDs to YouZan tag IDs.
        /// </summary>
        static Object objectlock = new object();

        /// <summary>
        /// 有赞标签表示是否同步有赞
        /// </summary>
         static IDictionary<string,string> tagMapping = new Dictionary<string,string>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public YouZanBLL(ServiceBLL _serviceBLL) {
            this.ServiceBLL = _serviceBLL;
            // Fills the shared tag mapping only if it is still empty, so only the first instance
            // reads the config.
            YouZanTagMapping();
            // MapPath needs HttpContext.Current; the paths are resolved here because the worker
            // thread has no request context.
            YouZanLogsDir = HttpContext.Current.Server.MapPath("~/" + logDir);
            YouZanImgUrl = HttpContext.Current.Server.MapPath(ImgUrl);
        }

        /// <summary>
        /// 有赞同步：多线程操作
        /// </summary>
        /// <param name="lineID">线路ID</param>
        /// <param name="cogradientType">同步类型</param>
        public void YouZanCogradient(string lineID,CogradientType cogradientType) {
            try {
                // When the switch is off, the call does nothing and starts no thread.
                if(ConfigConst.isYouZan){
                    CogradientParam cogradientParam = new CogradientParam(lineID,cogradientType);
                    // Each call gets its own thread, and the caller returns without waiting for
                    // the sync to finish.
                    Thread t = new Thread(new ParameterizedThreadStart(YouZanCogradientRun));
                    t.Start((Object)cogradientParam);
                }
            }catch(Exception ex){
                FilesOP.WriteErrLog(ex.ToString(), YouZanLogsDir, true, true);
            }
        }

        /// <summary>
        /// YouZanCogradientRun线程
        /// </summary>
        /// <param name="obj"></param>
        private void YouZanCogradientRun(Object obj) {
            try {
            CogradientParam cogradientParam=obj as CogradientParam;
            // The result is an empty string when no product has this line ID as outer_id, or when
            // the lookup fails.
            string num_iid = GetCommodityNum_iid(cogradientParam.lineID);
            //由于有赞无法编辑，所以先删除
            if (!string.IsNullOrWhiteSpace(num_iid)) {
                DeleteCommodity(num_iid);
            }
            // An existing product has already been deleted above, so a line that loses the sync
            // tag is removed from the shop and not re-added.
            if (!IsYouZanCogradient(cogradientParam.lineID)) return;
            switch (cogradientParam.cogradientType) {
                case CogradientType.save:
                case CogradientType.update:
                    SaveCommodity(cogradientParam.lineID);
                    break;
                case CogradientType.delete:
                    if (!string.IsNullOrWhiteSpace(num_iid)) {
                        DeleteCommodity(num_iid);
                    }
                    break;
                default:
                    break;
            }
            } catch (Exception ex) {
                FilesOP.WriteErrLog(ex.ToString(), YouZanLogsDir, true, true);
            }
        }

        /// <summary>
        /// 保存商品
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        private void SaveCommodity(string lineID) {
            // The dataset must contain an L_Line table with one line row and an L_Journey table
            // with its day-by-day rows.
            DataSet ds = this.ServiceBLL.LineBLL.ReadAllInfo(lineID);
            DataTable dtLine = ds.Tables["L_Line"];
            //发布状态：6结束
            if ("6".Equals(ReadTableField.GetStringT1Row(dtLine, "StateID"))) return;
            IDictionary<string, string> parameters = new Dictionary<string, string>();

            KDTApiKit obj = new KDTApiKit(ConfigConst.YouZanAppID, ConfigConst.YouZanAppSecert);
            parameters.Clear();
            string tag_ids = YouZanTag_ids(lineID); 
            if (!string.IsNullOrWhiteSpace(tag_ids)) parameters.Add("tag_ids", tag_ids);
            // A zero price falls back to 0.01; for example, DefaultPrice 0 is sent as "0.01" and
            // 1280 as "1280".
            if (!string.IsNullOrWhiteSpace(ReadTableField.GetIntT1Row(dtLine, "DefaultPrice").ToString()) && ReadTableField.GetIntT1Row(dtLine, "DefaultPrice") != 0) {
                parameters.Add("price", ReadTableField.GetIntT1Row(dtLine, "DefaultPrice").ToString());
            }
            else {
                parameters.Add("price", "0.01");
            }
            // With no title, the method returns before any API call, so the line ends up with no
            // product.
            if (string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dtLine, "LTitle"))) return;
            // "&nbsp;" is removed before "&", otherwise the "nbsp;" left behind would stay in the
            // title.
            parameters.Add("title", ReadTableField.GetStringT1Row(dtLine, "LTitle").Replace("&nbsp;", "").Replace("&", "").Replace("#", "").Replace("?", "").Replace("+", ""));

            StringBuilder sb = new StringBuilder();
            // A failure while building the description is only logged, and the item is still
            // posted without desc.
            try {
                DataTable dtJourney = ds.Tables["L_Journey"];

                string description = ReadTableField.GetStringT1Row(ds.Tables["L_Line"], "description");
                if (!string.IsNullOrWhiteSpace(description)) {
                    sb.Append(@"<p><strong><span style=""font-size: 14px; color: rgb(255, 0, 0);"">产品特色：</span></strong></p>");
                    sb.AppendFormat(@"<p><span style=""font-size: 14px;"">{0}</span></p>",Obrobex.Function.WebUI.ForamtHtml(description));
                }
                sb.Append(@"<p><strong><span style=""font-size: 14px; color: rgb(255, 0, 0);"">参考行程：</span></strong></p>");
                // Each journey row adds a day heading with its order number and summary, a
                // meals-and-hotel line, and the day's content.
                foreach (DataRow dr in dtJourney.Rows) {
                    sb.AppendFormat(@"<p><strong><span style=""font-size: 14px; color: rgb(255, 0, 0);"">第{0}天 </span></strong><span style=""font-size: 14px;"">{1}</span></p>", Obrobex.Function.WebUI.ForamtHtml(ReadTableField.GetString(dr["DateOrderID"])),Obrobex.Function.WebUI.ForamtHtml(ReadTableField.GetString(dr["Summary"])));
                    sb.AppendFormat(@"<p><span style=""font-size: 14px;"">{0}住宿：{1}</span></p>", Obrobex.Function.WebUI.ForamtHtml(ReadTableField.GetString(dr["Dinner"])), Obrobex.Function.WebUI.ForamtHtml(ReadTableField.GetString(dr["Hotel"])));
                    sb.AppendFormat(@"<p><span style=""font-size: 14px;"">{0}</span></p>", Obrobex.Function.WebUI.ForamtHtml(ReadTableField.GetString( dr["Content"])));
                } 
                string include = ReadTableField.GetStringT1Row(ds.Tables["L_Line"], "Include");
                if (!string.IsNullOrWhiteSpace(include)) {
                    sb.Append(@"<p><strong><span style=""font-size: 14px; color: rgb(255, 0, 0);"">费用包含：</span></strong></p>");
                    sb.AppendFormat(@"<p><span style=""font-size: 14px;"">{0}</span></p>",Obrobex.Function.WebUI.ForamtHtml(include));
                }
                string noinclude = ReadTableField.GetStringT1Row(ds.Tables["L_Line"], "NoInclude");
                if (!string.IsNullOrWhiteSpace(noinclude)) {
                    sb.Append(@"<p><strong><span style=""font-size: 14px; color: rgb(255, 0, 0);"">费用不包含：</span></strong></p>");
                    sb.AppendFormat(@"<p><span style=""font-size: 14px;"">{0}</span></p>", Obrobex.Function.WebUI.ForamtHtml(noinclude));
                }
                // The same characters are stripped as in the title, and this runs on the finished
                // HTML.
                parameters.Add("desc", sb.ToString().Replace("&nbsp;", "").Replace("&", "").Replace("#", "").Replace("?", "").Replace("+", ""));
            }     
            catch (Exception ex) {
                FilesOP.WriteErrLog("desc参数设置：" + ex.ToString(), YouZanLogsDir, true, true);
            }           
            // Every product is posted as non-virtual, with free postage and a stock of 100.
            parameters.Add("is_virtual", "0");
            parameters.Add("post_fee", "0.00");
            parameters.Add("quantity", "100");
            // outer_id holds the line ID, and GetCommodityNum_iid later searches on this value to
            // find the product to delete.
            parameters.Add("outer_id", lineID);//有赞唯一关联参数放线路ID

            //獲取線路封面
            DataTable dtP_PicPlus = this.ServiceBLL.LineBLL.ListPic(lineID);
            IDictionary<string, object> files = new Dictionary<string, object>();
            try {
                if (!string.IsNullOrWhiteSpace(ReadTableField.GetStringT1Row(dtLine, "PicUrl")) ) {
                    // The physical path is the upload root plus PicUrl in lower case, with the
                    // "/upfiles" prefix removed and slashes turned into backslashes. For example,
                    // "/UpFiles/line/a.jpg" becomes YouZanImgUrl + "\line\a.jpg".
                    FileStream fs = new FileStream(YouZanImgUrl + ReadTableField.GetStringT1Row(dtLine, "PicUrl").ToLower().Replace("/upfiles", "").Replace('/', '\\'), FileMode.Open, FileAccess.Read);
                    byte[] b = new byte[fs.Length];
                    fs.Read(b, 0, b.Length);
                    fs.Close();
                    // The key gets a random suffix from 1 to 99, and the upload is named PicUrl
                    // plus the line ID plus ".jpg".
                    files.Add("PicUrl" + lineID + new Random().Next(1, 100),
                        new KDTUtil.FileParameter(b, "PicUrl" + lineID + ".jpg", "image/unknown"));
                }              
            } catch (Exception ex) {
                // A missing or unreadable cover file is only logged, and the item is posted
                // without an image.
                FilesOP.WriteErrLog("images[]参数设置：" + ex.ToString(), YouZanLogsDir, true, true);
            }            
            try {
                string re = obj.post("kdt.item.add", parameters,files,"images[]");            
                // Success is judged only by whether the response text contains "num_iid".
                if (!re.Contains("num_iid")) {
                    FilesOP.WriteErrLog("有赞同步失败: lineID=" + lineID + " "+re, YouZanLogsDir, true, true);
                }
            } catch (Exception ex) {
                FilesOP.WriteErrLog("有赞同步失败: lineID=" + lineID + " "+ ex.ToString(), YouZanLogsDir, true, true);
            }
        }

        /// <summary>
        /// 删除商品
        /// </summary>
        /// <param name="num_iid"></param>
        /// <returns></returns>
        private bool DeleteCommodity(string num_iid) {
            // The method returns false unless the response parses and its is_success field reads
            // true.
            bool IsDeleteSucess = false;
            try {        
                IDictionary<string,string> parameters =new Dictionary<string,string>();  
                parameters.Add("num_iid",num_iid);     
                KDTApiKit obj = new KDTApiKit(ConfigConst.YouZanAppID, ConfigConst.YouZanAppSecert);
                string tab_goods_List="";
                try {
                     tab_goods_List = obj.get("kdt.item.delete",parameters);
                } catch (Exception ex) {
                    // If the request throws, the response stays empty, so the parse below fails
                    // and the outer catch logs a second entry.
                    FilesOP.WriteErrLog("删除商品失败: =" + ex.ToString(), YouZanLogsDir, true, true);
                }
                JsonTextParser parser = new JsonTextParser();
                JsonObjectCollection oResponse = (JsonObjectCollection)parser.Parse(tab_goods_List);
                JsonObjectCollection oResponseTrees = (JsonObjectCollection)oResponse["response"];
                // The flag is read from response.is_success and parsed as a Boolean; a missing
                // field or non-Boolean text ends in the catch.
                string is_success = oResponseTrees["is_success"].GetValue().ToString();
                IsDeleteSucess= Boolean.Parse(is_success);
            } catch (Exception ex) {
                FilesOP.WriteErrLog(ex.ToString(), YouZanLogsDir, true, true);
            }
            return IsDeleteSucess;
        }

        /// <summary>
        /// 获取num_iid
        /// </summary>
        /// <param name="outer_id"></param>
        /// <returns></returns>
        private string GetCommodityNum_iid(string outer_id) {
            string num_iid = "";
            string tab_goods_List="";
            try {
                IDictionary<string,string> parameters =new Dictionary<string,string>();  
                parameters.Add("outer_id", outer_id); 
                KDTApiKit obj = new KDTApiKit(ConfigConst.YouZanAppID, ConfigConst.YouZanAppSecert);
                try {
                     // The product is looked up by outer_id, which SaveCommodity sets to the line
                     // ID.
                     tab_goods_List = obj.get("kdt.items.custom.get", parameters);
                } catch (Exception ex) {
                    FilesOP.WriteErrLog("kdt.items.custom.get："+ex.ToString(), YouZanLogsDir, true, true);
                }
                JsonTextParser parser = new JsonTextParser();
                JsonObjectCollection oResponse = (JsonObjectCollection)parser.Parse(tab_goods_List);
                JsonObjectCollection oResponseTrees = (JsonObjectCollection)oResponse["response"];
                JsonArrayCollection oItems = (JsonArrayCollection)oResponseTrees["items"];
                // No matching product gives an empty string, and the caller then skips the delete.
                if (oItems.Count <= 0) return num_iid;
                // Only the first match is used, so any further products with the same outer_id are
                // left alone.
                JsonObjectCollection oitems= (JsonObjectCollection)oItems[0];
                if (oitems["num_iid"] != null && oitems["num_iid"].GetValue() != null) {
                    num_iid = (oitems["num_iid"].GetValue()).ToString();
                }
            }
            catch (Exception ex) {
                // The raw response is logged as well when it arrived but could not be read as
                // expected.
                if (!string.IsNullOrWhiteSpace(tab_goods_List)) {
                    FilesOP.WriteErrLog("kdt.items.custom.get："+tab_goods_List, YouZanLogsDir, true, true);
                }
                FilesOP.WriteErrLog("获取num_iid："+ex.ToString(), YouZanLogsDir, true, true);
            }
            return num_iid;
        }

        /// <summary>
        /// 获取同步的标签
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        private string YouZanTag_ids(string lineID) {
            string tag_id="";
            DataTable dt = this.ServiceBLL.LineBLL.ListTag(lineID);
            // Tags with no entry in the mapping are skipped; for example, tags 3 and 9 with
            // mapping 3→a give "a".
            foreach (DataRow dr in dt.Rows) {
                if (tagMapping.ContainsKey(ReadTableField.GetString( dr["TagID"]))) {
                    tag_id += tagMapping[ReadTableField.GetString( dr["TagID"])] + ",";
                }
            }
            // The trailing comma is trimmed, so mapped tags 3 and 7 with mapping 3→a and 7→b give
            // "a,b", and no mapped tags give an empty string.
            return tag_id.Trim(new char[] { ',' }); ;
        }

        /// <summary>
        /// 获取是否同步有赞
        /// </summary>
        /// <param name="lineID"></param>
        /// <returns></returns>
        private bool IsYouZanCogradient(string lineID) {
            try {
                DataTable dt = this.ServiceBLL.LineBLL.ListTag(lineID);
                // The tag ID from config is put into the DataTable filter expression. A config
                // error or any other exception is logged, and the line is treated as not synced.
                DataRow[] dr=dt.Select("TagID=" + ConfigConst.YouZanCogradientTagID); 
                if(dr.Length>0)return true;            
            } catch (Exception ex) {
                 FilesOP.WriteErrLog(ex.ToString(), YouZanLogsDir, true, true);
            }
            return false;
        }

        /// <summary>
        /// 获取系统标签和有赞标签之间的对应关系
        /// sys1:you_zan_1,sys2:you_zan2
        /// </summary>
        /// <returns></returns>
        private  IDictionary<string,string> YouZanTagMapping() {
            lock (objectlock) {
                try {
                // The dictionary is filled only while it is empty, so every later call returns the
                // same entries.
                if (tagMapping.Keys.Count <= 0) {
                    string YouZanTagMappingValue = ConfigConst.YouZanTagMapping;
                    // The config value holds comma-separated "system:youzan" pairs; for example,
                    // "1:10,2:20" maps 1→10 and 2→20.
                    string[] a = YouZanTagMappingValue.Split(',');
                    foreach (string s in a) {
                        string[] ss = s.Split(':');
                        // Pieces without exactly one colon are skipped.
                        if (ss.Length == 2) {
                            // A repeated system tag makes Add throw. The catch logs it, and the
                            // pairs added before it are kept.
                            tagMapping.Add(ss[0], ss[1]);
                        }
                    }
                }
               } catch (Exception ex) {
                    FilesOP.WriteErrLog(ex.ToString(), YouZanLogsDir, true, true);
                }
                return tagMapping;
            }
        }
    }
}
