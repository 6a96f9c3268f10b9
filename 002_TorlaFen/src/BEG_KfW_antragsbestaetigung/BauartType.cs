namespace BEG_KfW_antragsbestaetigung {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xsd2Code", "5.2.0.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.kfw.de/bestaetigungkreditantrag/external")]
    public enum BauartType {
        
        /// <remarks/>
        LEICHT,
    }
}
