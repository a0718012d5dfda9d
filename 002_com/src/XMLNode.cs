using System.Collections;

/// <summary>
/// One element of a document read by XMLParser. Its attributes are kept under "@name", its text
/// under "_text" and its child elements, by tag, as XMLNodeLists. A path such as "root>0>version"
/// walks tag, index, tag...; a last part "@id" reads an attribute.
/// </summary>
public class XMLNode : Hashtable
{
    public object GetObject(string path)
    {
        object current = this;
        foreach (string part in path.Split('>'))
        {
            if (current is XMLNodeList)
            {
                XMLNodeList list = (XMLNodeList)current;
                int index;
                if (!int.TryParse(part, out index) || index < 0 || index >= list.Count)
                {
                    return null;
                }
                current = list[index];
            }
            else if (current is XMLNode)
            {
                current = ((XMLNode)current)[part];
            }
            else
            {
                return null;
            }
        }
        return current;
    }

    public XMLNode GetNode(string path)
    {
        return GetObject(path) as XMLNode;
    }

    public XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }

    public string GetValue(string path)
    {
        return GetObject(path) as string;
    }
}
