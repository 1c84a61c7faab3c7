using System;
using System.Xml.Serialization;

namespace ThreatModeling
{
    /// <summary>
    /// This is really sick, but I need a second method of XML serialization.  Having two different
    /// types of GuidIdPair objects allows us to choose which we want to use.
    /// </summary>
    [XmlInclude(typeof(Guid))]
    public class GuidIdPair
    {
        /// <summary>
        /// Starts as the empty Guid and "0" until assigned.
        /// </summary>
        public System.Guid Guid = System.Guid.Empty;
        public string Id = "0";
    }
}
