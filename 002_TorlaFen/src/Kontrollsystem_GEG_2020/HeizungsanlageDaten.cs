namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class HeizungsanlageDaten {
        
        private HeizwaermeerzeugerTyp18599enum itemField;
        
        private int nennleistungField;
        
        private string waermeerzeugerBaujahrField;
        
        private int anzahlbaugleicheField;
        
        private Energietraegerenum energietraegerField;
        
        private decimal primaerenergiefaktorField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HeizwaermeerzeugerTyp18599")]
        public HeizwaermeerzeugerTyp18599enum Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public int Nennleistung {
            get {
                return this.nennleistungField;
            }
            set {
                this.nennleistungField = value;
            }
        }
        
        /// <remarks/>
        public string WaermeerzeugerBaujahr {
            get {
                return this.waermeerzeugerBaujahrField;
            }
            set {
                this.waermeerzeugerBaujahrField = value;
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
