/*
 * Maps a configuration XML document onto objects for XmlSerializer: FF912Config is the root
 * element, holding two attributes and three child elements, and each child is a class whose
 * settings are XML attributes. Every class keeps its XML mapping on public double-underscore
 * fields, because XmlSerializer only reads and writes public members. It exposes plain properties
 * marked XmlIgnore, so the same data is not mapped twice. All values are kept as strings apart
 * from the checksum bytes, so no parsing or range checking happens here. The root's child getters
 * create missing children on demand, and each child constructor sets every attribute to an empty
 * string.
 */
namespace ZenbeFen.SDKModule.FF912Control.Configuration.XmlMapping
{
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Xml;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Root element of the configuration file, and the type ReadConfigfile deserializes into.
    /// Serializable covers runtime serialization only; the XML shape comes entirely from the Xml
    /// attributes on the fields below.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="FF912Config", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents", IsNullable=false)]
    public class FF912Config
    {
        /// <summary>
        /// Holds the document's version attribute exactly as text, and nothing in these classes
        /// compares or checks it. A null value makes XmlSerializer leave the attribute out when
        /// writing.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="version", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __version;
        
        /// <summary>
        /// With DataType hexBinary, XmlSerializer converts the attribute text to bytes at two hex
        /// digits per byte, so "0AFF" reads as {0x0A, 0xFF} and is written back as the same digits.
        /// Non-hex characters in the attribute make deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="md5checksum", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="hexBinary", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte[] __md5checksum;
        
        /// <summary>
        /// Child element bound to ConfigParams. Because IsNullable is false, a null field is simply
        /// left out on write rather than written as a nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ConfigParams), ElementName="ConfigParams", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ConfigParams __ConfigParams;
        
        /// <summary>
        /// Child element bound to ParametersOnPageSimualtion. ElementName must match the spelling
        /// used in the files exactly; changing it here stops existing files from binding to this
        /// field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(ParametersOnPageSimualtion), ElementName="ParametersOnPageSimualtion", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ParametersOnPageSimualtion __ParametersOnPageSimualtion;
        
        /// <summary>
        /// Child element bound to GlobalParams. Like the other two children, it stays null after
        /// reading a file that lacks the element, until its property getter is used.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(GlobalParams), ElementName="GlobalParams", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public GlobalParams __GlobalParams;
        
