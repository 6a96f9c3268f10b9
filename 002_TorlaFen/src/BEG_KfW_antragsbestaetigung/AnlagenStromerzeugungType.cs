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
    public class AnlagenStromerzeugungType {

        private PhotovoltaikanlageType _photovoltaikanlage;

        private WindkraftanlageType _windkraftanlage;

        private KWKAnlageType _kwkanlage;

        private decimal _stromspeicherkapazitaet;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PhotovoltaikanlageType photovoltaikanlage {
            get {
                return _photovoltaikanlage;
            }
            set {
                _photovoltaikanlage = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WindkraftanlageType windkraftanlage {
            get {
                return _windkraftanlage;
            }
            set {
                _windkraftanlage = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public KWKAnlageType kwkanlage {
            get {
                return _kwkanlage;
            }
            set {
                _kwkanlage = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal stromspeicherkapazitaet {
            get {
                return _stromspeicherkapazitaet;
            }
            set {
                _stromspeicherkapazitaet = value;
            }
        }
    }
}
