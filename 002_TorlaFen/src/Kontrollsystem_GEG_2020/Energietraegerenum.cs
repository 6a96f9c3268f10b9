namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public enum Energietraegerenum {
        
        /// <remarks/>
        Heizoel,
        
        /// <remarks/>
        Erdgas,
        
        /// <remarks/>
        Fluessiggas,
        
        /// <remarks/>
        Steinkohle,
        
        /// <remarks/>
        Braunkohle,
        
        /// <remarks/>
        Holz,
        
        /// <remarks/>
        Biogas,
        
        /// <remarks/>
        Biooel,
        
        /// <remarks/>
        NahFernwaermeausKWKfossilerBrennstoffGasfoermigeundfluessigeBrennstoffebzwEnergietraeger,
        
        /// <remarks/>
        NahFernwaermeausKWKerneuerbarerBrennstoffbzwEnergietraeger,
        
        /// <remarks/>
        NahFernwaermeausHeizwerkenfossilerBrennstoffGasfoermigeundfluessigeBrennstoffebzwEnergietraeger,
        
        /// <remarks/>
        NahFernwaermeausHeizwerkenerneuerbarerBrennstoffbzwEnergietraeger,
        
        /// <remarks/>
        AbwaermeausProzessenprod,
        
        /// <remarks/>
        Stromnetzbezogen,
        
        /// <remarks/>
        StromgebaeudenaherzeugtausPhotovoltaikWindkraft,
        
        /// <remarks/>
        WaermeErdwaermeGeothermieSolarthermieUmgebungswaerme,
    }
}
