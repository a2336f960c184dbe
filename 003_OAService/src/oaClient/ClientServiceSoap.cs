namespace OAService.oaClient {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://oa.example/", ConfigurationName="oaClient.ClientServiceSoap")]
    public interface ClientServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadClientByBsnID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadClientByBsnIDResponse ReadClientByBsnID(ReadClientByBsnIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadClientByCall", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadClientByCallResponse ReadClientByCall(ReadClientByCallRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadClient", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadClientResponse ReadClient(ReadClientRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadCallCorrelativeInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadCallCorrelativeInfoResponse ReadCallCorrelativeInfo(ReadCallCorrelativeInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetClientInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientInfoResponse GetClientInfo(GetClientInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadByMobile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadByMobileResponse ReadByMobile(ReadByMobileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadCallSummaryList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadCallSummaryListResponse ReadCallSummaryList(ReadCallSummaryListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadCallSummarySearch", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadCallSummarySearchResponse ReadCallSummarySearch(ReadCallSummarySearchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ReadCallSummary", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadCallSummaryResponse ReadCallSummary(ReadCallSummaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/DeleteSummary", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteSummaryResponse DeleteSummary(DeleteSummaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/AddSummary", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddSummaryResponse AddSummary(AddSummaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/EditSummary", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EditSummaryResponse EditSummary(EditSummaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/CFSummary", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CFSummaryResponse CFSummary(CFSummaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ContactList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ContactListResponse ContactList(ContactListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/BusinesstList", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BusinesstListResponse BusinesstList(BusinesstListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SexOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SexOptionResponse SexOption(SexOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/CardTypeOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CardTypeOptionResponse CardTypeOption(CardTypeOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListCardType", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ListCardTypeResponse ListCardType(ListCardTypeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ProfessionOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ProfessionOptionResponse ProfessionOption(ProfessionOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/PostOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        PostOptionResponse PostOption(PostOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetClientGroupOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientGroupOptionResponse GetClientGroupOption(GetClientGroupOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ClientGroupIDS", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ClientGroupIDSResponse ClientGroupIDS(ClientGroupIDSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetClientSelectedGroupOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientSelectedGroupOptionResponse GetClientSelectedGroupOption(GetClientSelectedGroupOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetClientFromOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientFromOptionResponse GetClientFromOption(GetClientFromOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetClientSelectedFromOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientSelectedFromOptionResponse GetClientSelectedFromOption(GetClientSelectedFromOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetClientStatOption", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetClientStatOptionResponse GetClientStatOption(GetClientStatOptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetCountry", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCountryResponse GetCountry(GetCountryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GetRegion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRegionResponse GetRegion(GetRegionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UpdateUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UpdateUserResponse UpdateUser(UpdateUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SaveUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SaveUpdateResponse SaveUpdate(SaveUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/SaveBalance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SaveBalanceResponse SaveBalance(SaveBalanceRequest request);
    }
}
