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
    public class SolarthermischeAnlageType {

        private TrinkwasserbereitungType _trinkwasserbereitung;

        private HeizungsunterstuetzungsType _heizungsunterstuetzung;

        private KollektorenType _kollektoren;

        private decimal _waermeabgabe;

        private HeizkreistemperaturType _heizkreistemperatur;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrinkwasserbereitungType trinkwasserbereitung {
            get {
                return _trinkwasserbereitung;
            }
            set {
                _trinkwasserbereitung = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HeizungsunterstuetzungsType heizungsunterstuetzung {
            get {
                return _heizungsunterstuetzung;
            }
            set {
                _heizungsunterstuetzung = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public KollektorenType kollektoren {
            get {
                return _kollektoren;
            }
            set {
                _kollektoren = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal waermeabgabe {
            get {
                return _waermeabgabe;
            }
            set {
                _waermeabgabe = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HeizkreistemperaturType heizkreistemperatur {
            get {
                return _heizkreistemperatur;
            }
            set {
                _heizkreistemperatur = value;
            }
        }
    }
}
