namespace Poly2Tri {
    /// <summary>
    /// Algorithm to use when triangulating
    /// </summary>
    public enum TriangulationAlgorithm {
        /// <summary>
        /// DTSweep is the only member, so it is also the default.
        /// </summary>
        DTSweep
    }

    /// <summary>
    /// Quality to aim for when triangulating
    /// </summary>
    public enum TriangulationMode {
        Unconstrained,
        Constrained,
        Polygon,
    }
}
