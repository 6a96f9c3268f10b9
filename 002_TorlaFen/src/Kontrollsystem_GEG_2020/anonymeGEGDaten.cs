namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class anonymeGEGDaten {
        
        private Anlassenum ausstellungsanlassField;
        
        private bool datenerhebungAusstellerField;
        
        private object itemField;
        
        private string wesentlicheEnergietraegerHeizungField;
        
        private string wesentlicheEnergietraegerWarmwasserField;
        
        private bool lueftungsartFensterlueftungField;
        
        private bool lueftungsartAnlageoWRGField;
        
        private bool lueftungsartAnlagemWRGField;
        
        /// <remarks/>
        public Anlassenum Ausstellungsanlass {
            get {
                return this.ausstellungsanlassField;
            }
            set {
                this.ausstellungsanlassField = value;
            }
        }
        
        /// <remarks/>
        public bool DatenerhebungAussteller {
            get {
                return this.datenerhebungAusstellerField;
            }
            set {
                this.datenerhebungAusstellerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NichtwohngebaeudeDaten", typeof(NichtwohngebaeudeDaten))]
        [System.Xml.Serialization.XmlElementAttribute("WohngebaeudeDaten", typeof(WohngebaeudeDaten))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public string wesentlicheEnergietraegerHeizung {
            get {
                return this.wesentlicheEnergietraegerHeizungField;
            }
            set {
                this.wesentlicheEnergietraegerHeizungField = value;
            }
        }
        
        /// <remarks/>
        public string wesentlicheEnergietraegerWarmwasser {
            get {
                return this.wesentlicheEnergietraegerWarmwasserField;
            }
            set {
                this.wesentlicheEnergietraegerWarmwasserField = value;
            }
        }
        
        /// <remarks/>
        public bool LueftungsartFensterlueftung {
            get {
                return this.lueftungsartFensterlueftungField;
            }
            set {
                this.lueftungsartFensterlueftungField = value;
            }
        }
        
        /// <remarks/>
        public bool LueftungsartAnlageoWRG {
            get {
                return this.lueftungsartAnlageoWRGField;
            }
            set {
                this.lueftungsartAnlageoWRGField = value;
            }
        }
        
        /// <remarks/>
        public bool LueftungsartAnlagemWRG {
            get {
                return this.lueftungsartAnlagemWRGField;
            }
            set {
                this.lueftungsartAnlagemWRGField = value;
            }
        }
    }
}
