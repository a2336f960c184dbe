namespace OAService.oaBusiness {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://oa.example/", ConfigurationName="oaBusiness.BusinessServiceSoap")]
    public interface BusinessServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/AddBusiness", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddBusinessResponse AddBusiness(AddBusinessRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/AddBusinessByTable", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddBusinessByTableResponse AddBusinessByTable(AddBusinessByTableRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SetBusinessDelete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetBusinessDeleteResponse SetBusinessDelete(SetBusinessDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/Read", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadResponse Read(ReadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SetClientRemark", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetClientRemarkResponse SetClientRemark(SetClientRemarkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SaveName", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SaveNameResponse SaveName(SaveNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListName", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListNameResponse ListName(ListNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SetShouldPayOk", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetShouldPayOkResponse SetShouldPayOk(SetShouldPayOkRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListPage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListPageResponse ListPage(ListPageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/InsertPayRecord", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        InsertPayRecordResponse InsertPayRecord(InsertPayRecordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/BusinesstListPage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BusinesstListPageResponse BusinesstListPage(BusinesstListPageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/BusinessSave", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BusinessSaveResponse BusinessSave(BusinessSaveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListContract", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListContractResponse ListContract(ListContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/AgreeContract", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AgreeContractResponse AgreeContract(AgreeContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/CardListPage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CardListPageResponse CardListPage(CardListPageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadCardAll", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadCardAllResponse ReadCardAll(ReadCardAllRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/CardOnlinePay", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CardOnlinePayResponse CardOnlinePay(CardOnlinePayRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SetNewCardPW", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetNewCardPWResponse SetNewCardPW(SetNewCardPWRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/TVTopOP", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TVTopOPResponse TVTopOP(TVTopOPRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/TVTopOP2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TVTopOP2Response TVTopOP2(TVTopOP2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/TVTopOP3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TVTopOP3Response TVTopOP3(TVTopOP3Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/TVDepartmentPK", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        TVDepartmentPKResponse TVDepartmentPK(TVDepartmentPKRequest request);
    }
}
