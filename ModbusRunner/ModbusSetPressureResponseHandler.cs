namespace ModbusRunner
{
    /// <summary>
    /// Public parameterless callback type named for a set-pressure response.
    /// </summary>
    public delegate void ModbusSetPressureResponseHandler();
}
