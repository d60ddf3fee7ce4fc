/*
 * Adds a nested struct to the task class that holds four extent values (bottom, left, right, top),
 * and a delegate type that takes a color and message text.
 */
using TelveVik.DataSturct;
using System.Drawing;
using System.Drawing.Design;
using System.IO.Ports;
using System.Runtime.CompilerServices;

namespace TelveVik.FunctionClass
{
	public class TalsaTec2Task : TalsaTecTask
	{
		
		public struct BoundClass
		{
			
			public double EXBottom;
			
			public double EXLeft;
			
			public double EXRight;
			
			public double EXTop;
		}

		
		public delegate void MessageEvent(Color color, string Message);
	}
	
}
