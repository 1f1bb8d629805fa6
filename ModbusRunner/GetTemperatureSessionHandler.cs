/*
 * Callback type delivering a single temperature reading as a float.
 */
namespace ModbusRunner
{
    delegate void GetTemperatureSessionHandler(float temperature);
}
