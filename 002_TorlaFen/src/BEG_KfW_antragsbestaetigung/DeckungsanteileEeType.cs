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
    public class DeckungsanteileEeType {

        private decimal _solarthermie;

        private decimal _umweltwaerme;

        private decimal _fernwaerme;

        private decimal _verfeuerungfesterbiomasse;

        private decimal _verfeuerunggasfoermigebiomasse;

        private decimal _eigenerzeugungstrom;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal solarthermie {
            get {
                return _solarthermie;
            }
            set {
                _solarthermie = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal umweltwaerme {
            get {
                return _umweltwaerme;
            }
            set {
                _umweltwaerme = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal fernwaerme {
            get {
                return _fernwaerme;
            }
            set {
                _fernwaerme = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal verfeuerungfesterbiomasse {
            get {
                return _verfeuerungfesterbiomasse;
            }
            set {
                _verfeuerungfesterbiomasse = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal verfeuerunggasfoermigebiomasse {
            get {
                return _verfeuerunggasfoermigebiomasse;
            }
            set {
                _verfeuerunggasfoermigebiomasse = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal eigenerzeugungstrom {
            get {
                return _eigenerzeugungstrom;
            }
            set {
                _eigenerzeugungstrom = value;
            }
        }
    }
}
