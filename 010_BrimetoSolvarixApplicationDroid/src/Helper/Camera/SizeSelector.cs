/*
 * Narrows the sizes offered by the camera view library to one. It keeps the Camera2Fragment's
 * current size when an offered size has the same width and height; otherwise it takes the first
 * offered size and stores it back as the fragment's current size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Application.Droid.Fragments;

namespace Brimeto.Solvarix.Application.Droid.Helper.Camera
{
    public class SizeSelector : Java.Lang.Object, Com.Telvavo.Cameraview.Size.ISizeSelector
    {
        private readonly Camera2Fragment _camera2Fragment;
        private IList<Com.Telvavo.Cameraview.Size.Size> _sizeList;

        public SizeSelector (Camera2Fragment camera2Fragment)
        {
            _camera2Fragment = camera2Fragment;
        }

        public IList<Com.Telvavo.Cameraview.Size.Size> SizeList
        {
            get => _sizeList;
            private set => _sizeList = value;
        }

        public IList<Com.Telvavo.Cameraview.Size.Size> Select(IList<Com.Telvavo.Cameraview.Size.Size> sizeList)
        {
            var currentSize = _camera2Fragment.CurrentCameraSize;
            // SizeList keeps the whole offered list, even though only one size is returned.
            SizeList = sizeList;

            // With an empty offered list, FirstOrDefault returns null, so the result holds a
            // single null entry.
            if (currentSize == null)
                return new List<Com.Telvavo.Cameraview.Size.Size>() { (_camera2Fragment.CurrentCameraSize = sizeList.FirstOrDefault()) };

            var matchingSize = sizeList.FirstOrDefault(size => size.Width == currentSize.Width && size.Height == currentSize.Height);

            return matchingSize == null ?
                new List<Com.Telvavo.Cameraview.Size.Size>() { (_camera2Fragment.CurrentCameraSize = sizeList.FirstOrDefault()) } :
                new List<Com.Telvavo.Cameraview.Size.Size>() { matchingSize };
        }
    }
}
