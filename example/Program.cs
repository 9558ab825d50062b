// Calls LabViewRunner on Add.vi, a VI of the stand-in run-time engine under stubs/: x and y come from the command line.
using System;
using System.Globalization;
using LabViewHelper;
using NationalInstruments.LabVIEW.Interop;
using NationalInstruments.LabVIEW.Refnums;

// Both numbers are parsed with the invariant culture, so "2.5" reads the same under any locale;
// with no arguments x is 1 and y is 2, and text that is not a number makes Parse throw.
double x = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : 1;
double y = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 2;
// The Diagram unboxes both controls with (double) casts, so every value given to x or y must be a
// double; a control no input names keeps 0.0.
StandInVI add = new StandInVI
{
	Controls = { ["x"] = new LVVariant(0.0), ["y"] = new LVVariant(0.0) },
	Indicators = { ["x+y"] = new LVVariant(0.0) },
	Diagram = vi => vi.Indicators["x+y"] = new LVVariant((double)vi.Controls["x"].Value + (double)vi.Controls["y"].Value),
};
// Paths are looked up by exact text, so this key is what lets each LVPath("Add.vi") below find the
// VI.
LVRuntime.VIs["Add.vi"] = add;

// The inputs and outputs come back in the order the VI declared them, here x and y, each a double
// of 0.0.
LabViewRunner.GetIO(new LVPath("Add.vi"), 0, out Cluster[] inputs, out Cluster[] outputs, out type[] inputTypes, out type[] outputTypes, out ErrorCluster error);
for (int i = 0; i < inputs.Length; i++)
	Console.WriteLine("input " + inputs[i].name + " (" + inputTypes[i] + ") = " + inputs[i].variant__32Data.Value);
for (int i = 0; i < outputs.Length; i++)
	Console.WriteLine("output " + outputs[i].name + " (" + outputTypes[i] + ") = " + outputs[i].variant__32Data.Value);

// Each cluster sets the control with its name, and a name that matches no control is ignored; with
// the defaults the output printed is x+y = 3.
Cluster[] values = { new Cluster { name = "x", variant__32Data = new LVVariant(x) }, new Cluster { name = "y", variant__32Data = new LVVariant(y) } };
LabViewRunner.ViRunner(new LVPath("Add.vi"), 0, values, out outputs);
foreach (Cluster output in outputs)
	Console.WriteLine("ran Add.vi: " + output.name + " = " + Convert.ToString(output.variant__32Data.Value, CultureInfo.InvariantCulture));

// The call writes the state and activation into the StandInVI itself, which is why add shows
// Maximized and True afterwards.
VI window = LabViewRunner.ViWindow(new LVPath("Add.vi"), 0, true, State.Maximized, out error);
Console.WriteLine("window: " + (State)add.State + ", active " + add.Active);
// Closing sets State to Closed and Active to false, so the next line prints Closed, False.
LabViewRunner.ViCloseWindow(window);
Console.WriteLine("window: " + (State)add.State + ", active " + add.Active);

try
{
	// Missing.vi was never registered, so the call gets error code 7 and throws instead of
	// returning.
	LabViewRunner.GetIO(new LVPath("Missing.vi"), 0, out inputs, out outputs, out inputTypes, out outputTypes, out error);
}
catch (VIAssemblyException exception)
{
	Console.WriteLine(exception.Message);
}
try
{
	LabViewRunner.ViWindow(new LVPath("Missing.vi"), 0, true, State.Standard, out error);
}
catch (VIAssemblyException exception)
{
	Console.WriteLine(exception.Message);
}
