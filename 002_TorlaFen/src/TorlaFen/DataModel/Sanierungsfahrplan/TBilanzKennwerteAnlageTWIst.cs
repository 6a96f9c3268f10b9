namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TBilanzKennwerteAnlageTWIst {
        
        private float leistungField;
        
        private string baujahrField;
        
        private string energietraegerNameField;
        
        private float primaer_faktorField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float leistung {
            get {
                return this.leistungField;
            }
            set {
                this.leistungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baujahr {
            get {
                return this.baujahrField;
            }
            set {
                this.baujahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string energietraegerName {
            get {
                return this.energietraegerNameField;
            }
            set {
                this.energietraegerNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float primaer_faktor {
            get {
                return this.primaer_faktorField;
            }
            set {
                this.primaer_faktorField = value;
            }
        }
    }
}
