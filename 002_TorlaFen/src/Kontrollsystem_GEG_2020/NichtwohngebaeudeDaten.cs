namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class NichtwohngebaeudeDaten {
        
        private int nettogrundflaecheField;
        
        private object itemField;
        
        /// <remarks/>
        public int Nettogrundflaeche {
            get {
                return this.nettogrundflaecheField;
            }
            set {
                this.nettogrundflaecheField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NichtwohngebaeudeBedarfsDaten", typeof(NichtwohngebaeudeBedarfsDaten))]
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
