/*
 * Mutable record of a point and an aircraft's state there: position, attitude, speeds, ground
 * flags, plus optional labels and drawing pen and brush. GeoCalc reads it and builds new instances
 * of it.
 */
namespace TormeLia {
	public class GeoLocation {
		public double Latitude {
			get;
			set;
		}

		public double Longitude {
			get;
			set;
		}

		public double Altitude {
			get;
			set;
		}

		public double Pitch {
			get;
			set;
		}

		public double Bank {
			get;
			set;
		}
		public double Heading {
			get;
			set;
		}

		public double AirSpeed {
			get;
			set;
		}

		public double AltAGL {
			get;
			set;
		}

		public double VerticalSpeed {
			get;
			set;
		}

		public long OnGround {
			get;
			set;
		}

		public double GroundSpeed {
			get;
			set;
		}

		public string Icao { get; set; }

		public string Description { get; set; }

		public bool HoldShort { get; set; }

		public string OnRunway { get; set; }

		public System.Drawing.Pen myPen { get; set; }

		public System.Drawing.Brush myBrush { get; set; }

		public GeoLocation() {
		}

		public GeoLocation(double lat, double lon) {
			Latitude = lat;
			Longitude = lon;
		}
		public GeoLocation(double lat, double lon, double alt) {
			Latitude = lat;
			Longitude = lon;
			Altitude = alt;
		}

		/// <summary>
		/// The twelve-argument form sets every numeric and flag field; Icao, Description, OnRunway
		/// and the pen and brush stay null.
		/// </summary>
		public GeoLocation(double lat, double lon, double alt, double pitch, double bank, double heading, double speed, double altAGL, long onGround, double verticalSpeed, double groundSpeed, bool holdShort) {
			Latitude = lat;
			Longitude = lon;
			Altitude = alt;
			Pitch = pitch;
			Bank = bank;
			Heading = heading;
			AirSpeed = speed;
			AltAGL = altAGL;
			OnGround = onGround;
			VerticalSpeed = verticalSpeed;
			GroundSpeed = groundSpeed;
			HoldShort = holdShort;
		}

		/// <summary>
		/// Copies only the values the twelve-argument constructor takes, so labels and drawing
		/// objects are not carried into the copy.
		/// </summary>
		public GeoLocation clone() {
			return new GeoLocation(Latitude, Longitude, Altitude, Pitch, Bank, Heading, AirSpeed, AltAGL, OnGround, VerticalSpeed, GroundSpeed, HoldShort);
		}

	}
}
