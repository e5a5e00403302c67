/*
 * Parses the fixed 100-byte header of a shape file and exposes its fields read-only. The
 * constructor validates the length, then reads the file code as big-endian and requires 9994. It
 * reads the version in machine order and requires 1000, and only then reads the rest: the file
 * length big-endian, the shape type as an ObservationKind, and eight doubles for the X, Y, Z and M
 * ranges. Any failed check throws InvalidOperationException, so no half-read header object exists.
 */
using System;
using System.Text;

namespace Reporting
{
 internal sealed class ShapeFileHeader    
    {
        public const int HeaderSize = 100;

        private const int ExpectedFileCode = 9994;

        private const int ExpectedVersion = 1000;

        private Int32 fileCode;

        private Int32 fileLength;

        private Int32 version;

        private ObservationKind shapeType;

        private Double xMin;

        private Double yMin;

        private Double xMax;

        private Double yMax;

        private Double zMin;

        private Double zMax;


        private Double mMin;

        private Double mMax;

        public ShapeFileHeader(byte[] header)
        {
            if (header == null) throw new ArgumentNullException(EmbeddedStrings.GetString(6507));
            // A null array throws ArgumentNullException; any length other than exactly 100,
            // shorter or longer, throws before a byte is read.
            if (header.Length != HeaderSize) throw new InvalidOperationException(string.Format(EmbeddedStrings.GetString(6530), HeaderSize));
            fileCode = EndianBitConverter.ReadInt32(header, 0, ToggleState.Disabled);
            if (fileCode != ExpectedFileCode) throw new InvalidOperationException(string.Format(EmbeddedStrings.GetString(6599), fileCode, ExpectedFileCode));
            version = EndianBitConverter.ReadInt32(header, 28, ToggleState.Enabled);
            if (version != ExpectedVersion) throw new InvalidOperationException(string.Format(EmbeddedStrings.GetString(6674), version, ExpectedVersion));
            // The file length is stored exactly as read, with no unit conversion; in the shape
            // file standard it counts 16-bit words, not bytes.
            fileLength = EndianBitConverter.ReadInt32(header, 24, ToggleState.Disabled);
            // The integer is cast to ObservationKind without checking it against the enum's
            // defined values.
            shapeType = (ObservationKind)EndianBitConverter.ReadInt32(header, 32, ToggleState.Enabled);
            // Doubles sit back to back every 8 bytes from offset 36; the last, at 92, ends at byte
            // 99 and so fills the header exactly.
            xMin = EndianBitConverter.ReadDouble(header, 36, ToggleState.Enabled);
            yMin = EndianBitConverter.ReadDouble(header, 44, ToggleState.Enabled);
            xMax = EndianBitConverter.ReadDouble(header, 52, ToggleState.Enabled);
            yMax = EndianBitConverter.ReadDouble(header, 60, ToggleState.Enabled);
            zMin = EndianBitConverter.ReadDouble(header, 68, ToggleState.Enabled);
            zMax = EndianBitConverter.ReadDouble(header, 76, ToggleState.Enabled);
            mMin = EndianBitConverter.ReadDouble(header, 84, ToggleState.Enabled);
            mMax = EndianBitConverter.ReadDouble(header, 92, ToggleState.Enabled);
        }

        public Int32 FileCode
        {
            get { return fileCode; }
        }
        public Int32 FileLength
        {
            get { return fileLength; }
        }
        public Int32 Version
        {
            get { return version; }
        }
        public ObservationKind ShapeType
        {
            get { return shapeType; }
        }
        public Double XMin
        {
            get { return xMin; }
        }
        public Double YMin
        {
            get { return yMin; }
        }
        public Double XMax
        {
            get { return xMax; }
        }
        public Double YMax
        {
            get { return yMax; }
        }
        public Double ZMin
        {
            get { return zMin; }
        }
        public Double ZMax
        {
            get { return zMax; }
        }
        public Double MMin
        {
            get { return mMin; }
        }
        public Double MMax
        {
            get { return mMax; }
        }
    }
}
