namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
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
        Item19791982,
        
        /// <remarks/>
        Item19831994,
        
        /// <remarks/>
        Item19952002,
        
        /// <remarks/>
        Item20032007,
        
        /// <remarks/>
        Item20082015,
        
        /// <remarks/>
        ab2016,
    }
}
