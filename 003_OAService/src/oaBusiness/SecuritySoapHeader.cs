namespace OAService.oaBusiness {
    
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
}
