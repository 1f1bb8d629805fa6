namespace ModbusRunner
{
    /// <summary>
    /// Public parameterless callback type named for a temperature request.
    /// </summary>
    public delegate void ModbusGetTemperatureHandler();
}
