/*
 * Stands in for the Poly2Tri triangulation library's types that src/Poly2Tri/P2T.cs uses: the
 * shapes to triangulate (Polygon, PointSet, ConstrainedPointSet, PolygonSet), their points and
 * triangles, the sweep context and DTSweep. The work is handed on to the NuGet package
 * Poly2Tri.NetStandard2: each shape wraps the package's shape built from its points, and after
 * triangulation its Triangles hold the package's triangles over the caller's own points. The
 * package's types share these names, so it is referenced with the extern alias P2TLib and used
 * only inside this file.
 */
extern alias P2TLib;

using System;
using System.Collections.Generic;
using Lib = P2TLib::Poly2Tri;

namespace Poly2Tri
{
    public class TriangulationPoint
    {
        public double X;
        public double Y;

        public TriangulationPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return "[" + X + "," + Y + "]";
        }
    }

    public class PolygonPoint : TriangulationPoint
    {
        public PolygonPoint(double x, double y)
            : base(x, y)
        {
        }
    }

    public class DelaunayTriangle
    {
        public readonly TriangulationPoint[] Points;

        public DelaunayTriangle(TriangulationPoint a, TriangulationPoint b, TriangulationPoint c)
        {
            Points = new[] { a, b, c };
        }
    }

    public interface ITriangulatable
    {
    }

    public class Polygon : ITriangulatable
    {
        internal readonly PackageShape Shape;

        public Polygon(IList<PolygonPoint> points)
        {
            Points = new List<TriangulationPoint>(points);
            Shape = new PackageShape(Points, ps => new Lib.Polygon(ps.ConvertAll(p => (Lib.PolygonPoint)p)));
        }

        public IList<TriangulationPoint> Points { get; }

        public IList<DelaunayTriangle> Triangles => Shape.Triangles;
    }

    public class PointSet : ITriangulatable
    {
        internal readonly PackageShape Shape;

        public PointSet(IList<TriangulationPoint> points)
            : this(points, ps => new Lib.PointSet(ps))
        {
        }

        private protected PointSet(IList<TriangulationPoint> points,
            Func<List<Lib.TriangulationPoint>, Lib.Triangulatable> build)
        {
            Points = new List<TriangulationPoint>(points);
            Shape = new PackageShape(Points, build);
        }

        public IList<TriangulationPoint> Points { get; }

        public IList<DelaunayTriangle> Triangles => Shape.Triangles;
    }

    public class ConstrainedPointSet : PointSet
    {
        // edgeIndex holds pairs of indices into points, one pair for each edge the triangles keep.
        public ConstrainedPointSet(IList<TriangulationPoint> points, int[] edgeIndex)
            : base(points, ps => new Lib.ConstrainedPointSet(ps, edgeIndex))
        {
        }
    }

    public class PolygonSet
    {
        private readonly List<Polygon> _polygons = new List<Polygon>();

        public PolygonSet(Polygon polygon)
        {
            _polygons.Add(polygon);
        }

        public IEnumerable<Polygon> Polygons => _polygons;

        public void Add(Polygon polygon)
        {
            _polygons.Add(polygon);
        }
    }

    public abstract class TriangulationContext
    {
        public abstract TriangulationAlgorithm Algorithm { get; }

        public ITriangulatable Triangulatable { get; private set; }

        public virtual void PrepareTriangulation(ITriangulatable t)
        {
            Triangulatable = t;
        }
    }

    public class DTSweepContext : TriangulationContext
    {
        public override TriangulationAlgorithm Algorithm => TriangulationAlgorithm.DTSweep;
    }

    public static class DTSweep
    {
        public static void Triangulate(DTSweepContext tcx)
        {
            switch (tcx.Triangulatable)
            {
                case Polygon polygon:
                    polygon.Shape.Triangulate();
                    break;
                case PointSet pointSet:
                    pointSet.Shape.Triangulate();
                    break;
                default:
                    throw new ArgumentException("Nothing to triangulate was prepared.");
            }
        }
    }

    // The package's shape built from a shape's points, and the triangles read back from it.
    internal sealed class PackageShape
    {
        private readonly Lib.Triangulatable _shape;
        private readonly Dictionary<Lib.TriangulationPoint, TriangulationPoint> _ownPoints =
            new Dictionary<Lib.TriangulationPoint, TriangulationPoint>(ReferenceEqualityComparer.Instance);

        internal readonly List<DelaunayTriangle> Triangles = new List<DelaunayTriangle>();

        internal PackageShape(IList<TriangulationPoint> points,
            Func<List<Lib.TriangulationPoint>, Lib.Triangulatable> build)
        {
            var packagePoints = new List<Lib.TriangulationPoint>();
            for (int i = 0; i < points.Count; i++)
            {
                var p = new Lib.PolygonPoint(points[i].X, points[i].Y, i);
                packagePoints.Add(p);
                _ownPoints[p] = points[i];
            }
            _shape = build(packagePoints);
        }

        internal void Triangulate()
        {
            var tcx = new Lib.DTSweepContext();
            tcx.PrepareTriangulation(_shape);
            Lib.DTSweep.Triangulate(tcx);

            Triangles.Clear();
            foreach (var t in _shape.Triangles)
            {
                Triangles.Add(new DelaunayTriangle(Own(t.Points[0]), Own(t.Points[1]), Own(t.Points[2])));
            }
        }

        private TriangulationPoint Own(Lib.TriangulationPoint p)
        {
            return _ownPoints.TryGetValue(p, out var own) ? own : new TriangulationPoint(p.X, p.Y);
        }
    }
}
