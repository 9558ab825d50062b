// Stand-in for the value types of the interop assembly NationalInstruments.LabVIEW.Interop, which comes with
// the LabVIEW Run-Time Engine 20.0 and is not on this machine; written from the calls in src/.
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.LabVIEW.Interop
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class IndexAttribute : Attribute
	{
		public IndexAttribute(int index)
		{
		}
	}

	public sealed class LVPath
	{
		private readonly string path;

		public LVPath(string path)
		{
			this.path = path;
		}

		public override string ToString()
		{
			return path;
		}
	}

	public sealed class LVVariant
	{
		public LVVariant(object value)
		{
			Value = value;
		}

		public object Value { get; }
	}

	public struct ErrorCluster
	{
		public bool Status;
		public int Code;
		public string Source;
	}

	public class VIAssemblyException : Exception
	{
		public VIAssemblyException(string message) : base(message)
		{
		}

		public VIAssemblyException(int code, string source, string viName, string methodName)
			: base(methodName + " (" + viName + ") returned error " + code + ": " + source)
		{
			Code = code;
		}

		public int Code { get; }
	}

	public static class Exceptionstrings
	{
		public const string FailedinCopyDefForLVDLL = "The run-time engine could not run the VI.";
	}

	// The data space of an entry point: room for 16 terminals of 8 bytes, terminal k at offset 8 * k.
	[StructLayout(LayoutKind.Sequential, Size = 128)]
	public struct EntryPointDSRec
	{
	}
}

namespace NationalInstruments.LabVIEW.Refnums
{
	public class VI
	{
		public uint cookie;

		public VI(uint cookie)
		{
			this.cookie = cookie;
		}
	}
}
