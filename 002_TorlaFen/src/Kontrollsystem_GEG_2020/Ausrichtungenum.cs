namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public enum Ausrichtungenum {
        
        /// <remarks/>
        N,
        
        /// <remarks/>
        NO,
        
        /// <remarks/>
        O,
        
        /// <remarks/>
        SO,
        
        /// <remarks/>
        S,
        
        /// <remarks/>
        SW,
        
        /// <remarks/>
        W,
        
        /// <remarks/>
        NW,
        
        /// <remarks/>
        HOR,
    }
}
