// Stand-in for iOS's CoreGraphics (this machine has no iOS SDK): the geometry types 004 and 011 use; nothing is drawn.
namespace CoreGraphics
{
	public struct CGPoint
	{
		public CGPoint(nfloat x, nfloat y) { X = x; Y = y; }
		public nfloat X { get; set; }
		public nfloat Y { get; set; }
	}

	public struct CGSize
	{
		public CGSize(nfloat width, nfloat height) { Width = width; Height = height; }
		public nfloat Width { get; set; }
		public nfloat Height { get; set; }
	}

	public struct CGRect
	{
		public static readonly CGRect Empty = new CGRect();

		public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) { X = x; Y = y; Width = width; Height = height; }
		public CGRect(CGPoint location, CGSize size) : this(location.X, location.Y, size.Width, size.Height) { }

		public nfloat X { get; set; }
		public nfloat Y { get; set; }
		public nfloat Width { get; set; }
		public nfloat Height { get; set; }

		public void Inflate(nfloat x, nfloat y)
		{
			X -= x; Y -= y; Width += 2 * x; Height += 2 * y;
		}
	}

	public class CGColor
	{
		public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha) { Components = new[] { red, green, blue, alpha }; }
		public nfloat[] Components { get; }
	}
}

namespace CoreAnimation
{
	using CoreGraphics;

	// Stand-in for a view's layer: it keeps the shadow settings.
	public class CALayer
	{
		public CGSize ShadowOffset { get; set; }
		public nfloat ShadowRadius { get; set; }
		public float ShadowOpacity { get; set; }
		public CGColor ShadowColor { get; set; }
	}
}
