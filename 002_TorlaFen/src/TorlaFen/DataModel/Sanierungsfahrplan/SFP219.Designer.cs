namespace TorlaFen.DataModel.Sanierungsfahrplan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("iSFP-Projekt", Namespace="", IsNullable=false)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TiSFPProjekt {
        
        private string software_nameField;
        
        private string software_versionField;
        
        private string bafa_berater_nrField;
        
        private string bafa_vorgangs_nrField;
        
        private TEnEVVerfahren enev_verfahrenField;
        
        private System.DateTime cO2_DatumField;
        
        private TEigentuemer eigentuemerField;
        
        private TEnergieberater energieberaterField;
        
        private System.DateTime ausstelldatumField;
        
        private string anschreibenField;
        
        private string grussformelField;
        
        private TObjekt objektField;
        
        private TAnforderungen enev_anforderungField;
        
        private TAnforderungen kfw_anforderungField;
        
        private TBilanzKennwerteIst bilanzField;
        
        private TSFPKennwerteIst kennwerte_sfpField;
        
        private TEnergietraegerHeuteZukunft energietraegerField;
        
        private bool mitWirtschaftlichkeitField;
        
        private TWirtschaftlichkeit wirtschaftlichkeitField;
        
        private TMassnahmenpaket[] massnahmenpaketeField;
        
        private string architekt_grundField;
        
        private string statiker_grundField;
        
        private string schornsteinfeger_grundField;
        
        private string holzschutzgutachter_grundField;
        
        private string haustechnikplaner_grundField;
        
        private string sonstPlanerSachVerstField;
        
        private TSFPTexteNutzereinfluss nutzereinflussField;
        
        private string nutzungsempfehlungField;
        
        private string schritteField;
        
        private TTechDoku techDokuField;
        
        private TTexte texteField;
        
        private TSfpFotosGrafiken fotosField;
        
        private System.DateTime xSDVersionField;
        
        private bool xSDVersionFieldSpecified;
        
        private string gUIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string software_name {
            get {
                return this.software_nameField;
            }
            set {
                this.software_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string software_version {
            get {
                return this.software_versionField;
            }
            set {
                this.software_versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bafa_berater_nr {
            get {
                return this.bafa_berater_nrField;
            }
            set {
                this.bafa_berater_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bafa_vorgangs_nr {
            get {
                return this.bafa_vorgangs_nrField;
            }
            set {
                this.bafa_vorgangs_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEnEVVerfahren enev_verfahren {
            get {
                return this.enev_verfahrenField;
            }
            set {
                this.enev_verfahrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime CO2_Datum {
            get {
                return this.cO2_DatumField;
            }
            set {
                this.cO2_DatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEigentuemer eigentuemer {
            get {
                return this.eigentuemerField;
            }
            set {
                this.eigentuemerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEnergieberater energieberater {
            get {
                return this.energieberaterField;
            }
            set {
                this.energieberaterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime ausstelldatum {
            get {
                return this.ausstelldatumField;
            }
            set {
                this.ausstelldatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string anschreiben {
            get {
                return this.anschreibenField;
            }
            set {
                this.anschreibenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string grussformel {
            get {
                return this.grussformelField;
            }
            set {
                this.grussformelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TObjekt objekt {
            get {
                return this.objektField;
            }
            set {
                this.objektField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TAnforderungen enev_anforderung {
            get {
                return this.enev_anforderungField;
            }
            set {
                this.enev_anforderungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TAnforderungen kfw_anforderung {
            get {
                return this.kfw_anforderungField;
            }
            set {
                this.kfw_anforderungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerteIst bilanz {
            get {
                return this.bilanzField;
            }
            set {
                this.bilanzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPKennwerteIst kennwerte_sfp {
            get {
                return this.kennwerte_sfpField;
            }
            set {
                this.kennwerte_sfpField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEnergietraegerHeuteZukunft energietraeger {
            get {
                return this.energietraegerField;
            }
            set {
                this.energietraegerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool mitWirtschaftlichkeit {
            get {
                return this.mitWirtschaftlichkeitField;
            }
            set {
                this.mitWirtschaftlichkeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TWirtschaftlichkeit wirtschaftlichkeit {
            get {
                return this.wirtschaftlichkeitField;
            }
            set {
                this.wirtschaftlichkeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public TMassnahmenpaket[] massnahmenpakete {
            get {
                return this.massnahmenpaketeField;
            }
            set {
                this.massnahmenpaketeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string architekt_grund {
            get {
                return this.architekt_grundField;
            }
            set {
                this.architekt_grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string statiker_grund {
            get {
                return this.statiker_grundField;
            }
            set {
                this.statiker_grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string schornsteinfeger_grund {
            get {
                return this.schornsteinfeger_grundField;
            }
            set {
                this.schornsteinfeger_grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string holzschutzgutachter_grund {
            get {
                return this.holzschutzgutachter_grundField;
            }
            set {
                this.holzschutzgutachter_grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string haustechnikplaner_grund {
            get {
                return this.haustechnikplaner_grundField;
            }
            set {
                this.haustechnikplaner_grundField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sonstPlanerSachVerst {
            get {
                return this.sonstPlanerSachVerstField;
            }
            set {
                this.sonstPlanerSachVerstField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPTexteNutzereinfluss nutzereinfluss {
            get {
                return this.nutzereinflussField;
            }
            set {
                this.nutzereinflussField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nutzungsempfehlung {
            get {
                return this.nutzungsempfehlungField;
            }
            set {
                this.nutzungsempfehlungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string schritte {
            get {
                return this.schritteField;
            }
            set {
                this.schritteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TTechDoku techDoku {
            get {
                return this.techDokuField;
            }
            set {
                this.techDokuField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TTexte texte {
            get {
                return this.texteField;
            }
            set {
                this.texteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSfpFotosGrafiken fotos {
            get {
                return this.fotosField;
            }
            set {
                this.fotosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime XSDVersion {
            get {
                return this.xSDVersionField;
            }
            set {
                this.xSDVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XSDVersionSpecified {
            get {
                return this.xSDVersionFieldSpecified;
            }
            set {
                this.xSDVersionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TMassnahmenpaket {
        
        private TBilanzKennwerte bilanzField;
        
        private TSFPKennwerteMP kennwerte_sfpField;
        
        private string[] das_bringt_esField;

        private string anlassField;

        private string anlassFahrplanField;
        
        private TWirtschaftlichkeitMP wirtschaftlichkeitField;
        
        private bool heizung_optimierung_verwendenField;
        
        private string[] heizung_optimierung_ausfuehrungField;

        private TSanierungskomponente[] sanierungskomponentenField;
        
        private string gUIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TBilanzKennwerte bilanz {
            get {
                return this.bilanzField;
            }
            set {
                this.bilanzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPKennwerteMP kennwerte_sfp {
            get {
                return this.kennwerte_sfpField;
            }
            set {
                this.kennwerte_sfpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] das_bringt_es {
            get {
                return this.das_bringt_esField;
            }
            set {
                this.das_bringt_esField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string anlass {
            get {
                return this.anlassField;
            }
            set {
                this.anlassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string anlassFahrplan {
            get {
                return this.anlassFahrplanField;
            }
            set {
                this.anlassFahrplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TWirtschaftlichkeitMP wirtschaftlichkeit {
            get {
                return this.wirtschaftlichkeitField;
            }
            set {
                this.wirtschaftlichkeitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool heizung_optimierung_verwenden {
            get {
                return this.heizung_optimierung_verwendenField;
            }
            set {
                this.heizung_optimierung_verwendenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] heizung_optimierung_ausfuehrung {
            get {
                return this.heizung_optimierung_ausfuehrungField;
            }
            set {
                this.heizung_optimierung_ausfuehrungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public TSanierungskomponente[] sanierungskomponenten {
            get {
                return this.sanierungskomponentenField;
            }
            set {
                this.sanierungskomponentenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TObjekt {
        
        private string baujahrField;
        
        private string baujahr_ergaenzungField;
        
        private float a_wohnflaecheField;
        
        private string gebaeudetypField;
        
        private string kellerField;
        
        private string dachField;
        
        private string[] sanierungField;
        
        private string[] regenerativ_nutzungField;
        
        private string lageField;
        
        private string bauweiseField;
        
        private string zustand2Field;
        
        private string dachformField;
        
        private string strasseHnrField;
        
        private string ortField;
        
        private string pLZField;
        
        private string gUIDField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string baujahr {
            get {
                return this.baujahrField;
            }
            set {
                this.baujahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baujahr_ergaenzung {
            get {
                return this.baujahr_ergaenzungField;
            }
            set {
                this.baujahr_ergaenzungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float A_wohnflaeche {
            get {
                return this.a_wohnflaecheField;
            }
            set {
                this.a_wohnflaecheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gebaeudetyp {
            get {
                return this.gebaeudetypField;
            }
            set {
                this.gebaeudetypField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keller {
            get {
                return this.kellerField;
            }
            set {
                this.kellerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dach {
            get {
                return this.dachField;
            }
            set {
                this.dachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] sanierung {
            get {
                return this.sanierungField;
            }
            set {
                this.sanierungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] regenerativ_nutzung {
            get {
                return this.regenerativ_nutzungField;
            }
            set {
                this.regenerativ_nutzungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lage {
            get {
                return this.lageField;
            }
            set {
                this.lageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bauweise {
            get {
                return this.bauweiseField;
            }
            set {
                this.bauweiseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zustand2 {
            get {
                return this.zustand2Field;
            }
            set {
                this.zustand2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dachform {
            get {
                return this.dachformField;
            }
            set {
                this.dachformField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StrasseHnr {
            get {
                return this.strasseHnrField;
            }
            set {
                this.strasseHnrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLZ {
            get {
                return this.pLZField;
            }
            set {
                this.pLZField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TPoint")]
    public partial class TPunkt {
        
        private string xField;
        
        private string yField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TSanierungskomponente {
        
        private TSanierungsKomponentenArt artField;
        
        private string nameField;

        private string[] ausfuehrungField;

        private string kurzbeschreibungField;
        
        private string so_geht_esField;

        private string zu_beachtenField;

        private TSFPImageBeschreibung[] prinzipskizzenField;

        private string gUIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSanierungsKomponentenArt art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public string[] ausfuehrung {
            get {
                return this.ausfuehrungField;
            }
            set {
                this.ausfuehrungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string kurzbeschreibung {
            get {
                return this.kurzbeschreibungField;
            }
            set {
                this.kurzbeschreibungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string so_geht_es {
            get {
                return this.so_geht_esField;
            }
            set {
                this.so_geht_esField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zu_beachten {
            get {
                return this.zu_beachtenField;
            }
            set {
                this.zu_beachtenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public TSFPImageBeschreibung[] prinzipskizzen {
            get {
                return this.prinzipskizzenField;
            }
            set {
                this.prinzipskizzenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TSfpFotosGrafiken {
        
        private TSFPImageQuelle titelField;
        
        private TSFPImageBeschreibung fotoHeute1Field;
        
        private TSFPImageBeschreibung fotoHeute2Field;
        
        private TSFPImageBeschreibung fotoHeute3Field;
        
        private TSFPImageBeschreibung fotoHeute4Field;
        
        private TSFPImageBeschreibung fotoHeute5Field;
        
        private TSFPImageQuelle gebaeudefoto_zustandField;
        
        private TSFPImageQuelle gebaeudefoto_fahrplanField;
        
        private TSFPImageBeschreibung ansichten1Field;
        
        private TSFPImageBeschreibung ansichten2Field;
        
        private TSFPImageBeschreibung ansichten3Field;
        
        private TSFPImageBeschreibung ansichten4Field;
        
        private string gUIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageQuelle titel {
            get {
                return this.titelField;
            }
            set {
                this.titelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung fotoHeute1 {
            get {
                return this.fotoHeute1Field;
            }
            set {
                this.fotoHeute1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung fotoHeute2 {
            get {
                return this.fotoHeute2Field;
            }
            set {
                this.fotoHeute2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung fotoHeute3 {
            get {
                return this.fotoHeute3Field;
            }
            set {
                this.fotoHeute3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung fotoHeute4 {
            get {
                return this.fotoHeute4Field;
            }
            set {
                this.fotoHeute4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung fotoHeute5 {
            get {
                return this.fotoHeute5Field;
            }
            set {
                this.fotoHeute5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageQuelle gebaeudefoto_zustand {
            get {
                return this.gebaeudefoto_zustandField;
            }
            set {
                this.gebaeudefoto_zustandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageQuelle gebaeudefoto_fahrplan {
            get {
                return this.gebaeudefoto_fahrplanField;
            }
            set {
                this.gebaeudefoto_fahrplanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung ansichten1 {
            get {
                return this.ansichten1Field;
            }
            set {
                this.ansichten1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung ansichten2 {
            get {
                return this.ansichten2Field;
            }
            set {
                this.ansichten2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung ansichten3 {
            get {
                return this.ansichten3Field;
            }
            set {
                this.ansichten3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TSFPImageBeschreibung ansichten4 {
            get {
                return this.ansichten4Field;
            }
            set {
                this.ansichten4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class TSFPImage {
        
        private byte[] streamField;
        
        private TEveRect visibleAreaField;

        private string gUIDField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")]
        public byte[] stream {
            get {
                return this.streamField;
            }
            set {
                this.streamField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TEveRect visibleArea {
            get {
                return this.visibleAreaField;
            }
            set {
                this.visibleAreaField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
    }
}
