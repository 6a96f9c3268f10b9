namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class KaelteanlageDaten {
        
        private KaelteerzeugerTypenum kaelteerzeugerBauweiseField;
        
        private KaelteerzeugerRegelungenum kaelteerzeugerRegelungField;
        
        private Rueckkuehlungenum rueckkuehlungBauweiseField;
        
        private KaelteTemperaturniveauenum kaelteverteilungPrimaerkreisTemperaturField;
        
        private int nennkaelteleistungField;
        
        private string kaelteerzeugerBaujahrField;
        
        private int anzahlbaugleicheField;
        
        private Energietraegerenum energietraegerField;
        
        private decimal primaerenergiefaktorField;
        
        /// <remarks/>
        public KaelteerzeugerTypenum KaelteerzeugerBauweise {
            get {
                return this.kaelteerzeugerBauweiseField;
            }
            set {
                this.kaelteerzeugerBauweiseField = value;
            }
        }
        
        /// <remarks/>
        public KaelteerzeugerRegelungenum KaelteerzeugerRegelung {
            get {
                return this.kaelteerzeugerRegelungField;
            }
            set {
                this.kaelteerzeugerRegelungField = value;
            }
        }
        
        /// <remarks/>
        public Rueckkuehlungenum RueckkuehlungBauweise {
            get {
                return this.rueckkuehlungBauweiseField;
            }
            set {
                this.rueckkuehlungBauweiseField = value;
            }
        }
        
        /// <remarks/>
        public KaelteTemperaturniveauenum KaelteverteilungPrimaerkreisTemperatur {
            get {
                return this.kaelteverteilungPrimaerkreisTemperaturField;
            }
            set {
                this.kaelteverteilungPrimaerkreisTemperaturField = value;
            }
        }
        
        /// <remarks/>
        public int Nennkaelteleistung {
            get {
                return this.nennkaelteleistungField;
            }
            set {
                this.nennkaelteleistungField = value;
            }
        }
        
        /// <remarks/>
        public string KaelteerzeugerBaujahr {
            get {
                return this.kaelteerzeugerBaujahrField;
            }
            set {
                this.kaelteerzeugerBaujahrField = value;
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
        
        /// <remarks/>
        public Energietraegerenum Energietraeger {
            get {
                return this.energietraegerField;
            }
            set {
                this.energietraegerField = value;
            }
        }
        
        /// <remarks/>
        public decimal Primaerenergiefaktor {
            get {
                return this.primaerenergiefaktorField;
            }
            set {
                this.primaerenergiefaktorField = value;
            }
        }
    }
}