        /// <summary>
        /// Code-facing access to __version. XmlIgnore keeps the serializer from mapping the same
        /// value a second time through the property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string version
        {
            get { return this.__version; }
            set { this.__version = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public byte[] md5checksum
        {
            get { return this.__md5checksum; }
            set { this.__md5checksum = value; }
        }
        
        /// <summary>
        /// The getter never returns null. If the file had no ConfigParams element, or the field was
        /// set to null, the first get creates a default instance whose fifteen parameters are all
        /// empty strings. Because that instance is stored, a later serialize writes the element
        /// even though the file had none.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ConfigParams ConfigParams
        {
            get
            {
                if ((this.__ConfigParams == null))
                {
                    this.__ConfigParams = new ConfigParams();
                }
                
                return this.__ConfigParams;
            }
            // Setting null is allowed and clears the child. The next get replaces it with a fresh
            // default, while a serialize done before any get leaves the element out.
            set { this.__ConfigParams = value; }
        }
        
        /// <summary>
        /// Same lazy creation as ConfigParams: a missing element yields an instance with
        /// DiagnosticSimulateValue, DiagnosticValue and Enable all empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ParametersOnPageSimualtion ParametersOnPageSimualtion
        {
            get
            {
                if ((this.__ParametersOnPageSimualtion == null))
                {
                    this.__ParametersOnPageSimualtion = new ParametersOnPageSimualtion();
                }
                
                return this.__ParametersOnPageSimualtion;
            }
            set { this.__ParametersOnPageSimualtion = value; }
        }
        
        /// <summary>
        /// Same lazy creation again: a missing element yields an instance whose HardwareLock is
        /// empty.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public GlobalParams GlobalParams
        {
            get
            {
                if ((this.__GlobalParams == null))
                {
                    this.__GlobalParams = new GlobalParams();
                }
                
                return this.__GlobalParams;
            }
            set { this.__GlobalParams = value; }
        }
    }
        
    /// <summary>
    /// Fifteen numbered parameters, each stored as an XML attribute on the ConfigParams element.
    /// Qualified form means each attribute name carries the document's namespace in the file.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ConfigParams", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
    public class ConfigParams
    {
        /// <summary>
        /// Raw attribute fields. Each AttributeName must match the files being read, because an
        /// attribute under any other name is ignored and the value silently stays at the
        /// constructor default.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam01", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam01;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam02", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam02;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam03", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam03;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam04", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam04;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam05", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam05;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam06", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam06;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam07", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam07;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam08", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam08;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam09", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam09;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam10", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam10;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam11", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam11;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam12", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam12;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam13", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam13;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam14", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam14;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DDParam15", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DDParam15;
        
        /// <summary>
        /// Each DDParamNN property passes straight through to its field, with no trimming,
        /// validation or null replacement. Assigning null here stores null, and the attribute is
        /// then dropped on write.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam01
        {
            get { return this.__DDParam01; }
            set { this.__DDParam01 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam02
        {
            get { return this.__DDParam02; }
            set { this.__DDParam02 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam03
        {
            get { return this.__DDParam03; }
            set { this.__DDParam03 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam04
        {
            get { return this.__DDParam04; }
            set { this.__DDParam04 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam05
        {
            get { return this.__DDParam05; }
            set { this.__DDParam05 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam06
        {
            get { return this.__DDParam06; }
            set { this.__DDParam06 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam07
        {
            get { return this.__DDParam07; }
            set { this.__DDParam07 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam08
        {
            get { return this.__DDParam08; }
            set { this.__DDParam08 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam09
        {
            get { return this.__DDParam09; }
            set { this.__DDParam09 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam10
        {
            get { return this.__DDParam10; }
            set { this.__DDParam10 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam11
        {
            get { return this.__DDParam11; }
            set { this.__DDParam11 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam12
        {
            get { return this.__DDParam12; }
            set { this.__DDParam12 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam13
        {
            get { return this.__DDParam13; }
            set { this.__DDParam13 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam14
        {
            get { return this.__DDParam14; }
            set { this.__DDParam14 = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DDParam15
        {
            get { return this.__DDParam15; }
            set { this.__DDParam15 = value; }
        }
        
        /// <summary>
        /// XmlSerializer runs this constructor before applying the file's attributes, so any
        /// attribute absent from the file reads back as an empty string, not null. For example, an
        /// element carrying only DDParam03 yields that one value from the file and the other
        /// fourteen as empty strings. A newly created instance writes all fifteen attributes with
        /// empty values.
        /// </summary>
        public ConfigParams()
        {
            this.DDParam01 = string.Empty;
            this.DDParam02 = string.Empty;
            this.DDParam03 = string.Empty;
            this.DDParam04 = string.Empty;
            this.DDParam05 = string.Empty;
            this.DDParam06 = string.Empty;
            this.DDParam07 = string.Empty;
            this.DDParam08 = string.Empty;
            this.DDParam09 = string.Empty;
            this.DDParam10 = string.Empty;
            this.DDParam11 = string.Empty;
            this.DDParam12 = string.Empty;
            this.DDParam13 = string.Empty;
            this.DDParam14 = string.Empty;
            this.DDParam15 = string.Empty;
        }
    }
    
    /// <summary>
    /// Three settings kept as text on one element. Enable is a string as well, so whatever the file
    /// holds is passed on unparsed, and any meaning of its values is decided by the callers.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ParametersOnPageSimualtion", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
    public class ParametersOnPageSimualtion
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DiagnosticSimulateValue", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DiagnosticSimulateValue;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="DiagnosticValue", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __DiagnosticValue;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="Enable", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __Enable;
        
        /// <summary>
        /// Pass-through accessors like those in ConfigParams; setting null removes that attribute
        /// from written output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DiagnosticSimulateValue
        {
            get { return this.__DiagnosticSimulateValue; }
            set { this.__DiagnosticSimulateValue = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DiagnosticValue
        {
            get { return this.__DiagnosticValue; }
            set { this.__DiagnosticValue = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Enable
        {
            get { return this.__Enable; }
            set { this.__Enable = value; }
        }
        
        /// <summary>
        /// Same empty-string defaults as ConfigParams, so an element without, say, the Enable
        /// attribute gives Enable as an empty string.
        /// </summary>
        public ParametersOnPageSimualtion()
        {
            this.DiagnosticSimulateValue = string.Empty;
            this.DiagnosticValue = string.Empty;
            this.Enable = string.Empty;
        }
    }
    
    /// <summary>
    /// Single-setting element that holds HardwareLock as text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="GlobalParams", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
    public class GlobalParams
    {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="HardwareLock", Form=System.Xml.Schema.XmlSchemaForm.Qualified, DataType="string", Namespace="http://www.zenbefen.biz/2012/FF912DiagnosticEvents")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string __HardwareLock;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string HardwareLock
        {
            get { return this.__HardwareLock; }
            set { this.__HardwareLock = value; }
        }
        
        /// <summary>
        /// The empty-string default means a file that lacks HardwareLock reports an empty value. So
        /// does a file that lacks GlobalParams altogether, once the root getter has created the
        /// element.
        /// </summary>
        public GlobalParams()
        {
            this.HardwareLock = string.Empty;
        }
    }
}
