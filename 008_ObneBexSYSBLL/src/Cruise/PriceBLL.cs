/*
 * Business logic for cruise date prices in C_DatePrice: the price calendar of one month, saving
 * prices for chosen dates and rooms, and deleting dates. GetPriceMonth passes this class's DAL
 * reader and its per-day formatter as delegates to LineBLL.GetPriceMonth, which builds the result.
 * Successful changes are logged against the line.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using Obrobex.DBUtility;
using Obrobex.Function;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.SYS.BLL.Cruise
{
    /// <summary>
    /// 游轮航线价格业务逻辑(表：C_DatePrice)
    /// </summary>
    public class PriceBLL : BaseBLL
    {
        private PriceDAL priceDAL = new PriceDAL();

        /// <summary>
        /// Log entries are keyed to C_Line and LineID, not to the price table.
        /// </summary>
        public PriceBLL()
        {
            this.tbName = "C_Line";
            this.pk = "LineID";
        }

        /// <summary>
        /// 按月取价格
        /// </summary>
        /// <param name="lineID">航线id</param>
        /// <param name="month">月份 如：2010-12</param>
        /// <returns></returns>
        public string GetPriceMonth(string lineID, string month)
        {
            // Only the cruise-specific parts come from here: priceDAL.ReadPriceMonth supplies the
            // rows, and GetOneDayJsonStr formats each day's rows.
            return ObneBex.SYS.BLL.Line.LineBLL.GetPriceMonth(lineID, month, priceDAL.ReadPriceMonth, GetOneDayJsonStr);
        }

        /// <summary>
        /// 拼接一天的价格json
        /// </summary>
        private string GetOneDayJsonStr(DataRow[] drs)
        {
            // The output uses single-quoted keys and values, JavaScript-object style. Two rows
            // give [{'RoomID':'3',...},{'RoomID':'5',...}], and an empty array gives "[]".
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            string tempStr = "'RoomID':'{0}','Price':'{1}','Cost':'{2}','RemainNum':'{3}','IsSpecials':'{4}','MarketPrice':'{5}'";
            for (int i = 0; i < drs.Length; i++)
            {
                // Only the first object goes without a leading comma.
                sb.Append(0 == i ? "{" : ",{");
                // IsSpecials becomes "1" or "0". The other columns are inserted as they stand.
                sb.AppendFormat(tempStr, drs[i]["RoomID"], drs[i]["Price"], drs[i]["Cost"], drs[i]["RemainNum"], ReadTableField.GetBoolean(drs[i]["IsSpecials"]) ? "1" : "0", drs[i]["MarketPrice"]);
                sb.Append("}");
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// 保存所选日期各房型的价格
        /// </summary>
        /// <param name="values">LineID,date(逗号分隔的日期),RoomIDs(逗号分隔),Price_/Cost_/RemainNum_/IsSpecials_/MarketPrice_+RoomID</param>
        public string SavePrice(NameValueCollection values)
        {
            // All three keys are needed. The per-room Price_/Cost_/... keys are not checked here.
            if (string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["date"]) || string.IsNullOrEmpty(values["RoomIDs"]))
            {
                return "LineID/date/RoomIDs参数为空";
            }

            try
            {
                // The DAL returns "True" or a message, and only "True" is logged.
                string rStr = priceDAL.Update(values);
                if (rStr == "True")
                {
                    AddUserLog("更新游轮价格", tbName, pk, values["LineID"]);
                }
                return rStr;
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 删除所选日期的价格
        /// </summary>
        public string DelPrice(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["LineID"]) || string.IsNullOrEmpty(values["date"]))
            {
                return "LineID/date参数为空";
            }

            try
            {
                // Deletes using the raw date value for the line. Zero affected rows give a failure
                // message.
                if (priceDAL.Delete(values["LineID"], values["date"]) > 0)
                {
                    AddUserLog("删除游轮价格", tbName, pk, values["LineID"]);
                    return "True";
                }
                return "删除失败";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }
    }
}
