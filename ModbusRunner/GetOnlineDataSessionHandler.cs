/*
 * Declares a callback that receives two float data values and a float temperature.
 */
namespace ModbusRunner {
    internal delegate void GetOnlineDataSessionHandler(float data1, float data2, float temperature);
}
