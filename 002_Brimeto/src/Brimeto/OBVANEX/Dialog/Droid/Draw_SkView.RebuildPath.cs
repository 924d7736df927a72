namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class Draw_SkView
    {
        /// <summary>
        /// Redraws the restored segments, scaled from the size they were drawn at to this view's.
        /// </summary>
        private void RebuildPath()
        {
            _path = _lineSegmentList.ToPath(_originalWidth, _originalHeight, Width, Height);
        }
    }
}
