/*
 * Copies the attributes of XML nodes into settings structs. Each reader takes a node and a struct
 * by ref and fills its fields in place, so the caller keeps the result. Attribute names come from
 * Strings.Get, and numbers pass through DisplayMetrics.ParseInt or ParseDouble before being cast
 * to the field's type. Attributes read without a null check must be present: GetNamedItem returns
 * null for a missing name, and reading Value from it then throws. Guarded attributes either fall
 * back to a default or leave the caller's field as it was.
 */
using System.Xml;

namespace App
{
    internal sealed partial class ItemStorage
    {
        /// <summary>
        /// Sets only Value. ReadBinding and ReadBounds read their Value from the same attribute
        /// key.
        /// </summary>
        private void ReadIdentity(XmlNode b, ref Distance c)
        {
             c.Value  = DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(15865)).Value) ;
        }

        /// <summary>
        /// All eight attributes are required. Width, Height and Interval are parsed as integers and
        /// cast to short, so in the default unchecked context 40000 would wrap to -25536.
        /// </summary>
        private void ReadSettings(XmlNode b, ref ItemData c)
        {
            c.Name = b.Attributes.GetNamedItem(Strings.Get(82230)).Value;
            c.Description = b.Attributes.GetNamedItem(Strings.Get(82239)).Value;
             c.Id  = DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82256)).Value) ;
             c.Width  = (short) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82265)).Value) ;
             c.Height  = (short) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(2847)).Value) ;
             c.Interval  = (short) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(30739)).Value) ;
            c.Path = b.Attributes.GetNamedItem(Strings.Get(82278)).Value;
            c.Format = b.Attributes.GetNamedItem(Strings.Get(82297)).Value;        
        }

        /// <summary>
        /// Fills the page, source, target, output and device fields. Attributes read
        /// unconditionally are required. Guarded numeric and text attributes that are absent leave
        /// whatever the struct already held, while guarded flags fall back to false.
        /// </summary>
        private void ReadDetailedSettings(XmlNode b, ref DetailedSettings c)
        {
            c.Page  =  (PageKind) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82308)).Value) ;
            c.Source.Table = b.Attributes.GetNamedItem(Strings.Get(82327)).Value;
            c.Source.KeyField = b.Attributes.GetNamedItem(Strings.Get(82352)).Value;
            c.Source.XField = b.Attributes.GetNamedItem(Strings.Get(82375)).Value;
            c.Source.YField = b.Attributes.GetNamedItem(Strings.Get(82404)).Value;
            c.Source.Filter = b.Attributes.GetNamedItem(Strings.Get(82437)).Value;

            // A flag is true only when its text equals Strings.Get(81244) exactly, since string
            // equality is ordinal and case sensitive. Any other text gives false, and so does a
            // missing attribute.
            if (b.Attributes.GetNamedItem(Strings.Get(82460)) != null)
                c.Source.Enabled = b.Attributes.GetNamedItem(Strings.Get(82460)).Value == Strings.Get(81244);
            else
                c.Source.Enabled = false;

            c.Target.Table = b.Attributes.GetNamedItem(Strings.Get(82501)).Value;
            c.Target.IdField = b.Attributes.GetNamedItem(Strings.Get(82520)).Value;
            c.Target.NameField = b.Attributes.GetNamedItem(Strings.Get(82535)).Value;
            c.Target.XField = b.Attributes.GetNamedItem(Strings.Get(82554)).Value;
            c.Target.YField = b.Attributes.GetNamedItem(Strings.Get(82577)).Value;        

            // If this attribute is missing, Target.Kind keeps the caller's earlier value. The same
            // holds for the three guarded columns and Extra that follow.
            if (b.Attributes.GetNamedItem(Strings.Get(82604)) != null)
                c.Target.Kind = (EntryKind) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82604)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82623)) != null)
                c.Target.FirstColumn = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82623)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82642)) != null)
                c.Target.SecondColumn = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82642)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82663)) != null)
                c.Target.ThirdColumn = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82663)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82682)) != null)
                c.Target.Extra = b.Attributes.GetNamedItem(Strings.Get(82682)).Value;

            // Output path and correction format are required like the source and target names, so
            // a node without them throws here.
            c.OutputPath = b.Attributes.GetNamedItem(Strings.Get(82723)).Value;
            c.Correction = (CorrectionFormat) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82754)).Value);

            // Port, data bits, stop bits and timeout are narrowed to short the same way; the baud
            // rate, 38400 or 115200 for instance, is kept whole.
            if (b.Attributes.GetNamedItem(Strings.Get(82783)) != null)
                c.Port = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82783)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82808)) != null)
                c.BaudRate = DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82808)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82827)) != null)
                c.DataBits = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82827)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82852)) != null)
                c.StopBits = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82852)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82873)) != null)
                c.DeviceName = b.Attributes.GetNamedItem(Strings.Get(82873)).Value;

            if (b.Attributes.GetNamedItem(Strings.Get(82900)) != null)
                c.Address = b.Attributes.GetNamedItem(Strings.Get(82900)).Value;

            if (b.Attributes.GetNamedItem(Strings.Get(82913)) != null)
                c.Timeout = (short)DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82913)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82930)) != null)
                c.Tracking = (TrackingStatus) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82930)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82951)) != null)
                c.Status = (DeviceStatus) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82951)).Value);

            if (b.Attributes.GetNamedItem(Strings.Get(82974)) != null)
                c.ExtendedExport = b.Attributes.GetNamedItem(Strings.Get(82974)).Value == Strings.Get(81244);
            else
                c.ExtendedExport = false;

            if (b.Attributes.GetNamedItem(Strings.Get(82993)) != null)
                c.RecordInterval = (int) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(82993)).Value);

            // XmlFormat has to be set before Mode is read, because Mode's fallback below tests it.
            if (b.Attributes.GetNamedItem(Strings.Get(83026)) != null)
                c.XmlFormat = b.Attributes.GetNamedItem(Strings.Get(83026)).Value == Strings.Get(81244);
            else
                c.XmlFormat = false;

            // An explicit Mode attribute always wins. Otherwise Mode becomes Extended when
            // XmlFormat is true and Standard when it is false. For example, a node with no Mode
            // attribute whose XmlFormat text matches the true string gets Extended.
            if (b.Attributes.GetNamedItem(Strings.Get(83039)) != null)
                c.Mode = (PortMode) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(83039)).Value);
            else if (c.XmlFormat)
                c.Mode  = PortMode.Extended;
            else
                c.Mode  = PortMode.Standard;

            if (b.Attributes.GetNamedItem(Strings.Get(83060)) != null)
                c.SendEnabled = b.Attributes.GetNamedItem(Strings.Get(83060)).Value == Strings.Get(81244);
            else
                c.SendEnabled = false;
        }

        /// <summary>
        /// Name, MinValue, MaxValue and Value are required, and only Mode may be absent.
        /// </summary>
        private void ReadBinding(XmlNode b, ref BindingData c)
        {
            c.Name= b.Attributes.GetNamedItem(Strings.Get(57727)).Value;
            c.MinValue = DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(83091)).Value) ;
            c.MaxValue = DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(83108)).Value) ;

            c.Value = DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(15865)).Value);

            // Mode is parsed as a double and then cast to int, which truncates toward zero, before
            // the enum cast. Text such as 2.7 therefore gives member value 2, and -0.5 gives 0.
            if (b.Attributes.GetNamedItem(Strings.Get(83125)) != null)
                c.Mode = (BindingMode2)(int) DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(83125)).Value);
            else
                c.Mode = BindingMode2.Default;
        }

        /// <summary>
        /// Width and Value are parsed as doubles and narrowed to float, and Anchor is parsed as an
        /// integer enum. All three are required.
        /// </summary>
        private void ReadBounds(XmlNode b, ref BoundsData c)
        {
            c.Width = (float) DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(83142)).Value);
            c.Value = (float) DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(15865)).Value);
             c.Anchor = (JobKind) DisplayMetrics.ParseInt(b.Attributes.GetNamedItem(Strings.Get(29386)).Value) ;
            // When the angle attribute is absent, Angle takes the class's DefaultValue narrowed to
            // float rather than keeping the caller's value.
            if (b.Attributes.GetNamedItem(Strings.Get(83159)) != null)
                c.Angle = (float) DisplayMetrics.ParseDouble(b.Attributes.GetNamedItem(Strings.Get(83159)).Value) ;
            else
                c.Angle = ( float) DefaultValue;
        }
    }
}
