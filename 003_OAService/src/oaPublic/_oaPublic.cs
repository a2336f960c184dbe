using System.Diagnostics;
using System.ServiceModel;

namespace OAService.oaPublic {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendSmsMessage", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SendSmsMessageRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string moblie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=1)]
        public string content;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=2)]
        public bool ShortMessage;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=3)]
        public string templateID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=4)]
        public bool InternalMessage;
        
        public SendSmsMessageRequest() {
        }
        
        public SendSmsMessageRequest(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, string moblie, string content, bool ShortMessage, string templateID, bool InternalMessage) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.moblie = moblie;
            this.content = content;
            this.ShortMessage = ShortMessage;
            this.templateID = templateID;
            this.InternalMessage = InternalMessage;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendSmsMessageResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SendSmsMessageResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public bool SendSmsMessageResult;
        
        public SendSmsMessageResponse() {
        }
        
        public SendSmsMessageResponse(bool SendSmsMessageResult) {
            this.SendSmsMessageResult = SendSmsMessageResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendWeiXinMsg", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SendWeiXinMsgRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public string groupIDs;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=1)]
        public string userName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=2)]
        public string msg;
        
        public SendWeiXinMsgRequest() {
        }
        
        public SendWeiXinMsgRequest(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, string groupIDs, string userName, string msg) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.groupIDs = groupIDs;
            this.userName = userName;
            this.msg = msg;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendWeiXinMsgResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SendWeiXinMsgResponse {
        public SendWeiXinMsgResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendMail", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SendMailRequest {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.zalnelio.com/")]
        public OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public OAService.oaPublic.SenderInfor sender;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=1)]
        public OAService.oaPublic.MailContent content;
        
        public SendMailRequest() {
        }
        
        public SendMailRequest(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, OAService.oaPublic.SenderInfor sender, OAService.oaPublic.MailContent content) {
            this.SecuritySoapHeader = SecuritySoapHeader;
            this.sender = sender;
            this.content = content;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SendMailResponse", WrapperNamespace="http://oa.zalnelio.com/", IsWrapped=true)]
    public class SendMailResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.zalnelio.com/", Order=0)]
        public bool SendMailResult;
        
        public SendMailResponse() {
        }
        
        public SendMailResponse(bool SendMailResult) {
            this.SendMailResult = SendMailResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PublicServiceSoapClient : System.ServiceModel.ClientBase<PublicServiceSoap>, PublicServiceSoap {
        
        public PublicServiceSoapClient() {
        }
        
        public PublicServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PublicServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PublicServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PublicServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaPublic.SendSmsResponse OAService.oaPublic.PublicServiceSoap.SendSms(OAService.oaPublic.SendSmsRequest request) {
            return base.Channel.SendSms(request);
        }
        
        public bool SendSms(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, string moblie, string content) {
            OAService.oaPublic.SendSmsRequest inValue = new OAService.oaPublic.SendSmsRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.moblie = moblie;
            inValue.content = content;
            OAService.oaPublic.SendSmsResponse retVal = ((OAService.oaPublic.PublicServiceSoap)(this)).SendSms(inValue);
            return retVal.SendSmsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaPublic.SendSmsTemplateResponse OAService.oaPublic.PublicServiceSoap.SendSmsTemplate(OAService.oaPublic.SendSmsTemplateRequest request) {
            return base.Channel.SendSmsTemplate(request);
        }
        
        public bool SendSmsTemplate(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, string templateID, string moblie, string content) {
            OAService.oaPublic.SendSmsTemplateRequest inValue = new OAService.oaPublic.SendSmsTemplateRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.templateID = templateID;
            inValue.moblie = moblie;
            inValue.content = content;
            OAService.oaPublic.SendSmsTemplateResponse retVal = ((OAService.oaPublic.PublicServiceSoap)(this)).SendSmsTemplate(inValue);
            return retVal.SendSmsTemplateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaPublic.SendSmsMessageResponse OAService.oaPublic.PublicServiceSoap.SendSmsMessage(OAService.oaPublic.SendSmsMessageRequest request) {
            return base.Channel.SendSmsMessage(request);
        }
        
        public bool SendSmsMessage(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, string moblie, string content, bool ShortMessage, string templateID, bool InternalMessage) {
            OAService.oaPublic.SendSmsMessageRequest inValue = new OAService.oaPublic.SendSmsMessageRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.moblie = moblie;
            inValue.content = content;
            inValue.ShortMessage = ShortMessage;
            inValue.templateID = templateID;
            inValue.InternalMessage = InternalMessage;
            OAService.oaPublic.SendSmsMessageResponse retVal = ((OAService.oaPublic.PublicServiceSoap)(this)).SendSmsMessage(inValue);
            return retVal.SendSmsMessageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaPublic.SendWeiXinMsgResponse OAService.oaPublic.PublicServiceSoap.SendWeiXinMsg(OAService.oaPublic.SendWeiXinMsgRequest request) {
            return base.Channel.SendWeiXinMsg(request);
        }
        
        public void SendWeiXinMsg(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, string groupIDs, string userName, string msg) {
            OAService.oaPublic.SendWeiXinMsgRequest inValue = new OAService.oaPublic.SendWeiXinMsgRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.groupIDs = groupIDs;
            inValue.userName = userName;
            inValue.msg = msg;
            ((OAService.oaPublic.PublicServiceSoap)(this)).SendWeiXinMsg(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaPublic.SendMailResponse OAService.oaPublic.PublicServiceSoap.SendMail(OAService.oaPublic.SendMailRequest request) {
            return base.Channel.SendMail(request);
        }
        
        public bool SendMail(OAService.oaPublic.SecuritySoapHeader SecuritySoapHeader, OAService.oaPublic.SenderInfor sender, OAService.oaPublic.MailContent content) {
            OAService.oaPublic.SendMailRequest inValue = new OAService.oaPublic.SendMailRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.sender = sender;
            inValue.content = content;
            OAService.oaPublic.SendMailResponse retVal = ((OAService.oaPublic.PublicServiceSoap)(this)).SendMail(inValue);
            return retVal.SendMailResult;
        }
    }
}
