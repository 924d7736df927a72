/*
 * Holds a polyelementrec's style, element size, two theta values, radius, autoradius flag and
 * scale as a byte, floats and a bool, built either from the record or from an ISurveyReader. Write
 * emits them in the same sequence the reading constructor consumes: style, elementsize, theta1,
 * theta2, radius, autoradius, scale. Reordering either side alone makes every following field come
 * back wrong.
 */
#region

using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.TypesAndEnums;

#endregion

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class compact_polyelementrec
    {
        public byte style;

        /// <summary>
        /// Both constructors assign every field, so these starting values never outlive
        /// construction.
        /// </summary>
        public float radius = 100;
        public float scale = 1;
        public float theta1 = (float)(1.0 / 3.0);
        public float theta2 = (float)(2.0 / 3.0);
        public float elementsize = 1;
        public bool autoradius;

        /// <summary>
        /// Each source value is cast to byte or float with no range check.
        /// </summary>
        public compact_polyelementrec(polyelementrec pel)
        {
            style = (byte)pel.style;

            elementsize = (float)pel.elementsize;

            theta1 = (float)pel.theta1;
            theta2 = (float)pel.theta2;

            radius = (float)pel.radius;
            
            autoradius = pel.autoradius;
            
            scale = (float)pel.scale;
        }
        
        public compact_polyelementrec(ISurveyReader sr)
        {
            style = sr.ReadByte();

            elementsize = sr.ReadFloat();

            theta1 = sr.ReadFloat();
            theta2 = sr.ReadFloat();

            radius = sr.ReadFloat();
            
            autoradius = sr.ReadBoolean();
            
            scale = sr.ReadFloat();
        }

        /// <summary>
        /// Must stay in step with the reading constructor field for field.
        /// </summary>
        public void Write(ISurveyWriter sw)
        {
            sw.Write(style);
            
            sw.Write(elementsize);
            
            sw.Write(theta1);
            sw.Write(theta2);
            
            sw.Write(radius);
            
            sw.Write(autoradius);
            
            sw.Write(scale);
        }
    }
}
