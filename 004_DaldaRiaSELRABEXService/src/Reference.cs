namespace DaldaRia.SELRABEX.Service {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1015")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://pricecontrol.example/")]
    public class SecuritySoapHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string websiteIDField;
        
        private string invokeUserPwdField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string WebsiteID {
            get {
                return this.websiteIDField;
            }
            set {
                this.websiteIDField = value;
                this.RaisePropertyChanged("WebsiteID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string InvokeUserPwd {
            get {
                return this.invokeUserPwdField;
            }
            set {
                this.invokeUserPwdField = value;
                this.RaisePropertyChanged("InvokeUserPwd");
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class PriceControlSoapClient : System.ServiceModel.ClientBase<PriceControlSoap>, PriceControlSoap {

        public PriceControlSoapClient() {
        }

        public PriceControlSoapClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
        }

        public PriceControlSoapClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }

        public PriceControlSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }

        public PriceControlSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DaldaRia.SELRABEX.Service.ReadOneNewProductResponse DaldaRia.SELRABEX.Service.PriceControlSoap.ReadOneNewProduct(DaldaRia.SELRABEX.Service.ReadOneNewProductRequest request) {
            return base.Channel.ReadOneNewProduct(request);
        }
        
        public System.Data.DataSet ReadOneNewProduct(SecuritySoapHeader SecuritySoapHeader) {
            DaldaRia.SELRABEX.Service.ReadOneNewProductRequest inValue = new DaldaRia.SELRABEX.Service.ReadOneNewProductRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            DaldaRia.SELRABEX.Service.ReadOneNewProductResponse retVal = ((DaldaRia.SELRABEX.Service.PriceControlSoap)(this)).ReadOneNewProduct(inValue);
            return retVal.ReadOneNewProductResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DaldaRia.SELRABEX.Service.SetStateResponse DaldaRia.SELRABEX.Service.PriceControlSoap.SetState(DaldaRia.SELRABEX.Service.SetStateRequest request) {
            return base.Channel.SetState(request);
        }
        
        public bool SetState(SecuritySoapHeader SecuritySoapHeader, string ProductTypeID, string WProductID, string UpdateDate) {
            DaldaRia.SELRABEX.Service.SetStateRequest inValue = new DaldaRia.SELRABEX.Service.SetStateRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ProductTypeID = ProductTypeID;
            inValue.WProductID = WProductID;
            inValue.UpdateDate = UpdateDate;
            DaldaRia.SELRABEX.Service.SetStateResponse retVal = ((DaldaRia.SELRABEX.Service.PriceControlSoap)(this)).SetState(inValue);
            return retVal.SetStateResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DaldaRia.SELRABEX.Service.ReadProductResponse DaldaRia.SELRABEX.Service.PriceControlSoap.ReadProduct(DaldaRia.SELRABEX.Service.ReadProductRequest request) {
            return base.Channel.ReadProduct(request);
        }
        
        public System.Data.DataSet ReadProduct(SecuritySoapHeader SecuritySoapHeader, string ProductTypeID, string WProductID) {
            DaldaRia.SELRABEX.Service.ReadProductRequest inValue = new DaldaRia.SELRABEX.Service.ReadProductRequest();
            inValue.SecuritySoapHeader = SecuritySoapHeader;
            inValue.ProductTypeID = ProductTypeID;
            inValue.WProductID = WProductID;
            DaldaRia.SELRABEX.Service.ReadProductResponse retVal = ((DaldaRia.SELRABEX.Service.PriceControlSoap)(this)).ReadProduct(inValue);
            return retVal.ReadProductResult;
        }
    }
}
