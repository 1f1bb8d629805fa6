namespace ModbusRunner
{
    /// <summary>
    /// Public callback type delivering a temperature and a dissolveoxygen float.
    /// </summary>
    public delegate void ModbusGetSequentialDataResponseHandler(float temperature,float dissolveoxygen);
}
