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
    public class basisAngabenType {

        private BerechnungsArtType _berechnungsart;

        private BauartType _bauart;

        private GebaudetypType _gebauedetyp;

        private string _softwareprodukt;

        private decimal _gebaeudevolumen;

        private decimal _gebaeudenutzflaeche;

        private decimal _umfassungsflaeche;

        private decimal _fensterflaeche;

        private decimal _aussentuerflaeche;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BerechnungsArtType berechnungsart {
            get {
                return _berechnungsart;
            }
            set {
                _berechnungsart = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BauartType bauart {
            get {
                return _bauart;
            }
            set {
                _bauart = value;
            }
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GebaudetypType gebauedetyp {
            get {
                return _gebauedetyp;
            }
            set {
                _gebauedetyp = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string softwareprodukt {
            get {
                return _softwareprodukt;
            }
            set {
                _softwareprodukt = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal gebaeudevolumen {
            get {
                return _gebaeudevolumen;
            }
            set {
                _gebaeudevolumen = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal gebaeudenutzflaeche {
            get {
                return _gebaeudenutzflaeche;
            }
            set {
                _gebaeudenutzflaeche = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal umfassungsflaeche {
            get {
                return _umfassungsflaeche;
            }
            set {
                _umfassungsflaeche = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal fensterflaeche {
            get {
                return _fensterflaeche;
            }
            set {
                _fensterflaeche = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal aussentuerflaeche {
            get {
                return _aussentuerflaeche;
            }
            set {
                _aussentuerflaeche = value;
            }
        }
    }
}
