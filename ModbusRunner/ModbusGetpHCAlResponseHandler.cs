namespace ModbusRunner
{
    /// <summary>
    /// Public callback type delivering six floats, k1 through k6, in one call.
    /// </summary>
    public delegate void ModbusGetpHCAlResponseHandler(float k1, float k2, float k3, float k4, float k5, float k6);
}
