namespace OAService.oaUser {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://oa.example/", ConfigurationName="oaUser.UserServiceSoap")]
    public interface UserServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/GroupsName", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        GroupsNameResponse GroupsName(GroupsNameRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListGroup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListGroupResponse ListGroup(ListGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserReadByID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserReadByIDResponse UserReadByID(UserReadByIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserReadByUNPW", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserReadByUNPWResponse UserReadByUNPW(UserReadByUNPWRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListUser", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListUserResponse ListUser(ListUserRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserSave", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserSaveResponse UserSave(UserSaveRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/UserChangePW", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        UserChangePWResponse UserChangePW(UserChangePWRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/IsContainResources", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        IsContainResourcesResponse IsContainResources(IsContainResourcesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/IsContainResourcesSumPNo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        IsContainResourcesSumPNoResponse IsContainResourcesSumPNo(IsContainResourcesSumPNoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListRToG", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListRToGResponse ListRToG(ListRToGRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://oa.example/ListRToU", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        ListRToUResponse ListRToU(ListRToURequest request);
    }
}
