/*
 * Defines the data contracts for a coordinate system, its zones, datums, geoids and version info,
 * for use with the System.Runtime.Serialization serializers. Only members marked DataMember are
 * written or read. Each member keeps its property name as its serialized name, so renaming a
 * property changes the serialized form. csmCoordinateSystemRoot sits at the top of the main tree:
 * it holds a csmCoordinateSystem, which nests csmDatumInfo and csmZoneInfo, and csmZoneInfo in
 * turn nests csmValidRegion and csmZoneExtents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Empty base shared by the zone group, zone, datum, geoid, root, coordinate system and version
    /// contracts; it declares no members of its own.
    /// </summary>
    public class csmBase
    {

	}

    [DataContract]
    public class csmZoneGroup : csmBase
    {

		[DataMember]
		public int zoneGroupSystemId { get; set; }
		[DataMember]
		public string zoneGroupName { get; set; }
	}

    [DataContract]
    public class csmZoneExtents
    {

		[DataMember]
		public double minLat { get; set; }
		[DataMember]
		public double minLon { get; set; }
		[DataMember]
		public double maxLat { get; set; }
		[DataMember]
		public double maxLon { get; set; }
	}

    [DataContract]
    public class csmZone : csmBase
    {

        /// <summary>
        /// Held as a string here, while csmZoneInfo and csmCoordinateSystem hold zoneSystemId as an
        /// int, so moving a value between them needs a conversion.
        /// </summary>
        [DataMember]
        public string zoneSystemId { get; set; }
        [DataMember]
        public string zoneType { get; set; }
        [DataMember]
        public string zoneName { get; set; }
        [DataMember]
        public string zoneGroupName { get; set; }
		[DataMember]
		public csmZoneExtents extents { get; set; }
    }

    [DataContract]
    public class csmDatum : csmBase
    {
		[DataMember]
		public int datumSystemId { get; set; }
		[DataMember]
		public string datumType { get; set; }
		[DataMember]
		public string datumName { get; set; }
		/// <summary>
		/// Typed as Object, so the concrete type of the value is only settled at runtime;
		/// DataContractSerializer accepts only primitives or declared known types in such a member.
		/// </summary>
		[DataMember]
		public Object area { get; set; }
	}

    [DataContract]
    public class csmGeoid : csmBase
    {
		[DataMember]
		public int geoidSystemId { get; set; }
		[DataMember]
		public string geoidName { get; set; }
	}

    [DataContract]
    public class csmDatumInfo
    {

		[DataMember]
		public double translationX { get; set; }
		[DataMember]
		public double translationY { get; set; }
		[DataMember]
		public double translationZ { get; set; }
		[DataMember]
		public double rotationX { get; set; }
		[DataMember]
		public double rotationY { get; set; }
		[DataMember]
		public double rotationZ { get; set; }
		[DataMember]
		public double scale { get; set; }
		[DataMember]
		public string ellipseName { get; set; }
		[DataMember]
		public double ellipseA { get; set; }
		[DataMember]
		public double ellipseInverseFlat { get; set; }
		[DataMember]
		public int ellipseSystemId { get; set; }
		[DataMember]
		public int datumSystemId { get; set; }
		[DataMember]
		public string datumType { get; set; }
		[DataMember]
		public string datumName { get; set; }
	}

    [DataContract]
    public class csmValidRegion
    {

		[DataMember]
		public double maxLatitude { get; set; }
		[DataMember]
		public double maxLongitude { get; set; }
		[DataMember]
		public double minLatitude { get; set; }
		[DataMember]
		public double minLongitude { get; set; }
	}

    /// <summary>
    /// When a serialized document omits one of the double or bool members, it deserializes as 0 or
    /// false, so a missing value can't be told apart from a real zero or false.
    /// </summary>
    [DataContract]
    public class csmZoneInfo
    {

        [DataMember]
        public string originType { get; set; }
        [DataMember]
        public bool canRectify { get; set; }
        [DataMember]
        public string azimuthType { get; set; }
        [DataMember]
        public double originLatitude { get; set; }
        [DataMember]
        public double originLongitude { get; set; }
        [DataMember]
        public double originNorth { get; set; }
        [DataMember]
        public double originEast { get; set; }
        [DataMember]
        public double originScale { get; set; }
        [DataMember]
        public bool isSouthGrid { get; set; }
        [DataMember]
        public bool isWestGrid { get; set; }
        [DataMember]
        public bool isSouthAzimuth { get; set; }
        [DataMember]
        public csmValidRegion validRegion { get; set; }
        [DataMember]
        public int zoneSystemId { get; set; }
        [DataMember]
        public string zoneType { get; set; }
        [DataMember]
        public string zoneName { get; set; }
        [DataMember]
        public string zoneGroupName { get; set; }
		[DataMember]
		public csmZoneExtents extents { get; set; }
	}

    /// <summary>
    /// Top-level wrapper pairing the coordinate system with the csib list of ints; either one is
    /// left null after deserializing a document that omits it.
    /// </summary>
    [DataContract]
    public class csmCoordinateSystemRoot : csmBase
    {
		[DataMember]
		public csmCoordinateSystem coordinateSystem { get; set; }
		[DataMember]
		public List<int> csib { get; set; }
	}


    [DataContract]
    public class csmCoordinateSystem : csmBase
    {

        [DataMember]
        public string id { get; set; }
        [DataMember]
        public int systemId { get; set; }
        [DataMember]
        public string systemName { get; set; }
        [DataMember]
        public string recordName { get; set; }
        [DataMember]
        public csmDatumInfo datumInfo { get; set; }
        [DataMember]
        public csmZoneInfo zoneInfo { get; set; }
        /// <summary>
        /// These ids are stored apart from the nested datumInfo and zoneInfo, which carry their own
        /// datumSystemId and zoneSystemId; nothing in these contracts keeps the two copies in step.
        /// </summary>
        [DataMember]
        public int datumSystemId { get; set; }
        [DataMember]
        public int geoidSystemId { get; set; }
        [DataMember]
        public int zoneSystemId { get; set; }
		[DataMember]
		public int compdCSEPSG { get; set; }
		[DataMember]
		public int projEPSG { get; set; }
		[DataMember]
		public int ellipsoidEPSG { get; set; }

    }


    /// <summary>
    /// Both version values are plain strings, carried as given with no parsing or format check.
    /// </summary>
    [DataContract]
    public class csmVersionInfo : csmBase
    {

      [DataMember]
      public string coordSystemDatabaseVersion { get; set; }
      [DataMember]
      public string coreXVersion { get; set; }
      
    }


  }
