namespace Kontrollsystem_GEG_2020 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GEG-Daten", Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("GEG-Energieausweis", Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd", IsNullable=false)]
    public partial class GEGDaten {
        
        private GebaeudebezDaten gebaeudebezogeneDatenField;
        
        private anonymeGEGDaten energieausweisDatenField;
        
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
        public anonymeGEGDaten EnergieausweisDaten {
            get {
                return this.energieausweisDatenField;
            }
            set {
                this.energieausweisDatenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Gebaeudebez-Daten", Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class GebaeudebezDaten {
        
        private string projektbezeichnungAusstellerField;
        
        private string gebaeudeadresseStrasseNrField;
        
        private string gebaeudeadressePostleitzahlField;
        
        private string gebaeudeadresseOrtField;
        
        private string ausstellervornameField;
        
        private string ausstellernameField;
        
        private string ausstellerBezeichnungField;
        
        private string ausstellerStrasseNrField;
        
        private string ausstellerPLZField;
        
        private string ausstellerOrtField;
        
        private bool zusatzinfosbeigefuegtField;
        
        private string angabenerhaeltlichField;
        
        private string ergaenzdendeErlaeuterungenField;
        
        private NWGAushangDaten nWGDiagrammDatenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Projektbezeichnung-Aussteller")]
        public string ProjektbezeichnungAussteller {
            get {
                return this.projektbezeichnungAusstellerField;
            }
            set {
                this.projektbezeichnungAusstellerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Gebaeudeadresse-Strasse-Nr")]
        public string GebaeudeadresseStrasseNr {
            get {
                return this.gebaeudeadresseStrasseNrField;
            }
            set {
                this.gebaeudeadresseStrasseNrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Gebaeudeadresse-Postleitzahl")]
        public string GebaeudeadressePostleitzahl {
            get {
                return this.gebaeudeadressePostleitzahlField;
            }
            set {
                this.gebaeudeadressePostleitzahlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Gebaeudeadresse-Ort")]
        public string GebaeudeadresseOrt {
            get {
                return this.gebaeudeadresseOrtField;
            }
            set {
                this.gebaeudeadresseOrtField = value;
            }
        }
        
        /// <remarks/>
        public string Ausstellervorname {
            get {
                return this.ausstellervornameField;
            }
            set {
                this.ausstellervornameField = value;
            }
        }
        
        /// <remarks/>
        public string Ausstellername {
            get {
                return this.ausstellernameField;
            }
            set {
                this.ausstellernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Aussteller-Bezeichnung")]
        public string AusstellerBezeichnung {
            get {
                return this.ausstellerBezeichnungField;
            }
            set {
                this.ausstellerBezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Aussteller-Strasse-Nr")]
        public string AusstellerStrasseNr {
            get {
                return this.ausstellerStrasseNrField;
            }
            set {
                this.ausstellerStrasseNrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Aussteller-PLZ")]
        public string AusstellerPLZ {
            get {
                return this.ausstellerPLZField;
            }
            set {
                this.ausstellerPLZField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Aussteller-Ort")]
        public string AusstellerOrt {
            get {
                return this.ausstellerOrtField;
            }
            set {
                this.ausstellerOrtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Zusatzinfos-beigefuegt")]
        public bool Zusatzinfosbeigefuegt {
            get {
                return this.zusatzinfosbeigefuegtField;
            }
            set {
                this.zusatzinfosbeigefuegtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Angaben-erhaeltlich")]
        public string Angabenerhaeltlich {
            get {
                return this.angabenerhaeltlichField;
            }
            set {
                this.angabenerhaeltlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ergaenzdende-Erlaeuterungen")]
        public string ErgaenzdendeErlaeuterungen {
            get {
                return this.ergaenzdendeErlaeuterungenField;
            }
            set {
                this.ergaenzdendeErlaeuterungenField = value;
            }
        }
        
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
