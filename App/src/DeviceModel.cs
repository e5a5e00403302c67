namespace App
{
    /// <summary>
    /// The device classes the program tells apart: screen classes (DisplayMetrics.Mode), hardware
    /// models (DisplayMetrics.Model) and the sources of the device id that the licence key binds
    /// to. Names that stand for the same screen class share its value.
    /// </summary>
    internal enum DeviceModel
    {
        Qvga,
        Vga,
        Wvga,
        WideVga = Wvga,
        Fwvga,
        WideScreen,
        LandscapeScreen,
        Landscape = LandscapeScreen,
        Landscape320,
        WideLandscapeScreen,
        SquareScreen,
        Compact,
        LargeTablet,
        Keypad,
        KeypadWide,
        PocketPC,
        PocketPC2003,
        Phone,
        SmartphoneSymbolMC9190G,
        HandHeld907,
        HandHeld960,
        G20,
        GF,
        HardwareId,
        PhoneImei,
        ModemImei,
        DeviceIdHashed,
        DeviceIdHashedV2,
        BluetoothSerial,
        BluetoothSerialV2
    }
}
