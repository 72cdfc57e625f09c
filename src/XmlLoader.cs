/*
 * Converts objects to and from XML text with XmlSerializer, going through UTF-8 bytes in memory.
 * The text is read from a file path, a Unity Resources text asset or a string, or written to a
 * file. Loading methods hand the deserialized object back through the ref parameter, and
 * SaveXMLFile serializes the object and then replaces the target file.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class XmlLoader : MonoBehaviour
{
    private string _FileLocation;
    private string _FileName;
    public static void LoadXMLFromDirectory<T>(ref T _pData, string _Path)
    {
        // A missing file is only reported, and _pData keeps its previous value.
        if (!File.Exists(_Path))
        {
            print(_Path + " not found");
            return;
        }

        StreamReader str = File.OpenText(_Path);
        string xmlString = str.ReadToEnd();
        str.Close();

        Debug.Log("File Read");        
        
        _pData = (T)DeserializeObject<T>(xmlString);

        Debug.Log("load save data");
    }

    public static void LoadXMLFromResource<T>(ref T _pData, string _Path)
    {
        // The path is a Resources path, and the asset's whole text is deserialized.
        TextAsset txtAsset = (TextAsset)Resources.Load(_Path);
        string xmlString = txtAsset.text;
        Debug.Log("File Read");
        _pData = (T)DeserializeObject<T>(xmlString);

        Debug.Log("load save data");
    }

    public static void SaveXMLFile<T>(ref T _pData, string _Path)
    {
        string Data = SerializeObject<T>(_pData);

        CreateXML(Data, _Path);
    }

    public static string ClassToXMLString<T>(ref T _pData)
    {
        return SerializeObject<T>(_pData);
    }

    public static void XMLStringToClass<T>(ref T _pData, string _Data)
    {
        // Works like the load methods, but from XML text that is already in memory.
        _pData = (T)DeserializeObject<T>(_Data);
    }

    static string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    static byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    // Here we deserialize it back into its original form
    static object DeserializeObject<T>(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        // The string is turned back into UTF-8 bytes and read with DTD processing prohibited and
        // no resolver, so a document that contains a DTD makes Deserialize throw.
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.ProhibitDtd = true;
        settings.XmlResolver = null;
        return xs.Deserialize(XmlReader.Create(memoryStream, settings));
    }

    static void CreateXML(string _data, string _FileName)
    {
        StreamWriter writer;
        FileInfo t = new FileInfo(_FileName);
        // An existing file is deleted and created again, so its old content is fully replaced.
        if (!t.Exists)
        {
            writer = t.CreateText();
        }
        else
        {
            t.Delete();
            writer = t.CreateText();
        }
        writer.Write(_data);
        writer.Close();
        Debug.Log("File written.");
    }
    ///<summary>
    /// Serialize an object into an XML string
    ///</summary>
    ///<param name="pObject"></param>
    ///<returns></returns>
    static string SerializeObject<T>(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(typeof(T));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        // The object is serialized into memory as UTF-8 bytes, which are then decoded back into a
        // string.
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }


}
