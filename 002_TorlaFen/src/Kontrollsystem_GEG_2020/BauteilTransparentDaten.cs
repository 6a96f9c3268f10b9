namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class BauteilTransparentDaten {
        
        private string flaechenbezeichnungField;
        
        private int flaecheField;
        
        private decimal uWertField;
        
        private decimal gWertField;
        
        private Ausrichtungenum ausrichtungField;
        
        /// <remarks/>
        public string Flaechenbezeichnung {
            get {
                return this.flaechenbezeichnungField;
            }
            set {
                this.flaechenbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        public int Flaeche {
            get {
                return this.flaecheField;
            }
            set {
                this.flaecheField = value;
            }
        }
        
        /// <remarks/>
        public decimal UWert {
            get {
                return this.uWertField;
            }
            set {
                this.uWertField = value;
            }
        }
        
        /// <remarks/>
        public decimal gWert {
            get {
                return this.gWertField;
            }
            set {
                this.gWertField = value;
            }
        }
        
        /// <remarks/>
        public Ausrichtungenum Ausrichtung {
            get {
                return this.ausrichtungField;
            }
            set {
                this.ausrichtungField = value;
            }
        }
    }
}
