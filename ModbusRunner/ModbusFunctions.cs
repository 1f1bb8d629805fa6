namespace ModbusRunner
{
    /// <summary>
    /// Object numbers of the probe's Modbus commands; the response tables are indexed by them.
    /// </summary>
    public enum ModbusFunctions
    {
        SETLEDACTIVE = 1,
        SETACTIVE = 2,
        GETHWSW = 7,
        GETIDSN = 9,
        SETIDSN = 10,
        GETTIME = 11,
        SETTIME = 12,
        GETERR = 13,
        SETSLAVEID = 14,
        DOCALPARA = 20,
        PHCALPARA = 21,
        PTCALPARA = 22,
        DOUSERCALPARA = 23,
        ONLINEDATA = 24,
        BINARYONLINE = 25,
        PROBESTT = 26,
        WIPPER = 27,
        SEQUENTIALSTOP = 28
    }
}
