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
            var bitmap = Bitmap.CreateBitmap(Width, Height, Bitmap.Config.Argb8888);
            _paint.StrokeWidth = 10;
            _paint.Color = Color.Black;
            using (Canvas canvas = new Canvas(bitmap))
            {
                canvas.DrawColor(Color.White);
                canvas.DrawPath(_path, _paint);
            }
            return bitmap;
        }
    }
}
