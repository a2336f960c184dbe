/*
 * Wraps the generated price-control SOAP client so that callers do not have to build the security
 * header. Each public overload creates a new SecuritySoapHeader from the invokeUserName and
 * invokeUserPwd appSettings, then passes it to the base client's operation of the same name.
 */
using System.Configuration;
using System.Data;
using DaldaRia.SELRABEX.Service;

namespace DaldaRia
{
    /// <summary>
    /// 价格控制服务：PriceControlSoapClient 的三个操作，调用身份取自 appSettings 的 invokeUserName/invokeUserPwd
    /// </summary>
    public class PriceControlService : PriceControlSoapClient
    {
        private SecuritySoapHeader Header()
        {
            // If either appSettings key is missing, the indexer returns null for that header
            // field.
            return new SecuritySoapHeader { WebsiteID = ConfigurationManager.AppSettings["invokeUserName"], InvokeUserPwd = ConfigurationManager.AppSettings["invokeUserPwd"] };
        }

        public DataSet ReadOneNewProduct()
        {
            return ReadOneNewProduct(Header());
        }

        public DataSet ReadProduct(string productTypeID, string wProductID)
        {
            return ReadProduct(Header(), productTypeID, wProductID);
        }

        public void SetState(string productTypeID, string wProductID, string updateDate)
        {
            SetState(Header(), productTypeID, wProductID, updateDate);
        }
    }
}
