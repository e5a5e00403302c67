/*
 * Holds the state of one tracked contact and moves it to and from an IPathStream record whose
 * layout depends on a version. Deserialize reads fields in the writer's order, adding the eight
 * fix points and then the azimuth entry table as the version rises. Serialize always writes the
 * newest layout, creating a record on the first save and seeking the existing one after that. The
 * entry table always takes MaxEntries slots in the stream whatever its real length, so the writer
 * pads unused slots and the reader skips them. CopyFrom, AddEntry, GetEntryCount and IsNearEntry
 * all work on the same Entries list, which is created only when first needed.
 */
#pragma warning restore 1591
using System;
using System.Collections.Generic;
namespace App {
    #region 符号Symbol类型
    /// <summary>
    /// 符号Symbol属性
    /// </summary>
    public partial class ContactTrack
    {
        #region ==========================序列化==========================
        /// <summary>
        /// 最多条目数
        /// </summary>
        protected const short MaxEntries = (short)10;
        /// <summary>
        /// 对象真地址
        /// </summary>
        internal long ContactId;
        public RangeUnit Category;
        public bool IsActive;
        /// <summary>
        /// IsTracked is neither written by Serialize nor read by Deserialize, so only Reset and
        /// CopyFrom change it.
        /// </summary>
        public bool IsTracked;
        /// <summary>
        /// 说明注记信息
        /// </summary>
        public string Label;
        public float Signal;
        public double Azimuth;
        public double Elevation;
        public Point2D Origin;
        public BoundsInfo Velocity;
        public uint Flags;
        public string Source;
        public string Target;
        public string Notes;
        public uint Revision;
        public Point2D Fix1;
        public Point2D Fix2;
        public Point2D Fix3;
        public Point2D Fix4;
        public Point2D Fix5;
        public Point2D Fix6;
        public Point2D Fix7;
        public Point2D Fix8;
        /// <summary>
        /// Entries can be null until AddEntry, CopyFrom or a version 4 read creates it, and every
        /// member checks for null before using it.
        /// </summary>
        protected List<AzimuthRecord> Entries;
        /// <summary>
        /// 构造
        /// </summary>
        public ContactTrack()
        {
            // Entries is still null here, so Reset leaves it null and the constructor creates no
            // list.
            Reset();
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // A ContactId of zero marks an object that has not been stored yet, and it makes
            // Serialize create a new record.
            ContactId = 0L;
            Category = RangeUnit.Default;
            IsActive = false;
            IsTracked = false;
            Label = "";
            Signal = 0f;
            Azimuth = 1.5707963267948966d;
            Elevation = 1.5707963267948966d;
            Origin = new Point2D();
            Velocity = new BoundsInfo();
            Flags = 0u;
            Source = "";
            Target = "";
            Notes = "";
            Revision = 0u;
            Fix1 = new Point2D();
            Fix2 = new Point2D();
            Fix3 = new Point2D();
            Fix4 = new Point2D();
            Fix5 = new Point2D();
            Fix6 = new Point2D();
            Fix7 = new Point2D();
            Fix8 = new Point2D();
            // The list is cleared, not set to null, so an existing instance is kept and a null
            // list stays null.
            if (Entries != null)
            {
                Entries.Clear();
            }
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="address">原始对象引用</param>
        /// <param name="version"></param>
        public virtual void Deserialize(IPathStream stream, long address, ushort version)
        {
            // The given address becomes ContactId, so a later Serialize seeks this same record
            // instead of creating a new one.
            this.ContactId = address;
            // The reads must follow Serialize's write order exactly, because each value is taken
            // from the current stream position.
            this.Category = (RangeUnit)stream.ReadInt16();
            this.IsActive = stream.ReadBoolean();
            this.Label = stream.ReadString();
            this.Signal = stream.ReadSingle();
            this.Azimuth = stream.ReadDouble();
            this.Elevation = stream.ReadDouble();
            this.Origin = stream.ReadPoint();
            this.Velocity = stream.ReadBounds();
            this.Flags = stream.ReadUInt32();
            this.Source = stream.ReadString();
            this.Target = stream.ReadString();
            this.Notes = stream.ReadString();
            this.Revision = stream.ReadUInt32();
            // Each version's block is nested inside the previous one: version 1 stops after
            // Revision, 2 adds Fix1 and Fix2, 3 adds Fix3 to Fix8 and 4 adds the entry table.
            // Reset is not called, so fields an older record lacks keep their earlier values.
            if (version >= 2)
            {
                this.Fix1 = stream.ReadPoint();
                this.Fix2 = stream.ReadPoint();
                if (version >= 3)
                {
                    this.Fix3 = stream.ReadPoint();
                    this.Fix4 = stream.ReadPoint();
                    this.Fix5 = stream.ReadPoint();
                    this.Fix6 = stream.ReadPoint();
                    this.Fix7 = stream.ReadPoint();
                    this.Fix8 = stream.ReadPoint();
                    if (version >= 4)
                    {
                        if (this.Entries == null)
                        {
                            this.Entries = new List<AzimuthRecord>();
                        }
                        // Existing entries are removed first so the list holds only the ones read
                        // from this record.
                        this.Entries.Clear();
                        AzimuthRecord pPatch;
                        //---植被类型，植被一般只需10个
                        short nPatch = stream.ReadInt16();
                        // Each stored slot is an azimuth double followed by a Measurement. A count
                        // of zero or less reads no entries.
                        for (int iPatch = 0; iPatch < nPatch; iPatch++)
                        {
                            pPatch = new AzimuthRecord();
                            pPatch.Azimuth = stream.ReadDouble();
                            pPatch.Measure = stream.ReadMeasurement();
                            this.Entries.Add(pPatch);
                        }
                        // This skips the padding slots that Serialize writes. For example, with
                        // nPatch 3 the remaining 7 pairs are read and thrown away, which leaves
                        // the stream at the end of the table. If nPatch is 10 or more, nothing is
                        // skipped.
                        for (int iMarge = nPatch; iMarge < MaxEntries; iMarge++)
                        {
                            double d = stream.ReadDouble();
                            Measurement e = stream.ReadMeasurement();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the object to the stream.
        /// </summary>
        /// <param name="stream">The writer.</param>
        public void Serialize(IPathStream stream)
        {
            // The whole record is written while holding the stream's SyncRoot, so other code that
            // locks the same object cannot write in the middle of it.
            lock (stream.SyncRoot)
            {
                bool result = false;
                // A new record counts as created only when CreateRecord returns a positive id. If
                // creating or seeking fails, nothing is written and EndWrite is not called.
                if (this.ContactId == 0)
                {
                    this.ContactId = stream.CreateRecord(110, 4, 0);
                    result = this.ContactId > 0;
                }
                else
                {
                    result = stream.SeekRecord(this.ContactId);
                }
                if (result)
                {
                    // The field order here must match the read order in Deserialize.
                    stream.WriteInt16((short)this.Category);
                    stream.WriteBoolean(this.IsActive);
                    stream.WriteString(this.Label);
                    stream.WriteSingle(this.Signal);
                    stream.WriteDouble(this.Azimuth);
                    stream.WriteDouble(this.Elevation);
                    stream.WritePoint(this.Origin);
                    stream.WriteBounds(this.Velocity);
                    stream.WriteUInt32(this.Flags);
                    stream.WriteString(this.Source);
                    stream.WriteString(this.Target);
                    stream.WriteString(this.Notes);
                    stream.WriteUInt32(this.Revision);
                    //地面范围
                    {
                        // All eight fixes and the entry table are always written, so a saved
                        // record always has the version 4 layout, even if it was loaded from an
                        // older version.
                        stream.WritePoint(this.Fix1);
                        stream.WritePoint(this.Fix2);
                        stream.WritePoint(this.Fix3);
                        stream.WritePoint(this.Fix4);
                        stream.WritePoint(this.Fix5);
                        stream.WritePoint(this.Fix6);
                        stream.WritePoint(this.Fix7);
                        stream.WritePoint(this.Fix8);
                    }
                    //植被范围
                    {
                        if (this.Entries != null)
                        {
                            if (this.Entries.Count > 0)
                            {
                                // The count is capped at MaxEntries. For example, with 12 entries
                                // only the first 10 are written and the stored count is 10.
                                ushort nCount = (ushort)this.Entries.Count;
                                //植被点最多10个
                                if (nCount > MaxEntries)
                                {
                                    nCount = (ushort)MaxEntries;
                                }
                                //写入实际点的数量
                                stream.WriteInt16((short)nCount);
                                for (int iPatch = 0; iPatch < nCount; iPatch++)
                                {
                                    stream.WriteDouble(this.Entries[iPatch].Azimuth);
                                    stream.WriteMeasurement(this.Entries[iPatch].Measure);
                                }
                                // The padding starts from Entries.Count. With 3 entries, 7 zero
                                // pairs follow, so the table always has MaxEntries slots. With
                                // more than 10 entries this loop does not run.
                                for (int iMarge = this.Entries.Count; iMarge < MaxEntries; iMarge++)
                                {
                                    stream.WriteDouble(0);
                                    stream.WriteMeasurement(new Measurement(0, false));
                                }
                            }
                            else
                            {
                                // An empty list and a null list both produce the same bytes: a
                                // count of 0 followed by MaxEntries zero pairs.
                                stream.WriteInt16(0);
                                for (int i = 0; i < MaxEntries; i++)
                                {
                                    stream.WriteDouble(0);
                                    stream.WriteMeasurement(new Measurement(0, false));
                                }
                            }
                        }
                        else
                        {
                            stream.WriteInt16(0);
                            for (int i = 0; i < MaxEntries; i++)
                            {
                                stream.WriteDouble(0);
                                stream.WriteMeasurement(new Measurement(0, false));
                            }
                        }
                    }
                    // EndWrite runs only after a record was created or found.
                    stream.EndWrite();
                }
            }
        }
        #endregion ~~~~~~~~~~~~~~~~~~~~~~~~~~序列化~~~~~~~~~~~~~~~~~~~~~~~~~~
        #region ==========================更新克隆==========================
        /// <summary>
        /// 更新克隆
        /// </summary>
        /// <param name="other"></param>
        public void CopyFrom(ContactTrack other)
        {
            // Every field is copied, including IsTracked and ContactId, so a Serialize on the copy
            // writes to the same stored record as other.
            this.Elevation = other.Elevation;
            this.Revision = other.Revision;
            this.Notes = other.Notes;
            this.Source = other.Source;
            this.Azimuth = other.Azimuth;
            this.Target = other.Target;
            this.Signal = other.Signal;
            this.IsTracked = other.IsTracked;
            this.IsActive = other.IsActive;
            this.Category = other.Category;
            this.Velocity = other.Velocity;
            this.Flags = other.Flags;
            this.Label = other.Label;
            this.Origin = other.Origin;
            this.ContactId = other.ContactId;
            this.Fix1 = other.Fix1;
            this.Fix2 = other.Fix2;
            this.Fix3 = other.Fix3;
            this.Fix4 = other.Fix4;
            this.Fix5 = other.Fix5;
            this.Fix6 = other.Fix6;
            this.Fix7 = other.Fix7;
            this.Fix8 = other.Fix8;
            // This object keeps its own List instance and takes other's elements into it. If other
            // has no list, this list ends up empty, or stays null if it was never created.
            if (Entries != null)
            {
                Entries.Clear();
            }
            if (other.Entries != null)
            {
                if (Entries == null)
                {
                    Entries = new List<AzimuthRecord>();
                }
                foreach (var pXmlNode in other.Entries)
                {
                    Entries.Add(pXmlNode);
                }
            }

        }
        #endregion
        #region ~~~~~~~~~~~~~~~~~~~~~~~~~~更新克隆~~~~~~~~~~~~~~~~~~~~~~~~~~
        /// <summary>
        /// 清空植被线列表
        /// </summary>
        public void ClearEntries()
        {
            // If no list exists yet, this method does not create one.
            if (this.Entries != null)
            {
                this.Entries.Clear();
            }
        }
        /// <summary>
        /// 添加植被线
        /// </summary>
        /// <param name="azimuth">方位角</param>
        /// <param name="measurement">对象</param>
        public void AddEntry(double azimuth, Measurement measurement)
        {
            // The list is created on the first add. Adding has no limit, but Serialize stores only
            // the first MaxEntries entries.
            if (this.Entries == null)
            {
                this.Entries = new List<AzimuthRecord>();
            }
            var pPatch = new AzimuthRecord();
            pPatch.Azimuth = azimuth;
            // Only the Exists and Value parts of the measurement are copied into the new record's
            // Measure.
            pPatch.Measure.Exists = measurement.Exists;
            pPatch.Measure.Value = measurement.Value;
            this.Entries.Add(pPatch);
        }
        /// <summary>
        /// 获取植被线的数量
        /// </summary>
        public int GetEntryCount()
        {
            // A list that was never created counts as zero entries.
            if (this.Entries != null)
            {
                return this.Entries.Count;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 判断指定方位角是否在植被影响的角度内。
        /// </summary>
        /// <param name="azimuth">The dir.</param>
        /// <returns></returns>
        public bool IsNearEntry(double azimuth)
        {
            if (this.Entries != null)
            {
                //方向角需要处理角度的范围
                if (azimuth > Math.PI)
                {
                    azimuth -= 2 * Math.PI;
                }
                bool bChk = false;
                // This fixed tolerance applies only to entries without a measurement and does not
                // depend on the entry.
                double cDegSpanLand = Geometry.ToRadians(1.0 / 3600) * 60;
                // The first matching entry ends the search. An empty list returns false.
                foreach (var pPatch in this.Entries)
                {
                    double dDir = pPatch.Azimuth;
                    if (dDir > Math.PI)
                    {
                        dDir -= 2 * Math.PI;
                    }
                    // An entry that has a measurement matches when the span faces forward and the
                    // sideways offset sin(span) times its value is no more than 0.05. For example,
                    // a value of 10 allows a span of about 0.005 radians.
                    if (pPatch.Measure.Exists)
                    {
                        double dSpan = Math.Abs(azimuth - dDir);
                        if (Math.Cos(dSpan) > 0 && Math.Abs(Math.Sin(dSpan) * pPatch.Measure.Value) <= 0.05)//高差
                        {
                            bChk = true;
                            break;
                        }
                    }
                    else
                    {
                        // Without a measurement, the absolute difference of the two shifted angles
                        // is compared with the fixed tolerance.
                        double dSpan = Math.Abs(azimuth - dDir);
                        if (dSpan <= cDegSpanLand)
                        {
                            bChk = true;
                            break;
                        }
                    }
                }
                return bChk;
            }
            else
            {
                // A list that was never created matches no direction.
                return false;
            }
        }
        #endregion
    }
    #endregion
}
