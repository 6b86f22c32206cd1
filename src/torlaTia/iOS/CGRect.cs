/*
 * A frame given as origin and size, as the unified API names it; SetUnifiedFrame applies it.
 */
namespace torlaTia.iOS
{
	public struct CGRect
	{
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }

		public CGRect (float _x, float _y, float _width, float _height) : this ()
		{
			X = _x;
			Y = _y;
			Width = _width;
			Height = _height;
		}
	}
}
