namespace ModbusRunner
{
    /// <summary>
    /// Public callback type delivering a float temperature and an integer result.
    /// </summary>
    public delegate void ModbusGetTemperatureResponseHandler(float temperature,int result);
}
