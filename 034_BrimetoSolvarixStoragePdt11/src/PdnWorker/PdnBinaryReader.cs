/*
 * Reads the PDN binary format from a file, turning little-endian primitives from BinaryReader into
 * coordinate, rectangle, colour, text and list models. The typed helpers are layered: list readers
 * call the single-item readers, and ReadRectangleBox builds on ReadCoordinateXy. Each method
 * consumes bytes at the current position in a fixed order, so callers must invoke them in the same
 * order the data was laid out. ReadPdnVersion is the only method that sets the PdnVersion state
 * kept by the reader.
 */
namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using Brimeto.Solvarix.IDiagnostics;
    using Brimeto.Solvarix.Storage.Core.Model;
    using Brimeto.Solvarix.Storage.Core.Model.Styles;
    using Brimeto.Solvarix.Storage.Core.Types;
    using StringAlignment = Brimeto.Solvarix.Storage.Core.Types.StringAlignment;

    public class PdnBinaryReader : BinaryReader
    {

        readonly string pdnPath;

        PdnVersion pdnVersion;

        /// <summary>
        /// The file is opened read-only and handed to the base BinaryReader, which owns the stream;
        /// disposing this reader closes the file.
        /// </summary>
        public PdnBinaryReader(string pdnPath)
            : base(File.OpenRead(pdnPath))
        {
            this.pdnPath = pdnPath;
        }

        /// <summary>
        /// Exposes the underlying stream position so callers can record or jump to offsets; setting
        /// it moves where the next read starts.
        /// </summary>
        public long Position
        {
            get
            {
                return this.BaseStream.Position;
            }
            set
            {
                this.BaseStream.Position = value;
            }
        }

        public string PdnPath => this.pdnPath;

        public PdnVersion PdnVersion
        {
            get
            {
                return this.pdnVersion;
            }

            private set
            {
                this.pdnVersion = value;
            }
        }

        /// <summary>
        /// Enum.ToObject does not check that the value is a defined member, so an unknown number is
        /// still stored in PdnVersion. The raw integer is returned alongside.
        /// </summary>
        public int ReadPdnVersion()
        {
            int pdnVersion = this.ReadInt32();
            this.PdnVersion = (PdnVersion)Enum.ToObject(typeof(PdnVersion), pdnVersion);

            return pdnVersion;
        }

        /// <summary>
        /// Consumes exactly 16 bytes; if fewer remain, ReadBytes returns a shorter array and the
        /// Guid constructor throws.
        /// </summary>
        public Guid ReadGuid()
        {
            return new Guid(this.ReadBytes(16));
        }

        /// <summary>
        /// Reads three doubles then an int, 28 bytes in all, assigned in initializer order X, Y, Z,
        /// Type.
        /// </summary>
        public CoordinateModel ReadCoordinateXyz()
        {
            return new CoordinateModel
            {
                X = this.ReadDouble(),
                Y = this.ReadDouble(),
                Z = this.ReadDouble(),
                Type = this.ReadInt32(),
            };
        }

        /// <summary>
        /// Reads only X and Y (16 bytes); Z and Type keep their defaults.
        /// </summary>
        public CoordinateModel ReadCoordinateXy()
        {
            return new CoordinateModel
            {
                X = this.ReadDouble(),
                Y = this.ReadDouble(),
            };
        }

        /// <summary>
        /// The minimum corner is read before the maximum, 32 bytes in total.
        /// </summary>
        public RectangleBoxModel ReadRectangleBox()
        {
            return new RectangleBoxModel
            {
                MinimumCoordinateModel = this.ReadCoordinateXy(),
                MaximumCoordinateModel = this.ReadCoordinateXy(),
            };
        }

        /// <summary>
        /// One int is taken as a packed ARGB value, alpha in the high byte.
        /// </summary>
        public Color ReadColor()
        {
            return Color.FromArgb(this.ReadInt32());
        }

        public EarthCoordinateModel ReadEarthCoordinateLla()
        {
            return new EarthCoordinateModel
            {
                Latitude = this.ReadDouble(),
                Longitude = this.ReadDouble(),
                Altitude = this.ReadDouble(),
            };
        }

        /// <summary>
        /// When count is supplied no length prefix is read; otherwise the next int is the count. A
        /// zero or negative count yields an empty list.
        /// </summary>
        public List<int> ReadIntValueList(int? count = null)
        {
            if(!count.HasValue)
            {
                count = this.ReadInt32();
            }

            var values = new List<int>();

            for(int collectionCount = 0; collectionCount < count; collectionCount++)
            {
                values.Add(this.ReadInt32());
            }

            return values;
        }

        /// <summary>
        /// Same count handling as ReadIntValueList, with eight-byte doubles per element.
        /// </summary>
        public List<double> ReadDoubleValueList(int? count = null)
        {
            if(!count.HasValue)
            {
                count = this.ReadInt32();
            }

            var values = new List<double>();

            for(int collectionCount = 0; collectionCount < count; collectionCount++)
            {
                values.Add(this.ReadDouble());
            }

            return values;
        }

        public List<string> ReadStringValueList(int? count = null)
        {
            // Same layout as PdnBinaryWriter.Write(List<string>): the count, then the strings.
            if(!count.HasValue)
            {
                count = this.ReadInt32();
            }
            var values = new List<string>();
            for(int collectionCount = 0; collectionCount < count; collectionCount++)
            {
                values.Add(this.ReadString());
            }
            return values;
        }

        public List<CoordinateModel> ReadCoordinateXyzList(int? count = null)
        {
            // Same layout as PdnBinaryWriter.WriteCoordinateXyzList: the count, then the points.
            if(!count.HasValue)
            {
                count = this.ReadInt32();
            }
            var values = new List<CoordinateModel>();
            for(int collectionCount = 0; collectionCount < count; collectionCount++)
            {
                values.Add(this.ReadCoordinateXyz());
            }
            return values;
        }

        /// <summary>
        /// Fields are read in a fixed sequence that defines the record layout; reordering any line
        /// shifts every later field. Both alignments pass through ConvertValidStringAlignment,
        /// while Mode is cast without a range check.
        /// </summary>
        public TextSpecification ReadTextSpecification()
        {
            TextSpecification textSpecification = new TextSpecification();

            textSpecification.Alignment = this.ConvertValidStringAlignment(this.ReadInt32(), StringAlignment.Left);
            textSpecification.Angle = this.ReadDouble();
            textSpecification.BackgroundColor = this.ReadColor();
            textSpecification.Bold = this.ReadBoolean();
            textSpecification.DataVersion = this.ReadInt32();
            textSpecification.FontName = this.ReadString();
            textSpecification.ForegroundColor = this.ReadColor();
            textSpecification.Height = this.ReadDouble();
            textSpecification.Italic = this.ReadBoolean();
            textSpecification.LineAlignment = this.ConvertValidStringAlignment(this.ReadInt32(), StringAlignment.Top);
            textSpecification.Mode = (TextMode)this.ReadInt32();
            textSpecification.Text = this.ReadString();
            textSpecification.Underline = this.ReadBoolean();

            return textSpecification;
        }

        /// <summary>
        /// Only 0, 1 and 2 are accepted: a stored 1 becomes (StringAlignment)1, while -1 or 3 fall
        /// back to defaultValue, Left for Alignment and Top for LineAlignment in
        /// ReadTextSpecification.
        /// </summary>
        private StringAlignment ConvertValidStringAlignment(int value, StringAlignment defaultValue)
        {
            if(value > -1 && value < 3)
            {
                return (StringAlignment)value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Moves relative to the current position; on a stream that cannot seek, nothing is skipped
        /// and the position is left unchanged.
        /// </summary>
        public void DropBytes(long count)
        {
            if(this.BaseStream.CanSeek)
            {
                this.BaseStream.Seek(count, SeekOrigin.Current);
            }
        }

        /// <summary>
        /// The int prefix is consumed even when it is zero or negative; such lengths give null
        /// rather than an empty array.
        /// </summary>
        public byte[] ReadDataWithStartingLength()
        {
            int length = this.ReadInt32();

            if(length <= 0)
            {
                return null;
            }

            return this.ReadBytes(length);
        }

        /// <summary>
        /// Two ints precede the data: the first is the element count used by the loop, the second
        /// must equal 7. On a mismatch null is returned after only those eight bytes are read,
        /// leaving the elements unread.
        /// </summary>
        public List<double> ReadDataWithStartingLengthAndTypeDouble()
        {
            int length = this.ReadInt32();
            int count = this.ReadInt32();

            if(count != 7)
            {
                return null;
            }

            int elementCollectionIndex = 0;
            var values = new List<double>();

            while(elementCollectionIndex < length)
            {
                values.Add(this.ReadDouble());
                elementCollectionIndex++;
            }

            return values;
        }

        /// <summary>
        /// Same layout as the double variant, but the second int must be 3 and each element is a
        /// four-byte int.
        /// </summary>
        public List<int> ReadDataWithStartingLengthAndTypeInt()
        {
            int length = this.ReadInt32();
            int count = this.ReadInt32();

            if(count != 3)
            {
                return null;
            }

            int elementCollectionIndex = 0;
            var values = new List<int>();

            while(elementCollectionIndex < length)
            {
                values.Add(this.ReadInt32());
                elementCollectionIndex++;
            }

            return values;
        }

        /// <summary>
        /// The second int must be 0; each element is one byte read by ReadBoolean.
        /// </summary>
        public List<bool> ReadDataWithStartingLengthAndTypeBool()
        {
            int length = this.ReadInt32();
            int count = this.ReadInt32();

            if(count != 0)
            {
                return null;
            }

            int elementCollectionIndex = 0;
            var values = new List<bool>();

            while(elementCollectionIndex < length)
            {
                values.Add(this.ReadBoolean());
                elementCollectionIndex++;
            }

            return values;
        }

        /// <summary>
        /// The second int must be 9; each element is a length-prefixed string as read by
        /// BinaryReader.ReadString.
        /// </summary>
        public List<string> ReadDataWithStartingLengthAndTypeString()
        {
            int length = this.ReadInt32();
            int count = this.ReadInt32();

            if(count != 9)
            {
                return null;
            }

            int elementCollectionIndex = 0;
            var values = new List<string>();

            while(elementCollectionIndex < length)
            {
                values.Add(this.ReadString());
                elementCollectionIndex++;
            }

            return values;
        }

        /// <summary>
        /// Unlike ReadTextSpecification, the two alignments here are cast directly, so an
        /// out-of-range int is kept as an undefined StringAlignment value.
        /// </summary>
        public MacroRectangleModel ReadMacroRectangle()
        {
            return new MacroRectangleModel
            {
                Name = this.ReadString(),
                Height = this.ReadDouble(),
                Rotation = this.ReadDouble(),
                Width = this.ReadDouble(),
                XAlignment = (StringAlignment)this.ReadInt32(),
                YAlignment = (StringAlignment)this.ReadInt32()
            };
        }
    }
}
