using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Models;

namespace Brimeto.Solvarix.Tools.Implementations
{
    /// <summary>
    /// Holds the key bindings and finds the one bound to a key code; the platform flavour decides what a
    /// binding does on the screen in front.
    /// </summary>
    public abstract class ShortCutHandler
    {
        /// <summary>
        /// The device's camera key (Android's KEYCODE_CAMERA) takes the camera screen's picture, which has no other
        /// shutter; nothing else adds bindings.
        /// </summary>
        public List<ShortCut> ShortCutList { get; } = new List<ShortCut>
        {
            new ShortCut { KeyCode = "Camera", FunctionType = Brimeto.Solvarix.Core.Model.TypesAndEnums.FunctionType.KeyCameraTakePicture }
        };

        protected ShortCut GetShortCut(string keyCode)
        {
            return ShortCutList.FirstOrDefault(shortCut => shortCut.KeyCode == keyCode);
        }

        public bool HandleShortCut(string keyCode)
        {
            return GetShortCut(keyCode) != null;
        }
    }
}
