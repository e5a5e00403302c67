/*
 * Rebuilds a document model's settings from an IPathStream record by reading fields one after
 * another into the Options, Limits, General, Style and Status members it inherits. The read order
 * is fixed and must match how the record was written, because each value is taken from the current
 * stream position. Each newer version adds fields behind a further nested version check, so a
 * reader of any version reads a prefix of the full layout. Members whose fields are missing from
 * an older record keep the values they already had, because nothing is reset first.
 */
#pragma warning restore 1591
using System.Windows.Forms;
namespace App
{
    #region 符号Symbol类型
    /// <summary>
    /// 符号Symbol
    /// </summary>
    public sealed class StateReader : DocumentModel
    {
        /// <summary>
        /// 初始化<see cref="StateReader" />类的新实例.
        /// </summary>
        public StateReader()
            : base()
        {
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="address">原始对象引用</param>
        /// <param name="version"></param>
        public override void Deserialize(IPathStream stream, long address, ushort version)
        {
            // The record address from the caller is stored first, before any stream data is read.
            Address = address;
            // Enum fields are stored as Int16 and cast. A C# cast does not check the value, so a
            // number with no matching member is stored as it is.
            this.Options.Header = (OptionLimit)stream.ReadInt16();
            this.Options.Exponent = (ExponentKind)stream.ReadInt16();
            this.Options.EditMode = (EditMode)stream.ReadInt16();
            this.Options.FlagState = (FlagState)stream.ReadInt16();
            this.Options.Marker = (RouteMarker)stream.ReadInt16();
            this.Limits.Limit1 = stream.ReadInt16();
            this.Limits.Limit2 = stream.ReadInt16();
            this.Limits.Limit3 = stream.ReadInt16();
            this.Limits.Limit4 = stream.ReadInt16();
            this.Limits.Limit5 = stream.ReadInt16();
            this.Limits.Limit6 = stream.ReadInt16();
            this.Limits.Limit7 = stream.ReadInt16();
            this.Limits.Limit8 = stream.ReadInt16();
            this.General.Enabled = stream.ReadBoolean();
            this.General.Code = stream.ReadString();
            this.General.Name = stream.ReadString();
            this.General.Description = stream.ReadString();

            // This value is only kept in a local variable. Reading it still moves the stream
            // forward so the Style strings that follow line up.
            ushort u = (ushort)stream.ReadUInt16();
            // Only the first element of Patterns is filled from the record.
            this.Style.Patterns[0] = stream.ReadString();
            this.Style.FillPattern = stream.ReadString();
            this.Style.BorderPattern = stream.ReadString();
            this.Style.CapStyle = stream.ReadString(); //圆角方头
            this.Style.IsFilled = stream.ReadBoolean();
            this.Style.HasBorder = stream.ReadBoolean();
            this.Style.SymbolName = stream.ReadString();
            this.Style.IsVisible = stream.ReadBoolean();
            // Version checks are nested, so version n reads everything version n-1 reads plus its
            // own fields. For example, a version 6 record is read up to PlotUnit and then reading
            // stops.
            if (version >= 2)
            {
                //底边挖空
                this.Style.BottomHollow = stream.ReadString();
                if (version >= 3)
                {
                    //实线虚线
                    this.Style.IsDashed = stream.ReadBoolean();
                    if (version >= 4)
                    {
                        //虚线挖空
                        this.Style.DashHollow = stream.ReadString();
                        if (version >= 5)
                        {
                            //偏移量
                            this.Style.Offset = stream.ReadString();
                            if (version >= 6)
                            {
                                this.General.PlotUnit = (PlotUnit)stream.ReadInt16();
                                if (version >= 7)
                                {
                                    this.Style.HeadSymbol = stream.ReadString();
                                    if (version >= 8)
                                    {
                                        this.Style.TailSymbol = stream.ReadString();
                                        if (version >= 9)
                                        {
                                            this.Status.Text = stream.ReadString();
                                            this.Status.Flag1 = stream.ReadBoolean();
                                            if (version >= 10)
                                            {
                                                this.Status.Flag2 = stream.ReadBoolean();
                                                this.Status.Flag3 = stream.ReadBoolean();
                                                this.Status.Flag4 = stream.ReadBoolean();
                                                this.Status.Flag5 = stream.ReadBoolean();
                                                this.Status.Flag6 = stream.ReadBoolean();
                                                if (version >= 11)
                                                {
                                                    this.Status.Flag7 = stream.ReadBoolean();
                                                    if (version >= 12)
                                                    {
                                                        this.Options.SecondaryExponent = (ExponentKind)stream.ReadInt16();
                                                        this.Limits.CombineMode = stream.ReadInt16(); //33支持结合
                                                        if (version >= 13)
                                                        {
                                                            // These five values are only kept in local variables
                                                            // and are not stored on the model. They still have
                                                            // to be read so the fields of version 14 and later
                                                            // come from the right stream position.
                                                            double cDisX = stream.ReadDouble();//偏移量
                                                            double cDisY = stream.ReadDouble();//偏移量
                                                            double cAngle = stream.ReadDouble();//角度
                                                            int nHeadClipCount = stream.ReadInt32();//头部收缩点数
                                                            int nTailClipCount = stream.ReadInt32();//尾部收缩点数
                                                            if (version >= 14)
                                                            {
                                                                // This string is read only to move the stream past
                                                                // it, so RouteFlags for version 15 is read from the
                                                                // right position.
                                                                string cMePartGUID = stream.ReadString();
                                                                if (version >= 15)
                                                                {
                                                                    this.Options.RouteFlags = (RouteFlags)stream.ReadInt16();
                                                                    if (version >= 16)
                                                                    {
                                                                       // This is the last field read. A record with a
                                                                       // version above 16 gets nothing more read by this
                                                                       // method.
                                                                       int nMakeType = stream.ReadInt32();//制图类型
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
