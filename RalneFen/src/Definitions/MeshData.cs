using System.Collections.Generic;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Meshdata containing all information about the components mesh as seen in Trimble Connect
    /// </summary>
    public class MeshData
    {
        /// <summary>
        /// Number of facet
        /// </summary>
        public int FacetCount { get; set; }
        /// <summary>
        /// Number of vertices
        /// </summary>
        public int VertexCount { get; set; }
        /// <summary>
        /// List of Doublefields with the coordinates of the facets
        /// </summary>
        public List<double> VertexCoords { get; set; }
        /// <summary>
        /// List of selected vertices
        /// </summary>
        public List<int> VertexIndices { get; set; }
        /// <summary>
        /// List of face normals
        /// </summary>
        public List<double> Normals { get; set; }
        /// <summary>
        /// List of indices for selected normals
        /// </summary>
        public List<int> NormalIndices { get; set; }
        /// <summary>
        /// List of doublefields containing component position relative to origin (0,0)
        /// </summary>
        public List<double> Center { get; set; }
        /// <summary>
        /// List of integers containing the RGB codes (red, green, blue)
        /// </summary>
        public List<int> Color { get; set; }
        /// <summary>
        /// Bimtool component identifier (GUID, form LibraryListing)
        /// </summary>
        public string Id { get; set; }
    }
}
