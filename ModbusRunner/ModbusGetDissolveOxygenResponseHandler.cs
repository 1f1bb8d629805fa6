/*
 * Public callback type delivering one float dissolveoxygen value to subscribers.
 */
namespace ModbusRunner
{
    public delegate void ModbusGetDissolveOxygenResponseHandler(float dissolveoxygen);
}
