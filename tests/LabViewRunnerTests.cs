/*
 * Each test registers a StandInVI under its own path in the static LVRuntime.VIs, calls
 * LabViewRunner with an LVPath of that text and checks what comes back or what the call changed on
 * the StandInVI. The dictionary and the list of opened windows are static and outlive each test,
 * so tests must use distinct paths. The last test depends on no test ever registering Missing.vi.
 */
using LabViewHelper;
using NationalInstruments.LabVIEW.Interop;
using NationalInstruments.LabVIEW.Refnums;
using Xunit;

namespace LabViewHelper.Tests
{
	// One class: the stand-in engine's VIs are shared, so these run one at a time.
	public class LabViewRunnerTests
	{
		[Fact]
		public void GetIOListsInputsAndOutputsWithTheirValuesAndTypes()
		{
			// Terminals keep insertion order, and the value types map to type codes: 1.5 is a
			// double (Double__32Float), "sum" a string, 3 an int (I32), true a bool (Boolean).
			LVRuntime.VIs["Describe.vi"] = new StandInVI
			{
				Controls = { ["x"] = new LVVariant(1.5), ["label"] = new LVVariant("sum") },
				Indicators = { ["count"] = new LVVariant(3), ["ok"] = new LVVariant(true) },
			};

			LabViewRunner.GetIO(new LVPath("Describe.vi"), 0, out Cluster[] inputs, out Cluster[] outputs, out type[] inputTypes, out type[] outputTypes, out ErrorCluster error);

			Assert.Equal(new[] { "x", "label" }, new[] { inputs[0].name, inputs[1].name });
			Assert.Equal(new object[] { 1.5, "sum" }, new[] { inputs[0].variant__32Data.Value, inputs[1].variant__32Data.Value });
			Assert.Equal(new[] { type.Double__32Float, type.String }, inputTypes);
			Assert.Equal(new[] { "count", "ok" }, new[] { outputs[0].name, outputs[1].name });
			Assert.Equal(new object[] { 3, true }, new[] { outputs[0].variant__32Data.Value, outputs[1].variant__32Data.Value });
			Assert.Equal(new[] { type.I32, type.Boolean }, outputTypes);
			// GetIO never writes the error terminal on success, and a zero error handle reads back
			// as a cluster whose Status is false.
			Assert.False(error.Status);
		}

		[Fact]
		public void ViRunnerSetsTheNamedInputsAndHandsBackWhatTheDiagramComputed()
		{
			LVRuntime.VIs["Multiply.vi"] = new StandInVI
			{
				Controls = { ["a"] = new LVVariant(0.0), ["b"] = new LVVariant(0.0) },
				Indicators = { ["a*b"] = new LVVariant(0.0) },
				Diagram = vi => vi.Indicators["a*b"] = new LVVariant((double)vi.Controls["a"].Value * (double)vi.Controls["b"].Value),
			};
			// With a = 4.0 and b = 2.5 the Diagram yields 10.0, and Multiply.vi has a single
			// indicator, so exactly one output is expected.
			Cluster[] inputs = { new Cluster { name = "a", variant__32Data = new LVVariant(4.0) }, new Cluster { name = "b", variant__32Data = new LVVariant(2.5) } };

			LabViewRunner.ViRunner(new LVPath("Multiply.vi"), 0, inputs, out Cluster[] outputs);

			Assert.Equal("a*b", Assert.Single(outputs).name);
			Assert.Equal(10.0, outputs[0].variant__32Data.Value);
		}

		[Fact]
		public void ViWindowOpensTheWindowInItsStateAndViCloseWindowClosesItByTheRefnum()
		{
			StandInVI panel = new StandInVI();
			LVRuntime.VIs["Panel.vi"] = panel;

			// The refnum's cookie is the VI's position in the window list, counted from 1, so a
			// successful open never returns 0.
			VI reference = LabViewRunner.ViWindow(new LVPath("Panel.vi"), 0, true, State.Minimized, out ErrorCluster error);

			Assert.Equal((uint)State.Minimized, panel.State);
			Assert.True(panel.Active);
			Assert.NotEqual(0u, reference.cookie);
			Assert.False(error.Status);

			// Closing finds the VI by that cookie, then sets State to Closed and Active to false.
			LabViewRunner.ViCloseWindow(reference);

			Assert.Equal((uint)State.Closed, panel.State);
			Assert.False(panel.Active);
		}

		[Fact]
		public void GetIOAndViWindowOnAMissingPathThrowFileNotFound()
		{
			// The unknown path sets error out to code 7 with a source that names the path, which
			// is why the message is expected to contain Missing.vi.
			VIAssemblyException getIO = Assert.Throws<VIAssemblyException>(() => LabViewRunner.GetIO(new LVPath("Missing.vi"), 0, out _, out _, out _, out _, out _));
			VIAssemblyException window = Assert.Throws<VIAssemblyException>(() => LabViewRunner.ViWindow(new LVPath("Missing.vi"), 0, true, State.Standard, out _));

			Assert.Equal(7, getIO.Code);
			Assert.Equal(7, window.Code);
			Assert.Contains("Missing.vi", getIO.Message);
		}
	}
}
