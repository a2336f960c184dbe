namespace OAService.oaUser {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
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
        OAService.oaUser.GroupsNameResponse OAService.oaUser.UserServiceSoap.GroupsName(OAService.oaUser.GroupsNameRequest request) {
            return base.Channel.GroupsName(request);
        }
        
        public string GroupsName(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string GroupID) {
            OAService.oaUser.GroupsNameRequest inValue = new OAService.oaUser.GroupsNameRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.GroupID = GroupID;
            OAService.oaUser.GroupsNameResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).GroupsName(inValue);
            return retVal.GroupsNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.ListGroupResponse OAService.oaUser.UserServiceSoap.ListGroup(OAService.oaUser.ListGroupRequest request) {
            return base.Channel.ListGroup(request);
        }
        
        public System.Data.DataTable ListGroup(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaUser.ListGroupRequest inValue = new OAService.oaUser.ListGroupRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaUser.ListGroupResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).ListGroup(inValue);
            return retVal.ListGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.UserReadByIDResponse OAService.oaUser.UserServiceSoap.UserReadByID(OAService.oaUser.UserReadByIDRequest request) {
            return base.Channel.UserReadByID(request);
        }
        
        public System.Data.DataTable UserReadByID(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID) {
            OAService.oaUser.UserReadByIDRequest inValue = new OAService.oaUser.UserReadByIDRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            OAService.oaUser.UserReadByIDResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).UserReadByID(inValue);
            return retVal.UserReadByIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.UserReadByUNPWResponse OAService.oaUser.UserServiceSoap.UserReadByUNPW(OAService.oaUser.UserReadByUNPWRequest request) {
            return base.Channel.UserReadByUNPW(request);
        }
        
        public System.Data.DataTable UserReadByUNPW(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserName, string PassWord) {
            OAService.oaUser.UserReadByUNPWRequest inValue = new OAService.oaUser.UserReadByUNPWRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserName = UserName;
            inValue.PassWord = PassWord;
            OAService.oaUser.UserReadByUNPWResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).UserReadByUNPW(inValue);
            return retVal.UserReadByUNPWResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.ListUserResponse OAService.oaUser.UserServiceSoap.ListUser(OAService.oaUser.ListUserRequest request) {
            return base.Channel.ListUser(request);
        }
        
        public System.Data.DataTable ListUser(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaUser.ListUserRequest inValue = new OAService.oaUser.ListUserRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaUser.ListUserResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).ListUser(inValue);
            return retVal.ListUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.UserSaveResponse OAService.oaUser.UserServiceSoap.UserSave(OAService.oaUser.UserSaveRequest request) {
            return base.Channel.UserSave(request);
        }
        
        public string UserSave(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable userTable) {
            OAService.oaUser.UserSaveRequest inValue = new OAService.oaUser.UserSaveRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.userTable = userTable;
            OAService.oaUser.UserSaveResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).UserSave(inValue);
            return retVal.UserSaveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.UserChangePWResponse OAService.oaUser.UserServiceSoap.UserChangePW(OAService.oaUser.UserChangePWRequest request) {
            return base.Channel.UserChangePW(request);
        }
        
        public string UserChangePW(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string oldPW, string newPW) {
            OAService.oaUser.UserChangePWRequest inValue = new OAService.oaUser.UserChangePWRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            inValue.oldPW = oldPW;
            inValue.newPW = newPW;
            OAService.oaUser.UserChangePWResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).UserChangePW(inValue);
            return retVal.UserChangePWResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.IsContainResourcesResponse OAService.oaUser.UserServiceSoap.IsContainResources(OAService.oaUser.IsContainResourcesRequest request) {
            return base.Channel.IsContainResources(request);
        }
        
        public bool IsContainResources(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string GroupID, string RIDStr) {
            OAService.oaUser.IsContainResourcesRequest inValue = new OAService.oaUser.IsContainResourcesRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            inValue.GroupID = GroupID;
            inValue.RIDStr = RIDStr;
            OAService.oaUser.IsContainResourcesResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).IsContainResources(inValue);
            return retVal.IsContainResourcesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.IsContainResourcesSumPNoResponse OAService.oaUser.UserServiceSoap.IsContainResourcesSumPNo(OAService.oaUser.IsContainResourcesSumPNoRequest request) {
            return base.Channel.IsContainResourcesSumPNo(request);
        }
        
        public bool IsContainResourcesSumPNo(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string GroupID, string RIDStr, int SumPNo) {
            OAService.oaUser.IsContainResourcesSumPNoRequest inValue = new OAService.oaUser.IsContainResourcesSumPNoRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserID = UserID;
            inValue.GroupID = GroupID;
            inValue.RIDStr = RIDStr;
            inValue.SumPNo = SumPNo;
            OAService.oaUser.IsContainResourcesSumPNoResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).IsContainResourcesSumPNo(inValue);
            return retVal.IsContainResourcesSumPNoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.ListRToGResponse OAService.oaUser.UserServiceSoap.ListRToG(OAService.oaUser.ListRToGRequest request) {
            return base.Channel.ListRToG(request);
        }
        
        public System.Data.DataTable ListRToG(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaUser.ListRToGRequest inValue = new OAService.oaUser.ListRToGRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaUser.ListRToGResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).ListRToG(inValue);
            return retVal.ListRToGResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaUser.ListRToUResponse OAService.oaUser.UserServiceSoap.ListRToU(OAService.oaUser.ListRToURequest request) {
            return base.Channel.ListRToU(request);
        }
        
        public System.Data.DataTable ListRToU(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaUser.ListRToURequest inValue = new OAService.oaUser.ListRToURequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaUser.ListRToUResponse retVal = ((OAService.oaUser.UserServiceSoap)(this)).ListRToU(inValue);
            return retVal.ListRToUResult;
        }
    }
}
