namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public enum Nutzungenum {
        
        /// <remarks/>
        Item1Einzelbuero,
        
        /// <remarks/>
        Item2GruppenbuerozweibissechsArbeitsplaetze,
        
        /// <remarks/>
        Item3GrossraumbueroabsiebenArbeitsplaetze,
        
        /// <remarks/>
        Item4BesprechungSitzungSeminar,
        
        /// <remarks/>
        Item5Schalterhalle,
        
        /// <remarks/>
        Item6EinzelhandelKaufhaus,
        
        /// <remarks/>
        Item7EinzelhandelKaufhausLebAbteilungmitKuehlprodukten,
        
        /// <remarks/>
        Item8KlassenzimmerSchuleGruppenraumKindergarten,
        
        /// <remarks/>
        Item9HoersaalAuditorium,
        
        /// <remarks/>
        Item10Bettenzimmer,
        
        /// <remarks/>
        Item11Hotelzimmer,
        
        /// <remarks/>
        Item12Kantine,
        
        /// <remarks/>
        Item13Restaurant,
        
        /// <remarks/>
        Item14KuecheninNichtwohngebaeuden,
        
        /// <remarks/>
        Item15KuecheVorbereitungLager,
        
        /// <remarks/>
        Item16WCundSanitaerraeumeinNichtwohngebaeuden,
        
        /// <remarks/>
        Item17sonstigeAufenthaltsraeume,
        
        /// <remarks/>
        Item18NebenflaechenohneAufenthaltsraeume,
        
        /// <remarks/>
        Item19Verkehrsflaechen,
        
        /// <remarks/>
        Item20LagerTechnikArchiv,
        
        /// <remarks/>
        Item21Rechenzentrum,
        
        /// <remarks/>
        Item221GewerblicheundindustrielleHallenschwereArbeit,
        
        /// <remarks/>
        Item222GewerblicheundindustrielleHallenmittelschwereArbeit,
        
        /// <remarks/>
        Item223GewerblicheundindustrielleHallenleichteArbeit,
        
        /// <remarks/>
        Item23Zuschauerbereich,
        
        /// <remarks/>
        Item24TheaterFoyer,
        
        /// <remarks/>
        Item25Buehne,
        
        /// <remarks/>
        Item26MesseKongress,
        
        /// <remarks/>
        Item27AusstellungsraeumeundMuseum,
        
        /// <remarks/>
        Item28BibliothekLesesaal,
        
        /// <remarks/>
        Item29BibliothekFreihandbereich,
        
        /// <remarks/>
        Item30BibliothekMagazinundDepot,
        
        /// <remarks/>
        Item31Turnhalle,
        
        /// <remarks/>
        Item32ParkhaeuserBueroundPrivatnutzung,
        
        /// <remarks/>
        Item33ParkhaeuseroeffentlicheNutzung,
        
        /// <remarks/>
        Item34Saunabereich,
        
        /// <remarks/>
        Item35Fitnessraum,
        
        /// <remarks/>
        Item36Labor,
        
        /// <remarks/>
        Item37UntersuchungsundBehandlungsraeume,
        
        /// <remarks/>
        Item38Spezialpflegebereiche,
        
        /// <remarks/>
        Item39FluredesallgemeinenPflegebereichs,
        
        /// <remarks/>
        Item40ArztpraxenundTherapeutischePraxen,
        
        /// <remarks/>
        Item41LagerhallenLogistikhallen,
    }
}
