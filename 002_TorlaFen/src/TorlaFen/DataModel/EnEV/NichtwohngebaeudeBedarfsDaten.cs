namespace TorlaFen.DataModel.EnEV {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem_Versionsstand_2016-06-30.xsd")]
    public partial class NichtwohngebaeudeBedarfsDaten {
        
        private int bruttovolumenField;
        
        private BauteilOpakDaten[] bauteilOpakField;
        
        private BauteilTransparentDaten[] bauteilTransparentField;
        
        private BauteilDachDaten[] bauteilDachField;
        
        private decimal waermebrueckenzuschlagField;
        
        private bool mittlereWaermedurchgangskoeffizientenField;
        
        private int transmissionswaermesenkenField;
        
        private Luftdichtheit18599enum luftdichtheitField;
        
        private ZonenDaten[] zoneField;
        
        private HeizungsanlageDaten[] heizsystemField;
        
        private int pufferspeicherNenninhaltField;
        
        private Heizkreisauslegungstemperaturenum auslegungstemperaturField;
        
        private bool heizsysteminnerhalbHuelleField;
        
        private TrinkwarmwasseranlageDaten[] warmwasserbereitungssystemField;
        
        private int trinkwarmwasserspeicherNenninhaltField;
        
        private bool trinkwarmwasserverteilungZirkulationField;
        
        private KaelteanlageDaten[] kaelteanlageField;
        
        private int deckungsanteilRLTKuehlungField;
        
        private int deckungsanteilDirekteRaumkuehlungField;
        
        private RLTAnlagenDaten[] rLTSystemField;
        
        private Automatisierungsgradenum automatisierungsgradField;
        
        private AutomatisierungsgradTechnischesGebaeudemanagementenum automatisierungsgradTechnischesGebaeudemanagementField;
        
        private int angerechneterlokalererneuerbarerStromField;
        
        private EndenergieEnergietraegerDaten[] energietraegerListeField;
        
        private decimal endenergiebedarfWaermeNGFField;
        
        private decimal endenergiebedarfStromNGFField;
        
        private decimal primaerenergiebedarfNGFField;
        
        private decimal primaerenergiebedarfHoechstwertNeubauField;
        
        private decimal primaerenergiebedarfHoechstwertBestandField;
        
        private bool einZonenModellField;
        
        private bool vereinfachteDatenaufnahmeField;
        
        private bool vereinfachungen185991DField;
        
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
        
        private bool sommerlicherWaermeschutzField;
        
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
        public bool mittlereWaermedurchgangskoeffizienten {
            get {
                return this.mittlereWaermedurchgangskoeffizientenField;
            }
            set {
                this.mittlereWaermedurchgangskoeffizientenField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("Zone")]
        public ZonenDaten[] Zone {
            get {
                return this.zoneField;
            }
            set {
                this.zoneField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("Kaelteanlage")]
        public KaelteanlageDaten[] Kaelteanlage {
            get {
                return this.kaelteanlageField;
            }
            set {
                this.kaelteanlageField = value;
            }
        }
        
        /// <remarks/>
        public int DeckungsanteilRLTKuehlung {
            get {
                return this.deckungsanteilRLTKuehlungField;
            }
            set {
                this.deckungsanteilRLTKuehlungField = value;
            }
        }
        
        /// <remarks/>
        public int DeckungsanteilDirekteRaumkuehlung {
            get {
                return this.deckungsanteilDirekteRaumkuehlungField;
            }
            set {
                this.deckungsanteilDirekteRaumkuehlungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RLTSystem")]
        public RLTAnlagenDaten[] RLTSystem {
            get {
                return this.rLTSystemField;
            }
            set {
                this.rLTSystemField = value;
            }
        }
        
        /// <remarks/>
        public Automatisierungsgradenum Automatisierungsgrad {
            get {
                return this.automatisierungsgradField;
            }
            set {
                this.automatisierungsgradField = value;
            }
        }
        
        /// <remarks/>
        public AutomatisierungsgradTechnischesGebaeudemanagementenum AutomatisierungsgradTechnischesGebaeudemanagement {
            get {
                return this.automatisierungsgradTechnischesGebaeudemanagementField;
            }
            set {
                this.automatisierungsgradTechnischesGebaeudemanagementField = value;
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
        [System.Xml.Serialization.XmlElementAttribute("EnergietraegerListe")]
        public EndenergieEnergietraegerDaten[] EnergietraegerListe {
            get {
                return this.energietraegerListeField;
            }
            set {
                this.energietraegerListeField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfWaermeNGF {
            get {
                return this.endenergiebedarfWaermeNGFField;
            }
            set {
                this.endenergiebedarfWaermeNGFField = value;
            }
        }
        
        /// <remarks/>
        public decimal EndenergiebedarfStromNGF {
            get {
                return this.endenergiebedarfStromNGFField;
            }
            set {
                this.endenergiebedarfStromNGFField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrimaerenergiebedarfNGF {
            get {
                return this.primaerenergiebedarfNGFField;
            }
            set {
                this.primaerenergiebedarfNGFField = value;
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
        public bool EinZonenModell {
            get {
                return this.einZonenModellField;
            }
            set {
                this.einZonenModellField = value;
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
        public bool Vereinfachungen185991D {
            get {
                return this.vereinfachungen185991DField;
            }
            set {
                this.vereinfachungen185991DField = value;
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
