#pragma warning disable 1591

namespace OAService.oaRVisit {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://oa.example/", ConfigurationName="oaRVisit.RVisitServiceSoap")]
    public interface RVisitServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListPage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.ListPageResponse ListPage(OAService.oaRVisit.ListPageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/CountEffectID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.CountEffectIDResponse CountEffectID(OAService.oaRVisit.CountEffectIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetReturnVisitBsnID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.GetReturnVisitBsnIDResponse GetReturnVisitBsnID(OAService.oaRVisit.GetReturnVisitBsnIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.ReadResponse Read(OAService.oaRVisit.ReadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadByBsnID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.ReadByBsnIDResponse ReadByBsnID(OAService.oaRVisit.ReadByBsnIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/Save", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.SaveResponse Save(OAService.oaRVisit.SaveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListEffect", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        OAService.oaRVisit.ListEffectResponse ListEffect(OAService.oaRVisit.ListEffectRequest request);
    }
}
