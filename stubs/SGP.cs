// Stand-in for the SGP runtime library: it draws nothing; what its renderer would show is written as trace lines.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace SGP
{
	public class XRtlExceptionDialog
	{
		// Writes the message as a trace line too, so that a run can be read.
		public void ShowDialog(Exception exception)
		{
			XTrace.Write("error {0}", exception.Message);
			MessageBox.Show(exception.Message, "Error");
		}
	}

	internal static class XTrace
	{
		// One line on standard output for each thing that the renderer would show.
		public static void Write(string format, params object[] args)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args));
		}
	}
}
