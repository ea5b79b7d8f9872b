/*
 * Enumerations for the triangulation code: point orientation, the sweep algorithm and the
 * constraint mode.
 */
using UnityEngine;

namespace Poly2Tri
{
    public enum Orientation
    {
        CW,
        CCW,
        Collinear
    }

    public enum TriangulationAlgorithm
    {
        DTSweep
    }

    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }
}
