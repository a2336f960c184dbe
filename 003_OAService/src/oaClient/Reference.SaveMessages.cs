namespace OAService.oaClient {
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveUpdate", WrapperNamespace="http://service.example/", IsWrapped=true)]
    public class SaveUpdateRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=0)]
        public string UserName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=1)]
        public string ClientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=2)]
        public System.Data.DataTable infoDT;
        
        public SaveUpdateRequest() {
        }
        
        public SaveUpdateRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string UserName, string ClientID, System.Data.DataTable infoDT) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.UserName = UserName;
            this.ClientID = ClientID;
            this.infoDT = infoDT;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveUpdateResponse", WrapperNamespace="http://service.example/", IsWrapped=true)]
    public class SaveUpdateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=0)]
        public bool SaveUpdateResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=1)]
        public string ClientID;
        
        public SaveUpdateResponse() {
        }
        
        public SaveUpdateResponse(bool SaveUpdateResult, string ClientID) {
            this.SaveUpdateResult = SaveUpdateResult;
            this.ClientID = ClientID;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveBalance", WrapperNamespace="http://service.example/", IsWrapped=true)]
    public class SaveBalanceRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://service.example/")]
        public OAService.oaClient.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=0)]
        public string clientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=1)]
        public string flag;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=2)]
        public string balance;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=3)]
        public string remarks;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=4)]
        public string bsnID;
        
        public SaveBalanceRequest() {
        }
        
        public SaveBalanceRequest(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string clientID, string flag, string balance, string remarks, string bsnID) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.clientID = clientID;
            this.flag = flag;
            this.balance = balance;
            this.remarks = remarks;
            this.bsnID = bsnID;
        }
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveBalanceResponse", WrapperNamespace="http://service.example/", IsWrapped=true)]
    public class SaveBalanceResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://service.example/", Order=0)]
        public string SaveBalanceResult;
        
        public SaveBalanceResponse() {
        }
        
        public SaveBalanceResponse(string SaveBalanceResult) {
            this.SaveBalanceResult = SaveBalanceResult;
        }
    }
}
