namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class ZonenDaten {
        
        private string zonenbezeichnungField;
        
        private Nutzungenum nutzungField;
        
        private string zonenbesonderheitenField;
        
        private int nettogrundflaecheZoneField;
        
        private decimal mittlerelichteRaumhoeheField;
        
        private Sonnenschutzenum[] sonnenschutzSystemField;
        
        private Lampenartenum[] beleuchtungsSystemField;
        
        private Beleuchtungsartenum beleuchtungsVerteilungField;
        
        private bool praesenzkontrolleKunstlichtField;
        
        private bool tageslichtabhaengigeKontrollsystemeField;
        
        private int endenergiebedarfHeizungField;
        
        private int endenergiebedarfKuehlungField;
        
        private int endenergiebedarfBefeuchtungField;
        
        private int endenergiebedarfTrinkwarmwasserField;
        
        private int endenergiebedarfBeleuchtungField;
        
        private int endenergiebedarfLufttransportField;
        
        private int endenergiebedarfHilfsenergieField;
        
        /// <remarks/>
        public string Zonenbezeichnung {
            get {
                return this.zonenbezeichnungField;
            }
            set {
                this.zonenbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        public Nutzungenum Nutzung {
            get {
                return this.nutzungField;
            }
            set {
                this.nutzungField = value;
            }
        }
        
        /// <remarks/>
        public string Zonenbesonderheiten {
            get {
                return this.zonenbesonderheitenField;
            }
            set {
                this.zonenbesonderheitenField = value;
            }
        }
        
        /// <remarks/>
        public int NettogrundflaecheZone {
            get {
                return this.nettogrundflaecheZoneField;
            }
            set {
                this.nettogrundflaecheZoneField = value;
            }
        }
        
        /// <remarks/>
        public decimal mittlerelichteRaumhoehe {
            get {
                return this.mittlerelichteRaumhoeheField;
            }
            set {
                this.mittlerelichteRaumhoeheField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SonnenschutzSystem")]
        public Sonnenschutzenum[] SonnenschutzSystem {
            get {
                return this.sonnenschutzSystemField;
            }
            set {
                this.sonnenschutzSystemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BeleuchtungsSystem")]
        public Lampenartenum[] BeleuchtungsSystem {
            get {
                return this.beleuchtungsSystemField;
            }
            set {
                this.beleuchtungsSystemField = value;
            }
        }
        
        /// <remarks/>
        public Beleuchtungsartenum BeleuchtungsVerteilung {
            get {
                return this.beleuchtungsVerteilungField;
            }
            set {
                this.beleuchtungsVerteilungField = value;
            }
        }
        
        /// <remarks/>
        public bool PraesenzkontrolleKunstlicht {
            get {
                return this.praesenzkontrolleKunstlichtField;
            }
            set {
                this.praesenzkontrolleKunstlichtField = value;
            }
        }
        
        /// <remarks/>
        public bool TageslichtabhaengigeKontrollsysteme {
            get {
                return this.tageslichtabhaengigeKontrollsystemeField;
            }
            set {
                this.tageslichtabhaengigeKontrollsystemeField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfHeizung {
            get {
                return this.endenergiebedarfHeizungField;
            }
            set {
                this.endenergiebedarfHeizungField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfKuehlung {
            get {
                return this.endenergiebedarfKuehlungField;
            }
            set {
                this.endenergiebedarfKuehlungField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfBefeuchtung {
            get {
                return this.endenergiebedarfBefeuchtungField;
            }
            set {
                this.endenergiebedarfBefeuchtungField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfTrinkwarmwasser {
            get {
                return this.endenergiebedarfTrinkwarmwasserField;
            }
            set {
                this.endenergiebedarfTrinkwarmwasserField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfBeleuchtung {
            get {
                return this.endenergiebedarfBeleuchtungField;
            }
            set {
                this.endenergiebedarfBeleuchtungField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfLufttransport {
            get {
                return this.endenergiebedarfLufttransportField;
            }
            set {
                this.endenergiebedarfLufttransportField = value;
            }
        }
        
        /// <remarks/>
        public int EndenergiebedarfHilfsenergie {
            get {
                return this.endenergiebedarfHilfsenergieField;
            }
            set {
                this.endenergiebedarfHilfsenergieField = value;
            }
        }
    }
}
