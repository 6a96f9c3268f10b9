namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class WohngebaeudeBedarfsDaten18599 {
        
        private WohngebaeudeAnbaugradenum wohngebaeudeAnbaugradField;
        
        private int bruttovolumenField;
        
        private decimal durchschnittlicheGeschosshoeheField;
        
        private BauteilOpakDaten[] bauteilOpakField;
        
        private BauteilTransparentDaten[] bauteilTransparentField;
        
        private BauteilDachDaten[] bauteilDachField;
        
        private decimal waermebrueckenzuschlagField;
        
        private int transmissionswaermesenkenField;
        
        private Luftdichtheit18599enum luftdichtheitField;
        
        private int lueftungswaermesenkenField;
        
        private int waermequellendurchsolareEinstrahlungField;
        
        private int interneWaermequellenField;
        
        private HeizungsanlageDaten[] heizsystemField;
        
        private int pufferspeicherNenninhaltField;
        
        private Heizkreisauslegungstemperaturenum auslegungstemperaturField;
        
        private bool heizsysteminnerhalbHuelleField;
        
        private TrinkwarmwasseranlageDaten[] warmwasserbereitungssystemField;
        
        private int trinkwarmwasserspeicherNenninhaltField;
        
        private bool trinkwarmwasserverteilungZirkulationField;
        
        private bool vereinfachteDatenaufnahmeField;
        
        private decimal spezifischerTransmissionswaermetransferkoeffizientIstField;
        
        private decimal spezifischerTransmissionswaermetransferkoeffizientHoeField;
        
        private int angerechneterlokalererneuerbarerStromField;
        
        private decimal endenergiebedarfWaermeANField;
        
        private decimal endenergiebedarfHilfsenergieANField;
        
        private decimal primaerenergiebedarfANField;
        
        private decimal primaerenergiebedarfHoechstwertNeubauField;
        
        private decimal primaerenergiebedarfHoechstwertBestandField;
        
        private bool primaerenergiebedarfHoechstwertBestandFieldSpecified;
        
        private Energieeffizienzklasseenum energieeffizienzklasseField;
        
        private string eEWaermeGNutzung1Field;
        
        private int deckungsanteil1Field;
        
        private bool deckungsanteil1FieldSpecified;
        
        private string eEWaermeGNutzung2Field;
        
        private int deckungsanteil2Field;
        
        private string eEWaermeGNutzung3Field;
        
        private int deckungsanteil3Field;
        
        private bool verschaerftnachEEWaermeG712eingehaltenField;
        
        private int verschaerftnachEEWaermeG8Field;
        
        private decimal primaerenergiebedarfHoechstwertverschaerftField;
        
        private decimal spezifischerTransmissionswaermetransferkoeffizientverschaerftField;
        
        private bool sommerlicherWaermeschutzField;
        
        /// <remarks/>
        public WohngebaeudeAnbaugradenum WohngebaeudeAnbaugrad {
            get {
                return this.wohngebaeudeAnbaugradField;
            }
            set {
                this.wohngebaeudeAnbaugradField = value;
            }
        }
        
        /// <remarks/>
        public int Bruttovolumen {
            get {
                return this.bruttovolumenField;
            }
            set {
                this.bruttovolumenField = value;
            }
        }
        
        /// <remarks/>
        public decimal durchschnittlicheGeschosshoehe {
            get {
                return this.durchschnittlicheGeschosshoeheField;
            }
            set {
                this.durchschnittlicheGeschosshoeheField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BauteilOpak")]
        public BauteilOpakDaten[] BauteilOpak {
            get {
                return this.bauteilOpakField;
            }
            set {
                this.bauteilOpakField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BauteilTransparent")]
        public BauteilTransparentDaten[] BauteilTransparent {
            get {
                return this.bauteilTransparentField;
            }
            set {
                this.bauteilTransparentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BauteilDach")]
        public BauteilDachDaten[] BauteilDach {
            get {
                return this.bauteilDachField;
            }
            set {
                this.bauteilDachField = value;
            }
        }
        
        /// <remarks/>
        public decimal Waermebrueckenzuschlag {
            get {
                return this.waermebrueckenzuschlagField;
            }
            set {
                this.waermebrueckenzuschlagField = value;
            }
        }
        
        /// <remarks/>
        public int Transmissionswaermesenken {
            get {
                return this.transmissionswaermesenkenField;
            }
            set {
                this.transmissionswaermesenkenField = value;
            }
        }
        
        /// <remarks/>
        public Luftdichtheit18599enum Luftdichtheit {
            get {
                return this.luftdichtheitField;
            }
            set {
                this.luftdichtheitField = value;
            }
        }
        
        /// <remarks/>
        public int Lueftungswaermesenken {
            get {
                return this.lueftungswaermesenkenField;
            }
            set {
                this.lueftungswaermesenkenField = value;
            }
        }
        
        /// <remarks/>
        public int WaermequellendurchsolareEinstrahlung {
            get {
                return this.waermequellendurchsolareEinstrahlungField;
            }
            set {
                this.waermequellendurchsolareEinstrahlungField = value;
            }
        }
        
        /// <remarks/>
        public int InterneWaermequellen {
            get {
                return this.interneWaermequellenField;
            }
            set {
                this.interneWaermequellenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Heizsystem")]
        public HeizungsanlageDaten[] Heizsystem {
            get {
                return this.heizsystemField;
            }
            set {
                this.heizsystemField = value;
            }
        }
        
        /// <remarks/>
        public int PufferspeicherNenninhalt {
            get {
                return this.pufferspeicherNenninhaltField;
            }
            set {
                this.pufferspeicherNenninhaltField = value;
            }
        }
        
        /// <remarks/>
        public Heizkreisauslegungstemperaturenum Auslegungstemperatur {
            get {
                return this.auslegungstemperaturField;
            }
            set {
                this.auslegungstemperaturField = value;
            }
        }
        
        /// <remarks/>
        public bool HeizsysteminnerhalbHuelle {
            get {
                return this.heizsysteminnerhalbHuelleField;
            }
            set {
                this.heizsysteminnerhalbHuelleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Warmwasserbereitungssystem")]
        public TrinkwarmwasseranlageDaten[] Warmwasserbereitungssystem {
            get {
                return this.warmwasserbereitungssystemField;
            }
            set {
                this.warmwasserbereitungssystemField = value;
            }
        }
        
        /// <remarks/>
        public int TrinkwarmwasserspeicherNenninhalt {
            get {
                return this.trinkwarmwasserspeicherNenninhaltField;
            }
            set {
                this.trinkwarmwasserspeicherNenninhaltField = value;
            }
        }
        
        /// <remarks/>
        public bool TrinkwarmwasserverteilungZirkulation {
            get {
                return this.trinkwarmwasserverteilungZirkulationField;
            }
            set {
                this.trinkwarmwasserverteilungZirkulationField = value;
            }
        }
        
        /// <remarks/>
        public bool VereinfachteDatenaufnahme {
            get {
                return this.vereinfachteDatenaufnahmeField;
            }
            set {
                this.vereinfachteDatenaufnahmeField = value;
            }
        }
        
        /// <remarks/>
        public decimal spezifischerTransmissionswaermetransferkoeffizientIst {
            get {
                return this.spezifischerTransmissionswaermetransferkoeffizientIstField;
            }
            set {
                this.spezifischerTransmissionswaermetransferkoeffizientIstField = value;
            }
        }
        
        /// <remarks/>
        public decimal spezifischerTransmissionswaermetransferkoeffizientHoe {
            get {
                return this.spezifischerTransmissionswaermetransferkoeffizientHoeField;
            }
            set {
                this.spezifischerTransmissionswaermetransferkoeffizientHoeField = value;
            }
        }
        
        /// <remarks/>
        public int angerechneterlokalererneuerbarerStrom {
            get {
                return this.angerechneterlokalererneuerbarerStromField;
            }
            set {
                this.angerechneterlokalererneuerbarerStromField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfWaermeAN {
            get {
                return this.endenergiebedarfWaermeANField;
            }
            set {
                this.endenergiebedarfWaermeANField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfHilfsenergieAN {
            get {
                return this.endenergiebedarfHilfsenergieANField;
            }
            set {
                this.endenergiebedarfHilfsenergieANField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfAN {
            get {
                return this.primaerenergiebedarfANField;
            }
            set {
                this.primaerenergiebedarfANField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfHoechstwertNeubau {
            get {
                return this.primaerenergiebedarfHoechstwertNeubauField;
            }
            set {
                this.primaerenergiebedarfHoechstwertNeubauField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfHoechstwertBestand {
            get {
                return this.primaerenergiebedarfHoechstwertBestandField;
            }
            set {
                this.primaerenergiebedarfHoechstwertBestandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrimaerenergiebedarfHoechstwertBestandSpecified {
            get {
                return this.primaerenergiebedarfHoechstwertBestandFieldSpecified;
            }
            set {
                this.primaerenergiebedarfHoechstwertBestandFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public Energieeffizienzklasseenum Energieeffizienzklasse {
            get {
                return this.energieeffizienzklasseField;
            }
            set {
                this.energieeffizienzklasseField = value;
            }
        }
        
        /// <remarks/>
        public string EEWaermeGNutzung1 {
            get {
                return this.eEWaermeGNutzung1Field;
            }
            set {
                this.eEWaermeGNutzung1Field = value;
            }
        }
        
        /// <remarks/>
        public int Deckungsanteil1 {
            get {
                return this.deckungsanteil1Field;
            }
            set {
                this.deckungsanteil1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Deckungsanteil1Specified {
            get {
                return this.deckungsanteil1FieldSpecified;
            }
            set {
                this.deckungsanteil1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string EEWaermeGNutzung2 {
            get {
                return this.eEWaermeGNutzung2Field;
            }
            set {
                this.eEWaermeGNutzung2Field = value;
            }
        }
        
        /// <remarks/>
        public int Deckungsanteil2 {
            get {
                return this.deckungsanteil2Field;
            }
            set {
                this.deckungsanteil2Field = value;
            }
        }
        
        /// <remarks/>
        public string EEWaermeGNutzung3 {
            get {
                return this.eEWaermeGNutzung3Field;
            }
            set {
                this.eEWaermeGNutzung3Field = value;
            }
        }
        
        /// <remarks/>
        public int Deckungsanteil3 {
            get {
                return this.deckungsanteil3Field;
            }
            set {
                this.deckungsanteil3Field = value;
            }
        }
        
        /// <remarks/>
        public bool verschaerftnachEEWaermeG712eingehalten {
            get {
                return this.verschaerftnachEEWaermeG712eingehaltenField;
            }
            set {
                this.verschaerftnachEEWaermeG712eingehaltenField = value;
            }
        }
        
        /// <remarks/>
        public int verschaerftnachEEWaermeG8 {
            get {
                return this.verschaerftnachEEWaermeG8Field;
            }
            set {
                this.verschaerftnachEEWaermeG8Field = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfHoechstwertverschaerft {
            get {
                return this.primaerenergiebedarfHoechstwertverschaerftField;
            }
            set {
                this.primaerenergiebedarfHoechstwertverschaerftField = value;
            }
        }
        
        /// <remarks/>
        public decimal spezifischerTransmissionswaermetransferkoeffizientverschaerft {
            get {
                return this.spezifischerTransmissionswaermetransferkoeffizientverschaerftField;
            }
            set {
                this.spezifischerTransmissionswaermetransferkoeffizientverschaerftField = value;
            }
        }
        
        /// <remarks/>
        public bool SommerlicherWaermeschutz {
            get {
                return this.sommerlicherWaermeschutzField;
            }
            set {
                this.sommerlicherWaermeschutzField = value;
            }
        }
    }
}
