namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class DrawView
    {
        /// <summary>
        /// Redraws the restored strokes, scaled from the size they were drawn at to this view's.
        /// </summary>
        private void RestorePathFromStrokes()
        {
            _path = _currentDrawnStrokes.ToPath(_previousWidth, _previousHeight, Width, Height);
        }
    }
}
