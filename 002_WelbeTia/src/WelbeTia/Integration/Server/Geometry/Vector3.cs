using System;
using ThreeShape.CAMair.Api.Protocol.V1;

namespace WelbeTia.Integration.Server.Geometry
{
    /// <summary>
    /// Immutable double triple used for both points and directions.
    /// </summary>
    public readonly struct Vector3
    {
        public readonly double X;
        public readonly double Y;
        public readonly double Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(Point3d point) : this(point.X, point.Y, point.Z)
        {
        }

        public Vector3(DirectionVector directionVector) : this(directionVector.X, directionVector.Y, directionVector.Z)
        {
        }

        /// <summary>
        /// Conversion to a point-like type
        /// </summary>
        /// <returns></returns>
        public Point3d ToPoint()
        {
            return new Point3d
            {
                X = X,
                Y = Y,
                Z = Z
            };
        }

        /// <summary>
        /// Returns the vector's length
        /// </summary>
        /// <returns></returns>
        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>
        /// Returns a unit vector pointing in the same direction as this one
        /// </summary>
        /// <returns></returns>
        public Vector3 Normalize()
        {
            // A zero vector gives 1/0 = Infinity and then NaN components, with no exception.
            var invLength = 1 / Length();
            return new Vector3(invLength * X, invLength * Y, invLength * Z);
        }

        /// <summary>
        /// Returns the dot product between this vector and other
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public double Dot(Vector3 other)
        {
            return X * other.X + Y * other.Y + Z * other.Z;
        }

        /// <summary>
        /// Returns the vector cross product between this vector and v
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public Vector3 Cross(Vector3 v)
        {
            // Right-handed: (1,0,0) x (0,1,0) = (0,0,1).
            return new Vector3(
                Y * v.Z - Z * v.Y,
                Z * v.X - X * v.Z,
                X * v.Y - Y * v.X);
        }

        /// <summary>
        /// Computes the dot product between Normalize(v1) and Normalize(v2), clamped to [-1, 1]
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        public static double AngleCos(Vector3 v1, Vector3 v2)
        {
            var result = v1.Dot(v2) / v1.Length() / v2.Length();

            // Rounding can push the ratio slightly past +/-1, where Acos returns NaN. A
            // zero-length input still yields NaN, which passes both checks.
            if (result < -1.0)
                return -1.0;
            if (result > 1.0)
                return 1.0;

            return result;
        }

        /// <summary>
        /// Creates a vector orthogonal to the input vector
        /// </summary>
        /// <returns>the generated orthogonal vector</returns>
        public Vector3 MakeOrthogonalVector()
        {
            // Zeroes the smallest-magnitude component and swaps the other two with one sign
            // flipped. Example: (1,2,3) gives (0,-3,2), and the dot product is 0 - 6 + 6 = 0.
            if (Math.Abs(X) < Math.Abs(Y) && Math.Abs(X) < Math.Abs(Z))
                return new Vector3(0, -Z, Y);
            if (Math.Abs(Y) < Math.Abs(Z))
                return new Vector3(-Z, 0, X);
            return new Vector3(-Y, X, 0);
        }
    }
}
