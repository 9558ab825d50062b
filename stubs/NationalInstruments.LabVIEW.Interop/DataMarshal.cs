// Stand-in for DataMarshal of the interop assembly NationalInstruments.LabVIEW.Interop: it moves values between
// .NET and an entry point's data space. Terminal k sits at offset 8 * k; a scalar or refnum cookie sits in its
// terminal; a string or path is a handle to an int32 byte count and its UTF-8 bytes; an array is a handle to its
// int32 dimension sizes and then its elements, aligned; a Cluster is 16 bytes, the name's handle at 0 and the
// variant (a GCHandle of the LVVariant) at 8; an error cluster is a handle to status (a byte at 0), code (an int32
// at 4) and the source's handle (at 8).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using NationalInstruments.LabVIEW.Refnums;

namespace NationalInstruments.LabVIEW.Interop
{
	public static class DataMarshal
	{
		public static IntPtr ByteAlignment(IntPtr pointer, int alignment)
		{
			return (pointer + alignment - 1) & ~(IntPtr)(alignment - 1);
		}

		public static void MarshalInputPath(IntPtr dataSpace, LVPath path, int index)
		{
			Marshal.WriteIntPtr(dataSpace, 8 * index, NewString(path.ToString()));
		}

		public static void MarshalInputInt32(IntPtr dataSpace, int value, int index)
		{
			Marshal.WriteInt32(dataSpace, 8 * index, value);
		}

		public static void MarshalInputBoolean(IntPtr dataSpace, bool value, int index)
		{
			Marshal.WriteByte(dataSpace, 8 * index, value ? (byte)1 : (byte)0);
		}

		public static void MarshalInputEnum32(IntPtr dataSpace, Enum value, int index)
		{
			Marshal.WriteInt32(dataSpace, 8 * index, (int)Convert.ToUInt32(value));
		}

		public static void MarshalInputSpecificReferenceNumber(IntPtr dataSpace, VI reference, int index)
		{
			Marshal.WriteInt32(dataSpace, 8 * index, (int)reference.cookie);
		}

		public static VI MarshalOutputSpecificReferenceNumber(IntPtr dataSpace, int index)
		{
			return new VI((uint)Marshal.ReadInt32(dataSpace, 8 * index));
		}

		// Makes the array's handle, zeroed, in the terminal and returns it; InitMarshalArrayIn then writes its sizes.
		public static IntPtr GetDataPointerWithTDRForArrayIn2(IntPtr dataSpace, Array array, int index, int elementSize, int alignment, ref IntPtr typeDescriptor)
		{
			int size = (int)ByteAlignment(4 * array.Rank, alignment) + array.Length * elementSize;
			IntPtr handle = Marshal.AllocHGlobal(size);
			Marshal.Copy(new byte[size], 0, handle, size);
			Marshal.WriteIntPtr(dataSpace, 8 * index, handle);
			return handle;
		}

		// Writes the array's dimension sizes and returns where its elements start, before their alignment.
		public static IntPtr InitMarshalArrayIn(IntPtr handle, Array array, int reserved)
		{
			for (int d = 0; d < array.Rank; d++)
				Marshal.WriteInt32(handle, 4 * d, array.GetLength(d));
			return handle + 4 * array.Rank;
		}

		public static void MarshalElementString(ref IntPtr pointer, int alignment, string value)
		{
			pointer = ByteAlignment(pointer, alignment);
			Marshal.WriteIntPtr(pointer, NewString(value));
			pointer += IntPtr.Size;
		}

		public static void MarshalElementLVVariant(ref IntPtr pointer, int alignment, LVVariant value)
		{
			pointer = ByteAlignment(pointer, alignment);
			Marshal.WriteIntPtr(pointer, GCHandle.ToIntPtr(GCHandle.Alloc(value)));
			pointer += IntPtr.Size;
		}

		public static IntPtr GetDataPointerForArrayOut(IntPtr dataSpace, Type arrayType, int index)
		{
			return Marshal.ReadIntPtr(dataSpace, 8 * index);
		}

		// An array whose handle is zero (a terminal left unset) is empty.
		public static Array CreateArrayOut(IntPtr handle, Type arrayType, out IntPtr element, out int[] dimensions, out bool fastMarshalled, int reserved)
		{
			dimensions = new int[arrayType.GetArrayRank()];
			for (int d = 0; handle != IntPtr.Zero && d < dimensions.Length; d++)
				dimensions[d] = Marshal.ReadInt32(handle, 4 * d);
			element = handle + 4 * dimensions.Length;
			fastMarshalled = false;
			return Array.CreateInstance(arrayType.GetElementType(), dimensions);
		}

