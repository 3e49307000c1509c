namespace FENLENOR.SELDEREN064_I2V2_Methods
{
    public sealed partial class ParameterValueStruct
    {
        /// <summary>
        /// Appends this name/value pair to the list node, in the form that
        /// TR064_I2V2_MethodResponse.ConvertMyXML2Object reads back: a name child and a value
        /// child whose type attribute tells string, int, unsigned int, boolean (0/1) or date-time.
        /// Returns false for a value of any other type.
        /// </summary>
        public bool createXML(System.Xml.XmlDocument xmldoc, System.Xml.XmlNode listNode)
        {
            string typeName;
            string text;
            object value = this.Value;
            if (value == null || value is string)
            {
                typeName = Common.EmbeddedResource.at(251);
                text = (string)value ?? "";
            }
            else if (value is int)
            {
                typeName = Common.EmbeddedResource.at(303);
                text = System.Xml.XmlConvert.ToString((int)value);
            }
            else if (value is uint)
            {
                typeName = Common.EmbeddedResource.at(272);
                text = System.Xml.XmlConvert.ToString((uint)value);
            }
            else if (value is bool)
            {
                typeName = Common.EmbeddedResource.at(318);
                text = (bool)value ? "1" : "0";
            }
            else if (value is System.DateTime)
            {
                typeName = Common.EmbeddedResource.at(341);
                text = System.Xml.XmlConvert.ToString((System.DateTime)value, System.Xml.XmlDateTimeSerializationMode.Utc);
            }
            else
            {
                return false;
            }

            System.Xml.XmlNode structNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, "ParameterValueStruct", Global.xmlNSSpacenone);
            System.Xml.XmlNode nameNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(102), Global.xmlNSSpacenone);
            nameNode.InnerText = this.Name;
            structNode.AppendChild(nameNode);
            System.Xml.XmlNode valueNode = xmldoc.CreateNode(System.Xml.XmlNodeType.Element, Common.EmbeddedResource.at(111), Global.xmlNSSpacenone);
            System.Xml.XmlAttribute typeAttribute = xmldoc.CreateAttribute(Common.EmbeddedResource.at(558), Common.EmbeddedResource.at(168));
            typeAttribute.Value = typeName;
            valueNode.Attributes.Append(typeAttribute);
            valueNode.InnerText = text;
            structNode.AppendChild(valueNode);
            listNode.AppendChild(structNode);
            return true;
        }
    }
}
