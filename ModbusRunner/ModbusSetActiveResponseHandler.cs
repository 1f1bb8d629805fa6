namespace ModbusRunner
{
    /// <summary>
    /// Public parameterless callback type named for a set-active response.
    /// </summary>
    public delegate void ModbusSetActiveResponseHandler();
}
