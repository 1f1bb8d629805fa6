/*
 * Declares a callback that receives four floats: temperature, ph, nh4 and k.
 */
namespace ModbusRunner {
    internal delegate void GetNH4NSessionHandler(float temperature, float ph, float nh4, float k);
}
