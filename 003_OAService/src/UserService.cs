/*
 * Forwards user, group and resource queries and updates to a generated SOAP user client. One
 * credential header, set in the constructor, goes with every call. Results come back exactly as
 * the service returns them: DataTables for lists and records, strings for names, saves and
 * password changes, and booleans for resource checks. Nothing here checks or alters arguments or
 * results.
 */
using OAService.oaUser;
using System.Data;
using System.ServiceModel;


namespace OAService
{
    public class UserService : BaseService
    {
        UserServiceSoapClient user;
        /// <summary>
        /// Shared by every method and never changed after construction.
        /// </summary>
        SecuritySoapHeader header;
        public UserService(string invokeUserName, string invokeUserPwd)
        {
            user = new UserServiceSoapClient();
            header = new SecuritySoapHeader();
            header.InvokeUserName = invokeUserName;
            header.InvokeUserPwd = invokeUserPwd;
        }

        public string GroupsName(string GroupID)
        {
            return user.GroupsName(header, GroupID);
        }

        public DataTable ListGroup()
        {
            return user.ListGroup(header);
        }

        public DataTable UserReadByID(string UserID)
        {
            return user.UserReadByID(header, UserID);
        }

        /// <summary>
        /// The user's name and password are sent as arguments, separate from the invoking
        /// credentials in the header.
        /// </summary>
        public DataTable UserReadByUNPW(string UserName, string PassWord)
        {
            return user.UserReadByUNPW(header, UserName, PassWord);
        }

        public DataTable ListUser()
        {
            return user.ListUser(header);
        }

        public string UserSave(DataTable userTable)
        {
            return user.UserSave(header, userTable);
        }

        public string UserChangePW(string UserID, string oldPW, string newPW)
        {
            return user.UserChangePW(header, UserID, oldPW, newPW);
        }

        public bool IsContainResources(string UserID, string GroupID, string RIDStr)
        {
            return user.IsContainResources(header, UserID, GroupID, RIDStr);
        }

        /// <summary>
        /// Makes the same kind of check as IsContainResources, with an extra integer passed through
        /// unchanged.
        /// </summary>
        public bool IsContainResourcesSumPNo(string UserID, string GroupID, string RIDStr, int SumPNo)
        {
            return user.IsContainResourcesSumPNo(header, UserID, GroupID, RIDStr, SumPNo);
        }

        public DataTable ListRToG()
        {
            return user.ListRToG(header);
        }

        public DataTable ListRToU()
        {
            return user.ListRToU(header);
        }

    }
}
