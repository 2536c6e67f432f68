/*
 * Serializable data contract with a location's ID, zone, status and three coordinates, all strings
 * marked DataMember.
 */
using System;
using System.Runtime.Serialization;

namespace WMS6.DataEntity
{
    /// <summary>
    /// A location as the visual warehouse map shows it.
    /// </summary>
    [DataContract]
    public class VisualLocationInfo
    {
        [DataMember]
        public string Loc { get; set; }
        [DataMember]
        public string ZoneID { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Coordinates are stored as strings, so callers must parse them before any arithmetic.
        /// </summary>
        [DataMember]
        public string XCoord { get; set; }
        [DataMember]
        public string YCoord { get; set; }
        [DataMember]
        public string ZCoord { get; set; }
    }
}