		public static int[] InitArrayIndex(int[] dimensions, int rank, int position)
		{
			int[] index = new int[rank];
			for (int d = rank - 1; d >= 0; d--)
			{
				index[d] = position % dimensions[d];
				position /= dimensions[d];
			}
			return index;
		}

		public static void MarshalOutputEnumByteInArray(ref IntPtr element, Array array, int[] index, int size)
		{
			array.SetValue(Enum.ToObject(array.GetType().GetElementType(), Marshal.ReadByte(element)), index);
			element += size;
		}

		public static ErrorCluster MarshalOutputErrorClusterNew(IntPtr dataSpace, int index)
		{
			IntPtr error = Marshal.ReadIntPtr(dataSpace, 8 * index);
			if (error == IntPtr.Zero)
				return new ErrorCluster { Source = "" };
			return new ErrorCluster { Status = Marshal.ReadByte(error) != 0, Code = Marshal.ReadInt32(error, 4), Source = ReadString(Marshal.ReadIntPtr(error, 8)) };
		}

		public static string MarshalOutputStringInStruct(IntPtr pointer, int offset)
		{
			return ReadString(Marshal.ReadIntPtr(pointer, offset));
		}

		public static LVVariant MarshalOutputLVVariantInStruct(IntPtr pointer, int offset)
		{
			return (LVVariant)GCHandle.FromIntPtr(Marshal.ReadIntPtr(pointer, offset)).Target;
		}

		// The stand-in keeps no .NET objects for refnums, so there is nothing behind the cookies to release.
		public static void ReleaseDotNetCookies(List<int> cookies)
		{
			cookies.Clear();
		}

		internal static IntPtr NewString(string value)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			IntPtr handle = Marshal.AllocHGlobal(4 + bytes.Length);
			Marshal.WriteInt32(handle, bytes.Length);
			Marshal.Copy(bytes, 0, handle + 4, bytes.Length);
			return handle;
		}

		internal static string ReadString(IntPtr handle)
		{
			return Marshal.PtrToStringUTF8(handle + 4, Marshal.ReadInt32(handle));
		}

		internal static string ReadPath(IntPtr dataSpace, int index)
		{
			return ReadString(Marshal.ReadIntPtr(dataSpace, 8 * index));
		}

		// Hands values out at a terminal as an array of Cluster (name, value), in order.
		internal static void WriteClusters(IntPtr dataSpace, int index, OrderedDictionary<string, LVVariant> values)
		{
			IntPtr descriptor = IntPtr.Zero;
			string[] names = new string[values.Count];
			values.Keys.CopyTo(names, 0);
			IntPtr pointer = ByteAlignment(InitMarshalArrayIn(GetDataPointerWithTDRForArrayIn2(dataSpace, names, index, 16, 8, ref descriptor), names, 0), 8);
			foreach (KeyValuePair<string, LVVariant> value in values)
			{
				MarshalElementString(ref pointer, 8, value.Key);
				MarshalElementLVVariant(ref pointer, 8, value.Value);
			}
		}

		internal static void WriteBytes(IntPtr dataSpace, int index, byte[] values)
		{
			IntPtr descriptor = IntPtr.Zero;
			IntPtr pointer = InitMarshalArrayIn(GetDataPointerWithTDRForArrayIn2(dataSpace, values, index, 1, 1, ref descriptor), values, 0);
			Marshal.Copy(values, 0, pointer, values.Length);
		}

		internal static void WriteError(IntPtr dataSpace, int index, int code, string source)
		{
			IntPtr error = Marshal.AllocHGlobal(16);
			Marshal.WriteByte(error, 1);
			Marshal.WriteInt32(error, 4, code);
			Marshal.WriteIntPtr(error, 8, NewString(source));
			Marshal.WriteIntPtr(dataSpace, 8 * index, error);
		}

		// Frees what a terminal holds, by its type: P a path, C an array of Cluster (up to the first element that
		// marshalling left unset), T an array of type codes, E an error cluster; any other a scalar, which holds nothing.
		internal static void Free(char terminalType, IntPtr handle)
		{
			if (handle == IntPtr.Zero || "PCTE".IndexOf(terminalType) < 0)
				return;
			IntPtr element = ByteAlignment(handle + 4, 8);
			for (int i = 0; terminalType == 'C' && i < Marshal.ReadInt32(handle) && Marshal.ReadIntPtr(element, 8) != IntPtr.Zero; i++, element += 16)
			{
				Marshal.FreeHGlobal(Marshal.ReadIntPtr(element));
				GCHandle.FromIntPtr(Marshal.ReadIntPtr(element, 8)).Free();
			}
			if (terminalType == 'E')
				Marshal.FreeHGlobal(Marshal.ReadIntPtr(handle, 8));
			Marshal.FreeHGlobal(handle);
		}
	}
}
