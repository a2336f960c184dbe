/*
 * Pulls repriced products from DaldaRia.PriceControlService and writes them into this system's
 * line data. UpDatePrice reads products one at a time until the service returns null and applies
 * each through the private overload. That overload updates the line for product type 1 and then
 * marks the product's state with the service. A line update matches degrees by name, collects
 * unmatched old degrees, recomputes sale and market prices from cost, and saves them in one DAL
 * call.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using Obrobex.DBUtility;


namespace ObneBex.SYS.BLL.PriceControl
{
    /// <summary>
    /// PriceControlBLL
    /// </summary>
    public class PriceControlBLL : BaseBLL 
    {
        ObneBex.SYS.DAL.Line.LineDAL lineDAL = ClassFactory.GetLineDAL();
        DaldaRia.PriceControlService pcs = new DaldaRia.PriceControlService();
       
        /// <summary>
        /// 获取更新过的价格
        /// </summary>
        /// <returns></returns>
        public string UpDatePrice()
        {
            int i = 0;
            // At most 101 products are handled per call: i counts applied products and the loop
            // stops once i passes 100, or earlier when the service returns null.
            while (true)
            {
                try
                {
                    DataSet ds = pcs.ReadOneNewProduct();
                    if (ds == null)
                    {
                        break;
                    }
                    UpDatePrice(ds);
                }
                catch (Exception ex)
                {
                    // An error stops the run and returns how many products were applied before it,
                    // along with the full exception text.
                    return "更新" + i.ToString() + "条 错误：" + ex.ToString();
                }
                i += 1;
                if (i > 100)
                {
                    break;
                }
            }
            return i.ToString();
        }

        /// <summary>
        /// 获取更新过的价格
        /// </summary>
        /// <returns></returns>
        private void UpDatePrice(DataSet ds)
        {
            DataTable dt = ds.Tables["PW_PriceControl"];
            // Each value comes from the first row of PW_PriceControl; the same dataset also
            // carries the PL_Degree and PL_DatePrice tables.
            int productType = ReadTableField.GetIntT1Row(dt,"ProductTypeID");
            string productID = ReadTableField.GetStringT1Row(dt,"productID");
            string wProductID = ReadTableField.GetStringT1Row(dt,"WProductID");
            string updateDate = ReadTableField.GetStringT1Row(dt,"UpdateDate");
            int profit = ReadTableField.GetIntT1Row(dt,"Profit");
            int percentage = ReadTableField.GetIntT1Row(dt,"Percentage");
            if (productType == 1)
            {

                // If the line update does not return "True", the method returns before SetState,
                // so the product's state is not set.
                if (UpdateLinePriceControl(wProductID, ds.Tables["PL_Degree"], ds.Tables["PL_DatePrice"], profit, percentage, productID, updateDate) != Boolean.TrueString)
                {
                    return;
                }
            }
            else if (productType == 2)
            {
                 
            }
            // Reached for type 1 after a successful update, and for any other type with no change
            // made.
            pcs.SetState(productType.ToString(), wProductID, updateDate);
        }

        public string UpDateProductPrice(string ProductTypeID, string WProductID)
        {
            DataSet ds = pcs.ReadProduct(ProductTypeID, WProductID);
            // A null dataset for a line product cancels price control on that line, and other
            // types do nothing. The method returns "True" in every case.
            if (ds == null)
            {
                switch (ProductTypeID)
                {
                    case "1":
                        //线路
                        lineDAL.Price.CancelPriceControl(WProductID);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                UpDatePrice(ds);
            }
            return Boolean.TrueString;
        }
        /// <summary>
        /// 线路更新
        /// </summary>
        private string UpdateLinePriceControl(string lineID, DataTable degreeDT, DataTable priceDT, 
            int profit, int percentage, string productID, string updateTime)
        {
            // Columns for the computed prices and the local degree id are added to the incoming
            // tables before they are filled.
            priceDT.Columns.Add("MarketPrice");
            priceDT.Columns.Add("Price");
            degreeDT.Columns.Add("mDegreeID");
            //等级更新
            DataTable degreeOld = lineDAL.Degree.List(lineID);
            degreeOld.Columns.Add("del");
            DataRow[] drOld;
            foreach (DataRow dr in degreeDT.Rows)
            {
                // Incoming degrees are matched to existing ones by DName, with quotes doubled for
                // the Select filter. A matched old row gets del set to 0 so that it is kept.
                drOld = degreeOld.Select("DName='" + ReadTableField.GetString(dr["DName"]).Replace("'", "''") + "'");
                if (drOld.Length > 0)
                {
                    dr["mDegreeID"] = ReadTableField.GetStringT1Row(drOld, "DegreeID");
                    drOld[0]["del"] = 0;
                    // A matched degree is rewritten only when its OrderID differs.
                    if (ReadTableField.GetStringT1Row(drOld, "OrderID") != ReadTableField.GetString(dr["OrderID"]))
                    {
                        NameValueCollection initValues = new NameValueCollection();
                        initValues["DName"] = ReadTableField.GetString(dr["DName"]);
                        initValues["Readme"] = ReadTableField.GetString(dr["Readme"]);
                        initValues["OrderID"] = ReadTableField.GetString(dr["OrderID"]);
                        initValues["lineID"] = lineID;
                        initValues["DegreeID"] = ReadTableField.GetStringT1Row(drOld, "DegreeID");
                        lineDAL.Degree.Update(initValues);
                    }
                }
                else
                {
                    NameValueCollection initValues = new NameValueCollection();
                    initValues["DName"] = ReadTableField.GetString(dr["DName"]);
                    initValues["Readme"] = ReadTableField.GetString(dr["Readme"]);
                    initValues["OrderID"] = ReadTableField.GetString(dr["OrderID"]);
                    initValues["lineID"] = lineID;
                    // Unmatched names become new degrees, and each new id is stored for the price
                    // remapping below.
                    string dID = lineDAL.Degree.Insert(initValues);
                    dr["mDegreeID"] = dID;
                }
               
            }
            string newDegreeIDList = "";
            foreach(DataRow dr in degreeOld.Rows)
            {
                // Old degrees that were never matched keep del unset and are collected. For
                // example, ids 12 and 15 give "12,15" once the trailing comma is trimmed.
                if (ReadTableField.GetString(dr["del"]) != "0")
                {
                    newDegreeIDList += ReadTableField.GetString(dr["DegreeID"])+",";
                }
            }
            newDegreeIDList=newDegreeIDList.Trim(',');
            foreach (DataRow dr in priceDT.Rows)
            {
                dr["price"] = GetProfitPrice(dr["Cost"], profit);
                dr["MarketPrice"] = GetProfitPrice(dr["Cost"], percentage);
                // Each price row's DegreeID from the feed is replaced with the local id found
                // through mDegreeID.
                drOld = degreeDT.Select("DegreeID='" + ReadTableField.GetString(dr["DegreeID"]).Replace("'", "''") + "'");
                dr["DegreeID"]=ReadTableField.GetStringT1Row(drOld, "mDegreeID");
            }
            if (lineDAL.Price.UpdatePriceControl(lineID, newDegreeIDList, priceDT, productID, updateTime))
            {
                // Only after the prices are saved does the line get SetDefaultPrice and
                // SetGoOffDateStr and a user-log entry.
                lineDAL.SetDefaultPrice(lineID);
                lineDAL.SetGoOffDateStr(int.Parse(lineID));
                AddUserLog("【控价】更新线路", this.tbName, pk, lineID, "0", "SELRABEX");
                return Boolean.TrueString;
            }
            else
            {
                return Boolean.FalseString;
            }
        }

        private int GetProfitPrice(object price,int profit)
        {
            int intPrice = ReadTableField.GetInt(price);
            // Uses integer arithmetic. Cost 1000 with profit 10 gives 1100, while cost 999 with
            // profit 5 gives 999 + 4995/100 = 999 + 49 = 1048, with the fraction dropped.
            intPrice += intPrice * profit / 100;
            return intPrice;
        }
    }
}
