/*
 * XML root element Template, with a Name attribute that defaults to the handler name shown. The
 * lists are written as repeated DefaultTemplateParameters and Component elements, with no wrapper
 * element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TormeLia.MsfsBvarHook
{
    [XmlRootAttribute(ElementName = "Template")]
    public class BvarHookTemplate
    {

        [XmlAttribute("Name")]
        public string Name = "AAO_Lvar_To_Bvar_Handler";

        [XmlElement(ElementName = "DefaultTemplateParameters")]
        public List<string> defaultTemplateParameters { get; set; }

        [XmlElement(ElementName = "Component")]
        public List<Component> component { get; set; }

    }
}
