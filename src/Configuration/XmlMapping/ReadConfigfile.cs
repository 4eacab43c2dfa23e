/*
 * Reads a configuration file into an FF912Config, optionally checking it against an XML schema
 * first. Failure is reported by returning null with the exception kept in LastError, rather than
 * by throwing. ReadFF912DiagnosticEvents builds the reader through SetupXMLReader, deserializes
 * with one shared serializer, and closes the reader on both the success and failure paths. All
 * state is static and shared by every call.
 */
namespace ZenbeFen.SDKModule.FF912Control.Configuration.XmlMapping
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.IO;
    
    
    internal sealed class ReadConfigfile
    {
        /// <summary>
        /// Created once and reused by every read.
        /// </summary>
        private static readonly System.Xml.Serialization.XmlSerializer _XmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(FF912Config));
        
        /// <summary>
        /// Filled on the first validated read from that call's schema path and then reused. Later
        /// calls that pass a different SchemaPathFile still validate against the first schema.
        /// </summary>
        private static System.Xml.Schema.XmlSchemaCollection _XmlSchemaCollection = null;
        
        private static System.Exception _LastError = null;
        
        private ReadConfigfile()
        {
        }

        /// <summary>
        /// Exception from the most recent read, or null if that read succeeded, because each call
        /// resets it first.
        /// </summary>
        public static System.Exception LastError
        {
            get { return _LastError; }
        }

        public static FF912Config ReadFF912DiagnosticEvents(string ConfigPathFile, string SchemaPathFile, bool doSchemaValidation)
        {
            System.Xml.XmlReader reader = null;
            try
            {
                ReadConfigfile._LastError = null;
                reader = SetupXMLReader(ConfigPathFile, SchemaPathFile, doSchemaValidation);
                _XmlSerializer.UnknownAttribute += new XmlAttributeEventHandler(_XmlSerializer_UnknownAttribute);
                _XmlSerializer.UnknownElement += new XmlElementEventHandler(_XmlSerializer_UnknownElement);
                _XmlSerializer.UnknownNode += new XmlNodeEventHandler(_XmlSerializer_UnknownNode);
                _XmlSerializer.UnreferencedObject += new UnreferencedObjectEventHandler(_XmlSerializer_UnreferencedObject);
                FF912Config retVal = _XmlSerializer.Deserialize(reader) as FF912Config;
                reader.Close();
                
                return retVal;
            }
            catch (Exception ex)
            {
                // Any failure ends up here, including a missing file, a DOCTYPE, a schema
                // violation or malformed content. The validating reader has no validation handler
                // attached, so schema errors are thrown and caught here too.
                ReadConfigfile._LastError = ex;
                if (reader != null) reader.Close();
                return null;
            }
        }
        
        private static XmlReader SetupXMLReader(string ConfigPathFile, string SchemaPathFile, bool DoValidation)
        {
            StreamReader sr = new StreamReader(ConfigPathFile);
            System.Xml.XmlTextReader textReader = new System.Xml.XmlTextReader(sr);
            // A document that contains a DOCTYPE declaration is rejected with an XmlException
            // instead of having its DTD processed.
            textReader.DtdProcessing = DtdProcessing.Prohibit;
            System.Xml.XmlReader reader = textReader;
            if (DoValidation)
            {
                XmlValidatingReader validatingReader = new XmlValidatingReader(reader);
                validatingReader.ValidationType = ValidationType.Schema;
                if ((ReadConfigfile._XmlSchemaCollection == null))
                {
                    ReadConfigfile._XmlSchemaCollection = new XmlSchemaCollection();
                    ReadConfigfile._XmlSchemaCollection.Add(Declarations.SchemaVersion, SchemaPathFile);
                }
                validatingReader.Schemas.Add(ReadConfigfile._XmlSchemaCollection);
                reader = validatingReader;
            }
            return reader;
        }
        
        private static void _XmlSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
        }
        
        private static void _XmlSerializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
        }
        
        private static void _XmlSerializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
        }
        
        private static void _XmlSerializer_UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
        }
    }
}
