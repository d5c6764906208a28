// Plain stand-in for ZWCAD's .NET API (ZwManaged), written from this project's calls: it is not ZWCAD.
namespace ZwSoft.ZwCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public override string ToString()
        {
            return "(" + X + "," + Y + "," + Z + ")";
        }
    }
}

namespace ZwSoft.ZwCAD.GraphicsInterface
{
    // Only imported by Description.cs: an empty placeholder, so that the namespace exists.
    public abstract class Drawable
    {
    }
}
