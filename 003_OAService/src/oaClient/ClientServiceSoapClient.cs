namespace OAService.oaClient {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ClientServiceSoapClient : System.ServiceModel.ClientBase<OAService.oaClient.ClientServiceSoap>, OAService.oaClient.ClientServiceSoap {
        
        public ClientServiceSoapClient() {
        }
        
        public ClientServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClientServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClientServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadClientByBsnIDResponse OAService.oaClient.ClientServiceSoap.ReadClientByBsnID(OAService.oaClient.ReadClientByBsnIDRequest request) {
            return base.Channel.ReadClientByBsnID(request);
        }
        
        public System.Data.DataTable ReadClientByBsnID(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            OAService.oaClient.ReadClientByBsnIDRequest inValue = new OAService.oaClient.ReadClientByBsnIDRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            OAService.oaClient.ReadClientByBsnIDResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadClientByBsnID(inValue);
            return retVal.ReadClientByBsnIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadClientByCallResponse OAService.oaClient.ClientServiceSoap.ReadClientByCall(OAService.oaClient.ReadClientByCallRequest request) {
            return base.Channel.ReadClientByCall(request);
        }
        
        public System.Data.DataTable ReadClientByCall(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo) {
            OAService.oaClient.ReadClientByCallRequest inValue = new OAService.oaClient.ReadClientByCallRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.CallNo = CallNo;
            OAService.oaClient.ReadClientByCallResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadClientByCall(inValue);
            return retVal.ReadClientByCallResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadClientResponse OAService.oaClient.ClientServiceSoap.ReadClient(OAService.oaClient.ReadClientRequest request) {
            return base.Channel.ReadClient(request);
        }
        
        public System.Data.DataTable ReadClient(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string clientID) {
            OAService.oaClient.ReadClientRequest inValue = new OAService.oaClient.ReadClientRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.clientID = clientID;
            OAService.oaClient.ReadClientResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadClient(inValue);
            return retVal.ReadClientResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadCallCorrelativeInfoResponse OAService.oaClient.ClientServiceSoap.ReadCallCorrelativeInfo(OAService.oaClient.ReadCallCorrelativeInfoRequest request) {
            return base.Channel.ReadCallCorrelativeInfo(request);
        }
        
        public System.Data.DataSet ReadCallCorrelativeInfo(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo) {
            OAService.oaClient.ReadCallCorrelativeInfoRequest inValue = new OAService.oaClient.ReadCallCorrelativeInfoRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.CallNo = CallNo;
            OAService.oaClient.ReadCallCorrelativeInfoResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadCallCorrelativeInfo(inValue);
            return retVal.ReadCallCorrelativeInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetClientInfoResponse OAService.oaClient.ClientServiceSoap.GetClientInfo(OAService.oaClient.GetClientInfoRequest request) {
            return base.Channel.GetClientInfo(request);
        }
        
        public System.Data.DataTable GetClientInfo(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string interfaceID, string fromID) {
            OAService.oaClient.GetClientInfoRequest inValue = new OAService.oaClient.GetClientInfoRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.interfaceID = interfaceID;
            inValue.fromID = fromID;
            OAService.oaClient.GetClientInfoResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetClientInfo(inValue);
            return retVal.GetClientInfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadByMobileResponse OAService.oaClient.ClientServiceSoap.ReadByMobile(OAService.oaClient.ReadByMobileRequest request) {
            return base.Channel.ReadByMobile(request);
        }
        
        public System.Data.DataTable ReadByMobile(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string mobile) {
            OAService.oaClient.ReadByMobileRequest inValue = new OAService.oaClient.ReadByMobileRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.mobile = mobile;
            OAService.oaClient.ReadByMobileResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadByMobile(inValue);
            return retVal.ReadByMobileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadCallSummaryListResponse OAService.oaClient.ClientServiceSoap.ReadCallSummaryList(OAService.oaClient.ReadCallSummaryListRequest request) {
            return base.Channel.ReadCallSummaryList(request);
        }
        
        public System.Data.DataSet ReadCallSummaryList(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo, string page) {
            OAService.oaClient.ReadCallSummaryListRequest inValue = new OAService.oaClient.ReadCallSummaryListRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.CallNo = CallNo;
            inValue.page = page;
            OAService.oaClient.ReadCallSummaryListResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadCallSummaryList(inValue);
            return retVal.ReadCallSummaryListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadCallSummarySearchResponse OAService.oaClient.ClientServiceSoap.ReadCallSummarySearch(OAService.oaClient.ReadCallSummarySearchRequest request) {
            return base.Channel.ReadCallSummarySearch(request);
        }
        
        public System.Data.DataSet ReadCallSummarySearch(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string searchType, string keyword, string page) {
            OAService.oaClient.ReadCallSummarySearchRequest inValue = new OAService.oaClient.ReadCallSummarySearchRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.searchType = searchType;
            inValue.keyword = keyword;
            inValue.page = page;
            OAService.oaClient.ReadCallSummarySearchResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadCallSummarySearch(inValue);
            return retVal.ReadCallSummarySearchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ReadCallSummaryResponse OAService.oaClient.ClientServiceSoap.ReadCallSummary(OAService.oaClient.ReadCallSummaryRequest request) {
            return base.Channel.ReadCallSummary(request);
        }
        
        public System.Data.DataTable ReadCallSummary(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string callSummaryID) {
            OAService.oaClient.ReadCallSummaryRequest inValue = new OAService.oaClient.ReadCallSummaryRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.callSummaryID = callSummaryID;
            OAService.oaClient.ReadCallSummaryResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ReadCallSummary(inValue);
            return retVal.ReadCallSummaryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.DeleteSummaryResponse OAService.oaClient.ClientServiceSoap.DeleteSummary(OAService.oaClient.DeleteSummaryRequest request) {
            return base.Channel.DeleteSummary(request);
        }
        
        public bool DeleteSummary(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string callSummaryID) {
            OAService.oaClient.DeleteSummaryRequest inValue = new OAService.oaClient.DeleteSummaryRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.callSummaryID = callSummaryID;
            OAService.oaClient.DeleteSummaryResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).DeleteSummary(inValue);
            return retVal.DeleteSummaryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.AddSummaryResponse OAService.oaClient.ClientServiceSoap.AddSummary(OAService.oaClient.AddSummaryRequest request) {
            return base.Channel.AddSummary(request);
        }
        
        public bool AddSummary(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo, string UserName, string SummaryContent, string Flag) {
            OAService.oaClient.AddSummaryRequest inValue = new OAService.oaClient.AddSummaryRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.CallNo = CallNo;
            inValue.UserName = UserName;
            inValue.SummaryContent = SummaryContent;
            inValue.Flag = Flag;
            OAService.oaClient.AddSummaryResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).AddSummary(inValue);
            return retVal.AddSummaryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.EditSummaryResponse OAService.oaClient.ClientServiceSoap.EditSummary(OAService.oaClient.EditSummaryRequest request) {
            return base.Channel.EditSummary(request);
        }
        
        public bool EditSummary(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallSummaryID, string SummaryContent, string Flag) {
            OAService.oaClient.EditSummaryRequest inValue = new OAService.oaClient.EditSummaryRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.CallSummaryID = CallSummaryID;
            inValue.SummaryContent = SummaryContent;
            inValue.Flag = Flag;
            OAService.oaClient.EditSummaryResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).EditSummary(inValue);
            return retVal.EditSummaryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.CFSummaryResponse OAService.oaClient.ClientServiceSoap.CFSummary(OAService.oaClient.CFSummaryRequest request) {
            return base.Channel.CFSummary(request);
        }
        
        public bool CFSummary(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string CallNo) {
            OAService.oaClient.CFSummaryRequest inValue = new OAService.oaClient.CFSummaryRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.CallNo = CallNo;
            OAService.oaClient.CFSummaryResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).CFSummary(inValue);
            return retVal.CFSummaryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ContactListResponse OAService.oaClient.ClientServiceSoap.ContactList(OAService.oaClient.ContactListRequest request) {
            return base.Channel.ContactList(request);
        }
        
        public System.Data.DataTable ContactList(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string ClientID, string TopNum) {
            OAService.oaClient.ContactListRequest inValue = new OAService.oaClient.ContactListRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ClientID = ClientID;
            inValue.TopNum = TopNum;
            OAService.oaClient.ContactListResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ContactList(inValue);
            return retVal.ContactListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.BusinesstListResponse OAService.oaClient.ClientServiceSoap.BusinesstList(OAService.oaClient.BusinesstListRequest request) {
            return base.Channel.BusinesstList(request);
        }
        
        public System.Data.DataTable BusinesstList(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string clientID) {
            OAService.oaClient.BusinesstListRequest inValue = new OAService.oaClient.BusinesstListRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.clientID = clientID;
            OAService.oaClient.BusinesstListResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).BusinesstList(inValue);
            return retVal.BusinesstListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.SexOptionResponse OAService.oaClient.ClientServiceSoap.SexOption(OAService.oaClient.SexOptionRequest request) {
            return base.Channel.SexOption(request);
        }
        
        public string SexOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, int sex) {
            OAService.oaClient.SexOptionRequest inValue = new OAService.oaClient.SexOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.sex = sex;
            OAService.oaClient.SexOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).SexOption(inValue);
            return retVal.SexOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.CardTypeOptionResponse OAService.oaClient.ClientServiceSoap.CardTypeOption(OAService.oaClient.CardTypeOptionRequest request) {
            return base.Channel.CardTypeOption(request);
        }
        
        public string CardTypeOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, int selectid) {
            OAService.oaClient.CardTypeOptionRequest inValue = new OAService.oaClient.CardTypeOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.selectid = selectid;
            OAService.oaClient.CardTypeOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).CardTypeOption(inValue);
            return retVal.CardTypeOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ListCardTypeResponse OAService.oaClient.ClientServiceSoap.ListCardType(OAService.oaClient.ListCardTypeRequest request) {
            return base.Channel.ListCardType(request);
        }
        
        public System.Data.DataTable ListCardType(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaClient.ListCardTypeRequest inValue = new OAService.oaClient.ListCardTypeRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaClient.ListCardTypeResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ListCardType(inValue);
            return retVal.ListCardTypeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ProfessionOptionResponse OAService.oaClient.ClientServiceSoap.ProfessionOption(OAService.oaClient.ProfessionOptionRequest request) {
            return base.Channel.ProfessionOption(request);
        }
        
        public string ProfessionOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, int selectid) {
            OAService.oaClient.ProfessionOptionRequest inValue = new OAService.oaClient.ProfessionOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.selectid = selectid;
            OAService.oaClient.ProfessionOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ProfessionOption(inValue);
            return retVal.ProfessionOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.PostOptionResponse OAService.oaClient.ClientServiceSoap.PostOption(OAService.oaClient.PostOptionRequest request) {
            return base.Channel.PostOption(request);
        }
        
        public string PostOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, int selectid) {
            OAService.oaClient.PostOptionRequest inValue = new OAService.oaClient.PostOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.selectid = selectid;
            OAService.oaClient.PostOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).PostOption(inValue);
            return retVal.PostOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetClientGroupOptionResponse OAService.oaClient.ClientServiceSoap.GetClientGroupOption(OAService.oaClient.GetClientGroupOptionRequest request) {
            return base.Channel.GetClientGroupOption(request);
        }
        
        public string GetClientGroupOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string selectids) {
            OAService.oaClient.GetClientGroupOptionRequest inValue = new OAService.oaClient.GetClientGroupOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.selectids = selectids;
            OAService.oaClient.GetClientGroupOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetClientGroupOption(inValue);
            return retVal.GetClientGroupOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.ClientGroupIDSResponse OAService.oaClient.ClientServiceSoap.ClientGroupIDS(OAService.oaClient.ClientGroupIDSRequest request) {
            return base.Channel.ClientGroupIDS(request);
        }
        
        public string ClientGroupIDS(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string ClientID) {
            OAService.oaClient.ClientGroupIDSRequest inValue = new OAService.oaClient.ClientGroupIDSRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ClientID = ClientID;
            OAService.oaClient.ClientGroupIDSResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).ClientGroupIDS(inValue);
            return retVal.ClientGroupIDSResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetClientSelectedGroupOptionResponse OAService.oaClient.ClientServiceSoap.GetClientSelectedGroupOption(OAService.oaClient.GetClientSelectedGroupOptionRequest request) {
            return base.Channel.GetClientSelectedGroupOption(request);
        }
        
        public string GetClientSelectedGroupOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string ClientID) {
            OAService.oaClient.GetClientSelectedGroupOptionRequest inValue = new OAService.oaClient.GetClientSelectedGroupOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ClientID = ClientID;
            OAService.oaClient.GetClientSelectedGroupOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetClientSelectedGroupOption(inValue);
            return retVal.GetClientSelectedGroupOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetClientFromOptionResponse OAService.oaClient.ClientServiceSoap.GetClientFromOption(OAService.oaClient.GetClientFromOptionRequest request) {
            return base.Channel.GetClientFromOption(request);
        }
        
        public string GetClientFromOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string selectids) {
            OAService.oaClient.GetClientFromOptionRequest inValue = new OAService.oaClient.GetClientFromOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.selectids = selectids;
            OAService.oaClient.GetClientFromOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetClientFromOption(inValue);
            return retVal.GetClientFromOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetClientSelectedFromOptionResponse OAService.oaClient.ClientServiceSoap.GetClientSelectedFromOption(OAService.oaClient.GetClientSelectedFromOptionRequest request) {
            return base.Channel.GetClientSelectedFromOption(request);
        }
        
        public string GetClientSelectedFromOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string ClientID) {
            OAService.oaClient.GetClientSelectedFromOptionRequest inValue = new OAService.oaClient.GetClientSelectedFromOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ClientID = ClientID;
            OAService.oaClient.GetClientSelectedFromOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetClientSelectedFromOption(inValue);
            return retVal.GetClientSelectedFromOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetClientStatOptionResponse OAService.oaClient.ClientServiceSoap.GetClientStatOption(OAService.oaClient.GetClientStatOptionRequest request) {
            return base.Channel.GetClientStatOption(request);
        }
        
        public string GetClientStatOption(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, int selectids) {
            OAService.oaClient.GetClientStatOptionRequest inValue = new OAService.oaClient.GetClientStatOptionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.selectids = selectids;
            OAService.oaClient.GetClientStatOptionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetClientStatOption(inValue);
            return retVal.GetClientStatOptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetCountryResponse OAService.oaClient.ClientServiceSoap.GetCountry(OAService.oaClient.GetCountryRequest request) {
            return base.Channel.GetCountry(request);
        }
        
        public System.Data.DataTable GetCountry(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaClient.GetCountryRequest inValue = new OAService.oaClient.GetCountryRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaClient.GetCountryResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetCountry(inValue);
            return retVal.GetCountryResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.GetRegionResponse OAService.oaClient.ClientServiceSoap.GetRegion(OAService.oaClient.GetRegionRequest request) {
            return base.Channel.GetRegion(request);
        }
        
        public string GetRegion(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader) {
            OAService.oaClient.GetRegionRequest inValue = new OAService.oaClient.GetRegionRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            OAService.oaClient.GetRegionResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).GetRegion(inValue);
            return retVal.GetRegionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.UpdateUserResponse OAService.oaClient.ClientServiceSoap.UpdateUser(OAService.oaClient.UpdateUserRequest request) {
            return base.Channel.UpdateUser(request);
        }
        
        public string UpdateUser(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string ClientID, System.Data.DataTable infoData, string FromID, string InterfaceID, string GroupID) {
            OAService.oaClient.UpdateUserRequest inValue = new OAService.oaClient.UpdateUserRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ClientID = ClientID;
            inValue.infoData = infoData;
            inValue.FromID = FromID;
            inValue.InterfaceID = InterfaceID;
            inValue.GroupID = GroupID;
            OAService.oaClient.UpdateUserResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).UpdateUser(inValue);
            return retVal.UpdateUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.SaveUpdateResponse OAService.oaClient.ClientServiceSoap.SaveUpdate(OAService.oaClient.SaveUpdateRequest request) {
            return base.Channel.SaveUpdate(request);
        }
        
        public bool SaveUpdate(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string UserName, ref string ClientID, System.Data.DataTable infoDT) {
            OAService.oaClient.SaveUpdateRequest inValue = new OAService.oaClient.SaveUpdateRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.UserName = UserName;
            inValue.ClientID = ClientID;
            inValue.infoDT = infoDT;
            OAService.oaClient.SaveUpdateResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).SaveUpdate(inValue);
            ClientID = retVal.ClientID;
            return retVal.SaveUpdateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OAService.oaClient.SaveBalanceResponse OAService.oaClient.ClientServiceSoap.SaveBalance(OAService.oaClient.SaveBalanceRequest request) {
            return base.Channel.SaveBalance(request);
        }
        
        public string SaveBalance(OAService.oaClient.SecuritySoapHeader SecuritySoapHeader, string clientID, string flag, string balance, string remarks, string bsnID) {
            OAService.oaClient.SaveBalanceRequest inValue = new OAService.oaClient.SaveBalanceRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.clientID = clientID;
            inValue.flag = flag;
            inValue.balance = balance;
            inValue.remarks = remarks;
            inValue.bsnID = bsnID;
            OAService.oaClient.SaveBalanceResponse retVal = ((OAService.oaClient.ClientServiceSoap)(this)).SaveBalance(inValue);
            return retVal.SaveBalanceResult;
        }
    }
}
