using Google.Protobuf;
using Google.Protobuf.Reflection;
using System.Collections;

namespace WelbeTia.Integration.Server.Utils
{
	public static class MergeExtensions
	{
		/// <summary>
		/// Merges source into destination field by field: repeated fields append, maps merge per
		/// key, and messages merge recursively. Scalars and strings overwrite, even with zero or
		/// empty values, except oneof members that the source does not set. A null source changes
		/// nothing.
		/// </summary>
		public static void MergeMessages(this IMessage destination, IMessage source)
		{
			if (source == null)
			{
				return;
			}

			// Fields come from the source descriptor and are read from the destination too, so
			// both must be the same message type.
			foreach (FieldDescriptor f in source.Descriptor.Fields.InFieldNumberOrder())
			{
				// Of a oneof group only the member set in the source is merged.
				if (f.RealContainingOneof != null && f.RealContainingOneof.Accessor.GetCaseFieldDescriptor(source) != f)
				{
					continue;
				}

				if (f.IsMap)
				{
					destination.MergeMapFields(source, f); continue;
				}

				if (f.IsRepeated)
				{
					IList sourceList = (IList)f.Accessor.GetValue(source);
					IList dstList = (IList)f.Accessor.GetValue(destination);

					foreach (var itm in sourceList)
					{
						dstList.Add(itm);
					}
					continue;
				}

				if (f.FieldType == FieldType.Message)
				{
					IMessage sourceSubMessage = (IMessage)f.Accessor.GetValue(source);
					IMessage destinationSubMessage = (IMessage)f.Accessor.GetValue(destination);

					// A null source sub-message makes the recursive call return without changes.
					if (destinationSubMessage != null)
						destinationSubMessage.MergeMessages(sourceSubMessage);
					else
						f.Accessor.SetValue(destination, f.Accessor.GetValue(source));
				}
				else  // primitive field or string
				{
					f.Accessor.SetValue(destination, f.Accessor.GetValue(source));
				}
			}
		}

		/// <summary>
		/// Message values merge into an existing entry with the same key. Any other value replaces
		/// the entry.
		/// </summary>
		private static void MergeMapFields(this IMessage destination, IMessage source, FieldDescriptor f)
		{
			IDictionary sourceDict = (IDictionary)f.Accessor.GetValue(source);
			IDictionary dstDict = (IDictionary)f.Accessor.GetValue(destination);
			foreach (var itm in sourceDict.Keys)
			{
				var valueIMessage = sourceDict[itm] as IMessage;
				if (valueIMessage != null)
				{
					if (dstDict.Contains(itm))
						((IMessage)dstDict[itm]).MergeMessages(valueIMessage);
					else
						dstDict[itm] = sourceDict[itm];
				}
				else
				{
					dstDict[itm] = sourceDict[itm];
				}
			}
		}
	}
}
