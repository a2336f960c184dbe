/*
 * Business logic for flights and for packages (flight routes) that group them, backed by one
 * FlightDAL from ClassFactory and its Package sub-object. Package listings and saves are scoped to
 * the current ShopID, while flight listings and saves are not. Write methods catch exceptions and
 * return "True" on success or a message string otherwise. Flights are linked to a package by
 * flight code: SavePackageFlight resolves the code to a FlightID before inserting the link.
 */
using ObneBex.SYS.DAL;
using ObneBex.SYS.DAL.Flight;
using System.Collections.Specialized;
using System.Data;
using System;
using Obrobex.Function;
using Obrobex.DBUtility;
using ReadTableField = Obrobex.DBUtility.ReadTableField;

namespace ObneBex.SYS.BLL.Flight
{
    public class FlightBLL : BaseBLL
    {
        /// <summary>
        /// Shared with other BLL instances through the ClassFactory cache.
        /// </summary>
        private FlightDAL flightDAL = ClassFactory.GetFlightDAL();

        #region 航班


        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="pageSize">每页显示记录数</param>
        /// <param name="pageIndex">当前页码</param>
        /// <param name="keyWord">关键词</param>
        /// <returns></returns>
        public DataSet ListPage(string pageSize, string pageIndex, string keyWord)
        {
            return flightDAL.ListPage(pageSize, pageIndex, keyWord);
        }
        /// <summary>
        /// 删除航班
        /// </summary>
        /// <param name="flightID"></param>
        /// <returns></returns>
        public string Delete(string flightID)
        {
            if (string.IsNullOrEmpty(flightID))
            {
                return "航班hotelID不能为空";
            }
            try
            {
                // Success means at least one row was deleted; zero rows yields a message instead
                // of "True".
                if (flightDAL.Delete(flightID) > 0)
                {
                    return "True";
                }
                return "删除0条记录";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 保存新增航班
        /// </summary>
        /// <param name="flightID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Save(ref string flightID, NameValueCollection values)
        {
            // The lookup key "flightID" is lower camel case; with a default, case-insensitive
            // NameValueCollection it also matches a posted "FlightID".
            if (string.IsNullOrEmpty(values["flightID"]) || string.IsNullOrEmpty(values["FlightCode"]))
            {
                return "flightID/FlightCode参数不能为空";
            }
            try
            {
                string actionIntro = string.Empty;
                //新增
                if ("0" == values["flightID"])
                {
                    // Unlike package and hotel saves, the posted values go to the DAL as they are,
                    // with no copy and no ShopID added.
                    flightID = flightDAL.Insert(values);
                }
                else //修改
                {
                    flightID = flightDAL.Update(values);
                }
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 读取航班信息
        /// </summary>
        /// <param name="flightID"></param>
        /// <returns></returns>
        public DataTable Read(string flightID)
        {
            return flightDAL.Read(flightID);
        }
        #endregion

        #region 航线

        public DataSet PackageListPage(string pageSize, string pageIndex)
        {
            // Packages are listed only for the current shop, taken from the query string or the
            // cookie.
            return flightDAL.Package.ListPage(pageSize,pageIndex,ShopID);
        }

        /// <summary>
        /// 删除航线
        /// </summary>
        /// <param name="flightID"></param>
        /// <returns></returns>
        public string PackageDelete(string flightID)
        {
            if (string.IsNullOrEmpty(flightID))
            {
                return "航班hotelID不能为空";
            }
            try
            {
                if (flightDAL.Package.Delete(flightID) > 0)
                {
                    return "True";
                }
                return "删除0条记录";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 删除分类下的航班
        /// </summary>
        /// <param name="packageID"></param>
        /// <param name="flightID"></param>
        /// <returns></returns>
        public string PackageDeleteFlight(string packageID, string flightID)
        {
            // Only packageID is required; flightID is passed through as given, whether empty or
            // not.
            if (string.IsNullOrEmpty(packageID))
            {
                return "航班packageID不能为空";
            }
            try
            {
                if (flightDAL.Package.PackageDeleteFlight(packageID, flightID) > 0)
                {
                    return "True";
                }
                return "删除0条记录";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 保存航线
        /// </summary>
        /// <param name="PackageID"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string PackageSave(ref string PackageID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["PackageID"]) || string.IsNullOrEmpty(values["PackageName"]))
            {
                return "PackageID/PackageName参数不能为空";
            }
            try
            {
                NameValueCollection paramDic = new NameValueCollection(values);
                // ShopID comes from the request and overrides any ShopID in the posted values;
                // working on a copy keeps the caller's collection untouched.
                paramDic["ShopID"] = ShopID;
                //新增
                if ("0" == values["PackageID"])
                {
                    // "0" means a new package, and the generated ID is returned through the ref
                    // parameter; any other ID updates the existing package.
                    PackageID = flightDAL.Package.Insert(paramDic);
                }
                else //修改
                {
                    PackageID = flightDAL.Package.Update(paramDic);
                }
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 读取航线信息
        /// </summary>
        /// <param name="PackageID"></param>
        /// <returns></returns>
        public DataTable PackageRead(string PackageID)
        {
            return flightDAL.Package.Read(PackageID);
        }

        /// <summary>
        /// 航线类型下拉列表
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string PackageTypeOption(string selectedID)
        {
            // An empty selection is replaced with "0" so the option builder always receives an ID
            // to compare against the package type rows.
            if (string.IsNullOrEmpty(selectedID))
                selectedID = "0";
            return WebUI.GetOption(selectedID, "PackageTypeID", "PackageTypeName", this.flightDAL.Package.PackageTypeList());
        }

        /// <summary>
        /// 新增当前航线
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public string SavePackageFlight(NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["PackageID"]) || string.IsNullOrEmpty(values["FlightCode"]))
            {
                return "PackageID/FlightCode参数不能为空";
            }
            try
            {
                // Looks up the flight by code first, so an unknown code returns a message and
                // nothing is inserted. Example: FlightCode "XX100" with no matching row stops
                // here.
                DataTable dt = this.flightDAL.ReadByCode(values["FlightCode"]);
                if (dt.Rows.Count == 0)
                {
                    return "航班不存在！";
                }
                NameValueCollection paramDic = new NameValueCollection(values);
                // The link row stores the flight's ID rather than its code, so the resolved
                // FlightID is added to a copy of the posted values.
                paramDic["FlightID"] = ReadTableField.GetStringT1Row(dt, "FlightID");
                this.flightDAL.PackageFlightInsert(paramDic); 
                return "True";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        /// <summary>
        /// 航空公司
        /// </summary>
        /// <param name="selectedID"></param>
        /// <returns></returns>
        public string GetAirwaysOption(string selectedID)
        {
            if (string.IsNullOrEmpty(selectedID))
                selectedID = "0";
            return WebUI.GetOption(selectedID, "AirwaysID", "AirwaysName", this.flightDAL.AirwaysList());
        }

        /// <summary>
        /// 航空公司
        /// </summary>
        /// <param name="AirwaysID"></param>
        /// <returns></returns>
        public string ReadAirwaysName(string AirwaysID)
        {
            // Returns the AirwaysName field from the table that ReadAirways gives for this ID.
            return ReadTableField.GetStringT1Row(this.flightDAL.ReadAirways(AirwaysID), "AirwaysName");
        }

        /// <summary>
        /// 航班列表
        /// </summary>
        /// <param name="PackageID"></param>
        /// <returns></returns>
        public DataTable FlightList(string PackageID)
        {
            return this.flightDAL.FlightList(PackageID);
        }

        #endregion

    }
}
