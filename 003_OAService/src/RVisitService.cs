/*
 * Forwards return-visit requests to a remote SOAP service and hands back its replies. The
 * constructor builds one client and one security header holding the caller's credentials. Each
 * public method sends its arguments, together with that same header, to the remote operation of
 * the same name, and returns the reply without local checks, conversion or error handling.
 */
namespace OAService
{
    public class RVisitService : BaseService
    {
        OAService.oaRVisit.RVisitServiceSoapClient rVisit;
        /// <summary>
        /// Built once and sent with every call, so the credentials stay fixed for the object's
        /// lifetime; other credentials need a new RVisitService.
        /// </summary>
        OAService.oaRVisit.SecuritySoapHeader header;
        public RVisitService(string invokeUserName, string invokeUserPwd)
        {
            rVisit = new oaRVisit.RVisitServiceSoapClient();
            // 桲瀣佽
            header = new oaRVisit.SecuritySoapHeader();
            // Stored exactly as given, with no checks, so null or empty values reach the server
            // unchanged.
            header.InvokeUserName = invokeUserName;
            header.InvokeUserPwd = invokeUserPwd;
        }
        /// <summary>
        /// 휑퍅頓煉跡傌雷저돨뵨구쌘듐斤口
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public System.Data.DataSet ListPage(string groupID, string pageSize, string pageIndex, string whereStr)
        {
            // The paging values are strings and go out unparsed, so a value like "abc" or "-1" is
            // left for the server to judge.
            return rVisit.ListPage(header, groupID, pageSize, pageIndex, whereStr);
        }
        public System.Data.DataSet ListPage(string groupID, string pageSize, string pageIndex)
        {
            // Passing null for whereStr means this overload adds no filter of its own; the
            // server's handling of a null filter decides the result.
            return ListPage(groupID, pageSize, pageIndex, null);
        }
        /// <summary>
        /// 數貢뵨구쌘휑퍅폅迦돨놓迦텔
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public System.Data.DataTable CountEffectID(string groupID, string whereStr)
        {
            return rVisit.CountEffectID(header, groupID, whereStr);
        }
        /// <summary>
        /// 삿혤쉥劤瓊槻학뻣騾긴뫘돨嫩꼇ID
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="clientID"></param>
        /// <param name="productID"></param>
        /// <returns></returns>
        public string GetReturnVisitBsnID(string groupID, string clientID, string productID)
        {
            return rVisit.GetReturnVisitBsnID(header, groupID, clientID, productID);
        }
        /// <summary>
        /// 賈痰ID뗍혤
        /// </summary>
        /// <param name="rVisitID"></param>
        /// <returns></returns>
        public System.Data.DataTable Read(string rVisitID)
        {
            return rVisit.Read(header, rVisitID);
        }
        /// <summary>
        /// 賈痰價空뗍혤siServer
        /// </summary>
        /// <param name="bsnID"></param>
        /// <returns></returns>
        public System.Data.DataTable ReadByBsnID(string bsnID)
        {
            return rVisit.ReadByBsnID(header, bsnID);
        }
        /// <summary>
        /// 幹앤汝냥맡句口
        /// </summary>
        /// <param name="infoDT"></param>
        /// <returns></returns>
        public string Save(System.Data.DataTable infoDT)
        {
            // The returned string is the server's reply, passed back as is.
            return rVisit.Save(header, infoDT);
        }
        /// <summary>
        /// 윤삿돨눼쉔몸쉥劤瓊槻획뻣斤口
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable ListEffect()
        {
            return rVisit.ListEffect(header);
        }
    }
}
