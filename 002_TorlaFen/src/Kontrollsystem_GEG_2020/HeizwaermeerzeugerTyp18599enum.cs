namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public enum HeizwaermeerzeugerTyp18599enum {
        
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
        DezentraleKWKSystememotorischeSysteme,
        
        /// <remarks/>
        DezentraleHallenheizungdirekteAbgasabfuhrDunkelstrahler,
        
        /// <remarks/>
        DezentraleHallenheizungdirekteAbgasabfuhrWarmlufterzeuger,
        
        /// <remarks/>
        DezentraleHallenheizungdirekteAbgasabfuhrHellstrahler,
        
        /// <remarks/>
        ElektrischangetriebeneAbluftWasserHeizungswaermepumpe,
        
        /// <remarks/>
        GasmotorischangetriebeneLuftWasserHeizungswaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneAussenluftRaumluftHeizungswaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneLuftWasserHeizungswaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneSoleWasserHeizungswaermepumpe,
        
        /// <remarks/>
        ElektrischangetriebeneWasserWasserHeizungswaermepumpe,
        
        /// <remarks/>
        SolaranlagenzurTrinkwassererwaermungundHeizungsunterstuetzungSolareKombianlagen,
        
        /// <remarks/>
        SorptionsGaswaermepumpe,
        
        /// <remarks/>
        Gasraumheizerschornsteingebunden,
        
        /// <remarks/>
        OelbefeuerterEinzelofenmitVerdampfungsbrenner,
        
        /// <remarks/>
        KohlebefeuertereisenerOfen,
        
        /// <remarks/>
        Kachelofen,
        
        /// <remarks/>
        GasraumheizerAussenwandGeraet,
        
        /// <remarks/>
        ZentralelektrischbeheizteWaermeerzeuger,
    }
}
