using System;
using System.Runtime.InteropServices;
using NationalInstruments.LabVIEW.Interop;
using NationalInstruments.LabVIEW.Refnums;

namespace LabViewHelper
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("LVDNDMGenerator","1.0.0")]
	[System.Security.SecuritySafeCritical()]
	public enum State : uint
	{
		Invalid = 0,
		Standard = 1,
		Closed = 2,
		Hidden = 3,
		Minimized = 4,
		Maximized = 5,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("LVDNDMGenerator","1.0.0")]
	[System.Security.SecuritySafeCritical()]
	public enum type : byte
	{
		Invalid__32Type = 0,
		Void = 1,
		I8 = 2,
		I16 = 3,
		I32 = 4,
		I64 = 5,
		U8 = 6,
		U16 = 7,
		U32 = 8,
		U64 = 9,
		Single__32Float = 10,
		Double__32Float = 11,
		Extended__32Float = 12,
		Single__32Complex = 13,
		Double__32Complex = 14,
		Extended__32Complex = 15,
		Enum__32U8 = 16,
		Enum__32U16 = 17,
		Enum__32U32 = 18,
		Enum__32U64 = 19,
		Single__32Float__32With__32Unit = 20,
		Double__32Float__32With__32Unit = 21,
		Extended__32Float__32With__32Unit = 22,
		Single__32Complex__32with__32Unit = 23,
		Double__32Complex__32with__32Unit = 24,
		Extended__32Complex__32with__32Unit = 25,
		Boolean = 26,
		String = 27,
		Path = 28,
		Picture = 29,
		Tag = 30,
		Array = 31,
		Cluster = 32,
		Variant = 33,
		LV__32Variant = 34,
		Waveform = 35,
		Timestamp = 36,
		Digital__32Waveform = 37,
		Digital__32Data = 38,
		ExpressData = 39,
		Refnum = 40,
		External__32Data = 41,
		VI = 42,
		Poly__32VI = 43,
		LabVIEW__32Class__32Instance = 44,
		Fixed__32Point = 45,
		Set__32Collection = 46,
		Map__32Collection = 47,
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("LVDNDMGenerator","1.0.0")]
	[System.Security.SecuritySafeCritical()]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
	public sealed class LabViewRunner
	{
		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static void ViRunner(
		    LVPath path,
			Int32 options,
			Cluster[] input,
			out Cluster[] output)
		{			
			int status = 0;
			IntPtr dataSpace = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			status = LVRuntime.ReserveEntryPointDataSpaceFunc(0, LvClient.LVClient, dataSpace);
			if (status != 0)
				LvClient.LVRuntimeInst.throwMissingDependencyException();
			System.Collections.Generic.List<int> cookies = new System.Collections.Generic.List<int>();
			try
			{
				DataMarshal.MarshalInputPath(dataSpace, path, 11);
				DataMarshal.MarshalInputInt32(dataSpace, options, 9);
				IntPtr inputDescriptor = IntPtr.Zero;
				IntPtr inputData = DataMarshal.InitMarshalArrayIn(DataMarshal.GetDataPointerWithTDRForArrayIn2(dataSpace, input, 10, 16, 8, ref inputDescriptor), input, 0);
				ArrayMarshalMethods.MarshalArrayOfCluster(input, inputData, cookies, inputDescriptor, new System.Collections.Generic.List<int>());
				status = LVRuntime.CallVIFromDllFunc(0, LvClient.LVClient, dataSpace);
				if (status != 0)
				{
					throw new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				}
				IntPtr outputData = DataMarshal.GetDataPointerForArrayOut(dataSpace, typeof(Cluster[]), 3);
				output = (Cluster[])ArrayMarshalMethods.MarshalOutArrayOfCluster(outputData, typeof(Cluster[]));
			}
			finally
			{
				DataMarshal.ReleaseDotNetCookies(cookies);
				status = LVRuntime.ReleaseEntryPointDataSpaceFunc(0, LvClient.LVClient, dataSpace);
				Marshal.FreeHGlobal(dataSpace);
			}
		}

		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static VI ViWindow(
		    LVPath vi__32path,
			Int32 options,
			Boolean activate__63,
			State state,
			out ErrorCluster error)
		{
			int status = 0;
			IntPtr dataSpace = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			status = LVRuntime.ReserveEntryPointDataSpaceFunc(1, LvClient.LVClient, dataSpace);
			if (status != 0)
				LvClient.LVRuntimeInst.throwMissingDependencyException();
			System.Collections.Generic.List<int> cookies = new System.Collections.Generic.List<int>();
			try
			{
				DataMarshal.MarshalInputPath(dataSpace, vi__32path, 0);
				DataMarshal.MarshalInputInt32(dataSpace, options, 1);
				DataMarshal.MarshalInputBoolean(dataSpace, activate__63, 2);
				DataMarshal.MarshalInputEnum32(dataSpace, state, 3);
				status = LVRuntime.CallVIFromDllFunc(1, LvClient.LVClient, dataSpace);
				if (status != 0)
				{
					throw new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				}
				ErrorCluster errorIn = DataMarshal.MarshalOutputErrorClusterNew(dataSpace, 7);
				ErrorCluster mergedError = DataMarshal.MarshalOutputErrorClusterNew(dataSpace, 7);
				VI viReference = new VI(DataMarshal.MarshalOutputSpecificReferenceNumber(dataSpace, 6).cookie);
				error = DataMarshal.MarshalOutputErrorClusterNew(dataSpace, 7);
				if (errorIn.Status)
				{
					throw new VIAssemblyException(errorIn.Code, errorIn.Source, "ViWindow.vi", "ViWindow");
				}
				if (mergedError.Status)
				{
					throw new VIAssemblyException(mergedError.Code, mergedError.Source, "ViWindow.vi", "ViWindow");
				}
				return viReference;
			}
			finally
			{
				DataMarshal.ReleaseDotNetCookies(cookies);
				status = LVRuntime.ReleaseEntryPointDataSpaceFunc(1, LvClient.LVClient, dataSpace);
				Marshal.FreeHGlobal(dataSpace);
			}
		}

		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static void ViCloseWindow(
		    VI reference)
		{
			int status = 0;
			IntPtr dataSpace = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			status = LVRuntime.ReserveEntryPointDataSpaceFunc(2, LvClient.LVClient, dataSpace);
			if (status != 0)
				LvClient.LVRuntimeInst.throwMissingDependencyException();
			System.Collections.Generic.List<int> cookies = new System.Collections.Generic.List<int>();
			try
			{
				DataMarshal.MarshalInputSpecificReferenceNumber(dataSpace, reference, 11);
				status = LVRuntime.CallVIFromDllFunc(2, LvClient.LVClient, dataSpace);
				if (status != 0)
				{
					throw new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				}
			}
			finally
			{
				DataMarshal.ReleaseDotNetCookies(cookies);
				status = LVRuntime.ReleaseEntryPointDataSpaceFunc(2, LvClient.LVClient, dataSpace);
				Marshal.FreeHGlobal(dataSpace);
			}
		}

		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		public static void GetIO(
		    LVPath vi__32path,
			Int32 options,
			out Cluster[] input,
			out Cluster[] output,
			out type[] input_type,
			out type[] output_type,
			out ErrorCluster error)
		{
		    int status = 0;
			IntPtr dataSpace = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(EntryPointDSRec)));
			status = LVRuntime.ReserveEntryPointDataSpaceFunc(3, LvClient.LVClient, dataSpace);
			if (status != 0)
				LvClient.LVRuntimeInst.throwMissingDependencyException();
		    System.Collections.Generic.List<int> cookies = new System.Collections.Generic.List<int>();
			try
			{
				DataMarshal.MarshalInputPath(dataSpace, vi__32path, 0);
				DataMarshal.MarshalInputInt32(dataSpace, options, 5);
				status = LVRuntime.CallVIFromDllFunc(3, LvClient.LVClient, dataSpace);
				if (status != 0)
				{
					throw new VIAssemblyException(Exceptionstrings.FailedinCopyDefForLVDLL);
				}
				ErrorCluster errorIn = DataMarshal.MarshalOutputErrorClusterNew(dataSpace, 15);
				ErrorCluster errorOut = DataMarshal.MarshalOutputErrorClusterNew(dataSpace, 15);
				IntPtr inputData = DataMarshal.GetDataPointerForArrayOut(dataSpace, typeof(Cluster[]), 4);
				input = (Cluster[])ArrayMarshalMethods.MarshalOutArrayOfCluster(inputData, typeof(Cluster[]));
				IntPtr outputData = DataMarshal.GetDataPointerForArrayOut(dataSpace, typeof(Cluster[]), 6);
				output = (Cluster[])ArrayMarshalMethods.MarshalOutArrayOfCluster(outputData, typeof(Cluster[]));
				IntPtr inputTypeData = DataMarshal.GetDataPointerForArrayOut(dataSpace, typeof(type[]), 8);
				input_type = (type[])ArrayMarshalMethods.MarshalOutArrayOfEnumByte(inputTypeData, typeof(type[]));
				IntPtr outputTypeData = DataMarshal.GetDataPointerForArrayOut(dataSpace, typeof(type[]), 10);
				output_type = (type[])ArrayMarshalMethods.MarshalOutArrayOfEnumByte(outputTypeData, typeof(type[]));
				error = DataMarshal.MarshalOutputErrorClusterNew(dataSpace, 15);
				if (errorIn.Status)
				{
					throw new VIAssemblyException(errorIn.Code, errorIn.Source, "LabViewHelper.vi", "GetIO");
				}
				if(errorOut.Status)
				{
					throw new VIAssemblyException(errorOut.Code, errorOut.Source, "LabViewHelper.vi", "GetIO");
				}
			}
			finally
			{
				DataMarshal.ReleaseDotNetCookies(cookies);
				status = LVRuntime.ReleaseEntryPointDataSpaceFunc(3, LvClient.LVClient, dataSpace);
				Marshal.FreeHGlobal(dataSpace);
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("LVDNDMGenerator","1.0.0")]
	[System.Security.SecuritySafeCritical()]
	[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
	public struct Cluster
	{
		[Index(0)]
		public String name;

		[Index(1)]
		public LVVariant variant__32Data;

		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		internal void MarshalClusterToLV(ref IntPtr pointer, System.Collections.Generic.List<int> cookies, IntPtr typeDescriptor, System.Collections.Generic.List<int> nesting)
		{
			DataMarshal.MarshalElementString(ref pointer, 8, name);
			DataMarshal.MarshalElementLVVariant(ref pointer, 8, variant__32Data);
			pointer = DataMarshal.ByteAlignment(pointer, 8);
		}

		[System.Security.SecuritySafeCritical()]
		[System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState,System.Runtime.ConstrainedExecution.Cer.Success)]
		internal Int32 MarshalClusterFromLV(IntPtr pointer)
		{
			name = DataMarshal.MarshalOutputStringInStruct(pointer, 0);
			variant__32Data = DataMarshal.MarshalOutputLVVariantInStruct(pointer, 8);
			return 16;
		}
	}
}
