namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class NichtwohngebaeudeDaten {
        
        private string hauptnutzungGebaeudekategorieField;
        
        private int nettogrundflaecheField;
        
        private object itemField;
        
        /// <remarks/>
        public string HauptnutzungGebaeudekategorie {
            get {
                return this.hauptnutzungGebaeudekategorieField;
            }
            set {
                this.hauptnutzungGebaeudekategorieField = value;
            }
        }
        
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
        [System.Xml.Serialization.XmlElementAttribute("NichtwohngebaeudeVerbrauchsDaten", typeof(NichtwohngebaeudeVerbrauchsDaten))]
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
