namespace OAService.oaPublic {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://oa.zalnelio.com/")]
    public partial class SecuritySoapHeader {
        
        private string invokeUserNameField;
        
        private string invokeUserPwdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string InvokeUserName {
            get {
                return this.invokeUserNameField;
            }
            set {
                this.invokeUserNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string InvokeUserPwd {
            get {
                return this.invokeUserPwdField;
            }
            set {
                this.invokeUserPwdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://oa.zalnelio.com/")]
    public partial class SenderInfor {
        
        private string hostField;
        
        private int portField;
        
        private bool sslField;
        
        private string userNameField;
        
        private string userPwdField;
        
        private string fromMailField;
        
        public string host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        public int port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        public bool ssl {
            get {
                return this.sslField;
            }
            set {
                this.sslField = value;
            }
        }
        
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string userPwd {
            get {
                return this.userPwdField;
            }
            set {
                this.userPwdField = value;
            }
        }
        
        public string fromMail {
            get {
                return this.fromMailField;
            }
            set {
                this.fromMailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://oa.zalnelio.com/")]
    public partial class MailContent {
        
        private string targetMailField;
        
        private string subjectField;
        
        private string contentField;
        
        public string targetMail {
            get {
                return this.targetMailField;
            }
            set {
                this.targetMailField = value;
            }
        }
        
        public string subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
        
        public string content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://oa.zalnelio.com/")]
    public partial class WeiXinMsg {
        
        private string iDField;
        
        private string groupNameStrField;
        
        private string receiverField;
        
        private string msgTextField;
        
        private string senderField;
        
        private string sendTimeField;
        
        private int stateField;
        
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        public string groupNameStr {
            get {
                return this.groupNameStrField;
            }
            set {
                this.groupNameStrField = value;
            }
        }
        
        public string receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
            }
        }
        
        public string msgText {
            get {
                return this.msgTextField;
            }
            set {
                this.msgTextField = value;
            }
        }
        
        public string sender {
            get {
                return this.senderField;
            }
            set {
                this.senderField = value;
            }
        }
        
        public string sendTime {
            get {
                return this.sendTimeField;
            }
            set {
                this.sendTimeField = value;
            }
        }
        
        public int state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
    }
}
