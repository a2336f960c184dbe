namespace OAService.oaPublic {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://oa.example/", ConfigurationName="oaPublic.PublicServiceSoap")]
    public interface PublicServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SendSms", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendSmsResponse SendSms(SendSmsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SendSmsTemplate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendSmsTemplateResponse SendSmsTemplate(SendSmsTemplateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SendSmsMessage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendSmsMessageResponse SendSmsMessage(SendSmsMessageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SendWeiXinMsg", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendWeiXinMsgResponse SendWeiXinMsg(SendWeiXinMsgRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SendMail", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SendMailResponse SendMail(SendMailRequest request);
    }
}
