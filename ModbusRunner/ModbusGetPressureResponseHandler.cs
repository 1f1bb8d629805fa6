/*
 * Public callback type delivering one float pressure value to subscribers.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetPressureResponseHandler(float pressure);
}
