using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace DorroDex.oaUser {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class UserServiceSoapClient : System.ServiceModel.ClientBase<UserServiceSoap>, UserServiceSoap {

        public UserServiceSoapClient() {
        }

        public UserServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public UserServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public UserServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public UserServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.GroupsNameResponse DorroDex.oaUser.UserServiceSoap.GroupsName(DorroDex.oaUser.GroupsNameRequest request) {
            return base.Channel.GroupsName(request);
        }

        public string GroupsName(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, string GroupID) {
            DorroDex.oaUser.GroupsNameRequest inValue = new DorroDex.oaUser.GroupsNameRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.GroupID = GroupID;
            DorroDex.oaUser.GroupsNameResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).GroupsName(inValue);
            return retVal.GroupsNameResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListGroupResponse DorroDex.oaUser.UserServiceSoap.ListGroup(DorroDex.oaUser.ListGroupRequest request) {
            return base.Channel.ListGroup(request);
        }

        public System.Data.DataTable ListGroup(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListGroupRequest inValue = new DorroDex.oaUser.ListGroupRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListGroupResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListGroup(inValue);
            return retVal.ListGroupResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListGroup_StringResponse DorroDex.oaUser.UserServiceSoap.ListGroup_String(DorroDex.oaUser.ListGroup_StringRequest request) {
            return base.Channel.ListGroup_String(request);
        }

        public string ListGroup_String(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListGroup_StringRequest inValue = new DorroDex.oaUser.ListGroup_StringRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListGroup_StringResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListGroup_String(inValue);
            return retVal.ListGroup_StringResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.UserReadByIDResponse DorroDex.oaUser.UserServiceSoap.UserReadByID(DorroDex.oaUser.UserReadByIDRequest request) {
            return base.Channel.UserReadByID(request);
        }

        public System.Data.DataTable UserReadByID(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID) {
            DorroDex.oaUser.UserReadByIDRequest inValue = new DorroDex.oaUser.UserReadByIDRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            DorroDex.oaUser.UserReadByIDResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).UserReadByID(inValue);
            return retVal.UserReadByIDResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.UserReadByUNPWResponse DorroDex.oaUser.UserServiceSoap.UserReadByUNPW(DorroDex.oaUser.UserReadByUNPWRequest request) {
            return base.Channel.UserReadByUNPW(request);
        }

        public System.Data.DataTable UserReadByUNPW(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserName, string PassWord) {
            DorroDex.oaUser.UserReadByUNPWRequest inValue = new DorroDex.oaUser.UserReadByUNPWRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserName = UserName;
            inValue.PassWord = PassWord;
            DorroDex.oaUser.UserReadByUNPWResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).UserReadByUNPW(inValue);
            return retVal.UserReadByUNPWResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.UserSaveResponse DorroDex.oaUser.UserServiceSoap.UserSave(DorroDex.oaUser.UserSaveRequest request) {
            return base.Channel.UserSave(request);
        }

        public string UserSave(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable userTable) {
            DorroDex.oaUser.UserSaveRequest inValue = new DorroDex.oaUser.UserSaveRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.userTable = userTable;
            DorroDex.oaUser.UserSaveResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).UserSave(inValue);
            return retVal.UserSaveResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.UserChangePWResponse DorroDex.oaUser.UserServiceSoap.UserChangePW(DorroDex.oaUser.UserChangePWRequest request) {
            return base.Channel.UserChangePW(request);
        }

        public string UserChangePW(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string oldPW, string newPW) {
            DorroDex.oaUser.UserChangePWRequest inValue = new DorroDex.oaUser.UserChangePWRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            inValue.oldPW = oldPW;
            inValue.newPW = newPW;
            DorroDex.oaUser.UserChangePWResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).UserChangePW(inValue);
            return retVal.UserChangePWResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.IsContainResourcesResponse DorroDex.oaUser.UserServiceSoap.IsContainResources(DorroDex.oaUser.IsContainResourcesRequest request) {
            return base.Channel.IsContainResources(request);
        }

        public bool IsContainResources(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string GroupID, string RIDStr) {
            DorroDex.oaUser.IsContainResourcesRequest inValue = new DorroDex.oaUser.IsContainResourcesRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            inValue.GroupID = GroupID;
            inValue.RIDStr = RIDStr;
            DorroDex.oaUser.IsContainResourcesResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).IsContainResources(inValue);
            return retVal.IsContainResourcesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.IsContainResourcesSumPNoResponse DorroDex.oaUser.UserServiceSoap.IsContainResourcesSumPNo(DorroDex.oaUser.IsContainResourcesSumPNoRequest request) {
            return base.Channel.IsContainResourcesSumPNo(request);
        }

        public bool IsContainResourcesSumPNo(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string GroupID, string RIDStr, int SumPNo) {
            DorroDex.oaUser.IsContainResourcesSumPNoRequest inValue = new DorroDex.oaUser.IsContainResourcesSumPNoRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            inValue.GroupID = GroupID;
            inValue.RIDStr = RIDStr;
            inValue.SumPNo = SumPNo;
            DorroDex.oaUser.IsContainResourcesSumPNoResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).IsContainResourcesSumPNo(inValue);
            return retVal.IsContainResourcesSumPNoResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListUserResponse DorroDex.oaUser.UserServiceSoap.ListUser(DorroDex.oaUser.ListUserRequest request) {
            return base.Channel.ListUser(request);
        }

        public System.Data.DataTable ListUser(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListUserRequest inValue = new DorroDex.oaUser.ListUserRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListUserResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListUser(inValue);
            return retVal.ListUserResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListUser_StringResponse DorroDex.oaUser.UserServiceSoap.ListUser_String(DorroDex.oaUser.ListUser_StringRequest request) {
            return base.Channel.ListUser_String(request);
        }

        public string ListUser_String(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListUser_StringRequest inValue = new DorroDex.oaUser.ListUser_StringRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListUser_StringResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListUser_String(inValue);
            return retVal.ListUser_StringResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListRToGResponse DorroDex.oaUser.UserServiceSoap.ListRToG(DorroDex.oaUser.ListRToGRequest request) {
            return base.Channel.ListRToG(request);
        }

        public System.Data.DataTable ListRToG(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListRToGRequest inValue = new DorroDex.oaUser.ListRToGRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListRToGResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListRToG(inValue);
            return retVal.ListRToGResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListRToG_StringResponse DorroDex.oaUser.UserServiceSoap.ListRToG_String(DorroDex.oaUser.ListRToG_StringRequest request) {
            return base.Channel.ListRToG_String(request);
        }

        public string ListRToG_String(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListRToG_StringRequest inValue = new DorroDex.oaUser.ListRToG_StringRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListRToG_StringResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListRToG_String(inValue);
            return retVal.ListRToG_StringResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListRToUResponse DorroDex.oaUser.UserServiceSoap.ListRToU(DorroDex.oaUser.ListRToURequest request) {
            return base.Channel.ListRToU(request);
        }

        public System.Data.DataTable ListRToU(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListRToURequest inValue = new DorroDex.oaUser.ListRToURequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListRToUResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListRToU(inValue);
            return retVal.ListRToUResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DorroDex.oaUser.ListRToU_StringResponse DorroDex.oaUser.UserServiceSoap.ListRToU_String(DorroDex.oaUser.ListRToU_StringRequest request) {
            return base.Channel.ListRToU_String(request);
        }

        public string ListRToU_String(DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            DorroDex.oaUser.ListRToU_StringRequest inValue = new DorroDex.oaUser.ListRToU_StringRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DorroDex.oaUser.ListRToU_StringResponse retVal = ((DorroDex.oaUser.UserServiceSoap)(this)).ListRToU_String(inValue);
            return retVal.ListRToU_StringResult;
        }
    }
}
