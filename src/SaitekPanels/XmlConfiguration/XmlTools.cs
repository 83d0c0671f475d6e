/*
 * Extension helpers that turn objects into XML strings and back with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace TormeLia.SaitekPanels.XmlConfiguration {
	public static class XmlTools {
		public static string XmlSerialize<T>(this T toSerialize) {
			// Uses the runtime type rather than T, so a derived object is serialized with its own
			// members.
			XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());
			using (StringWriter textWriter = new StringWriter()) {
				xmlSerializer.Serialize(textWriter, toSerialize);
				return textWriter.ToString();
			}
		}

		public static T XmlDeserialize<T>(this string toDeserialize) {
			// A new serializer is built for T on each call; XML that does not fit T's mapping
			// makes Deserialize throw InvalidOperationException.
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			using (StringReader textReader = new StringReader(toDeserialize)) {
				return (T)xmlSerializer.Deserialize(textReader);
			}
		}
	}
}
