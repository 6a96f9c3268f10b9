namespace Kontrollsystem_GEG_2020 {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://energieausweis.dibt.de/schema/Kontrollsystem-GEG-2020_V1_0.xsd")]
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
        
        private decimal primaerenergiebedarfHoechstwertBestandField;
        
        private decimal[] itemsField;
        
        private ItemsChoiceType4[] itemsElementNameField;
        
        private bool einZonenModellField;
        
        private bool vereinfachteDatenaufnahmeField;
        
        private bool vereinfachungen185991DField;
        
        private ArtderNutzungerneuerbarenEnergieenum artderNutzungerneuerbarenEnergie1Field;
        
        private bool artderNutzungerneuerbarenEnergie1FieldSpecified;
        
        private int deckungsanteil1Field;
        
        private bool deckungsanteil1FieldSpecified;
        
        private int anteilderPflichterfuellung1Field;
        
        private bool anteilderPflichterfuellung1FieldSpecified;
        
        private ArtderNutzungerneuerbarenEnergieenum artderNutzungerneuerbarenEnergie2Field;
        
        private bool artderNutzungerneuerbarenEnergie2FieldSpecified;
        
        private int deckungsanteil2Field;
        
        private bool deckungsanteil2FieldSpecified;
        
        private int anteilderPflichterfuellung2Field;
        
        private bool anteilderPflichterfuellung2FieldSpecified;
        
        private bool verschaerftnachGEG45eingehaltenField;
        
        private bool verschaerftnachGEG45eingehaltenFieldSpecified;
        
        private object[] items1Field;
        
        private Items1ChoiceType2[] items1ElementNameField;
        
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
        public decimal PrimaerenergiebedarfHoechstwertBestand {
            get {
                return this.primaerenergiebedarfHoechstwertBestandField;
            }
            set {
                this.primaerenergiebedarfHoechstwertBestandField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EndenergiebedarfHoechstwertBestand", typeof(decimal))]
        [System.Xml.Serialization.XmlElementAttribute("EndenergiebedarfHoechstwertNeubau", typeof(decimal))]
        [System.Xml.Serialization.XmlElementAttribute("PrimaerenergiebedarfHoechstwertNeubau", typeof(decimal))]
        [System.Xml.Serialization.XmlElementAttribute("TreibhausgasemissionenHoechstwertBestand", typeof(decimal))]
        [System.Xml.Serialization.XmlElementAttribute("TreibhausgasemissionenHoechstwertNeubau", typeof(decimal))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public decimal[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType4[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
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
        public ArtderNutzungerneuerbarenEnergieenum ArtderNutzungerneuerbarenEnergie1 {
            get {
                return this.artderNutzungerneuerbarenEnergie1Field;
            }
            set {
                this.artderNutzungerneuerbarenEnergie1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ArtderNutzungerneuerbarenEnergie1Specified {
            get {
                return this.artderNutzungerneuerbarenEnergie1FieldSpecified;
            }
            set {
                this.artderNutzungerneuerbarenEnergie1FieldSpecified = value;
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
        public int AnteilderPflichterfuellung1 {
            get {
                return this.anteilderPflichterfuellung1Field;
            }
            set {
                this.anteilderPflichterfuellung1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnteilderPflichterfuellung1Specified {
            get {
                return this.anteilderPflichterfuellung1FieldSpecified;
            }
            set {
                this.anteilderPflichterfuellung1FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public ArtderNutzungerneuerbarenEnergieenum ArtderNutzungerneuerbarenEnergie2 {
            get {
                return this.artderNutzungerneuerbarenEnergie2Field;
            }
            set {
                this.artderNutzungerneuerbarenEnergie2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ArtderNutzungerneuerbarenEnergie2Specified {
            get {
                return this.artderNutzungerneuerbarenEnergie2FieldSpecified;
            }
            set {
                this.artderNutzungerneuerbarenEnergie2FieldSpecified = value;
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Deckungsanteil2Specified {
            get {
                return this.deckungsanteil2FieldSpecified;
            }
            set {
                this.deckungsanteil2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int AnteilderPflichterfuellung2 {
            get {
                return this.anteilderPflichterfuellung2Field;
            }
            set {
                this.anteilderPflichterfuellung2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnteilderPflichterfuellung2Specified {
            get {
                return this.anteilderPflichterfuellung2FieldSpecified;
            }
            set {
                this.anteilderPflichterfuellung2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool verschaerftnachGEG45eingehalten {
            get {
                return this.verschaerftnachGEG45eingehaltenField;
            }
            set {
                this.verschaerftnachGEG45eingehaltenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verschaerftnachGEG45eingehaltenSpecified {
            get {
                return this.verschaerftnachGEG45eingehaltenFieldSpecified;
            }
            set {
                this.verschaerftnachGEG45eingehaltenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AnforderungnachGEG19unterschritten", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("nichtverschaerftnachGEG34", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("verschaerftnachGEG34", typeof(int))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("Items1ElementName")]
        public object[] Items1 {
            get {
                return this.items1Field;
            }
            set {
                this.items1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Items1ElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Items1ChoiceType2[] Items1ElementName {
            get {
                return this.items1ElementNameField;
            }
            set {
                this.items1ElementNameField = value;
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
