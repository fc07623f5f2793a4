/*
 * Writes meshes as binary STL, either into a new memory stream or into a file. Both entry points
 * export every facet, or only the listed facet ids, then write an 80-byte zero header, a 4-byte
 * triangle count, and for each facet the normal and three vertices as 32-bit floats plus a 2-byte
 * zero attribute count. That makes each triangle 50 bytes; two facets give 80 + 4 + 100 = 184
 * bytes.
 */
using ThreeShape.CAMair.Api.Protocol.V1;
using System;
using System.IO;
using System.Linq;

namespace WelbeTia.Integration.Server.Utils
{
    public class FileUtils
	{
		/// <summary>
		/// The ref argument is replaced with a new stream, which disposing the writer closes, so
		/// the caller receives it closed; ToArray still returns its bytes.
		/// </summary>
		public static void ModelToSTL(Mesh model, ref MemoryStream stlStream, FacetIdList facetsToExport = null)
		{
			stlStream = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(stlStream))
			{
				// Listed ids index model.Facets directly, and an id outside the range throws.
				Facet[] facets = facetsToExport == null ? model.Facets.ToArray() : facetsToExport.Ids.Select(id => model.Facets[id]).ToArray();
				byte[] header = new byte[80]; // 80 bytes enough for header
				w.Write(header);
				w.Write(facets.Length); //Write number of triangles

				//Start generating binary stream from STL part
				foreach (var facet in facets)
				{
					DirectionVector n = facet.Normal;

					WriteDirection(w, n);
					WriteVertex(w, model.Vertices[facet.V0Idx]);
					WriteVertex(w, model.Vertices[facet.V1Idx]);
					WriteVertex(w, model.Vertices[facet.V2Idx]);
					w.Write((short)0); //Attribute byte count
				}
			}
		}

		public static void SaveStl(Mesh model, string fileName, FacetIdList facetsToExport = null)
		{
			using (BinaryWriter stlStream = new BinaryWriter(File.Create(fileName)))
			{
				Facet[] facets = facetsToExport == null ? model.Facets.ToArray() : facetsToExport.Ids.Select(id => model.Facets[id]).ToArray();
				byte[] header = new byte[80]; // 80 bytes enough for header
				stlStream.Write(header);
				stlStream.Write(facets.Length); //Write number of triangles

				//Start generating binary stream from STL part
				foreach (var facet in facets)
				{
					DirectionVector n = facet.Normal;

					WriteDirection(stlStream, n);
					WriteVertex(stlStream, model.Vertices[facet.V0Idx]);
					WriteVertex(stlStream, model.Vertices[facet.V1Idx]);
					WriteVertex(stlStream, model.Vertices[facet.V2Idx]);
					stlStream.Write((short)0); //Attribute byte count
				}
			}
		}

		/// <summary>
		/// Doubles are narrowed to float, so precision beyond single precision is lost.
		/// </summary>
		private static void WriteDirection(BinaryWriter writer, DirectionVector direction)
		{
			writer.Write((float)direction.X);
			writer.Write((float)direction.Y);
			writer.Write((float)direction.Z);
		}

		private static void WriteVertex(BinaryWriter writer, Point3d vertex)
		{
			writer.Write((float)vertex.X);
			writer.Write((float)vertex.Y);
			writer.Write((float)vertex.Z);
		}
	}
}
