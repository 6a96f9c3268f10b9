namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class anonymeEnEVDaten {
        
        private Anlassenum ausstellungsanlassField;
        
        private bool datenerhebungAusstellerField;
        
        private object itemField;
        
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public WohngebaeudeDaten ItemWohngebaeudeDaten {
            get {
                return this.itemField as WohngebaeudeDaten;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public NichtwohngebaeudeDaten ItemNichtwohngebaeudeDaten {
            get {
                return this.itemField as NichtwohngebaeudeDaten;
            }
        }
    }
}
