/*
 * Declares a callback that receives float ph, mv and temperature values.
 */
namespace ModbusRunner {
    internal delegate void GetphDataSessionHandler(float ph, float mv, float temperature);
}
