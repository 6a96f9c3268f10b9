namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TBilanzKennwerteEnEVRef {
        
        private float hT_spez_neubauField;
        
        private float hT_spez_bestandField;
        
        private float qp_spez_neubauField;
        
        private float qp_spez_bestandField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float HT_spez_neubau {
            get {
                return this.hT_spez_neubauField;
            }
            set {
                this.hT_spez_neubauField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float HT_spez_bestand {
            get {
                return this.hT_spez_bestandField;
            }
            set {
                this.hT_spez_bestandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float qp_spez_neubau {
            get {
                return this.qp_spez_neubauField;
            }
            set {
                this.qp_spez_neubauField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float qp_spez_bestand {
            get {
                return this.qp_spez_bestandField;
            }
            set {
                this.qp_spez_bestandField = value;
            }
        }
    }
}
