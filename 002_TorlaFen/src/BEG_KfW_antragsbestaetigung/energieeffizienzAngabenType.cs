namespace BEG_KfW_antragsbestaetigung {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "5.2.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.kfw.de/bestaetigungkreditantrag/external")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class energieeffizienzAngabenType {

        private JahresPrimaerenergieBedarfType _jahresprimaerenergiebedarf;

        private TransmissionsWaermeverlustType _transmissionswaermeverlust;

        private WaermebrueckenansatzType _waermebrueckenansatz;

        private EinsparungType _einsparungen;

        private DeckungsanteileEeType _eedeckungsanteile;

        private SolarthermischeAnlageType _solarthermischeanlage;

        private AnlagenStromerzeugungType _anlagenstromerzeugung;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public JahresPrimaerenergieBedarfType jahresprimaerenergiebedarf {
            get {
                return _jahresprimaerenergiebedarf;
            }
            set {
                _jahresprimaerenergiebedarf = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransmissionsWaermeverlustType transmissionswaermeverlust {
            get {
                return _transmissionswaermeverlust;
            }
            set {
                _transmissionswaermeverlust = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WaermebrueckenansatzType waermebrueckenansatz {
            get {
                return _waermebrueckenansatz;
            }
            set {
                _waermebrueckenansatz = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EinsparungType einsparungen {
            get {
                return _einsparungen;
            }
            set {
                _einsparungen = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeckungsanteileEeType eedeckungsanteile {
            get {
                return _eedeckungsanteile;
            }
            set {
                _eedeckungsanteile = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SolarthermischeAnlageType solarthermischeanlage {
            get {
                return _solarthermischeanlage;
            }
            set {
                _solarthermischeanlage = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AnlagenStromerzeugungType anlagenstromerzeugung {
            get {
                return _anlagenstromerzeugung;
            }
            set {
                _anlagenstromerzeugung = value;
            }
        }
    }
}
