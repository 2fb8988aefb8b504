using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace SettingsLib.SettingsModel.SettingsData;

/// <summary>
/// The XML file that holds the values of one settings type:
/// <code>
/// &lt;Settings type="CustLib.LoginSettings"&gt;
///   &lt;Setting name="LastLoginName"&gt;&lt;string&gt;operator&lt;/string&gt;&lt;/Setting&gt;
///   &lt;Setting name="LastLoginContainer" isNull="true" /&gt;
/// &lt;/Settings&gt;
/// </code>
/// Each value is written with XmlSerializer for its property type.
/// </summary>
public static class SettingsFile
{
    /// <summary>
    /// Reads the values of the given properties; a value missing from the file, or one that can't
    /// be read back as its type, gets the property's default. A missing or unreadable file gives
    /// all defaults.
    /// </summary>
    public static Dictionary<string, object> Read(string path, IEnumerable<SettingsProperty> properties)
    {
        var values = new Dictionary<string, object>();
        XElement root = null;
        try
        {
            if (File.Exists(path))
                root = XDocument.Load(path).Root;
        }
        catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException)
        {
            Trace.TraceWarning("Settings file {0} can't be read, defaults are used: {1}", path, ex.Message);
        }

        foreach (var property in properties)
        {
            values[property.Name] = property.DefaultValue;
            var element = root?.Elements("Setting").FirstOrDefault(e => (string)e.Attribute("name") == property.Name);
            if (element == null)
                continue;
            if ((bool?)element.Attribute("isNull") == true)
            {
                values[property.Name] = null;
                continue;
            }
            var content = element.Elements().FirstOrDefault();
            if (content == null)
                continue;
            try
            {
                using var reader = content.CreateReader();
                values[property.Name] = new XmlSerializer(property.Type).Deserialize(reader);
            }
            catch (InvalidOperationException ex)
            {
                Trace.TraceWarning("Setting {0} in {1} can't be read, its default is used: {2}", property.Name, path, ex.Message);
            }
        }
        return values;
    }

    /// <summary>
    /// Writes all values, replacing the file as a whole (through a temporary file beside it).
    /// </summary>
    public static void Write(string path, string typeName, IEnumerable<SettingsProperty> properties, IReadOnlyDictionary<string, object> values)
    {
        var root = new XElement("Settings", new XAttribute("type", typeName ?? ""));
        foreach (var property in properties)
        {
            values.TryGetValue(property.Name, out var value);
            var element = new XElement("Setting", new XAttribute("name", property.Name));
            if (value == null)
            {
                element.Add(new XAttribute("isNull", true));
            }
            else
            {
                var content = new XDocument();
                using (var writer = content.CreateWriter())
                {
                    var namespaces = new XmlSerializerNamespaces();
                    namespaces.Add("", "");
                    new XmlSerializer(property.Type).Serialize(writer, value, namespaces);
                }
                element.Add(content.Root);
            }
            root.Add(element);
        }

        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        var temp = path + ".tmp";
        new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(temp);
        if (File.Exists(path))
            File.Delete(path);
        File.Move(temp, path);
    }
}
