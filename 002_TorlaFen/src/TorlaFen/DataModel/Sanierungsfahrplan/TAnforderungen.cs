namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TAnforderungen {
        
        private float u_dachField;
        
        private float u_OGDField;
        
        private float u_flachdachField;
        
        private float u_wandField;
        
        private float u_fensterField;
        
        private float u_DFFField;
        
        private float u_bodenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_dach {
            get {
                return this.u_dachField;
            }
            set {
                this.u_dachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_OGD {
            get {
                return this.u_OGDField;
            }
            set {
                this.u_OGDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_flachdach {
            get {
                return this.u_flachdachField;
            }
            set {
                this.u_flachdachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_wand {
            get {
                return this.u_wandField;
            }
            set {
                this.u_wandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_fenster {
            get {
                return this.u_fensterField;
            }
            set {
                this.u_fensterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_DFF {
            get {
                return this.u_DFFField;
            }
            set {
                this.u_DFFField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float U_boden {
            get {
                return this.u_bodenField;
            }
            set {
                this.u_bodenField = value;
            }
        }
    }
}
