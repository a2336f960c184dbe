namespace OAService.oaBusiness {
    
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddBusiness", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class AddBusinessRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bSortID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string CName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string CPhone;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=3)]
        public string PeopleNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=4)]
        public string ChildNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=5)]
        public string InfantNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=6)]
        public string NumRoom;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=7)]
        public string Product;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=8)]
        public string ProductID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=9)]
        public string StartOff;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=10)]
        public string DaysNum;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=11)]
        public string Remarks;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddBusinessResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class AddBusinessResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string AddBusinessResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddBusinessByTable", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class AddBusinessByTableRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable businessInfo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddBusinessByTableResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class AddBusinessByTableResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string AddBusinessByTableResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetBusinessDelete", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetBusinessDeleteRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetBusinessDeleteResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetBusinessDeleteResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string SetBusinessDeleteResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="Read", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ReadRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ReadResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ReadResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetClientRemark", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetClientRemarkRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string clientRemark;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetClientRemarkResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetClientRemarkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string SetClientRemarkResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveName", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SaveNameRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable nameDT;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveNameResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SaveNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string SaveNameResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListName", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListNameRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListNameResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListNameResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListNameResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetShouldPayOk", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetShouldPayOkRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string remark;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetShouldPayOkResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetShouldPayOkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public bool SetShouldPayOkResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListPage", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListPageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string pageIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string pageSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string groupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=3)]
        public string productID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=4)]
        public string bStateID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListPageResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListPageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataSet ListPageResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertPayRecord", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class InsertPayRecordRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string accountID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string payID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public int payType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=3)]
        public string bsnID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=4)]
        public decimal amount;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="InsertPayRecordResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class InsertPayRecordResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string InsertPayRecordResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="BusinesstListPage", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class BusinesstListPageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string clientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string pageIndex;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string pageSize;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="BusinesstListPageResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class BusinesstListPageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataSet BusinesstListPageResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="BusinessSave", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class BusinessSaveRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string clientID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string bsnID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="BusinessSaveResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class BusinessSaveResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string BusinessSaveResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListContract", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListContractRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ListContractResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ListContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable ListContractResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AgreeContract", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class AgreeContractRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string clientInfo;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="AgreeContractResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class AgreeContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string AgreeContractResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="CardListPage", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class CardListPageRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string groupID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string clientID;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="CardListPageResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class CardListPageResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable CardListPageResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCardAll", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ReadCardAllRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string cardID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string cardPW;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="ReadCardAllResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class ReadCardAllResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataSet ReadCardAllResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="CardOnlinePay", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class CardOnlinePayRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string bsnID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string amount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string cardID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=3)]
        public string cardPW;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="CardOnlinePayResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class CardOnlinePayResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string CardOnlinePayResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNewCardPW", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetNewCardPWRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string cardID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string cardPW;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=2)]
        public string newCardPW;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="SetNewCardPWResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class SetNewCardPWResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string SetNewCardPWResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVTopOP", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVTopOPRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string dateS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string dateE;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVTopOPResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVTopOPResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataSet TVTopOPResult;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVTopOP2", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVTopOP2Request {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string dateS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string dateE;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVTopOP2Response", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVTopOP2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataSet TVTopOP2Result;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVTopOP3", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVTopOP3Request {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string dateS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string dateE;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVTopOP3Response", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVTopOP3Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataSet TVTopOP3Result;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVDepartmentPK", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVDepartmentPKRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://oa.example/")]
        public OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public string dateS;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=1)]
        public string dateE;
    }
    
    [System.ServiceModel.MessageContractAttribute(WrapperName="TVDepartmentPKResponse", WrapperNamespace="http://oa.example/", IsWrapped=true)]
    public partial class TVDepartmentPKResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://oa.example/", Order=0)]
        public System.Data.DataTable TVDepartmentPKResult;
    }
}
