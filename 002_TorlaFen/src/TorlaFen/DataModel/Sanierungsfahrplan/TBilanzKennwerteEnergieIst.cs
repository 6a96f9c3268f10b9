namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TBilanzKennwerteEnergieIst {
        
        private float hT_spezField;
        
        private float qe_spezField;
        
        private float qh_spezField;
        
        private float qp_spezField;
        
        private float q_anlageField;
        
        private int q_huelleField;
        
        private int q_interneGewinneField;
        
        private int q_lueftungField;
        
        private int q_solareGewinneField;
        
        private float q_warmwasserField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float HT_spez {
            get {
                return this.hT_spezField;
            }
            set {
                this.hT_spezField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Qe_spez {
            get {
                return this.qe_spezField;
            }
            set {
                this.qe_spezField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Qh_spez {
            get {
                return this.qh_spezField;
            }
            set {
                this.qh_spezField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Qp_spez {
            get {
                return this.qp_spezField;
            }
            set {
                this.qp_spezField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Q_anlage {
            get {
                return this.q_anlageField;
            }
            set {
                this.q_anlageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Q_huelle {
            get {
                return this.q_huelleField;
            }
            set {
                this.q_huelleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Q_interneGewinne {
            get {
                return this.q_interneGewinneField;
            }
            set {
                this.q_interneGewinneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Q_lueftung {
            get {
                return this.q_lueftungField;
            }
            set {
                this.q_lueftungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Q_solareGewinne {
            get {
                return this.q_solareGewinneField;
            }
            set {
                this.q_solareGewinneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float Q_warmwasser {
            get {
                return this.q_warmwasserField;
            }
            set {
                this.q_warmwasserField = value;
            }
        }
    }
}
