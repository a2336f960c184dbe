/*
 * Wraps a generated SOAP proxy for the client service. The constructor builds one proxy and one
 * security header. Every method then passes that same header first, along with its own arguments
 * unchanged, to the proxy method of the same name. Each method returns the proxy's DataTable,
 * DataSet, string or bool result as is, with no checks or conversion. After construction, methods
 * can be called in any order, and the only state kept is the two fields.
 */
using System.Data;

using OAService.oaClient;


namespace OAService
{
    public class ClientService : BaseService
    {
        /// <summary>
        /// Created once in the constructor and shared by every wrapper method of this instance.
        /// </summary>
        private ClientServiceSoapClient client;
        /// <summary>
        /// Filled once in the constructor and sent with every request, so changing credentials
        /// means creating a new ClientService.
        /// </summary>
        private SecuritySoapHeader header;

        /// <summary>
        /// The parameterless proxy constructor takes its endpoint from configuration. Name and
        /// password are stored exactly as given, null or empty included, with no checks here.
        /// </summary>
        public ClientService(string invokeUserName, string invokeUserPwd)
        {
            client = new ClientServiceSoapClient();
            header = new SecuritySoapHeader();
            header.InvokeUserName = invokeUserName;
            header.InvokeUserPwd = invokeUserPwd;
        }


        public DataTable ReadClientByBsnID(string bsnID)
        {
            return client.ReadClientByBsnID(header, bsnID);
        }

        public DataTable ReadClientByCall(string CallNo)
        {
            return client.ReadClientByCall(header, CallNo);
        }

        public DataTable ReadClient(string clientID)
        {
            return client.ReadClient(header, clientID);
        }

        public DataTable GetClientInfo(string interfaceID, string fromID)
        {
            return client.GetClientInfo(header, interfaceID, fromID);
        }

        public DataTable ReadByMobile(string mobile)
        {
            return client.ReadByMobile(header, mobile);
        }

        public DataSet ReadCallCorrelativeInfo(string CallNo)
        {
            return client.ReadCallCorrelativeInfo(header, CallNo);
        }

        /// <summary>
        /// The page number stays a string and is not parsed or range-checked before it is sent.
        /// </summary>
        public DataSet ReadCallSummaryList(string CallNo, string page)
        {
            return client.ReadCallSummaryList(header, CallNo, page);
        }

        /// <summary>
        /// searchType, keyword and page are all passed through unvalidated, so an empty keyword
        /// reaches the service as empty.
        /// </summary>
        public DataSet ReadCallSummarySearch(string searchType, string keyword, string page)
        {
            return client.ReadCallSummarySearch(header, searchType, keyword, page);
        }

        public DataTable ReadCallSummary(string callSummaryID)
        {
            return client.ReadCallSummary(header, callSummaryID);
        }

        public bool DeleteSummary(string callSummaryID)
        {
            return client.DeleteSummary(header, callSummaryID);
        }

        public bool AddSummary(string callNo, string userName, string summaryContent, string flag)
        {
            return client.AddSummary(header, callNo, userName, summaryContent, flag);
        }

        public bool EditSummary(string CallSummaryID, string SummaryContent, string Flag)
        {
            return client.EditSummary(header, CallSummaryID, SummaryContent, Flag);
        }

        public bool CFSummary(string CallNo)
        {
            return client.CFSummary(header, CallNo);
        }

        #region 下拉列表

        /// <summary>
        /// The int argument goes to the service unchanged, and the returned string is not inspected
        /// here. The option methods below work the same way.
        /// </summary>
        public string SexOption(int sex)
        {
            return client.SexOption(header, sex);
        }

        public string CardTypeOption(int selectid)
        {
            return client.CardTypeOption(header, selectid);
        }

        public DataTable ListCardType()
        {
            return client.ListCardType(header);
        }

        public string ProfessionOption(int selectid)
        {
            return client.ProfessionOption(header, selectid);
        }

        public string PostOption(int selectid)
        {
            return client.PostOption(header, selectid);
        }

        public string GetClientGroupOption(string selectids)
        {
            return client.GetClientGroupOption(header, selectids);
        }

        public string ClientGroupIDS(string ClientID)
        {
            return client.ClientGroupIDS(header, ClientID);
        }

        public string GetClientSelectedGroupOption(string clientID)
        {
            return client.GetClientSelectedGroupOption(header, clientID);
        }

        public string GetClientFromOption(string selectids)
        {
            return client.GetClientFromOption(header, selectids);
        }

        public string GetClientSelectedFromOption(string clientID)
        {
            return client.GetClientSelectedFromOption(header, clientID);
        }

        public string GetClientStatOption(int selectids)
        {
            return client.GetClientStatOption(header, selectids);
        }

        /// <summary>
        /// 国家地区
        /// </summary>
        public string GetRegion()
        {
            return client.GetRegion(header);
        }

        public DataTable GetCountry()
        {
            return client.GetCountry(header);
        }

        #endregion

        public DataTable ContactList(string ClientID, string TopNum)
        {
            return client.ContactList(header, ClientID, TopNum);
        }

        public DataTable BusinesstList(string clientID)
        {
            return client.BusinesstList(header, clientID);
        }

        /// <summary>
        /// When GroupID is omitted, the default null is sent to the service as is.
        /// </summary>
        public string UpdateUser(string ClientID, DataTable infoData, string FromID, string InterfaceID, string GroupID = null)
        {
            return client.UpdateUser(header, ClientID, infoData, FromID, InterfaceID, GroupID);
        }

        /// <summary>
        /// ClientID is passed by ref, so whatever the proxy writes back into it replaces the
        /// caller's variable after the call. The bool result and that updated ID both come from the
        /// service.
        /// </summary>
        public bool SaveUpdate(string UserName, ref string ClientID, DataTable infoDT)
        {
            return client.SaveUpdate(header, UserName, ref ClientID, infoDT);
        }

        /// <summary>
        /// Balance is sent as a string with no numeric parsing here, so its format is whatever the
        /// caller passes in.
        /// </summary>
        public string SaveBalance(string clientID, string flag, string balance, string remarks, string bsnID)
        {
            return client.SaveBalance(header, clientID, flag, balance, remarks, bsnID);
        }
    }
}
