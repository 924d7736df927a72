/*
 * Exposes a shortcut list and handles a key code string, returning a bool.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Models;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IShortCutHandler
    {
        List<ShortCut> ShortCutList { get; }
        bool HandleShortCut(string keyCode);
    }
}
