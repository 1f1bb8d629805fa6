namespace ModbusRunner
{
    /// <summary>
    /// Public callback type delivering six bytes in order se, mi, ho, da, mo, ye.
    /// </summary>
    public delegate void ModbusGetTimeResponseHandler(byte se, byte mi, byte ho, byte da, byte mo, byte ye);
}
