namespace TormeLia.ELDADEX {
    
    public class EldadexMouse {
			
        public System.Collections.Generic.List<TormeLia.SimConnectDefinitions.FlightSimEvent> simEvents = new System.Collections.Generic.List<TormeLia.SimConnectDefinitions.FlightSimEvent>();

        public EldadexMouse() {
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "2147483648", "MOUSE_FLAG_RIGHTSINGLE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "1073741824", "MOUSE_FLAG_MIDDLESINGLE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "536870912", "MOUSE_FLAG_LEFTSINGLE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "268435456", "MOUSE_FLAG_RIGHTDOUBLE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "134217728", "MOUSE_FLAG_MIDDLEDOUBLE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "67108864", "MOUSE_FLAG_LEFTDOUBLE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "33554432", "MOUSE_FLAG_RIGHTDRAG"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "16777216", "MOUSE_FLAG_MIDDLEDRAG"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "8388608", "MOUSE_FLAG_LEFTDRAG"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "4194304", "MOUSE_FLAG_MOVE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "2097152", "MOUSE_FLAG_DOWN_REPEAT"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "524288", "MOUSE_FLAG_RIGHTRELEASE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "262144", "MOUSE_FLAG_MIDDLERELEASE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "131072", "MOUSE_FLAG_LEFTRELEASE"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "65536", "MOUSE_FLAG_WHEEL_FLIP"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "32768", "MOUSE_FLAG_WHEEL_SKIP"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "16384", "MOUSE_FLAG_WHEEL_UP"));
            simEvents.Add(new TormeLia.SimConnectDefinitions.FlightSimEvent("ELDADEX_Mouse", "8192", "MOUSE_FLAG_WHEEL_DOWN"));
        }
	}
}
