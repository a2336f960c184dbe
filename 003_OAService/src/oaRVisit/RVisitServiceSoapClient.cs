namespace OAService.oaRVisit {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Data;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RVisitServiceSoapClient : System.ServiceModel.ClientBase<RVisitServiceSoap>, RVisitServiceSoap {
        
        public RVisitServiceSoapClient() {
        }
        
        public RVisitServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RVisitServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RVisitServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RVisitServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListPageResponse RVisitServiceSoap.ListPage(ListPageRequest request) {
            return base.Channel.ListPage(request);
        }
        
        public System.Data.DataSet ListPage(SecuritySoapHeader SecuritySoapHeader, string groupID, string pageSize, string pageIndex, string whereStr) {
            ListPageRequest inValue = new ListPageRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.groupID = groupID;
            inValue.pageSize = pageSize;
            inValue.pageIndex = pageIndex;
            inValue.whereStr = whereStr;
            ListPageResponse retVal = ((RVisitServiceSoap)(this)).ListPage(inValue);
            return retVal.ListPageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CountEffectIDResponse RVisitServiceSoap.CountEffectID(CountEffectIDRequest request) {
            return base.Channel.CountEffectID(request);
        }
        
        public System.Data.DataTable CountEffectID(SecuritySoapHeader SecuritySoapHeader, string groupID, string whereStr) {
            CountEffectIDRequest inValue = new CountEffectIDRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.groupID = groupID;
            inValue.whereStr = whereStr;
            CountEffectIDResponse retVal = ((RVisitServiceSoap)(this)).CountEffectID(inValue);
            return retVal.CountEffectIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetReturnVisitBsnIDResponse RVisitServiceSoap.GetReturnVisitBsnID(GetReturnVisitBsnIDRequest request) {
            return base.Channel.GetReturnVisitBsnID(request);
        }
        
        public string GetReturnVisitBsnID(SecuritySoapHeader SecuritySoapHeader, string groupID, string clientID, string productID) {
            GetReturnVisitBsnIDRequest inValue = new GetReturnVisitBsnIDRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.groupID = groupID;
            inValue.clientID = clientID;
            inValue.productID = productID;
            GetReturnVisitBsnIDResponse retVal = ((RVisitServiceSoap)(this)).GetReturnVisitBsnID(inValue);
            return retVal.GetReturnVisitBsnIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadResponse RVisitServiceSoap.Read(ReadRequest request) {
            return base.Channel.Read(request);
        }
        
        public System.Data.DataTable Read(SecuritySoapHeader SecuritySoapHeader, string rVisitID) {
            ReadRequest inValue = new ReadRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.rVisitID = rVisitID;
            ReadResponse retVal = ((RVisitServiceSoap)(this)).Read(inValue);
            return retVal.ReadResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadByBsnIDResponse RVisitServiceSoap.ReadByBsnID(ReadByBsnIDRequest request) {
            return base.Channel.ReadByBsnID(request);
        }
        
        public System.Data.DataTable ReadByBsnID(SecuritySoapHeader SecuritySoapHeader, string bsnID) {
            ReadByBsnIDRequest inValue = new ReadByBsnIDRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.bsnID = bsnID;
            ReadByBsnIDResponse retVal = ((RVisitServiceSoap)(this)).ReadByBsnID(inValue);
            return retVal.ReadByBsnIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveResponse RVisitServiceSoap.Save(SaveRequest request) {
            return base.Channel.Save(request);
        }
        
        public string Save(SecuritySoapHeader SecuritySoapHeader, System.Data.DataTable infoDT) {
            SaveRequest inValue = new SaveRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.infoDT = infoDT;
            SaveResponse retVal = ((RVisitServiceSoap)(this)).Save(inValue);
            return retVal.SaveResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ListEffectResponse RVisitServiceSoap.ListEffect(ListEffectRequest request) {
            return base.Channel.ListEffect(request);
        }
        
        public System.Data.DataTable ListEffect(SecuritySoapHeader SecuritySoapHeader) {
            ListEffectRequest inValue = new ListEffectRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            ListEffectResponse retVal = ((RVisitServiceSoap)(this)).ListEffect(inValue);
            return retVal.ListEffectResult;
        }
    }
}
