namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TEnergietraegerHeuteZukunft {
        
        private TEnergietr[] energietraegerHeuteField;
        
        private TEnergietrZukunft[] energietraegerZukunftField;
        
        private TEnergietr energietraegerStromHeuteField;
        
        private TEnergietrZukunft energietraegerStromZukunftField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public TEnergietr[] energietraegerHeute {
            get {
                return this.energietraegerHeuteField;
            }
            set {
                this.energietraegerHeuteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public TEnergietrZukunft[] energietraegerZukunft {
            get {
                return this.energietraegerZukunftField;
            }
            set {
                this.energietraegerZukunftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEnergietr energietraegerStromHeute {
            get {
                return this.energietraegerStromHeuteField;
            }
            set {
                this.energietraegerStromHeuteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEnergietrZukunft energietraegerStromZukunft {
            get {
                return this.energietraegerStromZukunftField;
            }
            set {
                this.energietraegerStromZukunftField = value;
            }
        }
    }
}
