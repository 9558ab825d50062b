// Stand-in for LVRuntime of the interop assembly NationalInstruments.LabVIEW.Interop and for the LabVIEW Run-Time
// Engine 20.0 behind it, which this machine lacks. It runs the entry points of src/ on StandInVIs kept in memory:
// a VI here is no file on disk, and has no real window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace NationalInstruments.LabVIEW.Interop
{
	public sealed class LVRuntime
	{
		// The VIs this engine has, by path (the LVPath's text).
		public static readonly Dictionary<string, StandInVI> VIs = new Dictionary<string, StandInVI>();

		// Each entry point: the types of its terminals by index (see DataMarshal.Free), and what it does.
		private static readonly Dictionary<string, (string Terminals, Action<IntPtr> Run)> EntryPoints = new Dictionary<string, (string, Action<IntPtr>)>
		{
			{ "ViRunner.vi", ("...C......CP....", RunVI) },
			{ "ViWindow.vi", ("P......E........", OpenWindow) },
			{ "ViCloseWindow.vi", ("................", CloseWindow) },
			{ "LabViewHelper.vi", ("P...C.C.T.T....E", GetIO) },
		};

		// The VIs whose windows were opened; a VI refnum's cookie is its place here, from 1.
		private static readonly List<StandInVI> Windows = new List<StandInVI>();

		private readonly string[] entryPointNames;
		private readonly string version;

		public LVRuntime(string[] entryPointNames, string assemblyLocation, string version, bool unused)
		{
			this.entryPointNames = entryPointNames;
			this.version = version;
			LVClientPtr = GCHandle.ToIntPtr(GCHandle.Alloc(this));
		}

		public IntPtr LVClientPtr { get; }

		public void throwMissingDependencyException()
		{
			throw new VIAssemblyException("This assembly needs the LabVIEW Run-Time Engine " + version + " with all of its VIs.");
		}

		public static int ReserveEntryPointDataSpaceFunc(int index, IntPtr client, IntPtr dataSpace)
		{
			string[] names = EntryPointNames(client);
			if (index >= names.Length || !EntryPoints.ContainsKey(names[index]))
				return 1;
			int size = Marshal.SizeOf<EntryPointDSRec>();
			Marshal.Copy(new byte[size], 0, dataSpace, size);
			return 0;
		}

		public static int CallVIFromDllFunc(int index, IntPtr client, IntPtr dataSpace)
		{
			EntryPoint(index, client).Run(dataSpace);
			return 0;
		}

		public static int ReleaseEntryPointDataSpaceFunc(int index, IntPtr client, IntPtr dataSpace)
		{
			string terminals = EntryPoint(index, client).Terminals;
			for (int k = 0; k < terminals.Length; k++)
				DataMarshal.Free(terminals[k], Marshal.ReadIntPtr(dataSpace, 8 * k));
			return 0;
		}

		// The entry-point names of the runtime that LVClientPtr names.
		private static string[] EntryPointNames(IntPtr client)
		{
			return ((LVRuntime)GCHandle.FromIntPtr(client).Target).entryPointNames;
		}

		private static (string Terminals, Action<IntPtr> Run) EntryPoint(int index, IntPtr client)
		{
			return EntryPoints[EntryPointNames(client)[index]];
		}

		// The VI at the path in a terminal; for a path that is not in VIs, error out is set to 7, file not found.
		private static StandInVI Open(IntPtr dataSpace, int pathIndex, int errorIndex)
		{
			string path = DataMarshal.ReadPath(dataSpace, pathIndex);
			if (!VIs.TryGetValue(path, out StandInVI vi))
				DataMarshal.WriteError(dataSpace, errorIndex, 7, "Open VI Reference: " + path);
			return vi;
		}

		// The type code (src/'s type enum) of a variant's value.
		private static byte TypeCode(LVVariant variant)
		{
			return variant.Value switch
			{
				sbyte => 2, short => 3, int => 4, long => 5, byte => 6, ushort => 7, uint => 8, ulong => 9,
				float => 10, double => 11, bool => 26, string => 27, _ => 0,
			};
		}

		// ViRunner.vi: 11 VI path, 9 options, 10 input clusters; out: 3 output clusters, none for a path not in VIs.
		// Sets each control that an input names, runs the Diagram and hands back every indicator.
		private static void RunVI(IntPtr dataSpace)
		{
			if (!VIs.TryGetValue(DataMarshal.ReadPath(dataSpace, 11), out StandInVI vi))
				return;
			IntPtr inputs = Marshal.ReadIntPtr(dataSpace, 8 * 10);
			IntPtr element = DataMarshal.ByteAlignment(inputs + 4, 8);
			for (int i = 0; i < Marshal.ReadInt32(inputs); i++, element += 16)
			{
				string name = DataMarshal.MarshalOutputStringInStruct(element, 0);
				if (vi.Controls.ContainsKey(name))
					vi.Controls[name] = DataMarshal.MarshalOutputLVVariantInStruct(element, 8);
			}
			vi.Diagram?.Invoke(vi);
			DataMarshal.WriteClusters(dataSpace, 3, vi.Indicators);
		}

		// ViWindow.vi: 0 VI path, 1 options, 2 activate?, 3 state; out: 6 VI refnum, 7 error out.
		private static void OpenWindow(IntPtr dataSpace)
		{
			StandInVI vi = Open(dataSpace, 0, 7);
			if (vi == null)
				return;
			vi.Active = Marshal.ReadByte(dataSpace, 8 * 2) != 0;
			vi.State = (uint)Marshal.ReadInt32(dataSpace, 8 * 3);
			if (!Windows.Contains(vi))
				Windows.Add(vi);
			Marshal.WriteInt32(dataSpace, 8 * 6, Windows.IndexOf(vi) + 1);
		}

		// ViCloseWindow.vi: 11 VI refnum; one that names no VI changes nothing.
		private static void CloseWindow(IntPtr dataSpace)
		{
			int cookie = Marshal.ReadInt32(dataSpace, 8 * 11);
			if (cookie < 1 || cookie > Windows.Count)
				return;
			Windows[cookie - 1].State = 2;
			Windows[cookie - 1].Active = false;
		}

		// LabViewHelper.vi: 0 VI path, 5 options; out: 4 controls, 6 indicators, 8 and 10 their type codes, 15 error out.
		private static void GetIO(IntPtr dataSpace)
		{
			StandInVI vi = Open(dataSpace, 0, 15);
			if (vi == null)
				return;
			DataMarshal.WriteClusters(dataSpace, 4, vi.Controls);
			DataMarshal.WriteClusters(dataSpace, 6, vi.Indicators);
			DataMarshal.WriteBytes(dataSpace, 8, vi.Controls.Values.Select(TypeCode).ToArray());
			DataMarshal.WriteBytes(dataSpace, 10, vi.Indicators.Values.Select(TypeCode).ToArray());
		}
	}

	// A VI of the stand-in engine: its controls and indicators by name, in order, the Diagram that computes the
	// indicators from the controls, and its window's State (a code of src/'s State enum; 2, Closed, at first) and Active.
	public sealed class StandInVI
	{
		public readonly OrderedDictionary<string, LVVariant> Controls = new OrderedDictionary<string, LVVariant>();
		public readonly OrderedDictionary<string, LVVariant> Indicators = new OrderedDictionary<string, LVVariant>();
		public Action<StandInVI> Diagram;
		public uint State = 2;
		public bool Active;
	}
}
