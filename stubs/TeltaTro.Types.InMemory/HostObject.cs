// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System.Collections.Generic;
using System.Windows;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// A map object (row) of a vector table.
    /// </summary>
    public class HostObject
    {
        /// <summary>
        /// Creates an object from its vertices.
        /// </summary>
        public HostObject(int id, HostObjectType type, IEnumerable<Point> points)
        {
            Id = id;
            Type = type;
            Points = new List<Point>(points);
        }

        /// <summary>
        /// The row id.
        /// </summary>
        public int Id { get; }

        /// <summary>
        /// The kind of object.
        /// </summary>
        public HostObjectType Type { get; }

        /// <summary>
        /// The vertices in map coordinates.
        /// </summary>
        public List<Point> Points { get; }
    }
}
