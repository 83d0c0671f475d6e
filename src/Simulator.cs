/*
 * Pairs a SIMULATOR type with the standard XML string given at construction.
 */
namespace TormeLia {
	public class Simulator {
		private SIMULATOR type;
		public string standardXml;
		public Simulator(SIMULATOR type, string standardXmlFile) {
			this.standardXml = standardXmlFile;
			this.type = type;
		}
	}
}
