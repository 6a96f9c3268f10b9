namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TBilanzKennwerteIst {
        
        private TBilanzKennwerteAllgemein allgemeinField;
        
        private TBilanzKennwerteBauteile bauteileField;
        
        private TBilanzKennwerteEnergieIst energieField;
        
        private TBilanzKennwerteEnEVRef enev_refField;
        
        private TBilanzKennwerteAnlageHzIst heizungField;
        
        private TBilanzKennwerteLueftung lueftungField;
        
        private TBilanzKennwerteAnlageTWIst twwField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteAllgemein allgemein {
            get {
                return this.allgemeinField;
            }
            set {
                this.allgemeinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteBauteile bauteile {
            get {
                return this.bauteileField;
            }
            set {
                this.bauteileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteEnergieIst energie {
            get {
                return this.energieField;
            }
            set {
                this.energieField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteEnEVRef enev_ref {
            get {
                return this.enev_refField;
            }
            set {
                this.enev_refField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteAnlageHzIst heizung {
            get {
                return this.heizungField;
            }
            set {
                this.heizungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteLueftung lueftung {
            get {
                return this.lueftungField;
            }
            set {
                this.lueftungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteAnlageTWIst tww {
            get {
                return this.twwField;
            }
            set {
                this.twwField = value;
            }
        }
    }
}
