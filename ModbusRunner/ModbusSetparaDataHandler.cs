namespace ModbusRunner
{
    /// <summary>
    /// Public callback type carrying one integer result for a parameter set.
    /// </summary>
    public delegate void ModbusSetparaDataHandler(int result);
}
