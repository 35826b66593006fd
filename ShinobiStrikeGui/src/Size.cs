/*
 * Holds an integer height and width; note the constructor takes height first.
 */
namespace ShinobiStrikeGui
{
	public class Size
	{
		public int Height=0;
		public int Width=0;

		public Size (int height, int width)
		{
			this.Height=height;
			this.Width=width;
		}
	}
}
