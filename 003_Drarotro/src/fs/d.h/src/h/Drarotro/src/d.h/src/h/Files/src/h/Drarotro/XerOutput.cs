#nullable disable
#pragma warning disable

using System.Diagnostics;

namespace d.h
{
	internal static class XerOutput
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly byte[] CrLf;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int Count;

		static XerOutput()
		{
			XerOutput.CrLf = new byte[] { 13, 10 };
		}
	}
}
