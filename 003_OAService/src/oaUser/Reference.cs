namespace OAService.oaUser {
    
    
    // 报头与 oaBusiness 的 SecuritySoapHeader 相同（InvokeUserName/InvokeUserPwd），沿用那一份
    public class SecuritySoapHeader : OAService.oaBusiness.SecuritySoapHeader {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GroupsName", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class GroupsNameRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string GroupID;
        
        public GroupsNameRequest() {
        }
        
        public GroupsNameRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string GroupID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.GroupID = GroupID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GroupsNameResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class GroupsNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string GroupsNameResult;
        
        public GroupsNameResponse() {
        }
        
        public GroupsNameResponse(string GroupsNameResult) {
            this.GroupsNameResult = GroupsNameResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListGroup", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListGroupRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        public ListGroupRequest() {
        }
        
        public ListGroupRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            this.SecuritySoapHeader = SecuritySoapHeader;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListGroupResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListGroupResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByID", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByIDRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        public UserReadByIDRequest() {
        }
        
        public UserReadByIDRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.UserID = UserID;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByIDResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable UserReadByIDResult;
        
        public UserReadByIDResponse() {
        }
        
        public UserReadByIDResponse(System.Data.DataTable UserReadByIDResult) {
            this.UserReadByIDResult = UserReadByIDResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByUNPW", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByUNPWRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string PassWord;
        
        public UserReadByUNPWRequest() {
        }
        
        public UserReadByUNPWRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserName, string PassWord) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.UserName = UserName;
            this.PassWord = PassWord;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByUNPWResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByUNPWResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable UserReadByUNPWResult;
        
        public UserReadByUNPWResponse() {
        }
        
        public UserReadByUNPWResponse(System.Data.DataTable UserReadByUNPWResult) {
            this.UserReadByUNPWResult = UserReadByUNPWResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListUser", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        public ListUserRequest() {
        }
        
        public ListUserRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader) {
            this.SecuritySoapHeader = SecuritySoapHeader;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListUserResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListUserResult;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserSave", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserSaveRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable userTable;
        
        public UserSaveRequest() {
        }
        
        public UserSaveRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable userTable) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.userTable = userTable;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserSaveResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserSaveResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserSaveResult;
        
        public UserSaveResponse() {
        }
        
        public UserSaveResponse(string UserSaveResult) {
            this.UserSaveResult = UserSaveResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserChangePW", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserChangePWRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string oldPW;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string newPW;
        
        public UserChangePWRequest() {
        }
        
        public UserChangePWRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string oldPW, string newPW) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.UserID = UserID;
            this.oldPW = oldPW;
            this.newPW = newPW;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserChangePWResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserChangePWResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserChangePWResult;
        
        public UserChangePWResponse() {
        }
        
        public UserChangePWResponse(string UserChangePWResult) {
            this.UserChangePWResult = UserChangePWResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResources", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string GroupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string RIDStr;
        
        public IsContainResourcesRequest() {
        }
        
        public IsContainResourcesRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string GroupID, string RIDStr) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.UserID = UserID;
            this.GroupID = GroupID;
            this.RIDStr = RIDStr;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResourcesResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public bool IsContainResourcesResult;
        
        public IsContainResourcesResponse() {
        }
        
        public IsContainResourcesResponse(bool IsContainResourcesResult) {
            this.IsContainResourcesResult = IsContainResourcesResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResourcesSumPNo", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesSumPNoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string GroupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string RIDStr;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=3)]
        public int SumPNo;
        
        public IsContainResourcesSumPNoRequest() {
        }
        
        public IsContainResourcesSumPNoRequest(OAService.oaUser.SecuritySoapHeader SecuritySoapHeader, string UserID, string GroupID, string RIDStr, int SumPNo) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.UserID = UserID;
            this.GroupID = GroupID;
            this.RIDStr = RIDStr;
            this.SumPNo = SumPNo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResourcesSumPNoResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesSumPNoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public bool IsContainResourcesSumPNoResult;
        
        public IsContainResourcesSumPNoResponse() {
        }
        
        public IsContainResourcesSumPNoResponse(bool IsContainResourcesSumPNoResult) {
            this.IsContainResourcesSumPNoResult = IsContainResourcesSumPNoResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToG", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToGRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToGResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToGResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListRToGResult;
        
        public ListRToGResponse() {
        }
        
        public ListRToGResponse(System.Data.DataTable ListRToGResult) {
            this.ListRToGResult = ListRToGResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToU", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToURequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToUResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToUResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListRToUResult;
        
        public ListRToUResponse() {
        }
        
        public ListRToUResponse(System.Data.DataTable ListRToUResult) {
            this.ListRToUResult = ListRToUResult;
        }
    }
}
