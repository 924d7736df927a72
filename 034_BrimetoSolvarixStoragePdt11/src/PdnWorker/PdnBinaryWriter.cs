/*
 * Serializes storage model objects into a binary file created at the given path, using
 * BinaryWriter's little-endian primitives. Higher-level Write overloads are built from lower ones:
 * text specifications, rectangles and coordinates break down into ints, doubles, strings and
 * colors. Lists are written as a 32-bit count, an optional type tag, then their elements. Several
 * writers substitute a default instance for null so that every field is still emitted and later
 * fields keep their expected offsets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Styles;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnBinaryWriter : BinaryWriter
    {
        private readonly string pdnPath;

        /// <summary>
        /// FileMode.Create truncates an existing file. The stream belongs to the writer, so
        /// disposing the writer closes the file.
        /// </summary>
        public PdnBinaryWriter(string pdnPath) : base(File.Open(pdnPath, FileMode.Create, FileAccess.Write))
        {
            this.pdnPath = pdnPath;
        }

        /// <summary>
        /// The setter lets callers seek back and overwrite bytes already written.
        /// </summary>
        public long Position
        {
            get
            {
                return BaseStream.Position;
            }
            set
            {
                BaseStream.Position = value;
            }
        }

        public string PdnPath
        {
            get
            {
                return pdnPath;
            }
        }

        /// <summary>
        /// Fixed for every instance, so each file this writer produces is stamped with the same
        /// version.
        /// </summary>
        public PdnVersion PdnVersion
        {
            get
            {
                return PdnVersion.V4002;
            }
        }

        /// <summary>
        /// Emits the version as a 4-byte int.
        /// </summary>
        public void WritePdnVersion()
        {
            Write((int)PdnVersion);
        }

        /// <summary>
        /// The layout is a 4-byte length prefix followed by the raw bytes. For example, three bytes
        /// produce 7 bytes in all, and null produces four zero bytes.
        /// </summary>
        public void WriteDataWithStartingLength(byte[] data)
        {
            if (data == null)
                data = new byte[0];
            Write(data.Length);
            Write(data);
        }

        /// <summary>
        /// BinaryWriter throws on a null string, so null is mapped to empty. An empty string is
        /// written as a single zero length byte.
        /// </summary>
        public override void Write(string value)
        {
            if (value == null)
                value = string.Empty;
            base.Write(value);
        }

        /// <summary>
        /// Packs the color into one 32-bit ARGB int, with alpha in the high byte.
        /// </summary>
        public void Write(Color color)
        {
            Write(color.ToArgb());
        }

        /// <summary>
        /// A null coordinate is written as a default CoordinateModel, so all four fields are still
        /// emitted.
        /// </summary>
        public void WriteCoordinateXyz(CoordinateModel coordinateModel)
        {
            if (coordinateModel == null)
                coordinateModel = new CoordinateModel();
            Write(coordinateModel.X);
            Write(coordinateModel.Y);
            Write(coordinateModel.Z);
            Write(coordinateModel.Type);
        }

        /// <summary>
        /// The count comes first, then each entry in full XYZ-plus-Type form. Null entries become
        /// default coordinates through WriteCoordinateXyz.
        /// </summary>
        public void WriteCoordinateXyzList(List<CoordinateModel> coordinateModelList)
        {
            Write(coordinateModelList.Count);
            using (List<CoordinateModel>.Enumerator enumerator = coordinateModelList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    WriteCoordinateXyz(enumerator.Current);
            }
        }

        /// <summary>
        /// Only X and Y are written, not Z or Type. Unlike WriteCoordinateXyz, there is no null
        /// substitution here.
        /// </summary>
        public void WriteCoordinateXy(CoordinateModel coordinateModel)
        {
            Write(coordinateModel.X);
            Write(coordinateModel.Y);
        }

        public void Write(EarthCoordinateModel earthCoordinateModel)
        {
            // Same fixed layout as ReadEarthCoordinateLla: latitude, longitude, altitude.
            if (earthCoordinateModel == null)
                earthCoordinateModel = new EarthCoordinateModel();
            Write(earthCoordinateModel.Latitude);
            Write(earthCoordinateModel.Longitude);
            Write(earthCoordinateModel.Altitude);
        }

        public void Write(TextSpecification textSpecification)
        {
            // Field order of ReadTextSpecification.
            if (textSpecification == null)
                textSpecification = new TextSpecification();
            Write((int)textSpecification.Alignment);
            Write(textSpecification.Angle);
            Write(textSpecification.BackgroundColor);
            Write(textSpecification.Bold);
            Write(textSpecification.DataVersion);
            Write(textSpecification.FontName);
            Write(textSpecification.ForegroundColor);
            Write(textSpecification.Height);
            Write(textSpecification.Italic);
            Write((int)textSpecification.LineAlignment);
            Write((int)textSpecification.Mode);
            Write(textSpecification.Text);
            Write(textSpecification.Underline);
        }

        /// <summary>
        /// Writes minimum then maximum corner, each as an X/Y pair only.
        /// </summary>
        public void Write(RectangleBoxModel rectangleBox)
        {
            WriteCoordinateXy(rectangleBox.MinimumCoordinateModel);
            WriteCoordinateXy(rectangleBox.MaximumCoordinateModel);
        }

        public void Write(MacroRectangleModel macroRectangle)
        {
            Write(macroRectangle.Name);
            Write(macroRectangle.Height);
            Write(macroRectangle.Rotation);
            Write(macroRectangle.Width);
            // The alignments are enum values written as 4-byte ints.
            Write((int)macroRectangle.XAlignment);
            Write((int)macroRectangle.YAlignment);
        }

        public void Write(List<double> list, bool writeBasicType = false, bool writeCount = true)
        {
            // A null list writes a 0 count even when writeCount is false, so the layout differs
            // from a non-null list.
            if (list == null)
            {
                Write(0);
                if (writeBasicType)
                    Write(7);
            }
            else
            {
                // For example, [1.5, 2.0] with both flags true gives int 2, int 7, then two 8-byte
                // doubles, 24 bytes in all.
                if (writeCount)
                    Write(list.Count);
                if (writeBasicType)
                    Write(7);
                using (List<double>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        double current = enumerator.Current;
                        Write(current);
                    }
                }
            }
        }

        /// <summary>
        /// The layout is count, then the optional type tag 9, then each string through the
        /// null-safe Write(string) override.
        /// </summary>
        public void Write(List<string> list, bool writeBasicType = false)
        {
            // A null list writes a zero count, plus the tag if requested, which matches the layout
            // of an empty list.
            if (list == null)
            {
                Write(0);
                if (writeBasicType)
                    Write(9);
            }
            else
            {
                Write(list.Count);
                if (writeBasicType)
                    Write(9);
                using (List<string>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string current = enumerator.Current;
                        Write(current);
                    }
                }
            }
        }

        /// <summary>
        /// The type tag for ints is 3. Each element takes 4 bytes.
        /// </summary>
        public void Write(List<int> list, bool writeBasicType = false)
        {
            if (list == null)
            {
                Write(0);
                if (writeBasicType)
                    Write(3);
            }
            else
            {
                Write(list.Count);
                if (writeBasicType)
                    Write(3);
                using (List<int>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        int current = enumerator.Current;
                        Write(current);
                    }
                }
            }
        }

        /// <summary>
        /// The type tag for bools is 0. A null list with a tag therefore writes two zero ints. Each
        /// element takes one byte.
        /// </summary>
        public void Write(List<bool> list, bool writeBasicType = false)
        {
            if (list == null)
            {
                Write(0);
                if (writeBasicType)
                    Write(0);
            }
            else
            {
                Write(list.Count);
                if (writeBasicType)
                    Write(0);
                using (List<bool>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        bool current = enumerator.Current;
                        Write(current);
                    }
                }
            }
        }

        /// <summary>
        /// The 16 raw bytes are written with no length prefix, so the reader must know that a GUID
        /// comes at this position.
        /// </summary>
        public void Write(Guid guid)
        {
            byte[] byteArray = guid.ToByteArray();
            Write(byteArray);
        }
    }
}
