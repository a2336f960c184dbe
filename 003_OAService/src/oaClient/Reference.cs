namespace OAService.oaClient {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Data;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadClientByBsnID", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadClientByBsnIDRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string bsnID;
        
        public ReadClientByBsnIDRequest() {
        }
        
        public ReadClientByBsnIDRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.bsnID = bsnID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadClientByBsnIDResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadClientByBsnIDResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataTable ReadClientByBsnIDResult;
        
        public ReadClientByBsnIDResponse() {
        }
        
        public ReadClientByBsnIDResponse(System.Data.DataTable ReadClientByBsnIDResult) {
            this.ReadClientByBsnIDResult = ReadClientByBsnIDResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadClientByCall", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadClientByCallRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string CallNo;
        
        public ReadClientByCallRequest() {
        }
        
        public ReadClientByCallRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.CallNo = CallNo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadClientByCallResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadClientByCallResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataTable ReadClientByCallResult;
        
        public ReadClientByCallResponse() {
        }
        
        public ReadClientByCallResponse(System.Data.DataTable ReadClientByCallResult) {
            this.ReadClientByCallResult = ReadClientByCallResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadClient", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadClientRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string clientID;
        
        public ReadClientRequest() {
        }
        
        public ReadClientRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string clientID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.clientID = clientID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadClientResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadClientResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataTable ReadClientResult;
        
        public ReadClientResponse() {
        }
        
        public ReadClientResponse(System.Data.DataTable ReadClientResult) {
            this.ReadClientResult = ReadClientResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallCorrelativeInfo", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallCorrelativeInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string CallNo;
        
        public ReadCallCorrelativeInfoRequest() {
        }
        
        public ReadCallCorrelativeInfoRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.CallNo = CallNo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallCorrelativeInfoResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallCorrelativeInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataSet ReadCallCorrelativeInfoResult;
        
        public ReadCallCorrelativeInfoResponse() {
        }
        
        public ReadCallCorrelativeInfoResponse(System.Data.DataSet ReadCallCorrelativeInfoResult) {
            this.ReadCallCorrelativeInfoResult = ReadCallCorrelativeInfoResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientInfo", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class GetClientInfoRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string interfaceID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=1)]
        public string fromID;
        
        public GetClientInfoRequest() {
        }
        
        public GetClientInfoRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string interfaceID, string fromID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.interfaceID = interfaceID;
            this.fromID = fromID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetClientInfoResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class GetClientInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataTable GetClientInfoResult;
        
        public GetClientInfoResponse() {
        }
        
        public GetClientInfoResponse(System.Data.DataTable GetClientInfoResult) {
            this.GetClientInfoResult = GetClientInfoResult;
        }
    }
    
        /// <summary>
        /// 根据联系方式
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ServiceModel.MessageContractAttribute(WrapperName="ReadByMobile", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
        public class ReadByMobileRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string mobile;
        
        public ReadByMobileRequest() {
        }
        
        public ReadByMobileRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string mobile) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.mobile = mobile;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadByMobileResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadByMobileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataTable ReadByMobileResult;
        
        public ReadByMobileResponse() {
        }
        
        public ReadByMobileResponse(System.Data.DataTable ReadByMobileResult) {
            this.ReadByMobileResult = ReadByMobileResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallSummaryList", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallSummaryListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string CallNo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=1)]
        public string page;
        
        public ReadCallSummaryListRequest() {
        }
        
        public ReadCallSummaryListRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo, string page) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.CallNo = CallNo;
            this.page = page;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallSummaryListResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallSummaryListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataSet ReadCallSummaryListResult;
        
        public ReadCallSummaryListResponse() {
        }
        
        public ReadCallSummaryListResponse(System.Data.DataSet ReadCallSummaryListResult) {
            this.ReadCallSummaryListResult = ReadCallSummaryListResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallSummarySearch", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallSummarySearchRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string searchType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=1)]
        public string keyword;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=2)]
        public string page;
        
        public ReadCallSummarySearchRequest() {
        }
        
        public ReadCallSummarySearchRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string searchType, string keyword, string page) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.searchType = searchType;
            this.keyword = keyword;
            this.page = page;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallSummarySearchResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallSummarySearchResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataSet ReadCallSummarySearchResult;
        
        public ReadCallSummarySearchResponse() {
        }
        
        public ReadCallSummarySearchResponse(System.Data.DataSet ReadCallSummarySearchResult) {
            this.ReadCallSummarySearchResult = ReadCallSummarySearchResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallSummary", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallSummaryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string callSummaryID;
        
        public ReadCallSummaryRequest() {
        }
        
        public ReadCallSummaryRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string callSummaryID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.callSummaryID = callSummaryID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCallSummaryResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class ReadCallSummaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public System.Data.DataTable ReadCallSummaryResult;
        
        public ReadCallSummaryResponse() {
        }
        
        public ReadCallSummaryResponse(System.Data.DataTable ReadCallSummaryResult) {
            this.ReadCallSummaryResult = ReadCallSummaryResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSummary", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class DeleteSummaryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string callSummaryID;
        
        public DeleteSummaryRequest() {
        }
        
        public DeleteSummaryRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string callSummaryID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.callSummaryID = callSummaryID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSummaryResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class DeleteSummaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public bool DeleteSummaryResult;
        
        public DeleteSummaryResponse() {
        }
        
        public DeleteSummaryResponse(bool DeleteSummaryResult) {
            this.DeleteSummaryResult = DeleteSummaryResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddSummary", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class AddSummaryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string CallNo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=1)]
        public string UserName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=2)]
        public string SummaryContent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=3)]
        public string Flag;
        
        public AddSummaryRequest() {
        }
        
        public AddSummaryRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo, string UserName, string SummaryContent, string Flag) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.CallNo = CallNo;
            this.UserName = UserName;
            this.SummaryContent = SummaryContent;
            this.Flag = Flag;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddSummaryResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class AddSummaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public bool AddSummaryResult;
        
        public AddSummaryResponse() {
        }
        
        public AddSummaryResponse(bool AddSummaryResult) {
            this.AddSummaryResult = AddSummaryResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="EditSummary", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class EditSummaryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string CallSummaryID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=1)]
        public string SummaryContent;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=2)]
        public string Flag;
        
        public EditSummaryRequest() {
        }
        
        public EditSummaryRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallSummaryID, string SummaryContent, string Flag) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.CallSummaryID = CallSummaryID;
            this.SummaryContent = SummaryContent;
            this.Flag = Flag;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="EditSummaryResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class EditSummaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public bool EditSummaryResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="CFSummary", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class CFSummaryRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public string CallNo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="CFSummaryResponse", WrapperNamespace="http://oa.service.example/", IsWrapped=true)]
    public class CFSummaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.service.example/", Order=0)]
        public bool CFSummaryResult;
    }
    
    // 报头与 oaBusiness 的 SecuritySoapHeader 相同（InvokeUserName/InvokeUserPwd），沿用那一份
    public class SecuritySoapHeader : OAService.oaBusiness.SecuritySoapHeader {
    }
}
