namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Gebaeudebez-Daten", Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class GebaeudebezDaten {
        
        private NWGAushangDaten nWGDiagrammDatenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NWG-Diagramm-Daten")]
        public NWGAushangDaten NWGDiagrammDaten {
            get {
                return this.nWGDiagrammDatenField;
            }
            set {
                this.nWGDiagrammDatenField = value;
            }
        }
    }
}
