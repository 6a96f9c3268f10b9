namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class WohngebaeudeDaten {
        
        private Gebaeudetypenum gebaeudetypField;
        
        private int anzahlWohneinheitenField;
        
        private int gebaeudenutzflaecheField;
        
        private object itemField;
        
        /// <remarks/>
        public Gebaeudetypenum Gebaeudetyp {
            get {
                return this.gebaeudetypField;
            }
            set {
                this.gebaeudetypField = value;
            }
        }
        
        /// <remarks/>
        public int AnzahlWohneinheiten {
            get {
                return this.anzahlWohneinheitenField;
            }
            set {
                this.anzahlWohneinheitenField = value;
            }
        }
        
        /// <remarks/>
        public int Gebaeudenutzflaeche {
            get {
                return this.gebaeudenutzflaecheField;
            }
            set {
                this.gebaeudenutzflaecheField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WohngebaeudeBedarfsDaten18599", typeof(WohngebaeudeBedarfsDaten18599))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
