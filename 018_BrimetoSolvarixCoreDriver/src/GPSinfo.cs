/*
 * Holds a receiver's type, serial number, firmware and expiry as public strings. Each field starts
 * as the translated "Unknown" text from the translation service. ToString joins the fields into
 * one labelled line.
 */
using System;

using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Driver
{

    public class GPSinfo
    {
        private ITranslationManager translateService;
        public string type;
        public string serial;
        public string firmware;
        public string expiry;

        public GPSinfo()
        {
            Initialise();
        }

        /// <summary>
        /// Initialise runs first, and then the arguments overwrite all four fields. A null argument
        /// therefore leaves its field null rather than "Unknown".
        /// </summary>
        public GPSinfo(string Type, string Serial, string Firmware, string Expiry)
        {
            Initialise();
            type = Type;
            serial = Serial;
            firmware = Firmware;
            expiry = Expiry;
        }

        public override string ToString()
        {
            return "Type:" + type + " Ser.No.:" + serial + " Firmware:" + firmware + "Expiry:" + expiry;
        }

        private void Initialise()
        {
            // Every constructor resolves the service here, so ITranslationManager must be
            // registered with DependencyManager before any GPSinfo is created.
            translateService = DependencyManager.Get<ITranslationManager>();
            // All four fields use the same id and fallback, so they start with identical text.
            type = translateService.GetTranslationFromId("_gl_Unknown", "Unknown");
            serial = translateService.GetTranslationFromId("_gl_Unknown", "Unknown");
            firmware = translateService.GetTranslationFromId("_gl_Unknown", "Unknown");
            expiry = translateService.GetTranslationFromId("_gl_Unknown", "Unknown");
        }
    }
}
