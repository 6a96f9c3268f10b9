namespace BEG_KfW_antragsbestaetigung {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "5.2.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.kfw.de/bestaetigungkreditantrag/external")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.kfw.de/bestaetigungkreditantrag/external", IsNullable=false)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class antragsbestaetigung {

        private antragstellerAngabenType _antragstellerangaben;

        private InvestitionsobjektType _investitionsobjekt;

        private EffizienzhausniveauTyp _effizienzhausniveau;

        private basisAngabenType _basisangaben;

        private energieeffizienzAngabenType _energieeffizienzangaben;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public antragstellerAngabenType antragstellerangaben {
            get {
                return _antragstellerangaben;
            }
            set {
                _antragstellerangaben = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public InvestitionsobjektType investitionsobjekt {
            get {
                return _investitionsobjekt;
            }
            set {
                _investitionsobjekt = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EffizienzhausniveauTyp effizienzhausniveau {
            get {
                return _effizienzhausniveau;
            }
            set {
                _effizienzhausniveau = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public basisAngabenType basisangaben {
            get {
                return _basisangaben;
            }
            set {
                _basisangaben = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public energieeffizienzAngabenType energieeffizienzangaben {
            get {
                return _energieeffizienzangaben;
            }
            set {
                _energieeffizienzangaben = value;
            }
        }
    }
}
