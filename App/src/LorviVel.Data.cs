namespace App {
    using System;
    using System.Collections;

    public enum FixState
    {
        None,
        Autonomous = 1,
        Float = 2,
        Fixed = 3
    }

    /// <summary>
    /// The Z argument is a Measurement rather than a double, unlike the reverse converter, so
    /// callers must wrap the height value before calling.
    /// </summary>
    public delegate bool NeuToGeodeticConverter(double dE, double dN, Measurement dZ, out double dLat, out double dLong, out double dHeight);

    /// <summary>
    /// There is no zero member, so default(SolutionMode) is 0 and matches neither Primary nor
    /// Secondary.
    /// </summary>
    public enum SolutionMode
    {
        Primary = 1,
        Secondary = 2
    }

    public enum BinaryTextSetting
    {
        Binary = 0,
        Text = 1,
        // How a box picks the drawing's objects: those it crosses, or those wholly inside it.
        Crossing = 2,
        Window = 3
    }

    /// <summary>
    /// Each of the three vertices is passed as a separate X, Y, Z triple, in the order 1, 2, 3.
    /// Swapping any two vertices reverses the triangle's winding.
    /// </summary>
    public delegate void TriangleCallback(uint iIDSurface, double dX1, double dY1, double dZ1, double dX2, double dY2, double dZ2, double dX3, double dY3, double dZ3);

    public delegate void PolylineCallback(ArrayList X, ArrayList Y, bool bClosed);

    /// <summary>
    /// Backed by short, so casting from a stored short gives First, Second or Third for 0, 1 and 2.
    /// </summary>
    public enum ShortCode : short
    {
        First = 0,
        Second = 1,
        Third = 2
    }

    public delegate void EventHandlerDelegate(object sender, FailureEventArgs e);

    internal enum LogLevel
    {
        None = 0,
        Info = 1,
        Verbose = 2
    }

    public delegate void ActionCallback();

    public enum PortKind : short
    {
        Serial = 0,
        Bluetooth = 1,
        Network = 2
    }

    internal enum InternalState
    {
        // The navigation view's state before its controls are built: no view shown.
        Idle = 4,
        Primary = 0,
        Normal = 0,
        Graph = 1,
        Secondary = 2,
        Geo = 3,
        // The stake-out screens' views: the indicator (Table, List) or the map (Graph); none yet.
        Table = 0,
        List = 0,
        None = 4
    }

    public enum PositionMode
    {
        Single = 0,
        Differential = 1,
        Rtk = 2,

        Default = Single
    }

    public enum CorrectionSource
    {
        Preview = 0,
        Edit = 1,
        Candle = 2,
        Bar = 3,
        Area = 4,
        // The navigation view's gauge on the distance alone.
        Line = 5
    }

    public enum FileFormat
    {
        Text = 0,
        MeasureSpan = 1,
        Binary = 2,
        Csv = 3
    }

    public enum ReceiverModel
    {
        None = 0,
        Model1 = 1,
        Model2 = 2,
        Model3 = 3,
        Model4 = 4,
        Model5 = 5,
        Auto = 6,
        // the model a view takes when none is chosen: the automatic one
        Default = Auto,
        Custom = 7,
        Manual = 8,

        /// <summary>The device's own receiver, and one connected to it.</summary>
        Internal = 9,
        External = 10
    }

    public enum CommandCode
    {
        Auto = 0,
        Custom = 1,
        Command2 = 2,
        Command3 = 3,
        Command4 = 4,
        Command5 = 5,
        Command6 = 6,
        Command7 = 7,
        Command8 = 8,
        Command9 = 9,
        Command10 = 10,
        Command11 = 11,
        Command12 = 12,
        Command13 = 13,
        Command14 = 14
    }

    public enum ParityKind
    {
        None = 0,
        Odd = 1,
        Even = 2,
        Mark = 3,
        Space = 4
    }

    public enum ConnectionState2
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        // A record made in this session.
        Created = 3
    }

    internal enum DefaultKind
    {
        None = 0
    }
}
