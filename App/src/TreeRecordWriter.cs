using System.Collections;
using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// A layer of styled lines over shared vertices (record 111). Its record is the layer's,
    /// then the line style, the style index, the number of vertices and of lines; from version 2
    /// on the vertices (three doubles and three colour bytes each) and the lines (TreeNodeRecord)
    /// follow in the same record. What follows the counts is kept as it was read, so the layer is
    /// written back whole.
    /// </summary>
    public partial class TreeRecordWriter : Widget
    {
        private const ushort Version = 2;

        public int LineStyle;
        public int StyleIndex;
        public readonly ArrayList Children = new ArrayList();
        private int pointCount;
        private int nodeCount;
        private byte[] content = new byte[0];

        public TreeRecordWriter(DataImporter importer, string key) : base(importer, key)
        {
        }

        protected override short RecordType { get { return 111; } }

        protected override ushort RecordVersion { get { return Version; } }

        /// <summary>Reads the layer up to its counts, and keeps the vertices and lines behind
        /// them (left to be read from the stream too).</summary>
        public void Load(IPathStream stream, long position, ushort version, out int styleIndex, out int pointCount, out int nodeCount)
        {
            this.ReadState(stream, position, version);
            this.LineStyle = stream.ReadInt32();
            this.StyleIndex = stream.ReadInt32();
            this.pointCount = stream.ReadInt32();
            this.nodeCount = stream.ReadInt32();
            this.content = version >= 2 ? stream.PeekToEnd() : new byte[0];
            if (version < 2)
            {
                this.pointCount = 0;
                this.nodeCount = 0;
            }
            styleIndex = this.StyleIndex;
            pointCount = this.pointCount;
            nodeCount = this.nodeCount;
        }

        protected override void WriteFields(IPathStream stream)
        {
            stream.WriteInt32(this.LineStyle);
            stream.WriteInt32(this.StyleIndex);
            stream.WriteInt32(this.pointCount);
            stream.WriteInt32(this.nodeCount);
            stream.Write(this.content);
        }
    }

    /// <summary>
    /// A line of a TreeRecordWriter layer: the indexes of its vertices in the layer's shared
    /// list. It is kept in its layer's record, which the layer writes; Save writes nothing of its
    /// own.
    /// </summary>
    public partial class TreeNodeRecord
    {
        private readonly List<Point2D> points;
        public readonly uint LayerId;
        public readonly int StyleIndex;
        public readonly short LineStyle;
        public readonly List<int> Vertices = new List<int>();
        public long Timestamp;

        public TreeNodeRecord(List<Point2D> points, uint layerId, int styleIndex, short lineStyle)
        {
            this.points = points;
            this.LayerId = layerId;
            this.StyleIndex = styleIndex;
            this.LineStyle = lineStyle;
        }

        public void Load(IPathStream stream, long position)
        {
            this.Timestamp = position;
            this.Vertices.Clear();
            int count = stream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                this.Vertices.Add(stream.ReadInt32());
            }
        }

        public void Save(IPathStream stream)
        {
        }
    }
}
