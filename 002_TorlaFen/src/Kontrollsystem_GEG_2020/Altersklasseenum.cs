namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public enum Altersklasseenum {
        
        /// <remarks/>
        bis1918,
        
        /// <remarks/>
        Item19191948,
        
        /// <remarks/>
        Item19491957,
        
        /// <remarks/>
        Item19581968,
        
        /// <remarks/>
        Item19691978,
        
        /// <remarks/>
        Item19791983,
        
        /// <remarks/>
        Item19841994,
        
        /// <remarks/>
        Item19952002,
        
        /// <remarks/>
        Item20032009,
        
        /// <remarks/>
        Item20102016,
        
        /// <remarks/>
        ab2017,
    }
}
