/*
 * Business layer for cruise records of the current shop. It offers read, paged list, save, delete,
 * and city and area lookups. It also lazily creates and caches one instance each of the related
 * brand, extended, room, line, price and picture objects. Save and delete report "True" or a
 * message string instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ObneBex.SYS.DAL.Cruise;

namespace ObneBex.SYS.BLL.Cruise
{
    public class CruiseBLL : BaseBLL
    {

        private CruiseDAL cruiseDAL = new CruiseDAL();


        /// <summary>
        /// Each sub-object is created on first access and then reused for the life of this
        /// CruiseBLL. None of them is given a ServiceBLL.
        /// </summary>
        private BrandBLL brandBLL = null;
        public BrandBLL BrandBLL
        {
            get
            {
                if (brandBLL == null)
                {
                    brandBLL = new BrandBLL();
                }
                return brandBLL;
            }
        }

        private ExtendedBLL extendedBLL = null;
        public ExtendedBLL ExtendedBLL
        {
            get
            {
                if (extendedBLL == null)
                {
                    extendedBLL = new ExtendedBLL();
                }
                return extendedBLL;
            }
        }

        private RoomBLL roomBLL = null;
        public RoomBLL RoomBLL
        {
            get
            {
                if (roomBLL == null)
                {
                    roomBLL = new RoomBLL();
                }
                return roomBLL;
            }
        }

        private LineBLL lineBLL = null;
        public LineBLL LineBLL
        {
            get
            {
                if (lineBLL == null)
                {
                    lineBLL = new LineBLL();
                }
                return lineBLL;
            }
        }

        private PriceBLL priceBLL = null;
        public PriceBLL PriceBLL
        {
            get
            {
                if (priceBLL == null)
                {
                    priceBLL = new PriceBLL();
                }
                return priceBLL;
            }
        }

        private PicBLL picBLL = null;
        public PicBLL PicBLL
        {
            get
            {
                if (picBLL == null)
                {
                    picBLL = new PicBLL();
                }
                return picBLL;
            }
        }

        public DataTable Read(string cruiseID)
        {
            return cruiseDAL.Read(cruiseID);
        }

        public DataSet ListPage(string pageSize,string pageIndex,string brandID)
        {
            // Paging is limited to the current shop's ShopID.
            return  cruiseDAL.ListPage(pageSize, pageIndex, brandID,this.ShopID);
        }

        /// <summary>
        /// A cruiseID of "0" inserts, any other value updates, and the returned ID is written back
        /// through the ref parameter. ShopID is always taken from the current shop, overriding any
        /// posted value.
        /// </summary>
        public string Save(ref string cruiseID, NameValueCollection values)
        {
            if (string.IsNullOrEmpty(values["cruiseID"]) || string.IsNullOrEmpty(values["cruiseName"]))
            {
                return "cruiseID/cruiseName参数不能为";
            }

            try
            {
                NameValueCollection nv = new NameValueCollection(values);
                nv["ShopID"] = this.ShopID;
                if ("0" == values["cruiseID"])
                {
                    cruiseID = cruiseDAL.Insert(nv);
                }
                else
                {
                    cruiseID = cruiseDAL.Update(nv);
                }
                return "True";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }
        /// <summary>
        /// Returns "True" only when the data layer reports success. A failed delete gives a fixed
        /// message, and an exception gives its message.
        /// </summary>
        public string Delete(string cruiseID)
        {
            if (string.IsNullOrEmpty(cruiseID))
            {
                return "cruiseID不能为空";
            }

            try
            {
                if (cruiseDAL.Delete(cruiseID))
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

        public DataTable ListCity()
        {
            return  cruiseDAL.ListCity();
        }

        public DataTable ListArea()
        {
            return cruiseDAL.ListArea();
        }


    }
}
