namespace OAService.oaPublic {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendSms", WrapperNamespace="http://oa.tourdesk.example/", IsWrapped=true)]
    public class SendSmsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.tourdesk.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=0)]
        public string moblie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=1)]
        public string content;
        
        public SendSmsRequest() {
        }
        
        public SendSmsRequest(SecuritySoapHeader SecuritySoapHeader, string moblie, string content) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.moblie = moblie;
            this.content = content;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendSmsResponse", WrapperNamespace="http://oa.tourdesk.example/", IsWrapped=true)]
    public class SendSmsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=0)]
        public bool SendSmsResult;
        
        public SendSmsResponse() {
        }
        
        public SendSmsResponse(bool SendSmsResult) {
            this.SendSmsResult = SendSmsResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendSmsTemplate", WrapperNamespace="http://oa.tourdesk.example/", IsWrapped=true)]
    public class SendSmsTemplateRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.tourdesk.example/")]
        public SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=0)]
        public string templateID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=1)]
        public string moblie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=2)]
        public string content;
        
        public SendSmsTemplateRequest() {
        }
        
        public SendSmsTemplateRequest(SecuritySoapHeader SecuritySoapHeader, string templateID, string moblie, string content) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.templateID = templateID;
            this.moblie = moblie;
            this.content = content;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendSmsTemplateResponse", WrapperNamespace="http://oa.tourdesk.example/", IsWrapped=true)]
    public class SendSmsTemplateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.tourdesk.example/", Order=0)]
        public bool SendSmsTemplateResult;
        
        public SendSmsTemplateResponse() {
        }
        
        public SendSmsTemplateResponse(bool SendSmsTemplateResult) {
            this.SendSmsTemplateResult = SendSmsTemplateResult;
        }
    }
}
