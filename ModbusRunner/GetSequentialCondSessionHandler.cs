/*
 * Callback type delivering temperature, a data value and a byte error.
 */
namespace ModbusRunner
{
    delegate void GetSequentialCondSessionHandler(float temperature,float data,byte error);
}
