namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class BauteilOpakDaten {
        
        private string flaechenbezeichnungField;
        
        private int flaecheField;
        
        private decimal uWertField;
        
        private Ausrichtungenum ausrichtungField;
        
        private Mediumenum grenztAnField;
        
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
        public Ausrichtungenum Ausrichtung {
            get {
                return this.ausrichtungField;
            }
            set {
                this.ausrichtungField = value;
            }
        }
        
        /// <remarks/>
        public Mediumenum grenztAn {
            get {
                return this.grenztAnField;
            }
            set {
                this.grenztAnField = value;
            }
        }
    }
}
