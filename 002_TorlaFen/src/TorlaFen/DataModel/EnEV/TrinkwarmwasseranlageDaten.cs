namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class TrinkwarmwasseranlageDaten {
        
        private TrinkwarmwassererzeugerTyp18599enum itemField;
        
        private string trinkwarmwassererzeugerBaujahrField;
        
        private int anzahlbaugleicheField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TrinkwarmwassererzeugerTyp18599")]
        public TrinkwarmwassererzeugerTyp18599enum Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        public string TrinkwarmwassererzeugerBaujahr {
            get {
                return this.trinkwarmwassererzeugerBaujahrField;
            }
            set {
                this.trinkwarmwassererzeugerBaujahrField = value;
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
