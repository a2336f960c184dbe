namespace DaldaRia.SELRABEX.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://pricecontrol.example/", ConfigurationName="Service.PriceControlSoap")]
    public interface PriceControlSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://pricecontrol.example/ReadOneNewProduct", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadOneNewProductResponse ReadOneNewProduct(ReadOneNewProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://pricecontrol.example/ReadProduct", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadProductResponse ReadProduct(ReadProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://pricecontrol.example/SetState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetStateResponse SetState(SetStateRequest request);
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadOneNewProduct", WrapperNamespace="http://pricecontrol.example/", IsWrapped=true)]
    public partial class ReadOneNewProductRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://pricecontrol.example/")]
        public DaldaRia.SELRABEX.Service.SecuritySoapHeader SecuritySoapHeader;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadOneNewProductResponse", WrapperNamespace="http://pricecontrol.example/", IsWrapped=true)]
    public partial class ReadOneNewProductResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=0)]
        public System.Data.DataSet ReadOneNewProductResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadProduct", WrapperNamespace="http://pricecontrol.example/", IsWrapped=true)]
    public partial class ReadProductRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://pricecontrol.example/")]
        public DaldaRia.SELRABEX.Service.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=0)]
        public string ProductTypeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=1)]
        public string WProductID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadProductResponse", WrapperNamespace="http://pricecontrol.example/", IsWrapped=true)]
    public partial class ReadProductResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=0)]
        public System.Data.DataSet ReadProductResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetState", WrapperNamespace="http://pricecontrol.example/", IsWrapped=true)]
    public partial class SetStateRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://pricecontrol.example/")]
        public DaldaRia.SELRABEX.Service.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=0)]
        public string ProductTypeID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=1)]
        public string WProductID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=2)]
        public string UpdateDate;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetStateResponse", WrapperNamespace="http://pricecontrol.example/", IsWrapped=true)]
    public partial class SetStateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://pricecontrol.example/", Order=0)]
        public bool SetStateResult;
    }
}
