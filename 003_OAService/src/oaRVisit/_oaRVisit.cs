namespace OAService.oaRVisit {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListPage", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ListPageRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string groupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=1)]
        public string pageSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=2)]
        public string pageIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=3)]
        public string whereStr;
        
        public ListPageRequest() {
        }
        
        public ListPageRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader, string groupID, string pageSize, string pageIndex, string whereStr) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.groupID = groupID;
            this.pageSize = pageSize;
            this.pageIndex = pageIndex;
            this.whereStr = whereStr;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListPageResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ListPageResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public System.Data.DataSet ListPageResult;
        
        public ListPageResponse() {
        }
        
        public ListPageResponse(System.Data.DataSet ListPageResult) {
            this.ListPageResult = ListPageResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CountEffectID", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class CountEffectIDRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string groupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=1)]
        public string whereStr;
        
        public CountEffectIDRequest() {
        }
        
        public CountEffectIDRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader, string groupID, string whereStr) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.groupID = groupID;
            this.whereStr = whereStr;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CountEffectIDResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class CountEffectIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public System.Data.DataTable CountEffectIDResult;
        
        public CountEffectIDResponse() {
        }
        
        public CountEffectIDResponse(System.Data.DataTable CountEffectIDResult) {
            this.CountEffectIDResult = CountEffectIDResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReturnVisitBsnID", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class GetReturnVisitBsnIDRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string groupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=1)]
        public string clientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=2)]
        public string productID;
        
        public GetReturnVisitBsnIDRequest() {
        }
        
        public GetReturnVisitBsnIDRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader, string groupID, string clientID, string productID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.groupID = groupID;
            this.clientID = clientID;
            this.productID = productID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetReturnVisitBsnIDResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class GetReturnVisitBsnIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string GetReturnVisitBsnIDResult;
        
        public GetReturnVisitBsnIDResponse() {
        }
        
        public GetReturnVisitBsnIDResponse(string GetReturnVisitBsnIDResult) {
            this.GetReturnVisitBsnIDResult = GetReturnVisitBsnIDResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Read", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ReadRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string rVisitID;
        
        public ReadRequest() {
        }
        
        public ReadRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader, string rVisitID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.rVisitID = rVisitID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ReadResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public System.Data.DataTable ReadResult;
        
        public ReadResponse() {
        }
        
        public ReadResponse(System.Data.DataTable ReadResult) {
            this.ReadResult = ReadResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadByBsnID", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ReadByBsnIDRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string bsnID;
        
        public ReadByBsnIDRequest() {
        }
        
        public ReadByBsnIDRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.bsnID = bsnID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadByBsnIDResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ReadByBsnIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public System.Data.DataTable ReadByBsnIDResult;
        
        public ReadByBsnIDResponse() {
        }
        
        public ReadByBsnIDResponse(System.Data.DataTable ReadByBsnIDResult) {
            this.ReadByBsnIDResult = ReadByBsnIDResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Save", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SaveRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public System.Data.DataTable infoDT;
        
        public SaveRequest() {
        }
        
        public SaveRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable infoDT) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.infoDT = infoDT;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SaveResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string SaveResult;
        
        public SaveResponse() {
        }
        
        public SaveResponse(string SaveResult) {
            this.SaveResult = SaveResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListEffect", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ListEffectRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader;
        
        public ListEffectRequest() {
        }
        
        public ListEffectRequest(OAService.oaRVisit.SecuritySoapHeader SecuritySoapHeader) {
            this.SecuritySoapHeader = SecuritySoapHeader;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListEffectResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class ListEffectResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public System.Data.DataTable ListEffectResult;
        
        public ListEffectResponse() {
        }
        
        public ListEffectResponse(System.Data.DataTable ListEffectResult) {
            this.ListEffectResult = ListEffectResult;
        }
    }
}
