namespace ModbusRunner
{
    /// <summary>
    /// Public callback type taking a byte selected and a float pressure.
    /// </summary>
    public delegate void ModbusSetActiveHandler(byte selected, float pressure);
}
