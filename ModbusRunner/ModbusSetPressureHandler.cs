namespace ModbusRunner
{
    /// <summary>
    /// Public callback type taking one float pressure value as input.
    /// </summary>
    public delegate void ModbusSetPressureHandler(float pressure);
}
