namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TBilanzKennwerteAllgemein {
        
        private int aNField;
        
        private string anzahl_geschosseField;
        
        private string anzahl_WEField;
        
        private float a_huelleField;
        
        private float n50Field;
        
        private int veField;
        
        private float wbrueckenzuschlagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int AN {
            get {
                return this.aNField;
            }
            set {
                this.aNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string anzahl_geschosse {
            get {
                return this.anzahl_geschosseField;
            }
            set {
                this.anzahl_geschosseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string anzahl_WE {
            get {
                return this.anzahl_WEField;
            }
            set {
                this.anzahl_WEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float A_huelle {
            get {
                return this.a_huelleField;
            }
            set {
                this.a_huelleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float n50 {
            get {
                return this.n50Field;
            }
            set {
                this.n50Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Ve {
            get {
                return this.veField;
            }
            set {
                this.veField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float wbrueckenzuschlag {
            get {
                return this.wbrueckenzuschlagField;
            }
            set {
                this.wbrueckenzuschlagField = value;
            }
        }
    }
}
