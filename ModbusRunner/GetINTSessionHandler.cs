/*
 * Declares a callback type that receives a single integer temperature value.
 */
namespace ModbusRunner {
    internal delegate void GetINTSessionHandler(int temperature);
}
