namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
    public partial class NWGAushangDaten {
        
        private decimal nutzenergiebedarfHeizungDiagrammField;
        
        private decimal nutzenergiebedarfTrinkwarmwasserDiagrammField;
        
        private decimal nutzenergiebedarfKuehlungBefeuchtungDiagrammField;
        
        private decimal nutzenergiebedarfBeleuchtungDiagrammField;
        
        private decimal nutzenergiebedarfLueftungDiagrammField;
        
        private decimal endenergiebedarfHeizungDiagrammField;
        
        private decimal endenergiebedarfTrinkwarmwasserDiagrammField;
        
        private decimal endenergiebedarfKuehlungBefeuchtungDiagrammField;
        
        private decimal endenergiebedarfBeleuchtungDiagrammField;
        
        private decimal endenergiebedarfLueftungDiagrammField;
        
        private decimal primaerenergiebedarfHeizungDiagrammField;
        
        private decimal primaerenergiebedarfTrinkwarmwasserDiagrammField;
        
        private decimal primaerenergiebedarfKuehlungBefeuchtungDiagrammField;
        
        private decimal primaerenergiebedarfBeleuchtungDiagrammField;
        
        private decimal primaerenergiebedarfLueftungDiagrammField;
        
        /// <remarks/>
        public decimal NutzenergiebedarfHeizungDiagramm {
            get {
                return this.nutzenergiebedarfHeizungDiagrammField;
            }
            set {
                this.nutzenergiebedarfHeizungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal NutzenergiebedarfTrinkwarmwasserDiagramm {
            get {
                return this.nutzenergiebedarfTrinkwarmwasserDiagrammField;
            }
            set {
                this.nutzenergiebedarfTrinkwarmwasserDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal NutzenergiebedarfKuehlungBefeuchtungDiagramm {
            get {
                return this.nutzenergiebedarfKuehlungBefeuchtungDiagrammField;
            }
            set {
                this.nutzenergiebedarfKuehlungBefeuchtungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal NutzenergiebedarfBeleuchtungDiagramm {
            get {
                return this.nutzenergiebedarfBeleuchtungDiagrammField;
            }
            set {
                this.nutzenergiebedarfBeleuchtungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal NutzenergiebedarfLueftungDiagramm {
            get {
                return this.nutzenergiebedarfLueftungDiagrammField;
            }
            set {
                this.nutzenergiebedarfLueftungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfHeizungDiagramm {
            get {
                return this.endenergiebedarfHeizungDiagrammField;
            }
            set {
                this.endenergiebedarfHeizungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfTrinkwarmwasserDiagramm {
            get {
                return this.endenergiebedarfTrinkwarmwasserDiagrammField;
            }
            set {
                this.endenergiebedarfTrinkwarmwasserDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfKuehlungBefeuchtungDiagramm {
            get {
                return this.endenergiebedarfKuehlungBefeuchtungDiagrammField;
            }
            set {
                this.endenergiebedarfKuehlungBefeuchtungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfBeleuchtungDiagramm {
            get {
                return this.endenergiebedarfBeleuchtungDiagrammField;
            }
            set {
                this.endenergiebedarfBeleuchtungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfLueftungDiagramm {
            get {
                return this.endenergiebedarfLueftungDiagrammField;
            }
            set {
                this.endenergiebedarfLueftungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfHeizungDiagramm {
            get {
                return this.primaerenergiebedarfHeizungDiagrammField;
            }
            set {
                this.primaerenergiebedarfHeizungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfTrinkwarmwasserDiagramm {
            get {
                return this.primaerenergiebedarfTrinkwarmwasserDiagrammField;
            }
            set {
                this.primaerenergiebedarfTrinkwarmwasserDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfKuehlungBefeuchtungDiagramm {
            get {
                return this.primaerenergiebedarfKuehlungBefeuchtungDiagrammField;
            }
            set {
                this.primaerenergiebedarfKuehlungBefeuchtungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfBeleuchtungDiagramm {
            get {
                return this.primaerenergiebedarfBeleuchtungDiagrammField;
            }
            set {
                this.primaerenergiebedarfBeleuchtungDiagrammField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfLueftungDiagramm {
            get {
                return this.primaerenergiebedarfLueftungDiagrammField;
            }
            set {
                this.primaerenergiebedarfLueftungDiagrammField = value;
            }
        }
    }
}
