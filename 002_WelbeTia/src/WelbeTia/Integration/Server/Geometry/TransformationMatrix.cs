using System;
using ThreeShape.CAMair.Api.Protocol.V1;

namespace WelbeTia.Integration.Server.Geometry
{
    /// <summary>
    /// A 3x4 affine matrix. E03, E13 and E23 are the translation, and the bottom row 0 0 0 1 is
    /// implied. Identity sets only the diagonal.
    /// </summary>
    public struct TransformationMatrix
    {
        public double E00;
        public double E01;
        public double E02;
        public double E03;

        public double E10;
        public double E11;
        public double E12;
        public double E13;

        public double E20;
        public double E21;
        public double E22;
        public double E23;

        public static readonly TransformationMatrix Identity = new TransformationMatrix { E00 = 1, E11 = 1, E22 = 1 };

        /// <summary>
        /// Rotation by angle radians around axis, right-handed, with no translation. Example: axis
        /// (0,0,1) and angle PI/2 map (1,0,0) to (0,1,0).
        /// </summary>
        public static TransformationMatrix BuildRotationAroundAxis(Vector3 axis, double angle)
        {
            // The axis may have any non-zero length. A zero axis yields NaN entries.
            axis = axis.Normalize();

            var sinTheta = Math.Sin(angle);
            var cosTheta = Math.Cos(angle);
            var vs = 1.0 - cosTheta;

            return new TransformationMatrix
            {
                E00 = axis.X * axis.X * vs + cosTheta,
                E01 = axis.X * axis.Y * vs - axis.Z * sinTheta,
                E02 = axis.X * axis.Z * vs + axis.Y * sinTheta,

                E10 = axis.X * axis.Y * vs + axis.Z * sinTheta,
                E11 = axis.Y * axis.Y * vs + cosTheta,
                E12 = axis.Y * axis.Z * vs - axis.X * sinTheta,

                E20 = axis.X * axis.Z * vs - axis.Y * sinTheta,
                E21 = axis.Y * axis.Z * vs + axis.X * sinTheta,
                E22 = axis.Z * axis.Z * vs + cosTheta,
            };
        }

        /// <summary>
        ///  Constructs a matrix that transforms the source direction in to a matrix that transforms the source direction to the
        ///  dest direction, with them both starting at the origin.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        public static TransformationMatrix BuildRotationToReorientDirection(Vector3 source, Vector3 dest)
        {
            var cross = source.Cross(dest);

            // If it's possible to transform the source to the dest using a rigid body transform around some axis, which is the case for
            // all directions except
            // backwards and forwards then we will end up with a transformation matrix that will work, in fact that will be one of the two possible
            // matrices that will do the job, this will be the one that rotates in one direction and will not be the same as the matrix that rotates
            // it in the other direction.
            if (cross.Length() > 1e-8)
            {
                // The clamped cosine keeps Acos within 0 to PI. Rotating about source x dest by
                // that angle turns source onto dest.
                return BuildRotationAroundAxis(cross.Normalize(), Math.Acos(Vector3.AngleCos(source, dest)));
            }

            // If a forward or backward transformer is needed, the logic gets a bit more tricky...
            // There are many many transformation matrices that can do the job since we can rotate around any axis we want
            if (source.Dot(dest) >= 0 || source.Length() < 1e-8)
            {
                // Parallel directions need no rotation. A zero-length source or dest also lands
                // here, because both cross and dot are zero.
                return Identity;
            }
            // Opposite directions: a half turn around any axis perpendicular to source reverses
            // it.
            return BuildRotationAroundAxis(source.MakeOrthogonalVector(), Math.PI);
        }

        /// <summary>
        /// Performs a transformation of a point or vector using this matrix
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public Vector3 Transform(Vector3 v)
        {
            // The translation is always added, so v is treated as a point.
            return new Vector3(
                E00 * v.X + E01 * v.Y + E02 * v.Z + E03,
                E10 * v.X + E11 * v.Y + E12 * v.Z + E13,
                E20 * v.X + E21 * v.Y + E22 * v.Z + E23);
        }

        /// <summary>
        /// Applies a transformation on the vertices of a copy of the mesh
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public Mesh Transform(Mesh source)
        {
            var mesh = new Mesh(source);
            // Only vertex positions change. Facet normals keep their incoming values.
            for (var i = 0; i < mesh.Vertices.Count; ++i)
                mesh.Vertices[i] = Transform(new Vector3(mesh.Vertices[i])).ToPoint();
            return mesh;
        }

    }
}
