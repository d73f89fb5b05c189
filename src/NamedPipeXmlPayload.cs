/*
 * Serializable payload holding one string, written as a CommandLineArguments XML element.
 */
using System.Xml.Serialization;

namespace InstallDesigner
{
    public class NamedPipeXmlPayload
    {
        [XmlElement("CommandLineArguments")]
        public string CommandLineArguments { get; set; }
    }
}
