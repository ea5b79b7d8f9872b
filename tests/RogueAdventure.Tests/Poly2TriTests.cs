using System.Collections.Generic;
using System.Linq;
using Poly2Tri;
using Xunit;

namespace RogueAdventure.Tests
{
	// P2T.Triangulate hands polygons, point sets and polygon sets on to the triangulation
	// library and the triangles can be read back from them.
	public class Poly2TriTests
	{
		private static Polygon Square(double x, double y, double size)
		{
			return new Polygon(new List<PolygonPoint>
			{
				new PolygonPoint(x, y),
				new PolygonPoint(x + size, y),
				new PolygonPoint(x + size, y + size),
				new PolygonPoint(x, y + size)
			});
		}

		private static double Area(DelaunayTriangle t)
		{
			var a = t.Points[0];
			var b = t.Points[1];
			var c = t.Points[2];
			return System.Math.Abs((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y)) / 2;
		}

		[Fact]
		public void SquarePolygonGivesTwoTriangles()
		{
			var square = Square(0, 0, 2);

			P2T.Triangulate(square);

			Assert.Equal(2, square.Triangles.Count);
			Assert.All(square.Triangles.SelectMany(t => t.Points), p => Assert.Contains(p, square.Points));
			Assert.Equal(4, square.Triangles.Sum(Area), 6);
		}

		[Fact]
		public void PointSetAndPolygonSetAreTriangulated()
		{
			// Four corners and a point inside: four triangles meeting at the inner point.
			var inner = new TriangulationPoint(1, 0.8);
			var points = new PointSet(new List<TriangulationPoint>
			{
				new TriangulationPoint(0, 0),
				new TriangulationPoint(2, 0),
				new TriangulationPoint(2, 2),
				new TriangulationPoint(0, 2),
				inner
			});

			P2T.Triangulate(points);

			Assert.Equal(4, points.Triangles.Count);
			Assert.All(points.Triangles, t => Assert.Contains(inner, t.Points));
			Assert.Equal(4, points.Triangles.Sum(Area), 6);

			// A square and a triangle in one set: each polygon gets its own triangles.
			var triangle = new Polygon(new List<PolygonPoint>
			{
				new PolygonPoint(5, 5),
				new PolygonPoint(7, 5),
				new PolygonPoint(6, 7)
			});
			var square = Square(10, 0, 1);
			var set = new PolygonSet(triangle);
			set.Add(square);

			P2T.Triangulate(set);

			Assert.Single(triangle.Triangles);
			Assert.Equal(2, square.Triangles.Count);
			Assert.Equal(1, square.Triangles.Sum(Area), 6);
		}
	}
}
