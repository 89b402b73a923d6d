/*
 * Converts a value to XML text and back with XmlSerializer, typed by T rather than by the value's
 * runtime type.
 */
using System.IO;
using System.Xml.Serialization;

namespace Welrinor
{
	public static class WelrinorXmlSerializer
	{
		public static string Serialize<T>(T value)
		{
			var writer = new StringWriter();
			new XmlSerializer(typeof(T)).Serialize(writer, value);
			return writer.ToString();
		}

		public static T Deserialize<T>(string xml)
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
		}
	}
}
