namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TBilanzKennwerteBauteile {
        
        private float a_dachField;
        
        private float u_dachField;
        
        private float a_wandField;
        
        private float u_wandField;
        
        private float a_bodenField;
        
        private float u_bodenField;
        
        private float a_fensterField;
        
        private float u_fensterField;
        
        private float a_DFFField;
        
        private float u_DFFField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float A_dach {
            get {
                return this.a_dachField;
            }
            set {
                this.a_dachField = value;
            }
        }
        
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
        public float A_wand {
            get {
                return this.a_wandField;
            }
            set {
                this.a_wandField = value;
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
        public float A_boden {
            get {
                return this.a_bodenField;
            }
            set {
                this.a_bodenField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float A_fenster {
            get {
                return this.a_fensterField;
            }
            set {
                this.a_fensterField = value;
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
        public float A_DFF {
            get {
                return this.a_DFFField;
            }
            set {
                this.a_DFFField = value;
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
    }
}
