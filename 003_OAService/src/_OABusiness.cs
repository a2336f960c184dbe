/*
 * Wraps a SOAP business-service client so callers pass only business arguments, never credentials.
 * The constructor builds one client and one security header holding the caller's user name and
 * password. Every method then forwards its arguments, with that same header first, to the client
 * method of the same name. Each returns the service's result unchanged, with no local checks,
 * conversion or error handling.
 */
using System.Data;
namespace OAService
{
    /// <summary>
    /// Empty base with no members; BusinessService derives from it.
    /// </summary>
    public class BaseService
    {
        public BaseService()
        {

        }
    }
    public class BusinessService : BaseService
    {
        /// <summary>
        /// One client per BusinessService instance, shared by every forwarding method below.
        /// </summary>
        private OAService.oaBusiness.BusinessServiceSoapClient business;
        /// <summary>
        /// Built once and sent with every call, so changing its properties changes the credentials
        /// on all later calls from this instance.
        /// </summary>
        private OAService.oaBusiness.SecuritySoapHeader header;
        /// <summary>
        /// Credentials are stored as given and not validated here. Null or wrong values only
        /// surface when the remote service handles a call.
        /// </summary>
        public BusinessService(string invokeUserName,string invokeUserPwd)
        {
            business = new OAService.oaBusiness.BusinessServiceSoapClient();
            header = new OAService.oaBusiness.SecuritySoapHeader();
            header.InvokeUserName = invokeUserName;
            header.InvokeUserPwd = invokeUserPwd;
        }
        /// <summary>
        /// All twelve values go through as strings in this same order. Counts such as PeopleNum and
        /// DaysNum are not parsed or range-checked locally.
        /// </summary>
        public string AddBusiness(string bSortID, string CName, string CPhone, string PeopleNum, string ChildNum, string InfantNum, string NumRoom, string Product, string ProductID, string StartOff, string DaysNum, string Remarks)
        {
            return business.AddBusiness(header, bSortID, CName, CPhone, PeopleNum, ChildNum, InfantNum, NumRoom, Product, ProductID, StartOff, DaysNum, Remarks);
        }

        public string AddBusinessByTable(DataTable businessInfo)
        {
            return business.AddBusinessByTable(header, businessInfo);
        }

        public string SetBusinessDelete(string bsnID)
        {
            return business.SetBusinessDelete(header, bsnID);
        }

        public DataTable Read(string bsnID)
        {
            return business.Read(header, bsnID);
        }

        public string SetClientRemark(string bsnID, string clientRemark)
        {
            return business.SetClientRemark(header, bsnID, clientRemark);
        }

        public string SaveName(DataTable nameDT)
        {
            return business.SaveName(header, nameDT);
        }

        public DataTable ListName(string bsnID)
        {
            return business.ListName(header, bsnID);
        }

        /// <summary>
        /// Returns the service's bool directly, unlike most calls here, which return a string.
        /// </summary>
        public bool SetShouldPayOk(string bsnID, string remark)
        {
            return business.SetShouldPayOk(header, bsnID, remark);
        }

        /// <summary>
        /// Paging values are strings, so non-numeric or negative input reaches the service
        /// unchanged.
        /// </summary>
        public DataSet ListPage(string pageIndex, string pageSize, string groupID, string productID, string bStateID)
        {
            return business.ListPage(header, pageIndex, pageSize, groupID, productID, bStateID);
        }

        /// <summary>
        /// payType and amount are the only non-string arguments in this class.
        /// </summary>
        public string InsertPayRecord(string accountID, string payID, int payType, string bsnID, decimal amount)
        {
            return business.InsertPayRecord(header, accountID, payID, payType, bsnID, amount);
        }

        public DataSet BusinesstListPage(string clientID, string pageIndex, string pageSize)
        {
            return business.BusinesstListPage(header, clientID, pageIndex, pageSize);
        }

        public string BusinessSave(string clientID, string bsnID)
        {
            return business.BusinessSave(header, clientID, bsnID);
        }

        public DataTable ListContract(string bsnID)
        {
            return business.ListContract(header, bsnID);
        }

        public string AgreeContract(string bsnID, string clientInfo)
        {
            return business.AgreeContract(header, bsnID, clientInfo);
        }

        public DataTable CardListPage(string groupID, string clientID)
        {
            return business.CardListPage(header, groupID, clientID);
        }

        public DataSet ReadCardAll(string cardID, string cardPW)
        {
            return business.ReadCardAll(header, cardID, cardPW);
        }

        /// <summary>
        /// Here the amount is a string, whereas InsertPayRecord takes a decimal.
        /// </summary>
        public string CardOnlinePay(string bsnID, string amount, string cardID, string cardPW)
        {
            return business.CardOnlinePay(header, bsnID, amount, cardID, cardPW);
        }

        public string SetNewCardPW(string cardID, string cardPW, string newCardPW)
        {
            return business.SetNewCardPW(header, cardID, cardPW, newCardPW);
        }
    }
}
