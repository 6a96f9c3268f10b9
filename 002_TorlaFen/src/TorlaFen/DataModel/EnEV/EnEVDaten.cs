namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="EnEV-Daten", Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("EnEV-Energieausweis", Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd", IsNullable=false)]
    public partial class EnEVDaten {
        
        private GebaeudebezDaten gebaeudebezogeneDatenField;
        
        private anonymeEnEVDaten energieausweisDatenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Gebaeudebezogene-Daten")]
        public GebaeudebezDaten GebaeudebezogeneDaten {
            get {
                return this.gebaeudebezogeneDatenField;
            }
            set {
                this.gebaeudebezogeneDatenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Energieausweis-Daten")]
        public anonymeEnEVDaten EnergieausweisDaten {
            get {
                return this.energieausweisDatenField;
            }
            set {
                this.energieausweisDatenField = value;
            }
        }
    }
}
