namespace ModbusRunner
{
    /// <summary>
    /// Public parameterless callback type with no return value, named OutTimeHandler.
    /// </summary>
    public delegate void OutTimeHandler();
}
