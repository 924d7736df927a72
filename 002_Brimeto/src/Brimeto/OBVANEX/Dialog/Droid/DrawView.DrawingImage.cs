using Android.Graphics;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class DrawView
    {
        /// <summary>
        /// The drawing in black on white, at the view's size.
        /// </summary>
        public Bitmap GetDrawingImage()
        {
            var b = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
            _paint.StrokeWidth = 10;
            _paint.Color = Color.Black;
            using (Canvas c1 = new Canvas(b))
            {
                c1.DrawColor(Color.White);
                c1.DrawPath(_path, _paint);
            }
            return b;
        }
    }
}
