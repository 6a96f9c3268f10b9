namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public enum TrinkwarmwassererzeugerTyp18599enum {
        
        /// <remarks/>
        BrennwertkesselOelGas,
        
        /// <remarks/>
        BrennwertkesselOelGasverbessert,
        
        /// <remarks/>
        StandardHeizkesselalsPelletkessel,
        
        /// <remarks/>
        StandardHeizkesselalsHackschnitzelkessel,
        
        /// <remarks/>
        StandardHeizkesselalsGeblaesekesselfossilerundbiogenerBrennstoff,
        
        /// <remarks/>
        StandardHeizkesselalsUmstellWechselbrandkessel,
        
        /// <remarks/>
        StandardHeizkesselalsFeststoffkesselfossilerundbiogenerBrennstoff,
        
        /// <remarks/>
        StandardHeizkesselalsGeblaesekesselmitBrennertausch,
        
        /// <remarks/>
        StandardHeizkesselalsGasSpezialHeizkessel,
        
        /// <remarks/>
        NiedertemperaturHeizkesselalsUmlaufwasserheizer,
        
        /// <remarks/>
        NiedertemperaturHeizkesselalsKombikesselDL,
        
        /// <remarks/>
        NiedertemperaturHeizkesselalsKombikesselKSp,
        
        /// <remarks/>
        NiedertemperaturHeizkesselalsGeblaesekessel,
        
        /// <remarks/>
        NiedertemperaturHeizkesselalsGeblaesekesselmitBrennertausch,
        
        /// <remarks/>
        NiedertemperaturHeizkesselalsGasSpezialHeizkessel,
        
        /// <remarks/>
        FernNahwaerme,
        
        /// <remarks/>
        DezentraleKraftWaermeKopplungMikroKWKundKWK,
        
        /// <remarks/>
        ElektrischangetriebeneAbluftWasserWaermepumpe,
        
        /// <remarks/>
        GasmotorischangetriebeneLuftWasserWaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneLuftWasserWaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneSoleWasserWaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneWasserWasserWaermepumpe,
        
        /// <remarks/>
        SolaranlagenzurTrinkwassererwaermung,
        
        /// <remarks/>
        SorptionsGaswaermepumpe,
        
        /// <remarks/>
        ElektroDurchlauferhitzer,
        
        /// <remarks/>
        ElektrischbeheizterTrinkwarmwasserspeicher,
    }
}
