// What the flight world holds: the airports of the mission file and the sixteen aircraft.
using UnityEngine;

namespace Example
{
	public class RunwaySpec
	{
		/// <summary>
		/// Each runway has two designators, for example "09" and "27", along with its heading,
		/// length and width.
		/// </summary>
		public string top, down;
		public float heading, length, width;
		public RunwaySpec(string top, string down, float heading, float length, float width) { this.top = top; this.down = down; this.heading = heading; this.length = length; this.width = width; }
	}

	public class AirportSpec
	{
		public string code, name;
		public Airport.airportSize size;
		public Vector3 position;
		public RunwaySpec[] runways;
	}

	public class AircraftSpec
	{
		public string prefab, name;
		public AircraftInfo.AircraftType type;
		public AircraftInfo.AircraftGroup group;
		public int price, engines;
		public float speedKnots, mass;
		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, this reads as Cessna172, or Beech Musketeer,
		/// or any prefab starting with "Antonov-" other than "Antonov-Militar". That makes four
		/// aircraft in World.Aircraft.
		/// </summary>
		public bool propeller { get { return prefab == "Cessna172" || prefab == "Beech Musketeer" || prefab.StartsWith("Antonov-") && prefab != "Antonov-Militar"; } }
	}

	public static class World
	{
		/// <summary>
		/// Airports sit on the ground plane at y 0.
		/// </summary>
		static AirportSpec A(string code, string name, Airport.airportSize size, float x, float z, params RunwaySpec[] runways)
		{
			return new AirportSpec { code = code, name = name, size = size, position = new Vector3(x, 0, z), runways = runways };
		}

		/// <summary>
		/// Prefabs.Register builds texture, runway and building pieces from each airport's code and
		/// position.
		/// </summary>
		public static readonly AirportSpec[] Airports =
		{
			A("XCEN", "Central International", Airport.airportSize.aeroportoInternacional, 0, -1000, new RunwaySpec("09", "27", 90, 3000, 45), new RunwaySpec("18", "36", 180, 3000, 45)),
			A("XSUL", "South International", Airport.airportSize.aeroportoInternacional, 12000, -14000, new RunwaySpec("13", "31", 130, 3000, 45)),
			A("XNOR", "North Regional", Airport.airportSize.aeroporto, -18000, 16000, new RunwaySpec("05", "23", 50, 2000, 30)),
			A("XOES", "West Regional", Airport.airportSize.aeroporto, -42000, -6000, new RunwaySpec("10", "28", 100, 2000, 30)),
			A("XLES", "East Aeroclub", Airport.airportSize.aeroclube, 16000, 12000, new RunwaySpec("02", "20", 20, 1000, 20)),
			A("XVAL", "Valley Aeroclub", Airport.airportSize.aeroclube, -56000, 22000, new RunwaySpec("16", "34", 160, 1000, 20)),
		};

		static AircraftSpec C(string prefab, string name, AircraftInfo.AircraftType type, AircraftInfo.AircraftGroup group, int price, int engines, float speed)
		{
			// Mass depends only on type: small is 1000, medium 10000, heavy 60000, and anything
			// else, which is jet in this list, 15000.
			float mass = type == AircraftInfo.AircraftType.small ? 1000 : type == AircraftInfo.AircraftType.medium ? 10000 : type == AircraftInfo.AircraftType.heavy ? 60000 : 15000;
			return new AircraftSpec { prefab = prefab, name = name, type = type, group = group, price = price, engines = engines, speedKnots = speed, mass = mass };
		}

		/// <summary>In AircraftInfo.indice order, which is the mission file's and the hangar's order.</summary>
		public static readonly AircraftSpec[] Aircraft =
		{
			C("Cessna172", "Cessna 172", AircraftInfo.AircraftType.small, AircraftInfo.AircraftGroup.Small, 0, 1, 80),
			C("Beech Musketeer", "Beech Musketeer", AircraftInfo.AircraftType.small, AircraftInfo.AircraftGroup.Small, 3000, 1, 90),
			C("Learjet60xr", "Learjet 60XR", AircraftInfo.AircraftType.medium, AircraftInfo.AircraftGroup.Small, 8000, 2, 250),
			C("A320", "Airbus A320", AircraftInfo.AircraftType.heavy, AircraftInfo.AircraftGroup.Comercial, 20000, 2, 250),
			C("BAE 147", "BAe 147", AircraftInfo.AircraftType.medium, AircraftInfo.AircraftGroup.Comercial, 15000, 4, 220),
			C("Boeing707", "Boeing 707", AircraftInfo.AircraftType.heavy, AircraftInfo.AircraftGroup.Comercial, 22000, 4, 260),
			C("Boeing757", "Boeing 757", AircraftInfo.AircraftType.heavy, AircraftInfo.AircraftGroup.Comercial, 25000, 2, 260),
			C("Boeing 747-400", "Boeing 747-400", AircraftInfo.AircraftType.heavy, AircraftInfo.AircraftGroup.Comercial, 40000, 4, 280),
			C("Antonov-24", "Antonov 24", AircraftInfo.AircraftType.medium, AircraftInfo.AircraftGroup.Cargo, 12000, 2, 150),
			C("Antonov-12", "Antonov 12", AircraftInfo.AircraftType.heavy, AircraftInfo.AircraftGroup.Cargo, 18000, 4, 180),
			C("F-86 Saber", "F-86 Sabre", AircraftInfo.AircraftType.jet, AircraftInfo.AircraftGroup.Jet, 10000, 1, 300),
			C("Mig29", "MiG-29", AircraftInfo.AircraftType.jet, AircraftInfo.AircraftGroup.Jet, 30000, 2, 400),
			C("SU-35", "Su-35", AircraftInfo.AircraftType.jet, AircraftInfo.AircraftGroup.Jet, 35000, 2, 400),
			C("F-18", "F/A-18", AircraftInfo.AircraftType.jet, AircraftInfo.AircraftGroup.Jet, 32000, 2, 400),
			C("F-22", "F-22 Raptor", AircraftInfo.AircraftType.jet, AircraftInfo.AircraftGroup.Jet, 45000, 2, 450),
			C("Antonov-Militar", "Antonov Military", AircraftInfo.AircraftType.heavy, AircraftInfo.AircraftGroup.Jet, 28000, 4, 180),
		};
	}
}
