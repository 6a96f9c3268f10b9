namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public enum Automatisierungsgradenum {
        
        /// <remarks/>
        A,
        
        /// <remarks/>
        B,
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        D,
    }
}
