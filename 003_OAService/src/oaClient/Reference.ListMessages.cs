namespace OAService.oaClient {
    using System.Data;
    
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ContactList", WrapperNamespace="http://office.example/", IsWrapped=true)]
    public class ContactListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ClientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=1)]
        public string TopNum;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ContactListResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ContactListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public System.Data.DataTable ContactListResult;
        
        public ContactListResponse() {
        }
        
        public ContactListResponse(System.Data.DataTable ContactListResult) {
            this.ContactListResult = ContactListResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BusinesstList", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class BusinesstListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string clientID;
        
        public BusinesstListRequest() {
        }
        
        public BusinesstListRequest(SecuritySoapHeader SecuritySoapHeader, string clientID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.clientID = clientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="BusinesstListResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class BusinesstListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public System.Data.DataTable BusinesstListResult;
        
        public BusinesstListResponse() {
        }
        
        public BusinesstListResponse(System.Data.DataTable BusinesstListResult) {
            this.BusinesstListResult = BusinesstListResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SexOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SexOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public int sex;
        
        public SexOptionRequest() {
        }
        
        public SexOptionRequest(SecuritySoapHeader SecuritySoapHeader, int sex) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.sex = sex;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SexOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class SexOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string SexOptionResult;
        
        public SexOptionResponse() {
        }
        
        public SexOptionResponse(string SexOptionResult) {
            this.SexOptionResult = SexOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CardTypeOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CardTypeOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public int selectid;
        
        public CardTypeOptionRequest() {
        }
        
        public CardTypeOptionRequest(SecuritySoapHeader SecuritySoapHeader, int selectid) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.selectid = selectid;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CardTypeOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class CardTypeOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string CardTypeOptionResult;
        
        public CardTypeOptionResponse() {
        }
        
        public CardTypeOptionResponse(string CardTypeOptionResult) {
            this.CardTypeOptionResult = CardTypeOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListCardType", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ListCardTypeRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        public ListCardTypeRequest() {
        }
        
        public ListCardTypeRequest(SecuritySoapHeader SecuritySoapHeader) {
            this.SecuritySoapHeader = SecuritySoapHeader;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListCardTypeResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ListCardTypeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public System.Data.DataTable ListCardTypeResult;
        
        public ListCardTypeResponse() {
        }
        
        public ListCardTypeResponse(System.Data.DataTable ListCardTypeResult) {
            this.ListCardTypeResult = ListCardTypeResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ProfessionOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ProfessionOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public int selectid;
        
        public ProfessionOptionRequest() {
        }
        
        public ProfessionOptionRequest(SecuritySoapHeader SecuritySoapHeader, int selectid) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.selectid = selectid;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ProfessionOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ProfessionOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ProfessionOptionResult;
        
        public ProfessionOptionResponse() {
        }
        
        public ProfessionOptionResponse(string ProfessionOptionResult) {
            this.ProfessionOptionResult = ProfessionOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class PostOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public int selectid;
        
        public PostOptionRequest() {
        }
        
        public PostOptionRequest(SecuritySoapHeader SecuritySoapHeader, int selectid) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.selectid = selectid;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="PostOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class PostOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string PostOptionResult;
        
        public PostOptionResponse() {
        }
        
        public PostOptionResponse(string PostOptionResult) {
            this.PostOptionResult = PostOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientGroupOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientGroupOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string selectids;
        
        public GetClientGroupOptionRequest() {
        }
        
        public GetClientGroupOptionRequest(SecuritySoapHeader SecuritySoapHeader, string selectids) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.selectids = selectids;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientGroupOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientGroupOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string GetClientGroupOptionResult;
        
        public GetClientGroupOptionResponse() {
        }
        
        public GetClientGroupOptionResponse(string GetClientGroupOptionResult) {
            this.GetClientGroupOptionResult = GetClientGroupOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ClientGroupIDS", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ClientGroupIDSRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ClientID;
        
        public ClientGroupIDSRequest() {
        }
        
        public ClientGroupIDSRequest(SecuritySoapHeader SecuritySoapHeader, string ClientID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.ClientID = ClientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ClientGroupIDSResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ClientGroupIDSResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ClientGroupIDSResult;
        
        public ClientGroupIDSResponse() {
        }
        
        public ClientGroupIDSResponse(string ClientGroupIDSResult) {
            this.ClientGroupIDSResult = ClientGroupIDSResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientSelectedGroupOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientSelectedGroupOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ClientID;
        
        public GetClientSelectedGroupOptionRequest() {
        }
        
        public GetClientSelectedGroupOptionRequest(SecuritySoapHeader SecuritySoapHeader, string ClientID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.ClientID = ClientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientSelectedGroupOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientSelectedGroupOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string GetClientSelectedGroupOptionResult;
        
        public GetClientSelectedGroupOptionResponse() {
        }
        
        public GetClientSelectedGroupOptionResponse(string GetClientSelectedGroupOptionResult) {
            this.GetClientSelectedGroupOptionResult = GetClientSelectedGroupOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientFromOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientFromOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string selectids;
        
        public GetClientFromOptionRequest() {
        }
        
        public GetClientFromOptionRequest(SecuritySoapHeader SecuritySoapHeader, string selectids) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.selectids = selectids;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientFromOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientFromOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string GetClientFromOptionResult;
        
        public GetClientFromOptionResponse() {
        }
        
        public GetClientFromOptionResponse(string GetClientFromOptionResult) {
            this.GetClientFromOptionResult = GetClientFromOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientSelectedFromOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientSelectedFromOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ClientID;
        
        public GetClientSelectedFromOptionRequest() {
        }
        
        public GetClientSelectedFromOptionRequest(SecuritySoapHeader SecuritySoapHeader, string ClientID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.ClientID = ClientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientSelectedFromOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientSelectedFromOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string GetClientSelectedFromOptionResult;
        
        public GetClientSelectedFromOptionResponse() {
        }
        
        public GetClientSelectedFromOptionResponse(string GetClientSelectedFromOptionResult) {
            this.GetClientSelectedFromOptionResult = GetClientSelectedFromOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientStatOption", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientStatOptionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public int selectids;
        
        public GetClientStatOptionRequest() {
        }
        
        public GetClientStatOptionRequest(SecuritySoapHeader SecuritySoapHeader, int selectids) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.selectids = selectids;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientStatOptionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetClientStatOptionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string GetClientStatOptionResult;
        
        public GetClientStatOptionResponse() {
        }
        
        public GetClientStatOptionResponse(string GetClientStatOptionResult) {
            this.GetClientStatOptionResult = GetClientStatOptionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCountry", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetCountryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        public GetCountryRequest() {
        }
        
        public GetCountryRequest(SecuritySoapHeader SecuritySoapHeader) {
            this.SecuritySoapHeader = SecuritySoapHeader;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetCountryResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetCountryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public System.Data.DataTable GetCountryResult;
        
        public GetCountryResponse() {
        }
        
        public GetCountryResponse(System.Data.DataTable GetCountryResult) {
            this.GetCountryResult = GetCountryResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRegion", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetRegionRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        public GetRegionRequest() {
        }
        
        public GetRegionRequest(SecuritySoapHeader SecuritySoapHeader) {
            this.SecuritySoapHeader = SecuritySoapHeader;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRegionResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class GetRegionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string GetRegionResult;
        
        public GetRegionResponse() {
        }
        
        public GetRegionResponse(string GetRegionResult) {
            this.GetRegionResult = GetRegionResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateUser", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class UpdateUserRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://office.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string ClientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=1)]
        public System.Data.DataTable infoData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=2)]
        public string FromID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=3)]
        public string InterfaceID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=4)]
        public string GroupID;
        
        public UpdateUserRequest() {
        }
        
        public UpdateUserRequest(SecuritySoapHeader SecuritySoapHeader, string ClientID, System.Data.DataTable infoData, string FromID, string InterfaceID, string GroupID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.ClientID = ClientID;
            this.infoData = infoData;
            this.FromID = FromID;
            this.InterfaceID = InterfaceID;
            this.GroupID = GroupID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateUserResponse", WrapperNamespace="http://office.example/", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class UpdateUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://office.example/", Order=0)]
        public string UpdateUserResult;
        
        public UpdateUserResponse() {
        }
        
        public UpdateUserResponse(string UpdateUserResult) {
            this.UpdateUserResult = UpdateUserResult;
        }
    }
}
