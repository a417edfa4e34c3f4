using System.Drawing;

namespace PSTMerge.Properties
{
	internal static class Resources
	{
		// The banner art is missing: a blank placeholder the size of Form1's picture box.
		internal static Bitmap LoadAlternateBitmap()
		{
			return new Bitmap(679, 82);
		}
	}
}
