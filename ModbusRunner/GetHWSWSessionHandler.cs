/*
 * Callback type delivering two strings, hw and sw, to its subscriber.
 */
namespace ModbusRunner
{
    delegate void GetHWSWSessionHandler(string hw, string sw);
}
