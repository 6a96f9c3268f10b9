namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class RLTAnlagenDaten {
        
        private bool funktionZuluftField;
        
        private bool funktionAbluftField;
        
        private int wRGRueckwaermzahlField;
        
        private bool funktionHeizregisterField;
        
        private bool funktionDampfbefeuchterField;
        
        private bool funktionWasserbefeuchterField;
        
        private Energietraegerenum energietraegerBefeuchtungField;
        
        private int anzahlbaugleicheField;
        
        /// <remarks/>
        public bool FunktionZuluft {
            get {
                return this.funktionZuluftField;
            }
            set {
                this.funktionZuluftField = value;
            }
        }
        
        /// <remarks/>
        public bool FunktionAbluft {
            get {
                return this.funktionAbluftField;
            }
            set {
                this.funktionAbluftField = value;
            }
        }
        
        /// <remarks/>
        public int WRGRueckwaermzahl {
            get {
                return this.wRGRueckwaermzahlField;
            }
            set {
                this.wRGRueckwaermzahlField = value;
            }
        }
        
        /// <remarks/>
        public bool FunktionHeizregister {
            get {
                return this.funktionHeizregisterField;
            }
            set {
                this.funktionHeizregisterField = value;
            }
        }
        
        /// <remarks/>
        public bool FunktionDampfbefeuchter {
            get {
                return this.funktionDampfbefeuchterField;
            }
            set {
                this.funktionDampfbefeuchterField = value;
            }
        }
        
        /// <remarks/>
        public bool FunktionWasserbefeuchter {
            get {
                return this.funktionWasserbefeuchterField;
            }
            set {
                this.funktionWasserbefeuchterField = value;
            }
        }
        
        /// <remarks/>
        public Energietraegerenum EnergietraegerBefeuchtung {
            get {
                return this.energietraegerBefeuchtungField;
            }
            set {
                this.energietraegerBefeuchtungField = value;
            }
        }
        
        /// <remarks/>
        public int Anzahlbaugleiche {
            get {
                return this.anzahlbaugleicheField;
            }
            set {
                this.anzahlbaugleicheField = value;
            }
        }
    }
}
