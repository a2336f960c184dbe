namespace OAService.oaBusiness {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class BusinessServiceSoapClient : System.ServiceModel.ClientBase<OAService.oaBusiness.BusinessServiceSoap>, OAService.oaBusiness.BusinessServiceSoap {
        
        public BusinessServiceSoapClient() {
        }
        
        public BusinessServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BusinessServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BusinessServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BusinessServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.AddBusinessResponse OAService.oaBusiness.BusinessServiceSoap.AddBusiness(OAService.oaBusiness.AddBusinessRequest request) {
            return base.Channel.AddBusiness(request);
        }
        
        public string AddBusiness(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bSortID, string CName, string CPhone, string PeopleNum, string ChildNum, string InfantNum, string NumRoom, string Product, string ProductID, string StartOff, string DaysNum, string Remarks) {
            OAService.oaBusiness.AddBusinessRequest inValue = new OAService.oaBusiness.AddBusinessRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bSortID = bSortID;
            inValue.CName = CName;
            inValue.CPhone = CPhone;
            inValue.PeopleNum = PeopleNum;
            inValue.ChildNum = ChildNum;
            inValue.InfantNum = InfantNum;
            inValue.NumRoom = NumRoom;
            inValue.Product = Product;
            inValue.ProductID = ProductID;
            inValue.StartOff = StartOff;
            inValue.DaysNum = DaysNum;
            inValue.Remarks = Remarks;
            OAService.oaBusiness.AddBusinessResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).AddBusiness(inValue);
            return retVal.AddBusinessResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.AddBusinessByTableResponse OAService.oaBusiness.BusinessServiceSoap.AddBusinessByTable(OAService.oaBusiness.AddBusinessByTableRequest request) {
            return base.Channel.AddBusinessByTable(request);
        }
        
        public string AddBusinessByTable(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable businessInfo) {
            OAService.oaBusiness.AddBusinessByTableRequest inValue = new OAService.oaBusiness.AddBusinessByTableRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.businessInfo = businessInfo;
            OAService.oaBusiness.AddBusinessByTableResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).AddBusinessByTable(inValue);
            return retVal.AddBusinessByTableResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.SetBusinessDeleteResponse OAService.oaBusiness.BusinessServiceSoap.SetBusinessDelete(OAService.oaBusiness.SetBusinessDeleteRequest request) {
            return base.Channel.SetBusinessDelete(request);
        }
        
        public string SetBusinessDelete(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            OAService.oaBusiness.SetBusinessDeleteRequest inValue = new OAService.oaBusiness.SetBusinessDeleteRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            OAService.oaBusiness.SetBusinessDeleteResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).SetBusinessDelete(inValue);
            return retVal.SetBusinessDeleteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.ReadResponse OAService.oaBusiness.BusinessServiceSoap.Read(OAService.oaBusiness.ReadRequest request) {
            return base.Channel.Read(request);
        }
        
        public System.Data.DataTable Read(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            OAService.oaBusiness.ReadRequest inValue = new OAService.oaBusiness.ReadRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            OAService.oaBusiness.ReadResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).Read(inValue);
            return retVal.ReadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.SetClientRemarkResponse OAService.oaBusiness.BusinessServiceSoap.SetClientRemark(OAService.oaBusiness.SetClientRemarkRequest request) {
            return base.Channel.SetClientRemark(request);
        }
        
        public string SetClientRemark(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID, string clientRemark) {
            OAService.oaBusiness.SetClientRemarkRequest inValue = new OAService.oaBusiness.SetClientRemarkRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            inValue.clientRemark = clientRemark;
            OAService.oaBusiness.SetClientRemarkResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).SetClientRemark(inValue);
            return retVal.SetClientRemarkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.SaveNameResponse OAService.oaBusiness.BusinessServiceSoap.SaveName(OAService.oaBusiness.SaveNameRequest request) {
            return base.Channel.SaveName(request);
        }
        
        public string SaveName(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable nameDT) {
            OAService.oaBusiness.SaveNameRequest inValue = new OAService.oaBusiness.SaveNameRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.nameDT = nameDT;
            OAService.oaBusiness.SaveNameResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).SaveName(inValue);
            return retVal.SaveNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.ListNameResponse OAService.oaBusiness.BusinessServiceSoap.ListName(OAService.oaBusiness.ListNameRequest request) {
            return base.Channel.ListName(request);
        }
        
        public System.Data.DataTable ListName(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            OAService.oaBusiness.ListNameRequest inValue = new OAService.oaBusiness.ListNameRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            OAService.oaBusiness.ListNameResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).ListName(inValue);
            return retVal.ListNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.SetShouldPayOkResponse OAService.oaBusiness.BusinessServiceSoap.SetShouldPayOk(OAService.oaBusiness.SetShouldPayOkRequest request) {
            return base.Channel.SetShouldPayOk(request);
        }
        
        public bool SetShouldPayOk(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID, string remark) {
            OAService.oaBusiness.SetShouldPayOkRequest inValue = new OAService.oaBusiness.SetShouldPayOkRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            inValue.remark = remark;
            OAService.oaBusiness.SetShouldPayOkResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).SetShouldPayOk(inValue);
            return retVal.SetShouldPayOkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.ListPageResponse OAService.oaBusiness.BusinessServiceSoap.ListPage(OAService.oaBusiness.ListPageRequest request) {
            return base.Channel.ListPage(request);
        }
        
        public System.Data.DataSet ListPage(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string pageIndex, string pageSize, string groupID, string productID, string bStateID) {
            OAService.oaBusiness.ListPageRequest inValue = new OAService.oaBusiness.ListPageRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.pageIndex = pageIndex;
            inValue.pageSize = pageSize;
            inValue.groupID = groupID;
            inValue.productID = productID;
            inValue.bStateID = bStateID;
            OAService.oaBusiness.ListPageResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).ListPage(inValue);
            return retVal.ListPageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.InsertPayRecordResponse OAService.oaBusiness.BusinessServiceSoap.InsertPayRecord(OAService.oaBusiness.InsertPayRecordRequest request) {
            return base.Channel.InsertPayRecord(request);
        }
        
        public string InsertPayRecord(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string accountID, string payID, int payType, string bsnID, decimal amount) {
            OAService.oaBusiness.InsertPayRecordRequest inValue = new OAService.oaBusiness.InsertPayRecordRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.accountID = accountID;
            inValue.payID = payID;
            inValue.payType = payType;
            inValue.bsnID = bsnID;
            inValue.amount = amount;
            OAService.oaBusiness.InsertPayRecordResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).InsertPayRecord(inValue);
            return retVal.InsertPayRecordResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.BusinesstListPageResponse OAService.oaBusiness.BusinessServiceSoap.BusinesstListPage(OAService.oaBusiness.BusinesstListPageRequest request) {
            return base.Channel.BusinesstListPage(request);
        }
        
        public System.Data.DataSet BusinesstListPage(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string clientID, string pageIndex, string pageSize) {
            OAService.oaBusiness.BusinesstListPageRequest inValue = new OAService.oaBusiness.BusinesstListPageRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.clientID = clientID;
            inValue.pageIndex = pageIndex;
            inValue.pageSize = pageSize;
            OAService.oaBusiness.BusinesstListPageResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).BusinesstListPage(inValue);
            return retVal.BusinesstListPageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.BusinessSaveResponse OAService.oaBusiness.BusinessServiceSoap.BusinessSave(OAService.oaBusiness.BusinessSaveRequest request) {
            return base.Channel.BusinessSave(request);
        }
        
        public string BusinessSave(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string clientID, string bsnID) {
            OAService.oaBusiness.BusinessSaveRequest inValue = new OAService.oaBusiness.BusinessSaveRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.clientID = clientID;
            inValue.bsnID = bsnID;
            OAService.oaBusiness.BusinessSaveResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).BusinessSave(inValue);
            return retVal.BusinessSaveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.ListContractResponse OAService.oaBusiness.BusinessServiceSoap.ListContract(OAService.oaBusiness.ListContractRequest request) {
            return base.Channel.ListContract(request);
        }
        
        public System.Data.DataTable ListContract(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            OAService.oaBusiness.ListContractRequest inValue = new OAService.oaBusiness.ListContractRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            OAService.oaBusiness.ListContractResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).ListContract(inValue);
            return retVal.ListContractResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.AgreeContractResponse OAService.oaBusiness.BusinessServiceSoap.AgreeContract(OAService.oaBusiness.AgreeContractRequest request) {
            return base.Channel.AgreeContract(request);
        }
        
        public string AgreeContract(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID, string clientInfo) {
            OAService.oaBusiness.AgreeContractRequest inValue = new OAService.oaBusiness.AgreeContractRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            inValue.clientInfo = clientInfo;
            OAService.oaBusiness.AgreeContractResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).AgreeContract(inValue);
            return retVal.AgreeContractResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.CardListPageResponse OAService.oaBusiness.BusinessServiceSoap.CardListPage(OAService.oaBusiness.CardListPageRequest request) {
            return base.Channel.CardListPage(request);
        }
        
        public System.Data.DataTable CardListPage(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string groupID, string clientID) {
            OAService.oaBusiness.CardListPageRequest inValue = new OAService.oaBusiness.CardListPageRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.groupID = groupID;
            inValue.clientID = clientID;
            OAService.oaBusiness.CardListPageResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).CardListPage(inValue);
            return retVal.CardListPageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.ReadCardAllResponse OAService.oaBusiness.BusinessServiceSoap.ReadCardAll(OAService.oaBusiness.ReadCardAllRequest request) {
            return base.Channel.ReadCardAll(request);
        }
        
        public System.Data.DataSet ReadCardAll(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string cardID, string cardPW) {
            OAService.oaBusiness.ReadCardAllRequest inValue = new OAService.oaBusiness.ReadCardAllRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.cardID = cardID;
            inValue.cardPW = cardPW;
            OAService.oaBusiness.ReadCardAllResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).ReadCardAll(inValue);
            return retVal.ReadCardAllResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.CardOnlinePayResponse OAService.oaBusiness.BusinessServiceSoap.CardOnlinePay(OAService.oaBusiness.CardOnlinePayRequest request) {
            return base.Channel.CardOnlinePay(request);
        }
        
        public string CardOnlinePay(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string bsnID, string amount, string cardID, string cardPW) {
            OAService.oaBusiness.CardOnlinePayRequest inValue = new OAService.oaBusiness.CardOnlinePayRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            inValue.amount = amount;
            inValue.cardID = cardID;
            inValue.cardPW = cardPW;
            OAService.oaBusiness.CardOnlinePayResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).CardOnlinePay(inValue);
            return retVal.CardOnlinePayResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.SetNewCardPWResponse OAService.oaBusiness.BusinessServiceSoap.SetNewCardPW(OAService.oaBusiness.SetNewCardPWRequest request) {
            return base.Channel.SetNewCardPW(request);
        }
        
        public string SetNewCardPW(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string cardID, string cardPW, string newCardPW) {
            OAService.oaBusiness.SetNewCardPWRequest inValue = new OAService.oaBusiness.SetNewCardPWRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.cardID = cardID;
            inValue.cardPW = cardPW;
            inValue.newCardPW = newCardPW;
            OAService.oaBusiness.SetNewCardPWResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).SetNewCardPW(inValue);
            return retVal.SetNewCardPWResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.TVTopOPResponse OAService.oaBusiness.BusinessServiceSoap.TVTopOP(OAService.oaBusiness.TVTopOPRequest request) {
            return base.Channel.TVTopOP(request);
        }
        
        public System.Data.DataSet TVTopOP(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string dateS, string dateE) {
            OAService.oaBusiness.TVTopOPRequest inValue = new OAService.oaBusiness.TVTopOPRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.dateS = dateS;
            inValue.dateE = dateE;
            OAService.oaBusiness.TVTopOPResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).TVTopOP(inValue);
            return retVal.TVTopOPResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.TVTopOP2Response OAService.oaBusiness.BusinessServiceSoap.TVTopOP2(OAService.oaBusiness.TVTopOP2Request request) {
            return base.Channel.TVTopOP2(request);
        }
        
        public System.Data.DataSet TVTopOP2(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string dateS, string dateE) {
            OAService.oaBusiness.TVTopOP2Request inValue = new OAService.oaBusiness.TVTopOP2Request();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.dateS = dateS;
            inValue.dateE = dateE;
            OAService.oaBusiness.TVTopOP2Response retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).TVTopOP2(inValue);
            return retVal.TVTopOP2Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.TVTopOP3Response OAService.oaBusiness.BusinessServiceSoap.TVTopOP3(OAService.oaBusiness.TVTopOP3Request request) {
            return base.Channel.TVTopOP3(request);
        }
        
        public System.Data.DataSet TVTopOP3(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string dateS, string dateE) {
            OAService.oaBusiness.TVTopOP3Request inValue = new OAService.oaBusiness.TVTopOP3Request();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.dateS = dateS;
            inValue.dateE = dateE;
            OAService.oaBusiness.TVTopOP3Response retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).TVTopOP3(inValue);
            return retVal.TVTopOP3Result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaBusiness.TVDepartmentPKResponse OAService.oaBusiness.BusinessServiceSoap.TVDepartmentPK(OAService.oaBusiness.TVDepartmentPKRequest request) {
            return base.Channel.TVDepartmentPK(request);
        }
        
        public System.Data.DataTable TVDepartmentPK(OAService.oaBusiness.SecuritySoapHeader SecuritySoapHeader, string dateS, string dateE) {
            OAService.oaBusiness.TVDepartmentPKRequest inValue = new OAService.oaBusiness.TVDepartmentPKRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.dateS = dateS;
            inValue.dateE = dateE;
            OAService.oaBusiness.TVDepartmentPKResponse retVal = ((OAService.oaBusiness.BusinessServiceSoap)(this)).TVDepartmentPK(inValue);
            return retVal.TVDepartmentPKResult;
        }
    }
}
