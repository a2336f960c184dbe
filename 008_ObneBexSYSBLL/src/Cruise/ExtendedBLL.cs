/*
 * Business layer for records attached to a cruise by cruiseID: list, read, save and delete. Save
 * inserts when extendedID is "0" and otherwise updates, and writes the resulting ID back through
 * the ref parameter. Save and delete return "True" or a message string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.SYS.BLL.Cruise
{
    public class ExtendedBLL:BaseBLL
    {
        private ExtendedDAL extendedDAL = new ExtendedDAL();
        public DataTable List(string cruiseID)
        {
            return extendedDAL.List(cruiseID);
        }

        public DataTable Read(string extendedID)
        {
            return extendedDAL.Read(extendedID);
        }
        public string Save(ref string extendedID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["extendedID"]))
            {
                return "extendedID参数不能为";
            }

            try
            {
                NameValueCollection nv = new NameValueCollection(values);
                // A missing or empty OrderID defaults to "0" on the copy, leaving the caller's
                // collection unchanged.
                nv["OrderID"] = string.IsNullOrEmpty(values["OrderID"]) ? "0" : values["OrderID"];
                if ("0" == values["extendedID"])
                {
                    extendedID = extendedDAL.Insert(nv);
                }
                else
                {
                    extendedID = extendedDAL.Update(nv);
                }
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }
        public string Delete(string extendedID)
        {
            if (string.IsNullOrEmpty(extendedID))
            {
                return "extendedID不能为空";
            }

            try
            {
                // Any positive number of affected rows counts as success; zero gives the failure
                // message.
                if (extendedDAL.Delete(extendedID) > 0)
                {
                    return "True";
                }
                else
                {
                    return "删除失败";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }

    }
}
