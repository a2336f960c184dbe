// 用户服务（UserService）的契约，与 003 OAService.oaUser 是同一服务：动作、命名空间、包装名与之相同，另含 *_String 四个操作。
namespace DorroDex.oaUser {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://oa.example/", ConfigurationName="oaUser.UserServiceSoap")]
    public interface UserServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GroupsName", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GroupsNameResponse GroupsName(GroupsNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListGroupResponse ListGroup(ListGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListGroup_String", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListGroup_StringResponse ListGroup_String(ListGroup_StringRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserReadByID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserReadByIDResponse UserReadByID(UserReadByIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserReadByUNPW", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserReadByUNPWResponse UserReadByUNPW(UserReadByUNPWRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserSave", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserSaveResponse UserSave(UserSaveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserChangePW", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserChangePWResponse UserChangePW(UserChangePWRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/IsContainResources", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        IsContainResourcesResponse IsContainResources(IsContainResourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/IsContainResourcesSumPNo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        IsContainResourcesSumPNoResponse IsContainResourcesSumPNo(IsContainResourcesSumPNoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListUserResponse ListUser(ListUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListUser_String", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListUser_StringResponse ListUser_String(ListUser_StringRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListRToG", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListRToGResponse ListRToG(ListRToGRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListRToG_String", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListRToG_StringResponse ListRToG_String(ListRToG_StringRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListRToU", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListRToUResponse ListRToU(ListRToURequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListRToU_String", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListRToU_StringResponse ListRToU_String(ListRToU_StringRequest request);
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://oa.zalnelio.com/")]
    public partial class SecuritySoapHeader {
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string InvokeUserName { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string InvokeUserPwd { get; set; }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GroupsName", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class GroupsNameRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string GroupID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="GroupsNameResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class GroupsNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string GroupsNameResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListGroup", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListGroupRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListGroupResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListGroupResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListGroupResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListGroup_String", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListGroup_StringRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListGroup_StringResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListGroup_StringResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string ListGroup_StringResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByID", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByIDRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByIDResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable UserReadByIDResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByUNPW", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByUNPWRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string PassWord;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserReadByUNPWResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserReadByUNPWResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable UserReadByUNPWResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserSave", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserSaveRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable userTable;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserSaveResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserSaveResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserSaveResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserChangePW", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserChangePWRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string oldPW;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string newPW;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="UserChangePWResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class UserChangePWResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserChangePWResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResources", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string GroupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string RIDStr;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResourcesResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public bool IsContainResourcesResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResourcesSumPNo", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesSumPNoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string UserID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string GroupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string RIDStr;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=3)]
        public int SumPNo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="IsContainResourcesSumPNoResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class IsContainResourcesSumPNoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public bool IsContainResourcesSumPNoResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListUser", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListUserResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListUserResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListUser_String", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListUser_StringRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListUser_StringResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListUser_StringResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string ListUser_StringResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToG", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToGRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToGResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToGResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListRToGResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToG_String", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToG_StringRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToG_StringResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToG_StringResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string ListRToG_StringResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToU", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToURequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToUResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToUResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListRToUResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToU_String", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToU_StringRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public DorroDex.oaUser.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListRToU_StringResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListRToU_StringResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string ListRToU_StringResult;
    }
}
