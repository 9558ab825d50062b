using System;
using System.Resources;
using System.Reflection;
using NationalInstruments.LabVIEW.Interop;

namespace LabViewHelper
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("LVDNDMGenerator","1.0.0")]
	[System.Security.SecuritySafeCritical()]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
	internal sealed class LvClient
	{
		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		static LvClient()
		{
		}
		private LvClient()
		{
		}

		internal static String[] EPointNames = new String[] {
			"ViRunner.vi",
			"ViWindow.vi",
			"ViCloseWindow.vi",
			"LabViewHelper.vi"
		};

		internal static ResourceManager StringResource = new ResourceManager("NationalInstruments.LabVIEW.Interop.Exceptionstrings", typeof(Exceptionstrings).Assembly);

		internal static LVRuntime LVRuntimeInst = new LVRuntime(LvClient.EPointNames, Assembly.GetAssembly(typeof(LvClient)).Location, "20.0", true);

		internal static IntPtr LVClient = LVRuntimeInst.LVClientPtr;
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("LVDNDMGenerator","1.0.0")]
	[System.Security.SecuritySafeCritical()]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
	internal sealed class ArrayMarshalMethods
	{
		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static void MarshalArrayOfCluster(Array clusters, IntPtr dataPointer, System.Collections.Generic.List<int> cookies, IntPtr typeDescriptor, System.Collections.Generic.List<int> nesting)
		{
			dataPointer = DataMarshal.ByteAlignment(dataPointer,8);
			foreach(Cluster item in clusters)
			{
				nesting.Add(0);
				item.MarshalClusterToLV(ref dataPointer, cookies, typeDescriptor, nesting);
				nesting.RemoveAt(nesting.Count - 1);
			}
		}
		
		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static Array MarshalOutArrayOfCluster(IntPtr handle, Type arrayType)
		{
			IntPtr element;
			int[] dimensions;
			bool fastMarshalled;
			Array result = DataMarshal.CreateArrayOut(handle, arrayType, out element, out dimensions, out fastMarshalled, 0);
			element = DataMarshal.ByteAlignment(element,8);
			int count = result.Length;
			for (int i = 0; i < count; i++)
			{
				int[] index = DataMarshal.InitArrayIndex(dimensions, dimensions.Length, i);
				Cluster cluster = new Cluster();			
				int size = cluster.MarshalClusterFromLV(element);
				result.SetValue(cluster, index);
				element = new IntPtr(element.ToInt64() + size);
			}

			return result;
		}
		
		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static Array MarshalOutArrayOfEnumByte(IntPtr handle, Type arrayType)
		{
			IntPtr element;
			int[] dimensions;
			bool fastMarshalled;
			Array result = DataMarshal.CreateArrayOut(handle, arrayType, out element, out dimensions, out fastMarshalled, 0);
			int count = result.Length;
			int rank = result.Rank;
			for (int i = 0; i < count; i++)
			{
				DataMarshal.MarshalOutputEnumByteInArray(ref element, result, DataMarshal.InitArrayIndex(dimensions, rank, i), 1);
			}

			return result;
		}
	}
}
