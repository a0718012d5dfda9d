using System.Xml;

/// <summary>
/// Reads an XML text into XMLNodes: the returned node holds the document element under its tag,
/// so "root>0" is the element &lt;root&gt;. Returns null when the text is not XML.
/// </summary>
public class XMLParser
{
    public static XMLNode Parse(string content)
    {
        XmlDocument document = new XmlDocument();
        try
        {
            document.LoadXml(content);
        }
        catch (XmlException e)
        {
            UnityEngine.Debug.LogError("XMLParser: " + e.Message);
            return null;
        }
        XMLNode result = new XMLNode();
        Add(result, document.DocumentElement);
        return result;
    }

    private static void Add(XMLNode parent, XmlElement element)
    {
        XMLNode node = new XMLNode();
        node["_text"] = element.InnerText;
        foreach (XmlAttribute attribute in element.Attributes)
        {
            node["@" + attribute.Name] = attribute.Value;
        }
        foreach (XmlNode child in element.ChildNodes)
        {
            if (child is XmlElement)
            {
                Add(node, (XmlElement)child);
            }
        }
        XMLNodeList list = parent[element.Name] as XMLNodeList;
        if (list == null)
        {
            list = new XMLNodeList();
            parent[element.Name] = list;
        }
        list.Add(node);
    }
}
