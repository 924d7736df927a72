/*
 * Describes one keyboard shortcut as a key code, a toggle key code, the function it triggers and a
 * list of page types it is limited to. All members are plain get/set properties, so the shape is
 * driven by JSON serialisation with Json.NET.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Models
{
    public class ShortCut
    {
        private string toggleKeyCode;

        public string ToggleKeyCode
        {
            get => toggleKeyCode;
            set => toggleKeyCode = value;
        }
        private string keyCode;

        public string KeyCode
        {
            get => keyCode;
            set => keyCode = value;
        }

        private FunctionType functionType;

        /// <summary>
        /// StringEnumConverter makes Json.NET write and read FunctionType as the enum member's name
        /// rather than its number, so renaming a member changes the stored form.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public FunctionType FunctionType
        {
            get => functionType;
            set => functionType = value;
        }

        /// <summary>
        /// No list is created by default, so PagesWhiteList is null until it is set or
        /// deserialised.
        /// </summary>
        private List<PageType> pagesWhiteList;

        public List<PageType> PagesWhiteList
        {
            get => pagesWhiteList;
            set => pagesWhiteList = value;
        }
    }
}
