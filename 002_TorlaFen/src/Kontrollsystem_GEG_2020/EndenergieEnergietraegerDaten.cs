namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class EndenergieEnergietraegerDaten {
        
        private Energietraegerenum energietraegerbezeichnungField;
        
        private decimal primaerenergiefaktorField;
        
        private decimal endenergiebedarfHeizungspezifischField;
        
        private decimal endenergiebedarfTrinkwarmwasserspezifischField;
        
        private decimal endenergiebedarfBeleuchtungspezifischField;
        
        private decimal endenergiebedarfLueftungspezifischField;
        
        private decimal endenergiebedarfKuehlungBefeuchtungspezifischField;
        
        private decimal endenergiebedarfEnergietraegerGesamtgebaeudespezifischField;
        
        /// <remarks/>
        public Energietraegerenum Energietraegerbezeichnung {
            get {
                return this.energietraegerbezeichnungField;
            }
            set {
                this.energietraegerbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        public decimal Primaerenergiefaktor {
            get {
                return this.primaerenergiefaktorField;
            }
            set {
                this.primaerenergiefaktorField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfHeizungspezifisch {
            get {
                return this.endenergiebedarfHeizungspezifischField;
            }
            set {
                this.endenergiebedarfHeizungspezifischField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfTrinkwarmwasserspezifisch {
            get {
                return this.endenergiebedarfTrinkwarmwasserspezifischField;
            }
            set {
                this.endenergiebedarfTrinkwarmwasserspezifischField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfBeleuchtungspezifisch {
            get {
                return this.endenergiebedarfBeleuchtungspezifischField;
            }
            set {
                this.endenergiebedarfBeleuchtungspezifischField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfLueftungspezifisch {
            get {
                return this.endenergiebedarfLueftungspezifischField;
            }
            set {
                this.endenergiebedarfLueftungspezifischField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfKuehlungBefeuchtungspezifisch {
            get {
                return this.endenergiebedarfKuehlungBefeuchtungspezifischField;
            }
            set {
                this.endenergiebedarfKuehlungBefeuchtungspezifischField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfEnergietraegerGesamtgebaeudespezifisch {
            get {
                return this.endenergiebedarfEnergietraegerGesamtgebaeudespezifischField;
            }
            set {
                this.endenergiebedarfEnergietraegerGesamtgebaeudespezifischField = value;
            }
        }
    }
}
